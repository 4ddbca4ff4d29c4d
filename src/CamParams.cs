/*
 * Pushes the inspector-set bloom and depth-of-field values onto the main camera's image effects by
 * reflection, setting each public field by its name. Init has to be called from elsewhere. Each
 * effect is handled only if Camera.main has a component of that name. Its fields are all written
 * before the activeEnable or activeDisable message is sent.
 */
using UnityEngine;
using System.Reflection;
using System;

public class CamParams : MonoBehaviour 
{
	#region public fields
	/// <summary>
	/// Values copied into the "Bloom" component by Init; ignored if the camera has none.
	/// </summary>
	public BloomParams bloomParams;
	
	public DofParams dofParams;
	#endregion
	
	
	/// <summary>
	/// Requires a camera tagged MainCamera, since Camera.main is used without a null check.
	/// </summary>
	public void Init()
	{
	    Component bloomComponent = Camera.main.GetComponent("Bloom");
	    if (bloomComponent != null)
	    {
	        FieldInfo enabled = bloomComponent.GetType().GetField("enabled");
	        // Each name must match a public field on the component's type, or GetField returns
	        // null and the matching SetValue throws.
	        FieldInfo quality = bloomComponent.GetType().GetField("quality");
	        FieldInfo tweak = bloomComponent.GetType().GetField("tweakMode");
	        FieldInfo blend = bloomComponent.GetType().GetField("screenBlendMode");
	        FieldInfo hdr = bloomComponent.GetType().GetField("hdr");
	        FieldInfo intensity = bloomComponent.GetType().GetField("bloomIntensity");
	        FieldInfo threshhold = bloomComponent.GetType().GetField("bloomThreshhold");
	        FieldInfo blur = bloomComponent.GetType().GetField("bloomBlurIterations");
	        FieldInfo spread = bloomComponent.GetType().GetField("sepBlurSpread");
	        // SetValue boxes each value, so its runtime type must be assignable to the target
	        // field's type; the enum fields in BloomParams are declared with the effect's own enum
	        // types.
	        quality.SetValue(bloomComponent, bloomParams.quality);
	        tweak.SetValue(bloomComponent, bloomParams.mode);
	        blend.SetValue(bloomComponent, bloomParams.blend);
	        hdr.SetValue(bloomComponent, bloomParams.hdr);
	        intensity.SetValue(bloomComponent, bloomParams.bloomIntensity);
	        threshhold.SetValue(bloomComponent, bloomParams.bloomThreshhold);
	        blur.SetValue(bloomComponent, bloomParams.bloomBlurIterations);
	        spread.SetValue(bloomComponent, bloomParams.sepBlurSpread);
	        // The on/off state is applied only after every parameter has been written.
	        if (bloomParams.effectOn)
	        {
	            bloomComponent.SendMessage("activeEnable");
	        }
	        else
	        {
	            bloomComponent.SendMessage("activeDisable");
	        }
	    }
	    // Handled independently of bloom: a missing DepthOfField34 component skips only this
	    // block.
	    Component dofComponent = Camera.main.GetComponent("DepthOfField34");
	    if (dofComponent != null)
	    {
	        FieldInfo enabled = dofComponent.GetType().GetField("enabled");
	        FieldInfo resolution = dofComponent.GetType().GetField("resolution");
	        FieldInfo quality = dofComponent.GetType().GetField("quality");
	        FieldInfo tweak = dofComponent.GetType().GetField("simpleTweakMode");
	        FieldInfo focalPoint = dofComponent.GetType().GetField("focalPoint");
	        FieldInfo smoothness = dofComponent.GetType().GetField("smoothness");
	        FieldInfo focalSize = dofComponent.GetType().GetField("focalSize");
	        FieldInfo bluriness = dofComponent.GetType().GetField("bluriness");
	        FieldInfo spread = dofComponent.GetType().GetField("maxBlurSpread");
	        // Same order as bloom: parameters first, then the enable or disable message.
	        resolution.SetValue(dofComponent, dofParams.resolution);
	        quality.SetValue(dofComponent, dofParams.quality);
	        tweak.SetValue(dofComponent, dofParams.simpleTweakMode);
	        focalPoint.SetValue(dofComponent, dofParams.focalPoint);
	        smoothness.SetValue(dofComponent, dofParams.smoothness);
	        focalSize.SetValue(dofComponent, dofParams.focalSize);
	        bluriness.SetValue(dofComponent, dofParams.bluriness);
	        spread.SetValue(dofComponent, dofParams.maxBlurSpread);
            if (dofParams.effectOn)
	        {
	            dofComponent.SendMessage("activeEnable");
	        }
	        else
	        {
	            dofComponent.SendMessage("activeDisable");
	        }
	    }
	}
	#region nestedSerializableClasses
	/// <summary>
	/// Serializable so Unity shows and saves these values in the inspector on CamParams.
	/// </summary>
	[Serializable]
	public class BloomParams
	{
		public bool effectOn;
		public Bloom.BloomQuality quality;
		public Bloom.TweakMode mode;
		public Bloom.BloomScreenBlendMode blend;
		public Bloom.HDRBloomMode hdr;
		public float bloomIntensity;
		public float bloomThreshhold;
		public int bloomBlurIterations;
		public float sepBlurSpread;
	}
	
	[Serializable]
	public class DofParams
	{
		public bool effectOn;
		/// <summary>
		/// Each field's type has to be assignable to the DepthOfField34 field it is written into.
		/// </summary>
		public DofResolution resolution;
		public Dof34QualitySetting quality;
		public bool simpleTweakMode;
		public float focalPoint;
		public float smoothness;
		public float focalSize;
		public DofBlurriness bluriness;
		public float maxBlurSpread;
	}
	#endregion
}
