// Stand-in for the Unity engine (not Unity's code): time, screen, touch input, levels, resources,
// logging, cameras, renderers, audio, particles and the Android plugin bridge.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This stub derives fixedDeltaTime from the frame time scaled by timeScale and cannot set
		/// it; in Unity it is a settable, unscaled step.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float timeScale = 1;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	/// <summary>A 720 x 1280 phone; a landscape orientation swaps the sides.</summary>
	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		static bool Landscape { get { return orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight; } }
		public static int width { get { return Landscape ? 1280 : 720; } }
		public static int height { get { return Landscape ? 720 : 1280; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Touches the host gives last one frame.</summary>
	public static class Input
	{
		static readonly List<Touch> current = new List<Touch>();

		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int index) { return current[index]; }

		/// <summary>Host: a touch for the next frame.</summary>
		public static void AddTouch(Touch touch) { current.Add(touch); }
		internal static void Clear() { current.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>The host sets the folder.</summary>
		public static string persistentDataPath { get; set; }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>Host: registers a prefab under a path; it leaves the scene and never wakes.</summary>
		public static void Register(string path, GameObject prefab)
		{
			Engine.MakeAsset(prefab);
			prefabs[path] = prefab;
		}

		public static Object Load(string path)
		{
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>The phone's Java plugin is not here: static fields set and static calls made are printed.</summary>
	public class AndroidJavaClass
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void SetStatic<T>(string fieldName, T value)
		{
			Engine.Print("Android: " + className + "." + fieldName + " = \"" + value + "\"");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			List<string> shown = new List<string>();
			foreach (object a in args) shown.Add("\"" + a + "\"");
			Engine.Print("Android: " + className + "." + methodName + "(" + string.Join(", ", shown) + ")");
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override void Cloned() { material = new Material(material); }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class AudioSettings
	{
		/// <summary>Unscaled seconds since the start.</summary>
		public static double dspTime { get { return Engine.realTime; } }
	}

	/// <summary>Plays nothing: keeps what would play, and how far it has played.</summary>
	public class AudioSource : Behaviour
	{
		static readonly List<AudioSource> all = new List<AudioSource>();
		float level = 1;
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public AudioClip clip;
		public bool playOnAwake = true;
		public float time;
		internal bool playing;
		internal double scheduledAt = -1;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; time = 0; scheduledAt = -1; Track(); }
		public void PlayScheduled(double dsp) { scheduledAt = dsp; Track(); }
		public void Stop() { playing = false; scheduledAt = -1; }
		/// <summary>
		/// This does nothing and leaves isPlaying false, while in Unity a one-shot plays and counts
		/// as playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		void Track() { if (!all.Contains(this)) all.Add(this); }

		internal override void EngineEnable() { if (playOnAwake) Play(); }
		internal override void EngineDisable() { Stop(); }

		/// <summary>
		/// A playing source keeps advancing time with no end, so it never stops by itself when its
		/// clip would end, as it does in Unity.
		/// </summary>
		internal static void Advance(float seconds)
		{
			all.RemoveAll(s => s.destroyed);
			foreach (AudioSource s in all.ToArray())
			{
				if (s.scheduledAt >= 0 && AudioSettings.dspTime >= s.scheduledAt) { s.playing = true; s.time = 0; s.scheduledAt = -1; }
				else if (s.playing && !AudioListener.pause) s.time += seconds;
			}
		}
	}
}
