// Stand-in for the Unity 4.6 engine (not Unity's code): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the life cycle that Engine drives. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Gives the bare name; Unity adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }

		internal Object CloneShallow() { var copy = (Object)MemberwiseClone(); copy.destroyed = false; return copy; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target is Component c ? c.gameObject : target as GameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return Engine.Active<Component>().FirstOrDefault(type.IsInstanceOfType); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene, keep, selfActive = true;

		public Transform transform { get; internal set; }
		/// <summary>
		/// Any string is accepted; Unity throws when the tag is not defined in the project.
		/// </summary>
		public string tag { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform { gameObject = this };
			this.components.Add(transform);
			inScene = true;
			Engine.scene.Add(this);
			foreach (var t in components) AddComponent(t);
		}

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			if (!value && activeInHierarchy && Engine.Live(this)) Engine.Disable(this);
			selfActive = value;
			if (value && activeInHierarchy && Engine.Live(this)) Engine.Enable(this);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy && Engine.Live(this)) Engine.Wake(mb);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Only types in the UnityEngine namespace of this assembly are found, and an unknown name
		/// throws; Unity 4.6 also finds script classes by name.
		/// </summary>
		public Component AddComponent(string className) { return AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + className, true)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return transform.Subtree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// Matches an exact object name only; Unity also takes a path with slashes through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public AudioSource audio { get { return owner.audio; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		/// <summary>Called on a fresh copy made by Instantiate, to give it state of its own.</summary>
		internal virtual void Cloned() { }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// World position is the parent's world position plus the local one, so parent rotation and
		/// scale are ignored; Unity applies both.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			var world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
		}

		internal IEnumerable<Transform> Subtree() { yield return this; foreach (var c in children.ToList()) foreach (var t in c.Subtree()) yield return t; }

		internal override void Cloned() { children = new List<Transform>(); parentTransform = null; }

		internal void Adopt(Transform child) { child.parentTransform = this; children.Add(child); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy && Engine.Live(gameObject))
					Engine.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(routine);
			co.Step();
			if (!co.done) routines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
		}

		internal override void Cloned() { awoken = started = false; routines = new List<Coroutine>(); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running routine: resumes once a frame after Update, or when its wait is over.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		internal bool done;
		double resumeAt;
		int lastFrame;
		Coroutine inner;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal bool Due { get { return lastFrame < Engine.frameCount && Engine.time + 1e-6 >= resumeAt && (inner == null || inner.done); } }

		internal void Step()
		{
			lastFrame = Engine.frameCount;
			if (!routine.MoveNext()) { done = true; return; }
			var wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? Engine.time + wait.seconds : 0;
			inner = routine.Current as Coroutine;
		}
	}
}
