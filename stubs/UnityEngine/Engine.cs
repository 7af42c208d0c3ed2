// Stand-in for the Unity 4.6 player loop (not Unity's code): the host registers scenes and steps
// frames here; messages are found by name, contacts are box overlaps, Instantiate copies trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<double, Action>> animatorEvents = new List<KeyValuePair<double, Action>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		/// <summary>
		/// Leaving scripts get OnDisable but never OnDestroy, which Unity sends to each script that
		/// the level change destroys.
		/// </summary>
		static string levelToLoad;
		internal static int frameCount;
		internal static double time;

		/// <summary>True while a scene is being built: no messages are sent.</summary>
		public static bool Building { get; private set; }

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool QuitRequested { get; internal set; }

		public static string LoadedLevel { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Host-side: the scene object of that name, an active one first.</summary>
		public static GameObject Find(string name)
		{
			return scene.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
		}

		/// <summary>Forgets every object, resource, pending event and time, and reads PlayerPrefs again.</summary>
		public static void Reset()
		{
			foreach (var go in scene) go.destroyed = true;
			scene.Clear(); destroyQueue.Clear(); animatorEvents.Clear(); contacts.Clear(); scenes.Clear();
			Resources.assets.Clear();
			levelToLoad = null; LoadedLevel = null; QuitRequested = false;
			frameCount = 0; time = 0; Time.timeScale = 1; AudioListener.pause = false;
			PlayerPrefs.Reload();
		}

		/// <summary>Builds objects with no messages, then wakes those that are active.</summary>
		public static void Build(Action build)
		{
			Building = true;
			try { build(); } finally { Building = false; }
			foreach (var go in scene.ToList()) if (go.activeInHierarchy) foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.awoken) Wake(mb);
		}

		/// <summary>Takes an object tree out of the scene: it gets no messages and is not found.</summary>
		public static T Prefab<T>(T asset) where T : Object
		{
			var go = asset is Component c ? c.gameObject : asset as GameObject;
			if (go != null) foreach (var t in go.transform.Subtree()) { t.gameObject.inScene = false; scene.Remove(t.gameObject); }
			return asset;
		}

		public static void LoadLevel(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded: it is not registered."); return; }
			var leaving = scene.Where(g => !g.transform.root.gameObject.keep).ToList();
			var active = leaving.Where(g => g.activeInHierarchy).ToList();
			foreach (var go in leaving) { go.inScene = false; scene.Remove(go); }
			foreach (var go in active) foreach (var mb in go.components.OfType<MonoBehaviour>()) if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
			foreach (var go in leaving) MarkDestroyed(go);
			contacts.Clear();
			LoadedLevel = name;
			Build(build);
		}

		/// <summary>One frame of FrameTime seconds, with the given input.</summary>
		public static void Frame(KeyCode? keyUp = null, Touch? touch = null)
		{
			Input.keyUp = keyUp;
			Input.touch = touch;
			frameCount++;
			time += Time.deltaTime;
			RunStarts();
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs exactly once per frame while timeScale is above zero and not at
				// all at zero; Unity runs as many fixed steps as the elapsed time calls for.
				Each("FixedUpdate");
				Contacts();
			}
			Each("Update");
			foreach (var mb in Scripts(false))
			{
				foreach (var co in mb.routines.ToList())
					if (!co.done && co.Due && mb.gameObject.activeInHierarchy && !mb.destroyed) co.Step();
				mb.routines.RemoveAll(c => c.done);
			}
			Each("LateUpdate");
			foreach (var e in animatorEvents.Where(e => e.Key <= time + 1e-6).ToList()) { animatorEvents.Remove(e); e.Value(); }
			if (!AudioListener.pause)
				foreach (var source in Active<AudioSource>().ToList()) source.Advance(FrameTime);
			while (destroyQueue.Count > 0)
			{
				var obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			Input.keyUp = null;
			Input.touch = null;
			if (levelToLoad != null) { var name = levelToLoad; levelToLoad = null; LoadLevel(name); }
		}

		public static void Frames(float seconds) { for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !QuitRequested; i++) Frame(); }

		internal static void RequestLevel(string name) { levelToLoad = name; }

		internal static bool Live(GameObject go) { return go.inScene && !Building && !go.destroyed; }

		internal static IEnumerable<MonoBehaviour> Scripts(bool enabledOnly)
		{
			foreach (var go in scene.ToList())
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (go.activeInHierarchy && !mb.destroyed && (!enabledOnly || mb.enabled)) yield return mb;
		}

		/// <summary>The components of that type on the scene's active objects.</summary>
		internal static IEnumerable<T> Active<T>() { return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()); }

		static void RunStarts()
		{
			List<MonoBehaviour> pending;
			while ((pending = Scripts(true).Where(m => m.awoken && !m.started).ToList()).Count > 0)
				foreach (var mb in pending)
					if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
		}

		static void Each(string message)
		{
			foreach (var mb in Scripts(true)) if (mb.started) Send(mb, message);
		}

		/// <summary>Sends a message to every script on the object, active or not (host-side).</summary>
		public static void SendToAll(string message, object arg = null)
		{
			foreach (var mb in Scripts(false)) if (mb.awoken) Send(mb, message, arg);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[key] = found;
		}

		/// <summary>Calls the named method if the script has one; an exception is logged, as Unity does.</summary>
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			var method = FindMethod(mb.GetType(), message);
			if (method == null) return;
			// The first method of that name is taken, whatever its parameters, and arg is passed
			// to it when it takes any parameter.
			try { method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "OnEnable");
		}

		internal static void Enable(GameObject root)
		{
			foreach (var t in root.transform.Subtree().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
		}

		internal static void Disable(GameObject root)
		{
			foreach (var t in root.transform.Subtree().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					{
						mb.routines.Clear();
						if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
					}
		}

		/// <summary>
		/// A destroyed component gets neither OnDisable nor OnDestroy, and the scripts of a
		/// destroyed object get OnDisable but no OnDestroy; Unity sends both.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go == null)
			{
				var c = obj as Component;
				if (c != null) c.gameObject.components.Remove(c);
				obj.destroyed = true;
				return;
			}
			if (go.activeInHierarchy && Live(go)) Disable(go);
			go.transform.SetParent(null, true);
			foreach (var t in go.transform.Subtree().ToList()) scene.Remove(t.gameObject);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (var t in go.transform.Subtree().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (var c in t.gameObject.components) { c.destroyed = true; var mb = c as MonoBehaviour; if (mb != null) mb.routines.Clear(); }
			}
		}

		/// <summary>After each fixed step: overlapping enabled colliders of active objects are contacts.</summary>
		static void Contacts()
		{
			// Any two enabled colliders on different objects whose axis-aligned bounds overlap
			// make a contact, with no Rigidbody2D or layer check, unlike Unity, which needs a
			// rigidbody and tests the real shapes.
			var colliders = Active<Collider2D>().Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && Overlap(a.bounds, b.bounds)) now.Add(Tuple.Create(a, b));
				}
			var old = contacts;
			contacts = now;
			foreach (var pair in now.Where(p => !old.Contains(p)).ToList())
			{
				Collider2D a = pair.Item1, b = pair.Item2;
				if (!Touching(a) || !Touching(b)) continue;
				if (a.isTrigger || b.isTrigger) { Notify(a, "OnTriggerEnter2D", b); Notify(b, "OnTriggerEnter2D", a); }
				else { Notify(a, "OnCollisionEnter2D", new Collision2D(b)); Notify(b, "OnCollisionEnter2D", new Collision2D(a)); }
			}
			// Only trigger exits are sent: this stub never sends OnCollisionExit2D or the Stay
			// messages, which Unity sends.
			foreach (var pair in old.Where(p => !now.Contains(p)))
			{
				Collider2D a = pair.Item1, b = pair.Item2;
				if (Touching(a) && Touching(b) && (a.isTrigger || b.isTrigger)) { Notify(a, "OnTriggerExit2D", b); Notify(b, "OnTriggerExit2D", a); }
			}
		}

		static bool Touching(Collider2D c) { return c && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.inScene; }

		internal static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		static void Notify(Collider2D target, string message, object arg)
		{
			foreach (var mb in target.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (target.gameObject.activeInHierarchy && !mb.destroyed && mb.awoken) Send(mb, message, arg);
		}

		/// <summary>Instantiate: copies a whole tree, pointing references inside it at the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var root = original is Component c ? c.gameObject : original as GameObject;
			if (root == null)
			{
				var asset = original.CloneShallow();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copies = new List<GameObject>();
			var copyRoot = CopyTree(root.transform, null, map, copies);
			foreach (var pair in map.ToList())
			{
				var comp = pair.Value as Component;
				if (comp == null || comp is Transform) continue;
				// Every instance field is copied, private and unserialized ones too, while Unity's
				// Instantiate copies only serialized fields.
				for (var t = comp.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.DeclaringType != typeof(MonoBehaviour)) f.SetValue(comp, Remap(f.GetValue(comp), map));
			}
			copyRoot.name = root.name + "(Clone)";
			if (position.HasValue) copyRoot.transform.position = position.Value;
			if (rotation.HasValue) copyRoot.transform.rotation = rotation.Value;
			foreach (var go in copies) { go.inScene = true; scene.Add(go); }
			if (copyRoot.activeInHierarchy && Live(copyRoot)) Enable(copyRoot);
			return (Object)map[original];
		}

		static GameObject CopyTree(Transform source, Transform parent, Dictionary<object, object> map, List<GameObject> copies)
		{
			var go = (GameObject)source.gameObject.CloneShallow();
			go.keep = false;
			go.components = new List<Component>();
			map[source.gameObject] = go;
			copies.Add(go);
			foreach (var c in source.gameObject.components)
			{
				var copy = (Component)c.CloneShallow();
				copy.gameObject = go;
				copy.Cloned();
				go.components.Add(copy);
				map[c] = copy;
			}
			go.transform = (Transform)map[source];
			if (parent != null) parent.Adopt(go.transform);
			foreach (var child in source.children) CopyTree(child, go.transform, map, copies);
			return go;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null) return null;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			var array = value as Array;
			if (array != null && array.Rank == 1)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			var unityEvent = value as Events.UnityEventBase;
			if (unityEvent != null) return unityEvent.Remapped(target => map.TryGetValue(target, out mapped) ? mapped : target);
			return value;
		}
	}
}
