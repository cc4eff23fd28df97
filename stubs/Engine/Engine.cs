// Stand-in for the engine (not the engine): the frame loop, life cycle, messages, coroutines,
// Instantiate / Destroy and level loads. Its public members are stand-in-only calls for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static bool building = true;
		internal static string levelToLoad;

		/// <summary>Errors the game logged or threw, as the engine's console would show them.</summary>
		public static readonly List<string> errors = new List<string>();
		/// <summary>Raised after a level loads, with its name: the host or a test builds the level's objects there.</summary>
		public static event Action<string> levelLoaded;

		/// <summary>Clears the scene, time, input and errors, for a new run.</summary>
		public static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); pendingAwake.Clear(); errors.Clear();
			levelLoaded = null; levelToLoad = null; building = true;
			Time.Reset(); Input.Reset(); Application.Reset(); Physics.Reset(); Random.InitState(0);
			QualitySettings.SetQualityLevel(3); AudioListener.volume = 1;
		}

		/// <summary>Makes an object and its children a prefab: outside the scene, never updated or found.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.transform.Tree()) t.gameObject.prefab = true;
			return go;
		}

		/// <summary>Runs the loop for the given game seconds (at least one frame).</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds * 60));
			for (int i = 0; i < frames; i++) Step();
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.live).ToList(); }
		static List<MonoBehaviour> Scripts() { return objects.Where(g => g.live).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToList(); }

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step()
		{
			building = false;
			Time.BeginFrame();
			foreach (Behaviour b in pendingAwake.ToList()) if (b.gameObject.live) { pendingAwake.Remove(b); Awake(b); }
			List<MonoBehaviour> toStart;
			while ((toStart = Scripts().Where(b => !b.started && b.enabled).ToList()).Count > 0)
				foreach (MonoBehaviour b in toStart) if (!b.started && b.enabled && b.gameObject.live) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0)
			{
				// FixedUpdate and the physics step run exactly once per frame whenever timeScale
				// is above zero. Unity runs them as many times as its fixed timestep fits into the
				// elapsed time, which can be zero or several per frame.
				Each("FixedUpdate");
				Physics.Step();
				Resume(c => c.wait is WaitForFixedUpdate);
			}
			GUIElement.MouseEvents();
			Each("Update");
			Resume(c => c.wait == null ? c.frame < Time.frameCount : c.wait is WaitForSeconds && c.frame < Time.frameCount && Time.time >= c.until);
			Each("LateUpdate");
			Resume(c => c.wait is WaitForEndOfFrame);
			foreach (var d in destroyQueue.ToList()) if (Time.time >= d.at) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			if (levelToLoad != null) LoadNow();
			building = true;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Scripts()) if (b.enabled && b.started && !b.destroyed && b.gameObject.live) Call(b, method);
		}

		static void LoadNow()
		{
			string level = levelToLoad;
			levelToLoad = null;
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null && !g.transform.root.gameObject.kept && !g.prefab) DestroyNow(g);
			destroyQueue.Clear();
			Application.loadedLevelName = level;
			Console.WriteLine("Loaded level: " + level);
			levelLoaded?.Invoke(level);
			// OnLevelWasLoaded always gets 0 here, where Unity passes the build index of the level
			// that loaded.
			foreach (MonoBehaviour b in Scripts()) Call(b, "OnLevelWasLoaded", 0, true);
		}

		internal static void Added(Component c)
		{
			if (c is Behaviour b)
			{
				if (building || !c.gameObject.live) pendingAwake.Add(b); else Awake(b);
			}
		}

		static void Awake(Behaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.gameObject.live) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.prefab) return;
			foreach (Behaviour b in go.transform.Tree().SelectMany(t => t.gameObject.components).OfType<Behaviour>().ToList())
			{
				if (nowActive)
				{
					if (!b.awoken) { if (building) { if (!pendingAwake.Contains(b)) pendingAwake.Add(b); } else { pendingAwake.Remove(b); Awake(b); } }
					else if (b.enabled) Call(b, "OnEnable");
				}
				else if (b.awoken && b.enabled)
				{
					Call(b, "OnDisable");
					coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
				}
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) Remove(c);
				go.transform.parent_?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) Remove(c);
			else obj.destroyed = true;
		}

		static void Remove(Component c)
		{
			if (c is Behaviour b && b.awoken && c.gameObject.live)
			{
				if (b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			coroutines.ForEach(k => { if (k.owner == c) k.done = true; });
			pendingAwake.Remove(c as Behaviour);
		}

		// ---- reflection calls ----

		internal static MethodInfo[] Method(Type type, string name, bool withArg)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		internal static object Call(Component c, string name, object value = null, bool withArg = false)
		{
			return Invoke(c, Method(c.GetType(), name, withArg), value, withArg);
		}

		/// <summary>Calls the best of the methods for the value; an IEnumerator result runs as a coroutine.</summary>
		internal static object Invoke(Component c, MethodInfo[] found, object value, bool withArg, bool start = true)
		{
			if (found.Length == 0) return null;
			MethodInfo m = null;
			object[] args = null;
			if (withArg)
			{
				m = found.FirstOrDefault(f => f.GetParameters().Length == 1 && (value == null ? !f.GetParameters()[0].ParameterType.IsValueType : f.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
				if (m != null) args = new[] { value };
				else
				{
					m = found.FirstOrDefault(f => f.GetParameters().Length == 1 && value is IConvertible && f.GetParameters()[0].ParameterType.IsPrimitive);
					if (m != null) args = new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType) };
				}
			}
			if (m == null)
			{
				m = found.FirstOrDefault(f => f.GetParameters().Length == 0);
				args = new object[0];
			}
			if (m == null)
			{
				errors.Add(c.GetType().Name + "." + found[0].Name + " does not take " + value);
				return null;
			}
			try
			{
				object r = m.Invoke(c, args);
				if (start && r is IEnumerator e && c is MonoBehaviour mb) return StartCoroutine(mb, e, null);
				return r;
			}
			catch (TargetInvocationException ex) { Fault(ex.InnerException); }
			return null;
		}

		internal static void Fault(Exception ex)
		{
			errors.Add(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
			Console.Error.WriteLine(ex);
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, bool withArg, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets.ToList())
			{
				if (!go.activeInHierarchy) continue;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo[] found = Method(b.GetType(), method, withArg);
					if (found.Length == 0 || b.destroyed) continue;
					received = true;
					Invoke(b, found, value, withArg);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				string msg = "SendMessage " + method + " has no receiver!";
				errors.Add(msg);
				Console.Error.WriteLine(msg);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, method = method };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.live) { if (c.done || c.owner.destroyed) { c.done = true; coroutines.Remove(c); } continue; }
				if (c.wait is Coroutine other ? other.done : ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Fault(ex); c.done = true; break; }
				if (c.done) break;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				if (!(y is Coroutine || y is WaitForSeconds || y is WaitForFixedUpdate || y is WaitForEndOfFrame)) c.wait = null;
				return;
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, null, map);
			foreach (var pair in map.ToList()) if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			building = wasBuilding;
			// Instantiated behaviours wake at once only inside a Step. An Instantiate from the
			// host or a test between frames leaves them pending until the next Step, while Unity's
			// Instantiate runs Awake of active copies before it returns.
			if (!building)
				foreach (Behaviour b in copy.transform.Tree().SelectMany(t => t.gameObject.components).OfType<Behaviour>())
					if (b.gameObject.live) { pendingAwake.Remove(b); Awake(b); }
			return original is Component oc ? (Object)map[oc] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf_ = source.activeSelf_ };
			map[source] = copy;
			Transform t = copy.transform;
			map[source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
			foreach (Component c in source.components.Skip(1)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Behaviour b in copy.components.OfType<Behaviour>()) pendingAwake.Add(b);
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Behaviour)) continue;
					// A script's private fields are never copied, even with SerializeField, and
					// its public fields always are, even with NonSerialized. Readonly fields keep
					// the clone's own value. Unity copies by serialization, so there
					// SerializeField and NonSerialized decide what a clone gets.
					if (script && type.IsSubclassOf(typeof(MonoBehaviour)) && !f.IsPublic || f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Material m) return m.Copy();
			// Only mapped objects, materials and arrays of non-primitive elements get a fresh
			// copy. An array of primitives, a List or any other class instance in a field stays
			// shared between original and clone, where Unity's serialization gives the clone its
			// own.
			if (value is System.Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				System.Array copy = (System.Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
