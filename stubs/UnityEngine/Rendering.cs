// Stand-in for the Unity engine: renderers, cameras (real projections), particles, audio and small helpers; they hold state and draw nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials = new Material[0];
		public Material material
		{
			get
			{
				if (sharedMaterial == null) sharedMaterial = new Material { name = name };
				else if (!sharedMaterial.name.EndsWith(" (Instance)")) sharedMaterial = sharedMaterial.Copy();
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get
			{
				if (sharedMaterials.Length == 0) sharedMaterials = new[] { material };
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}
		/// <summary>
		/// This is always a zero-sized box at the object's position, while Unity's bounds enclose
		/// what the renderer draws, in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		// A model's renderer always carries its mesh asset: here a blank one.
		public Mesh sharedMesh = new Mesh();
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get
			{
				foreach (var go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						var c = go.GetComponent<Camera>();
						if (c && c.enabled) return c;
					}
				return null;
			}
		}
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }
		public float aspect { get { return pixelHeight > 0 ? pixelWidth / pixelHeight : 1f; } }

		// Half extents of the view at distance 1 (perspective) or absolute (orthographic).
		float HalfH(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfH(v.z);
			if (h == 0) h = 1e-6f;
			return new Vector3(0.5f + v.x / (h * aspect) * 0.5f, 0.5f + v.y / h * 0.5f, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfH(position.z);
			var local = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(rect.x * Screen.width + p.x * pixelWidth, rect.y * Screen.height + p.y * pixelHeight, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3((p.x - rect.x * Screen.width) / pixelWidth, (p.y - rect.y * Screen.height) / pixelHeight, p.z); }
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			var dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
	}

	public class ParticleSystem : Component
	{
		bool playing = true;
		public float duration = 1f, startDelay, playbackSpeed = 1f, time;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get { return playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; time = 0; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Pause() { playing = false; }
		public void Clear() { }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; playing = false; }
		void ForChildren(Action<ParticleSystem> a)
		{
			foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		float started = -1;
		public bool isPlaying
		{
			get { return started >= 0 && (loop || clip == null || Time.time - started < clip.length / Math.Max(Math.Abs(pitch), 0.01f)); }
		}
		public void Play() { started = Time.time; }
		/// <summary>
		/// The delay is ignored in this stub, while Unity starts playback after that many samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { started = -1; }
		/// <summary>
		/// This is the same as Stop here, so the playback position is lost, while Unity keeps the
		/// position so that UnPause resumes.
		/// </summary>
		public void Pause() { started = -1; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public sealed class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public sealed class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}

	// The on-screen keyboard: it stays open until the user types (the player loop's `type`), then it is done.
	public sealed class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;
		public string text;
		public bool done, active;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			return open = new TouchScreenKeyboard { text = text, active = true };
		}
		// False when no keyboard is open.
		internal static bool Type(string text)
		{
			if (open == null) return false;
			open.text = text;
			open.done = true;
			open.active = false;
			open = null;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { }
}
