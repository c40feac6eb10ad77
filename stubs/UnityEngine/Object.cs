// Stand-in for the Unity engine (not Unity, nothing is drawn): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour, kept to the rules that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object tests as null and false, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		public override bool Equals (object o) { return o is Object other ? this == other : o == null && destroyed; }

		public override int GetHashCode () { return base.GetHashCode(); }

		public static void Destroy (Object obj, float t = 0f) { Host.Destroy(obj, t); }

		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			return Host.Clone(original, position, rotation);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		bool active = true;
		/// <summary>
		/// Any string is accepted here; in Unity, setting a tag that is not defined in the project
		/// throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name = "New Game Object") {
			this.name = name;
			Attach(new Transform());
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			Host.RefreshTree(this);
		}

		internal T Attach<T> (T component) where T : Component {
			component.owner = this;
			components.Add(component);
			Host.Serialize(component);
			return component;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = Attach(new T());
			Host.RefreshTree(this);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T found && !c.destroyed) return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public bool CompareTag (string value) { return tag == value; }

		public static GameObject Find (string name) {
			return Host.Live().Find(go => go.name == name);
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.Live().Find(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.Live().FindAll(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T>(); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T>(); }
		public bool CompareTag (string value) { return owner.CompareTag(value); }
	}

	public class Transform : Component, IEnumerable {
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 scale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Host.RefreshTree(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		/// <summary>
		/// Only direct children are matched, by whole name; Unity's Find also follows a
		/// slash-separated path through grandchildren.
		/// </summary>
		public Transform FindChild (string name) {
			return children.Find(child => child.name == name);
		}

		public IEnumerator GetEnumerator () { return new List<Transform>(children).GetEnumerator(); }

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Rotate (float x, float y, float z) {
			localRot = localRot * Quaternion.Euler(x, y, z);
		}

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 inParent = localPos + localRot * Vector3.Scale(scale, point);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			if (parentTransform != null) point = parentTransform.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(localRot) * (point - localPos);
			return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
		}
	}

	public class Behaviour : Component {
		[SerializeField]
		bool enabledState = true;

		public bool enabled {
			get { return enabledState; }
			set {
				if (enabledState == value) return;
				enabledState = value;
				Host.RefreshTree(gameObject);
			}
		}
	}

	public class Coroutine {}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Unity sends Awake, OnEnable, Start, FixedUpdate, Update and LateUpdate to these by name:
	// Host does it here.
	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;

		public static void print (object message) { Debug.Log(message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartRoutine(this, routine); }

		public Coroutine StartCoroutine (string methodName, object value = null) {
			object[] args = value == null ? new object[0] : new object[] { value };
			return Host.StartRoutine(this, (IEnumerator)Host.Call(this, methodName, args));
		}

		public void Invoke (string methodName, float time) { Host.AddInvoke(this, methodName, time); }
		public bool IsInvoking (string methodName) { return Host.FindInvoke(this, methodName) != null; }
		public void CancelInvoke (string methodName) { Host.CancelInvoke(this, methodName); }
	}
}
