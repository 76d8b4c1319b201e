// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms (the scene graph).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name = "";
		internal bool destroyed;

		public Object() { }

		public string name
		{
			get { return this is Component c && (object)c.gameObject != null ? c.gameObject.name : _name; }
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.name = value; else _name = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones a game object (children, components, field values; references inside the copy remapped)
		/// into the scene as a root named name + "(Clone)", or a plain asset with the same name.</summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go)
			{
				var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				var clone = GameObject.CloneTree(go, map);
				foreach (var copy in map.Values) if (copy is Component c) Remap(c, map);
				clone.name = go.name + "(Clone)";
				Engine.roots.Add(clone);
				return clone;
			}
			// A component passed here is copied on its own, without its game object, unlike Unity,
			// which clones the component's whole game object and returns the copy of that
			// component.
			var asset = (Object)original.MemberwiseClone();
			asset.destroyed = false;
			return asset;
		}

		// Game-type fields that hold an Object (or an array of them) inside the cloned hierarchy are pointed at the copy.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) copy.SetValue(ne, i);
						f.SetValue(c, copy);
					}
				}
			}
		}

		/// <summary>Destroys at once: a game object with its children and components, a component, or an asset.</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			// Destruction happens at once, so the object compares equal to null straight after
			// this call, unlike Unity, which delays destruction until after the current Update
			// loop.
			if (obj is GameObject go) go.DestroyTree(true);
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		private Transform _transform;
		private bool _active = true;

		/// <summary>Creates an object as a root of the current scene.</summary>
		public GameObject(string name) : this(name, false) { Engine.roots.Add(this); }

		GameObject(string name, bool asset)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
		}

		/// <summary>Stand-in extra: an asset object outside the scene (never found or updated) for Instantiate to clone.</summary>
		public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go._active = src._active;
			map[src] = go;
			go.components.Clear();
			foreach (var c in src.components)
			{
				var n = (Component)c.Copy();
				n.gameObject = go;
				if (ReferenceEquals(c, src._transform)) go._transform = (Transform)n;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src._transform.children)
			{
				var cc = CloneTree(child.gameObject, map);
				cc._transform.parentT = go._transform;
				go._transform.children.Add(cc._transform);
			}
			return go;
		}

		internal void DestroyTree(bool detach)
		{
			if (detach)
			{
				if ((object)_transform.parentT != null) _transform.parentT.children.Remove(_transform);
				else Engine.roots.Remove(this);
			}
			foreach (var child in _transform.children.ToList()) child.gameObject.DestroyTree(false);
			foreach (var c in components) c.destroyed = true;
			destroyed = true;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && ((object)_transform.parentT == null || _transform.parentT.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is called on the behaviours, unlike
		/// Unity.
		/// </summary>
		public void SetActive(bool value) { _active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>The first attached component of that type; a missing engine component is added blank (a Collider2D as a BoxCollider2D), a missing game class gives null.</summary>
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			// A missing engine component is added blank instead of giving null, unlike Unity,
			// where GetComponent returns null when no such component is attached.
			if (type == typeof(Collider2D)) type = typeof(BoxCollider2D);
			if (type.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
				return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Calls the method of that name on every behaviour of this (active) object.</summary>
		public void SendMessage(string methodName) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }
		void Send(string methodName, bool hasArg, object value)
		{
			if (!activeInHierarchy) return;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) Engine.Invoke(b, methodName, hasArg ? new[] { value } : new object[0]);
		}

		/// <summary>An active scene object by name or by '/' path ("System/MainProcessCode"); null when absent.</summary>
		public static GameObject Find(string name)
		{
			bool rootOnly = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			foreach (var go in Engine.ActiveObjects())
			{
				if (go.name != parts[0] || (rootOnly && (object)go.transform.parentT != null)) continue;
				var t = go.transform;
				for (int i = 1; i < parts.Length && (object)t != null; i++)
					t = t.children.FirstOrDefault(ch => ch.gameObject.name == parts[i] && ch.gameObject.activeSelf);
				if ((object)t != null) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal static long serialCount;
		internal long serial = ++serialCount;
		private GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

		// A copy for Instantiate; engine components with containers copy those too.
		internal virtual Object Copy()
		{
			var c = (Component)MemberwiseClone();
			c.destroyed = false;
			c.serial = ++serialCount;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield; the engine resumes it each frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Advance();
			return co;
		}

		internal override Object Copy()
		{
			var b = (MonoBehaviour)base.Copy();
			b.started = false;
			return b;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal long resumeFrame;
		internal Coroutine waiter;
		internal bool waiting;

		internal bool Alive { get { return !done && !owner.destroyed && owner.gameObject.activeInHierarchy; } }

		internal void Advance()
		{
			waiting = false;
			while (true)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Engine.LogError(e); more = false; }
				if (!more)
				{
					done = true;
					var w = waiter;
					waiter = null;
					if (w != null && w.Alive) w.Advance();
					return;
				}
				if (routine.Current is Coroutine inner)
				{
					if (inner.done) continue;
					inner.waiter = this;
					waiting = true;
					return;
				}
				resumeFrame = Engine.frame + 1;
				return;
			}
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		private Vector3 _euler;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentT; } set { SetParent(value); } }

		/// <summary>Moves this object under another (or to the scene's roots for null), keeping localPosition.</summary>
		public void SetParent(Transform p)
		{
			if ((object)parentT != null) parentT.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			// localPosition is kept as it is, unlike Unity's SetParent, which by default keeps the
			// world position and adjusts the local one.
			parentT = p;
			if ((object)p != null) p.children.Add(this);
			else Engine.roots.Add(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The child at that '/' path; a missing child is created blank (prefab content is not written).</summary>
		public Transform FindChild(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				var next = t.children.FirstOrDefault(ch => ch.gameObject.name == part);
				// A missing child is created in this stub, unlike Unity, whose Transform.Find
				// returns null when no child matches the path.
				if ((object)next == null)
				{
					next = new GameObject(part).transform;
					next.SetParent(t);
				}
				t = next;
			}
			return t;
		}
		public Transform Find(string path) { return FindChild(path); }

		public Vector3 position
		{
			// Only the parents' positions are added; their rotation and scale are ignored, unlike
			// Unity, which transforms the local position through each parent's rotation and scale.
			get { return (object)parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = (object)parentT == null ? value : value - parentT.position; }
		}

		public Vector3 lossyScale
		{
			get
			{
				var s = localScale;
				for (var p = parentT; (object)p != null; p = p.parentT)
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				return s;
			}
		}

		public Vector3 eulerAngles { get { return _euler; } set { _euler = value; } }
		public Quaternion rotation { get { return Quaternion.Euler(_euler.x, _euler.y, _euler.z); } set { _euler = value.eulerAngles; } }

		internal override Object Copy()
		{
			var t = (Transform)base.Copy();
			t.parentT = null;
			t.children = new List<Transform>();
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
