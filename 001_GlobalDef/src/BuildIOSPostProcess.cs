using UnityEditor;
using UnityEditor.Callbacks;
using UnityEngine;
using UnityEditor.iOS.Xcode;

/// <summary>
/// Declares no members, so no build callback runs from this class.
/// </summary>
internal class BuildIOSPostProcess
{
}
