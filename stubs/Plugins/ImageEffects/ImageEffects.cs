// Stand-in for the standard image effects Bloom and DepthOfField34: components holding the fields CamParams sets by reflection; nothing is drawn.
using UnityEngine;

public class Bloom : MonoBehaviour
{
	// The game only carries these settings through (CamParams); it names no value.
	public enum BloomQuality { }
	public enum TweakMode { }
	public enum BloomScreenBlendMode { }
	public enum HDRBloomMode { }

	public BloomQuality quality;
	public TweakMode tweakMode;
	public BloomScreenBlendMode screenBlendMode;
	public HDRBloomMode hdr;
	public float bloomIntensity;
	public float bloomThreshhold;
	public int bloomBlurIterations;
	public float sepBlurSpread;

	// Receivers of CamParams' messages.
	void activeEnable() { enabled = true; }
	void activeDisable() { enabled = false; }
}

public enum DofResolution { }
public enum DofBlurriness { }
public enum Dof34QualitySetting { }

// Found by CamParams through GetComponent("DepthOfField34").
public class DepthOfField34 : MonoBehaviour
{
	public DofResolution resolution;
	public Dof34QualitySetting quality;
	public bool simpleTweakMode;
	public float focalPoint;
	public float smoothness;
	public float focalSize;
	public DofBlurriness bluriness;
	public float maxBlurSpread;

	void activeEnable() { enabled = true; }
	void activeDisable() { enabled = false; }
}
