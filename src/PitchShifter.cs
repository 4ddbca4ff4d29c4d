/*
 * Sets the audio source's pitch once at Start to a random value between pitchRange Min and Max.
 */
using UnityEngine;
using PigeonCoopToolkit.Utillities;

public class PitchShifter : MonoBehaviour 
{
	#region public fields
	public Range pitchRange;
	public AudioSource src;
	#endregion
	// Use this for initialization
	
	void Start () {
		src.pitch = Random.Range(pitchRange.Min, pitchRange.Max);
	}
}
