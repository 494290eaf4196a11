// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		string m_Name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Here a child's root is marked, so the whole tree is kept; Unity honours this call
			// only for root objects and components on them.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T) found.Add(go as T);
				foreach (Component c in go.components)
					if (c is T) found.Add(c as T);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal bool m_Active = true;
		public string tag = "Untagged";
		internal Transform m_Transform;
		internal List<Component> components = new List<Component>();
		internal bool isAsset, keep;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = Host.assetMode > 0;
			m_Transform = new Transform();
			Attach(m_Transform);
			if (!isAsset) Host.Created(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		/// <summary>
		/// An undefined tag just gives false here, unlike Unity, which raises an error for a tag
		/// not defined in the project.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (value == m_Active) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (!was && activeInHierarchy) Host.Activate(this);
			else if (was && !activeInHierarchy) Host.Deactivate(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				Transform old = m_Transform, t = (Transform)Activator.CreateInstance(type, true);
				t.Take(old);
				components[components.IndexOf(old)] = t;
				t.m_GameObject = this;
				m_Transform = t;
				return t;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!isAsset && Host.buildDepth == 0 && activeInHierarchy) Host.Activate(this);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Host.Call(c, methodName, value == null ? null : new object[] { value });
		}

		/// <summary>
		/// A name containing '/' is compared whole against each object's name here, whereas Unity's
		/// GameObject.Find treats it as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Live())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws for a tag
		/// not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Host.Live())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, started, onEnableSent;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_GameObject.isAsset || !awoken) return;
				if (value && m_GameObject.activeInHierarchy) Host.Enable(this);
				else if (!value) Host.Disable(this);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy && !destroyed; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal int frame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			Host.Step(co);
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Host.coroutines)
				if (co.owner == this) co.done = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		Transform m_Parent;
		internal List<Transform> children = new List<Transform>();

		internal void Take(Transform old)
		{
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
			m_Parent = old.m_Parent;
			children = old.children;
			foreach (Transform c in children) c.m_Parent = this;
			if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(old)] = this;
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool was = m_GameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			if (m_GameObject.isAsset) return;
			if (!was && m_GameObject.activeInHierarchy) Host.Activate(m_GameObject);
			else if (was && !m_GameObject.activeInHierarchy) Host.Deactivate(m_GameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		/// <summary>
		/// This maps straight onto localPosition here; Unity measures anchoredPosition from the
		/// anchor reference point instead.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
	}
}
