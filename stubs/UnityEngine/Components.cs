// Stand-in for the Unity engine: assets, rendering, animation, sound, camera, 2D colliders and hit tests, Resources, UI components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
	}

	/// <summary>Keeps its states and the clip last played; plays nothing.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public bool isPlaying;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play(string animation) { playing = animation; isPlaying = true; return true; }
		public bool Play() { playing = playing ?? "default"; isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
		public void Stop(string name) { if (name == playing) isPlaying = false; }

		internal override Object Copy()
		{
			var a = (Animation)base.Copy();
			a.states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { speed = kv.Value.speed, time = kv.Value.time });
			return a;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;
		public bool isPaused;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Stop() { isPlaying = false; isPaused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Screen to world is the identity on x and y (one screen unit is one world unit); z is kept.</summary>
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public abstract class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Contains(Vector2 p)
		{
			var s = transform.lossyScale;
			var r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return Vector2.Distance(p, transform.position) <= r;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override bool Contains(Vector2 p)
		{
			var s = transform.lossyScale;
			var c = transform.position;
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The enabled collider on an active object that contains the point (the one created last when several), or null.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (var go in Engine.ActiveObjects())
				foreach (var c in go.components.OfType<Collider2D>())
					if (c.enabled && c.Contains(point) && (best == null || c.serial > best.serial)) best = c;
			return best;
		}

		/// <summary>Hit test at the origin (the ray starts inside what it hits).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D { collider = OverlapPoint(origin) }; }
	}

	public static class Resources
	{
		/// <summary>A blank placeholder asset of that type named by its path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = (Object)Activator.CreateInstance(systemTypeInstance);
			o.name = path;
			return o;
		}
		public static void UnloadAsset(Object assetToUnload) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	// Namespace only: the game names it in a using directive.
	internal class EventSystem { }
}
