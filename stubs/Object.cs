// A stand-in for Unity: objects, the hierarchy, activation messages and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destruction happens at once here, where Unity waits until the end of the frame, and no
		/// OnDestroy is sent, though Unity sends one.
		/// </summary>
		public static void Destroy (Object o) {
			if (o is GameObject g) {
				g.SetActive(false);
				foreach (var t in g.transform.children.ToArray()) Destroy(t.gameObject);
				g.transform.parent = null;
				Engine.objects.Remove(g);
				foreach (var c in g.components) c.destroyed = true;
			}
			o.destroyed = true;
		}

		/// <summary>
		/// Does nothing here, while Unity keeps the object when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) {
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public void SendMessage (string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;

		public Transform parent {
			get { return _parent; }
			set {
				bool was = gameObject.activeInHierarchy;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				gameObject.ActiveChanged(was);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		/// <summary>
		/// Matches only direct children by exact name, while Unity's FindChild also accepts a path
		/// such as "a/b".
		/// </summary>
		public Transform FindChild (string name) { return children.Find(t => t.name == name); }

		/// <summary>
		/// Adds to stored Euler angles and wraps them to 0–360, while Unity composes a rotation
		/// about the local axes.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3((eulerAngles.x + x + 360) % 360, (eulerAngles.y + y + 360) % 360, (eulerAngles.z + z + 360) % 360);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			ActiveChanged(was);
		}

		internal void ActiveChanged (bool was) {
			if (was != activeInHierarchy) Broadcast(activeInHierarchy);
		}

		// Awake the first time and OnEnable, or OnDisable, on this object and its active children.
		void Broadcast (bool enable) {
			foreach (var c in components.ToArray()) {
				if (!(c is MonoBehaviour b) || activeInHierarchy != enable) continue;
				if (enable) Enable(b);
				else Engine.Call(b, "OnDisable");
			}
			foreach (var t in transform.children.ToArray())
				if (t.gameObject.activeSelf && activeInHierarchy == enable) t.gameObject.Broadcast(enable);
		}

		static void Enable (MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Engine.starting.Add(b);
				Engine.Call(b, "Awake");
			}
			if (b) Engine.Call(b, "OnEnable");
		}

		public Component GetComponent (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) Enable(b);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public void SendMessage (string methodName) { Send(methodName); }
		public void SendMessage (string methodName, object value) { Send(methodName, value); }

		void Send (string methodName, params object[] args) {
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(b, methodName, args);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (System.Collections.IEnumerator routine) {
			Engine.Resume(routine);
		}
		public void StartCoroutine (string methodName) {
			StartCoroutine((System.Collections.IEnumerator)GetType().GetMethod(methodName, Engine.flags, Type.EmptyTypes).Invoke(this, null));
		}

		public static void print (object message) { Debug.Log(message); }
	}
}
