// Stand-in for Unity's engine: the base Object (names, null semantics, Instantiate, Destroy) headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public class Object
	{
		private string m_objectName = "";
		internal bool m_isDestroyed;
		private static int s_nextInstanceId = 1;
		private readonly int m_instanceId;

		public Object()
		{
			m_instanceId = s_nextInstanceId++;
		}

		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return m_objectName;
		}

		internal virtual void SetObjectName(string value)
		{
			m_objectName = value ?? "";
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsAlive(Object o)
		{
			return (object)o != null && !o.m_isDestroyed;
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a);
			bool aliveB = IsAlive(b);
			if (!aliveA && !aliveB)
			{
				return true;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_instanceId;
		}

		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_isDestroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return InstantiateCore(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return InstantiateCore(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)InstantiateCore(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)InstantiateCore(original, true, position, rotation);
		}

		private static Object InstantiateCore(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (!IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject sourceGo = original as GameObject;
			Component sourceComp = original as Component;
			if (sourceComp != null)
			{
				sourceGo = sourceComp.gameObject;
			}
			if (sourceGo == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject clone = Cloning.CloneHierarchy(sourceGo, setPose, position, rotation);
			if (sourceComp != null)
			{
				int index = sourceGo.m_components.IndexOf(sourceComp);
				return clone.m_components[index];
			}
			return clone;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			EngineLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (!IsAlive(target))
			{
				return;
			}
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.m_dontDestroyOnLoad = true;
			}
		}
	}

	internal static class Cloning
	{
		private static readonly Dictionary<Type, List<FieldInfo>> s_fieldCache = new Dictionary<Type, List<FieldInfo>>();

		internal static GameObject CloneHierarchy(GameObject source, bool setPose, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneNode(source, map, pairs);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			clone.m_isAsset = false;
			SceneRegistry.AddRoot(clone);
			if (setPose)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			clone.RefreshLifecycleTree();
			return clone;
		}

		private static GameObject CloneNode(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject clone = new GameObject(source.name, source.transform.GetType(), true);
			clone.m_activeSelf = source.m_activeSelf;
			clone.tag = source.tag;
			clone.layer = source.layer;
			map[source] = clone;
			Transform st = source.transform;
			Transform ct = clone.transform;
			map[st] = ct;
			pairs.Add(new KeyValuePair<Component, Component>(st, ct));
			for (int i = 1; i < source.m_components.Count; i++)
			{
				Component sc = source.m_components[i];
				if (sc.m_isDestroyed)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
				clone.AttachComponentRaw(cc);
				map[sc] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(sc, cc));
			}
			foreach (Transform child in st.m_children)
			{
				if (child.m_isDestroyed)
				{
					continue;
				}
				GameObject childClone = CloneNode(child.gameObject, map, pairs);
				childClone.transform.SetParentCore(ct, false, false);
			}
			return clone;
		}

		private static List<FieldInfo> GetCopyableFields(Type type)
		{
			List<FieldInfo> list;
			if (s_fieldCache.TryGetValue(type, out list))
			{
				return list;
			}
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly)
					{
						continue;
					}
					list.Add(f);
				}
			}
			s_fieldCache[type] = list;
			return list;
		}

		private static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
		{
			Behaviour sb = source as Behaviour;
			if (sb != null)
			{
				((Behaviour)clone).m_enabled = sb.m_enabled;
			}
			Transform stf = source as Transform;
			if (stf != null)
			{
				Transform ctf = (Transform)clone;
				ctf.m_localPosition = stf.m_localPosition;
				ctf.m_localRotation = stf.m_localRotation;
				ctf.m_localScale = stf.m_localScale;
			}
			foreach (FieldInfo f in GetCopyableFields(source.GetType()))
			{
				f.SetValue(clone, CopyValue(f.GetValue(source), map));
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
			{
				return null;
			}
			Object uo = value as Object;
			if (uo != null)
			{
				Object mapped;
				if (map.TryGetValue(uo, out mapped))
				{
					return mapped;
				}
				return value;
			}
			Array arr = value as Array;
			if (arr != null && arr.Rank == 1)
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					copy.SetValue(MapElement(arr.GetValue(i), map), i);
				}
				return copy;
			}
			Type vt = value.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList copy = (IList)Activator.CreateInstance(vt);
				foreach (object item in src)
				{
					copy.Add(MapElement(item, map));
				}
				return copy;
			}
			return value;
		}

		private static object MapElement(object item, Dictionary<Object, Object> map)
		{
			Object uo = item as Object;
			Object mapped;
			if (uo != null && map.TryGetValue(uo, out mapped))
			{
				return mapped;
			}
			return item;
		}
	}
}
