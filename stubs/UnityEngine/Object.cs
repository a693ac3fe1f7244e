// Stand-in for the game engine (UnityEngine), which is not on these machines: objects,
// components, behaviours and transforms. Plain C#, no rendering; Host.cs runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Both overloads cast to GameObject, so a component passed here throws
		/// InvalidCastException, whereas Unity clones the component's object.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone((GameObject)original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) Host.destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, prefab;
		internal List<Component> components = new List<Component>();
		readonly Transform trans;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Of the listed types only RectTransform has any effect, by choosing the transform
			// kind; Unity also adds each other listed component.
			trans = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(trans);
			Host.Register(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Host.Activate(this, value);
		}

		public T AddComponent<T>() where T : Component, new() { T c = new T(); Attach(c); return c; }
		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		// The object itself first, then its active children, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components) if (c is T) found.Add((T)c);
			foreach (Transform t in trans.children) if (t.gameObject.active) t.gameObject.Collect(found);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(string methodName) { Host.StartRoutine(this, methodName, null); }
		public void StartCoroutine(string methodName, object value) { Host.StartRoutine(this, methodName, value); }
		public void StopCoroutine(string methodName) { Host.StopRoutines(this, methodName); }
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
	}

	// Positions are kept in world space; moving a transform moves its children with it.
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		internal Vector3 pos;
		Transform parentT;
		/// <summary>
		/// Setting rotation or localScale leaves the children untouched, whereas in Unity children
		/// turn and scale with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position { get { return pos; } set { Move(value - pos); } }
		void Move(Vector3 d)
		{
			pos = pos + d;
			foreach (Transform c in children) c.Move(d);
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		/// <summary>
		/// worldPositionStays is ignored and children always keep their world position, unlike
		/// Unity, where false keeps the local position instead.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public void Translate(Vector3 v) { position = pos + rotation * v; }
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform { }
}
