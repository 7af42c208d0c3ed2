// Stand-in for Unity 4.6's built-in components and assets (not Unity's code): sprites, renderers,
// 2D colliders, camera, animator, audio and legacy particles. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A named sprite of a given size in world units, on a blank placeholder texture.</summary>
	public class Sprite : Object
	{
		public readonly Vector2 size;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>Enabled, active, and overlapping the view of an active camera.</summary>
		public bool isVisible
		{
			get
			{
				return enabled && gameObject.activeInHierarchy && gameObject.inScene
					&& Engine.Active<Camera>().Any(c => c.enabled && Engine.Overlap(c.View, bounds));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds { get { return new Bounds(transform.position, sprite == null ? Vector3.zero : (Vector3)sprite.size); } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 1;

		internal Bounds View { get { return new Bounds(transform.position, new Vector3(2 * orthographicSize * aspect, 2 * orthographicSize)); } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		public override Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, size); } }
	}

	public class Collision2D
	{
		public readonly Collider2D collider;
		public Collision2D(Collider2D other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		List<KeyValuePair<string, KeyValuePair<float, string>>> clipEvents = new List<KeyValuePair<string, KeyValuePair<float, string>>>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }

		/// <summary>Schedules the clip events of this trigger: each calls its method on the object's scripts.</summary>
		public void SetTrigger(string name)
		{
			foreach (var e in clipEvents.Where(e => e.Key == name))
			{
				var method = e.Value.Value;
				Engine.animatorEvents.Add(new KeyValuePair<double, Action>(Engine.time + e.Value.Key, () =>
				{
					if (this && gameObject.activeInHierarchy)
						foreach (var mb in gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, method);
				}));
			}
		}

		/// <summary>Host-side: when trigger is set, the clip calls method after delay seconds.</summary>
		public void AddClipEvent(string trigger, float delay, string method)
		{
			clipEvents.Add(new KeyValuePair<string, KeyValuePair<float, string>>(trigger, new KeyValuePair<float, string>(delay, method)));
		}

		internal override void Cloned() { bools = new Dictionary<string, bool>(bools); }
	}

	public class Animation : Behaviour
	{
		public void Play() { }
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake = true;
		bool playing;
		float played;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip != null; played = 0; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; played = 0; }

		internal void Advance(float seconds)
		{
			if (!playing) return;
			played += seconds;
			if (played >= clip.length) Stop();
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
