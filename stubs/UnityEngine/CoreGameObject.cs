// Stand-in for Unity's engine: GameObject, its components and the scene's root list (headless).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		internal bool m_dontDestroyOnLoad;
		private Transform m_transform;
		private string m_tag = "Untagged";

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
			: this(name, typeof(Transform), false)
		{
		}

		public GameObject(string name, params Type[] components)
			: this(name, Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), false)
		{
			foreach (Type t in components)
			{
				if (!typeof(Transform).IsAssignableFrom(t))
				{
					AddComponent(t);
				}
			}
		}

		internal GameObject(string name, Type transformType, bool asAsset)
		{
			this.name = name;
			m_isAsset = asAsset;
			m_transform = (Transform)Activator.CreateInstance(transformType, true);
			AttachComponentRaw(m_transform);
			if (!asAsset)
			{
				SceneRegistry.AddRoot(this);
			}
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_tag; }
			set { m_tag = value ?? "Untagged"; }
		}

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_isDestroyed)
				{
					return false;
				}
				Transform p = m_transform.m_parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		internal bool IsInScene
		{
			get
			{
				GameObject root = m_transform.root.gameObject;
				return !root.m_isAsset && !root.m_isDestroyed;
			}
		}

		internal bool IsLive
		{
			get { return activeInHierarchy && IsInScene; }
		}

		public void SetActive(bool value)
		{
			if (m_isDestroyed || m_activeSelf == value)
			{
				return;
			}
			m_activeSelf = value;
			RefreshLifecycleTree();
		}

		internal void AttachComponentRaw(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				EngineLoop.Register(mb);
			}
		}

		internal void RefreshLifecycleTree()
		{
			List<GameObject> nodes = new List<GameObject>();
			CollectTree(nodes);
			foreach (GameObject go in nodes)
			{
				if (go.m_isDestroyed)
				{
					continue;
				}
				if (!go.IsLive)
				{
					EngineLoop.StopCoroutinesOf(go);
				}
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						mb.RefreshLifecycle();
					}
				}
			}
		}

		internal void CollectTree(List<GameObject> nodes)
		{
			nodes.Add(this);
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				child.gameObject.CollectTree(nodes);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (m_isDestroyed || componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType.ContainsGenericParameters)
			{
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return ReplaceTransform(componentType);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponentRaw(c);
			BlankFields.Fill(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.RefreshLifecycle();
			}
			return c;
		}

		private Transform ReplaceTransform(Type transformType)
		{
			if (transformType.IsInstanceOfType(m_transform))
			{
				return m_transform;
			}
			Transform old = m_transform;
			Transform fresh = (Transform)Activator.CreateInstance(transformType, true);
			fresh.m_gameObject = this;
			fresh.m_localPosition = old.m_localPosition;
			fresh.m_localRotation = old.m_localRotation;
			fresh.m_localScale = old.m_localScale;
			fresh.m_parent = old.m_parent;
			fresh.m_children.AddRange(old.m_children);
			foreach (Transform child in fresh.m_children)
			{
				child.m_parent = fresh;
			}
			if (old.m_parent != null)
			{
				int index = old.m_parent.m_children.IndexOf(old);
				old.m_parent.m_children[index] = fresh;
			}
			old.m_children.Clear();
			old.m_parent = null;
			m_components[0] = fresh;
			m_transform = fresh;
			return fresh;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_isDestroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		internal static bool CanAutoAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			if (m_isDestroyed || type == null)
			{
				return null;
			}
			Component c = FindComponent(type);
			// Unity returns null when no component matches, but this stub adds a new component of
			// any concrete component type that is missing.
			if (c == null && CanAutoAdd(type))
			{
				c = AddComponent(type);
			}
			return c;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
			{
				if (!c.m_isDestroyed && c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (m_isDestroyed)
			{
				return null;
			}
			List<Component> found = new List<Component>();
			CollectComponents(type, includeInactive, found, true);
			if (found.Count > 0)
			{
				return found[0];
			}
			// As in GetComponent, a missing concrete component type is added here instead of
			// returning null as Unity does.
			if (CanAutoAdd(type))
			{
				return AddComponent(type);
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectComponents(typeof(T), includeInactive, found, false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectComponents(type, includeInactive, found, false);
			return found.ToArray();
		}

		private void CollectComponents(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (m_isDestroyed || (!includeInactive && !activeInHierarchy))
			{
				return;
			}
			foreach (Component c in m_components)
			{
				if (!c.m_isDestroyed && type.IsInstanceOfType(c))
				{
					found.Add(c);
					if (firstOnly)
					{
						return;
					}
				}
			}
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				child.gameObject.CollectComponents(type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0)
				{
					return;
				}
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messaging.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			if (name.IndexOf('/') >= 0)
			{
				bool fromRoot = name.StartsWith("/");
				string path = name.Trim('/');
				foreach (GameObject go in SceneRegistry.AllLiveObjects())
				{
					if (!go.activeInHierarchy)
					{
						continue;
					}
					string full = SceneRegistry.PathOf(go);
					if (full == path || (!fromRoot && full.EndsWith("/" + path)))
					{
						return go;
					}
				}
				return null;
			}
			foreach (GameObject go in SceneRegistry.AllLiveObjects())
			{
				if (go.activeInHierarchy && go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted here, and an unknown tag just finds nothing, whereas
			// Unity throws when the tag is not defined.
			foreach (GameObject go in SceneRegistry.AllLiveObjects())
			{
				if (go.activeInHierarchy && go.m_tag == tag)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	internal static class SceneRegistry
	{
		internal static readonly List<GameObject> s_roots = new List<GameObject>();

		internal static void AddRoot(GameObject go)
		{
			if (!s_roots.Contains(go))
			{
				s_roots.Add(go);
			}
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_roots.Remove(go);
		}

		internal static IEnumerable<GameObject> AllLiveObjects()
		{
			foreach (GameObject root in s_roots.ToArray())
			{
				if (root.m_isDestroyed || root.m_isAsset)
				{
					continue;
				}
				List<GameObject> nodes = new List<GameObject>();
				root.CollectTree(nodes);
				foreach (GameObject go in nodes)
				{
					if (!go.m_isDestroyed)
					{
						yield return go;
					}
				}
			}
		}

		internal static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.m_parent; t != null; t = t.m_parent)
			{
				path = t.gameObject.name + "/" + path;
			}
			return path;
		}
	}

	internal static class Messaging
	{
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] methods;
			if (s_cache.TryGetValue(key, out methods))
			{
				return methods;
			}
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
					{
						list.Add(m);
					}
				}
				if (list.Count > 0)
				{
					break;
				}
			}
			methods = list.ToArray();
			s_cache[key] = methods;
			return methods;
		}

		internal static bool Send(GameObject go, string methodName, object value)
		{
			if (go == null || go.m_isDestroyed || !go.activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c.m_isDestroyed || !(c is MonoBehaviour))
				{
					continue;
				}
				MethodInfo m = Pick(FindMethods(c.GetType(), methodName), value);
				if (m == null)
				{
					continue;
				}
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args;
				if (ps.Length == 0)
				{
					args = new object[0];
				}
				else
				{
					object arg = value;
					if (arg == null && ps[0].ParameterType.IsValueType)
					{
						arg = Activator.CreateInstance(ps[0].ParameterType);
					}
					args = new object[] { arg };
				}
				EngineLoop.SafeInvoke(c, m, args);
			}
			return received;
		}

		private static MethodInfo Pick(MethodInfo[] methods, object value)
		{
			MethodInfo withArg = null;
			MethodInfo noArg = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					noArg = noArg ?? m;
				}
				else if (value == null || ps[0].ParameterType.IsInstanceOfType(value))
				{
					withArg = withArg ?? m;
				}
			}
			if (value != null)
			{
				return withArg ?? noArg;
			}
			return noArg ?? withArg;
		}
	}

	internal static class BlankFields
	{
		private static readonly Assembly s_stubs = typeof(GameObject).Assembly;

		internal static void Fill(Component c)
		{
			Type type = c.GetType();
			if (type.Assembly == s_stubs)
			{
				return;
			}
			for (Type t = type; t != null && t.Assembly != s_stubs; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null)
					{
						continue;
					}
					if (f.GetValue(c) != null)
					{
						continue;
					}
					object value = MakeBlank(c, f.FieldType, f.Name);
					if (value != null)
					{
						f.SetValue(c, value);
					}
				}
			}
		}

		private static object MakeBlank(Component owner, Type ft, string fieldName)
		{
			if (ft == typeof(string))
			{
				return "";
			}
			if (ft.IsArray && ft.GetArrayRank() == 1)
			{
				return Array.CreateInstance(ft.GetElementType(), 0);
			}
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(ft);
			}
			if (ft.Assembly != s_stubs)
			{
				return null;
			}
			if (ft == typeof(AnimationCurve))
			{
				return new AnimationCurve();
			}
			// Unity leaves unassigned GameObject, Transform and component references null, but
			// this stub builds a child object named after the field and fills the reference with
			// it.
			if (ft == typeof(GameObject))
			{
				return MakeChild(owner, fieldName, typeof(Transform));
			}
			if (typeof(Transform).IsAssignableFrom(ft))
			{
				return MakeChild(owner, fieldName, ft).transform;
			}
			if (typeof(Component).IsAssignableFrom(ft) && GameObject.CanAutoAdd(ft))
			{
				GameObject child = MakeChild(owner, fieldName, typeof(Transform));
				return child.AddComponent(ft);
			}
			return null;
		}

		private static GameObject MakeChild(Component owner, string fieldName, Type transformType)
		{
			GameObject child = new GameObject(fieldName, transformType, true);
			child.m_isAsset = false;
			child.transform.SetParentCore(owner.transform, false, false);
			return child;
		}
	}
}
