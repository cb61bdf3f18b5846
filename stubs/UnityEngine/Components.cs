// Part of the stand-in for the Unity engine (DESIGN.md): the built-in components and assets src uses. Nothing is drawn
// or heard: they keep the state that callers set and read back, and a sound played is reported on standard error.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize { get; set; } = 5f;

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.FindAll(typeof(Camera), false)) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				var r = new List<Camera>();
				foreach (Camera c in Engine.FindAll(typeof(Camera), false)) if (c.enabled) r.Add(c);
				return r.ToArray();
			}
		}

		// Orthographic, no rotation: the viewport (rect of the screen) spans 2 x orthographicSize world units in height,
		// centred on the camera's position.
		float UnitsPerPixel => rect.height * Screen.height == 0f ? 0f : 2f * orthographicSize / (rect.height * Screen.height);
		float CentreX => (rect.x + rect.width / 2f) * Screen.width;
		float CentreY => (rect.y + rect.height / 2f) * Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(p.x + (position.x - CentreX) * UnitsPerPixel, p.y + (position.y - CentreY) * UnitsPerPixel, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = transform.position;
			float upp = UnitsPerPixel == 0f ? 1f : UnitsPerPixel;
			return new Vector3(CentreX + (position.x - p.x) / upp, CentreY + (position.y - p.y) / upp, position.z - p.z);
		}
	}

	public class AudioClip : Object { }

	// Plays until stopped or paused (clips are blank placeholders with no length).
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; System.Console.Error.WriteLine("[Audio] plays " + clip?.name); }
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}

	// An event of a clip: the function it calls on the object's scripts that long after the clip starts.
	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	// The controller's states, as far as their clips call back: the events of the clip that each trigger starts.
	public class RuntimeAnimatorController : Object
	{
		public Dictionary<string, AnimationEvent[]> events = new Dictionary<string, AnimationEvent[]>();
	}

	// Remembers the triggers that are set; a trigger starts its clip, whose events call their functions when due.
	public class Animator : Behaviour
	{
		HashSet<string> triggers = new HashSet<string>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (runtimeAnimatorController == null || !runtimeAnimatorController.events.TryGetValue(name, out var clip)) return;
			foreach (var e in clip)
				foreach (var mb in GetComponents<MonoBehaviour>())
					if (Engine.FindMethod(mb.GetType(), e.functionName, 0) != null) mb.Invoke(e.functionName, e.time);
		}
		public void ResetTrigger(string name) => triggers.Remove(name);
		internal override void ResetCopy() { base.ResetCopy(); triggers = new HashSet<string>(); }
	}

	public class ParticleSystem : Component
	{
		internal bool playing;
		public void Play() => playing = true;
	}

	public class Material : Object { }
	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour { }
	public class Text : MonoBehaviour { }
}
