using UnityEngine;

/// <summary>
/// Sits on the UI camera; plays the button click sound (the guide plays it for its own clicks).
/// </summary>
public class UICameraEventListener : MonoBehaviour
{
    public AudioClip clickSound;
    public float volume = 1f;

    public void PlaySound()
    {
        NGUITools.PlaySound(clickSound, volume);
    }
}
