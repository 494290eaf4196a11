// Stand-in for the Unity engine (UnityEngine): the player loop that the host program steps, scenes, assets and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static List<GameObject> all = new List<GameObject>();
		static List<GameObject> pending = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<string> sceneOrder = new List<string>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int buildDepth, assetMode;
		internal static string pendingScene;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static string prefsPath;
		public static bool quitRequested;
		public static List<string> openedUrls = new List<string>();
		public static List<string> errors = new List<string>();

		public static void Reset()
		{
			foreach (GameObject go in all) Kill(go);
			all.Clear(); pending.Clear(); scenes.Clear(); sceneOrder.Clear(); assets.Clear();
			destroyQueue.Clear(); coroutines.Clear(); openedUrls.Clear(); errors.Clear();
			buildDepth = assetMode = 0;
			pendingScene = null;
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			Physics2D.contacts.Clear();
			PlayerPrefs.Unload();
			Application.loadedLevelName = string.Empty;
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

		public static void BuildAssets(Action build)
		{
			assetMode++;
			try { build(); } finally { assetMode--; }
		}

		public static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject go in Live())
				if (go.transform.parent == null) yield return go;
		}

		public static void LoadScene(string name)
		{
			pendingScene = null;
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in Live())
				if (!go.transform.root.gameObject.keep) Kill(go);
			all.RemoveAll(g => g.destroyed);
			destroyQueue.Clear();
			Physics2D.contacts.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			buildDepth++;
			try { build(); } finally { buildDepth--; }
			Flush();
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy) Call(b, "OnLevelWasLoaded", new object[] { Application.loadedLevel });
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !quitRequested; i++) Frame();
		}

		public static void Frame()
		{
			Input.BeginFrame();
			Time.Advance();
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (!b.awoken || b.started || !b.isActiveAndEnabled) continue;
					b.started = any = true;
					Call(b, "Start", null);
				}
				if (!any) break;
			}
			// Physics runs once per frame with the scaled frame time, and FixedUpdate and
			// LateUpdate are never called; Unity steps physics on its fixed timestep and calls
			// both.
			if (Time.deltaTime > 0) Physics2D.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled) Call(b, "Update", null);
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.frame < Time.frameCount && Time.time >= co.resumeAt && (co.waitFor == null || co.waitFor.done)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o.destroyed) continue;
					GameObject go = o as GameObject;
					if (go != null)
					{
						if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
						Kill(go);
					}
					else if (o is Component)
					{
						((Component)o).gameObject.components.Remove((Component)o);
						o.destroyed = true;
					}
					else o.destroyed = true;
				}
				all.RemoveAll(g => g.destroyed);
			}
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go.components)
			{
				// Destroying sends OnDestroy without sending OnDisable first, unlike Unity, which
				// disables an enabled behaviour before destroying it.
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !go.isAsset) Call(c, "OnDestroy", null);
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		internal static List<GameObject> Live()
		{
			return all.FindAll(g => !g.destroyed);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Created(GameObject go)
		{
			all.Add(go);
			if (buildDepth > 0) pending.Add(go);
		}

		static void Flush()
		{
			if (buildDepth > 0) return;
			GameObject[] list = pending.ToArray();
			pending.Clear();
			foreach (GameObject go in list)
				if (!go.destroyed && go.activeInHierarchy) Activate(go);
		}

		internal static void Activate(GameObject go)
		{
			if (buildDepth > 0)
			{
				if (!pending.Contains(go)) pending.Add(go);
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed || !go.activeInHierarchy) continue;
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
				if (b.enabled && go.activeInHierarchy) Enable(b);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components)
			{
				Behaviour b = c as Behaviour;
				if (b != null) Disable(b);
			}
			foreach (Coroutine co in coroutines)
				if (co.owner != null && co.owner.gameObject == go) co.done = true;
			foreach (Transform child in go.transform.children) Deactivate(child.gameObject);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.onEnableSent) return;
			b.onEnableSent = true;
			Call(b, "OnEnable", null);
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.onEnableSent) return;
			b.onEnableSent = false;
			Call(b, "OnDisable", null);
		}

		internal static bool Call(Component target, string name, object[] args)
		{
			if (!(target is MonoBehaviour)) return false;
			int count = args == null ? 0 : args.Length;
			Type type = target.GetType();
			string key = type.FullName + ":" + name + ":" + count;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == count) { method = m; break; }
				methods[key] = method;
			}
			if (method == null) return false;
			try
			{
				object result = method.Invoke(target, args);
				// Any message that returns an IEnumerator is started as a coroutine, Update and
				// Awake included; Unity does this only for Start and event messages.
				if (result is IEnumerator) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void Step(Coroutine co)
		{
			co.frame = Time.frameCount;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { co.stack.Push((IEnumerator)current); continue; }
				co.waitFor = current as Coroutine;
				co.resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
				return;
			}
		}

		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			buildDepth++;
			GameObject copy;
			try
			{
				copy = CloneObject(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				if (place != null) place(copy.transform);
			}
			finally { buildDepth--; }
			Flush();
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.m_Active = source.activeSelf;
			if (source.transform.GetType() != typeof(Transform)) go.AddComponent(source.transform.GetType());
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneObject(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public or SerializeField fields that are neither readonly nor
					// NonSerialized are copied, and generic lists are copied element by element.
					// Other reference values, such as serializable class instances, are shared
					// between original and clone here, whereas Unity deep-copies them.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					f.SetValue(target, Remap(f.GetValue(source), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object found;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out found) ? found : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		public static void KeyDown(KeyCode key) { Input.Queue(() => Input.SetKey(key, true)); }
		public static void KeyUp(KeyCode key) { Input.Queue(() => Input.SetKey(key, false)); }
		public static void MouseDown(float x, float y) { Input.Queue(() => Input.SetMouse(x, y, true)); }
		public static void MouseUp(float x, float y) { Input.Queue(() => Input.SetMouse(x, y, false)); }
		public static void MouseMove(float x, float y) { Input.Queue(() => Input.mousePosition = new Vector3(x, y, 0)); }
		public static void Touch(int fingerId, TouchPhase phase, float x, float y) { Input.Queue(() => Input.SetTouch(fingerId, phase, x, y)); }
		public static void Tilt(float x) { Input.Queue(() => Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z)); }
	}
}
