// Stand-in for the engine (not the engine): objects, components, transforms and messages,
// written from what the game's scripts call. No renderer, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
		/// <summary>
		/// Given a child, or a component on a child, this marks that child's root as kept across
		/// level loads. Unity applies DontDestroyOnLoad only to root objects.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, kept, prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return !prefab && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		/// <summary>
		/// Awake and OnEnable of the new component run at once only inside a frame. If the
		/// component is added between frames, from the host or a test, they wait in Engine's
		/// pending list until the next Step. Unity runs Awake inside AddComponent whenever the
		/// object is active.
		/// </summary>
		public Component AddComponent(Type t)
		{
			Component c = Attach((Component)Activator.CreateInstance(t));
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
		public Component[] GetComponentsInChildren(Type t) { return transform.Tree().Where(x => x.gameObject.activeInHierarchy || x == transform).SelectMany(x => x.gameObject.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string method) { Engine.Send(new[] { this }, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { Engine.Send(new[] { this }, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { Engine.Send(new[] { this }, method, null, false, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Engine.Send(new[] { this }, method, value, true, options); }
		public void BroadcastMessage(string method) { Engine.Send(Tree(), method, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { Engine.Send(Tree(), method, value, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, SendMessageOptions options) { Engine.Send(Tree(), method, null, false, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { Engine.Send(Tree(), method, value, true, options); }
		public void SendMessageUpwards(string method) { Engine.Send(Up(), method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value) { Engine.Send(Up(), method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { Engine.Send(Up(), method, null, false, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { Engine.Send(Up(), method, value, true, options); }
		IEnumerable<GameObject> Tree() { return transform.Tree().Select(t => t.gameObject); }
		IEnumerable<GameObject> Up() { for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject; }

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/', 2);
				GameObject root = Engine.Live().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0]);
				Transform t = root ? root.transform.Find(parts[1]) : null;
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}
		/// <summary>
		/// In this stub, a tag that no live object carries gives null whether or not the tag
		/// exists. Unity throws for a tag that is not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject?.name; } set { if (gameObject != null) gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Light light { get { return gameObject.light; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Animation animation { get { return gameObject.animation; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
		public void BroadcastMessage(string method) { gameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { gameObject.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { gameObject.BroadcastMessage(method, value, options); }
		public void SendMessageUpwards(string method) { gameObject.SendMessageUpwards(method); }
		public void SendMessageUpwards(string method, object value) { gameObject.SendMessageUpwards(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { gameObject.SendMessageUpwards(method, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { gameObject.SendMessageUpwards(method, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				enabled_ = value;
				if (awoken && gameObject.live) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			object r = Engine.Invoke(this, Engine.Method(GetType(), method, value != null), value, value != null, false);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, method) : null;
		}
		public void StopAllCoroutines() { Engine.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal float until;
		internal int frame;
	}
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			parent_?.children.Remove(this);
			parent_ = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal IEnumerable<Transform> Tree() { yield return this; foreach (Transform c in children.ToList()) foreach (Transform t in c.Tree()) yield return t; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		/// <summary>
		/// This scales by lossyScale and then rotates. For a rotated child under a parent with
		/// non-uniform scale, the point lands away from where Unity's full local-to-world matrix
		/// would put it. With uniform scales the two agree.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
	}
}
