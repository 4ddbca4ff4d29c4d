using UnityEngine;
using com.tencent.gamehelper.netchanel.common;
using vit.core.util.common;


/// <summary>
/// Empty class with no members.
/// </summary>
public class IOSFunction
{
}
