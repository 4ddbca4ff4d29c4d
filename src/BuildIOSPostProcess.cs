using UnityEngine;

/// <summary>
/// Declares no members, so no build callback runs from this class.
/// </summary>
internal class BuildIOSPostProcess
{
}
