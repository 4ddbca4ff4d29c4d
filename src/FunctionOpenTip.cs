using UnityEngine;

/// <summary>
/// Tip of the main city that a function has opened; placed in the scene, nothing calls it yet.
/// </summary>
public class FunctionOpenTip : MonoBehaviour
{
}
