// Part of the Unity engine stand-in (no Unity type of its own): the scene. It keeps the objects and scripts
// that are in the scene, delivers Awake/OnEnable/OnDisable/OnDestroy as objects come and go, adds
// components (honouring [RequireComponent]), copies objects for Instantiate, destroys them (deferred or
// now), and makes the blank parts of the blank scene: a child, a root object or a component that the code
// asks for and is not there, and the unset inspector fields of scripts on blank objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Scene
	{
		/// <summary>Objects in the scene, in the order they entered it.</summary>
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>Scripts in the scene, in the order they were added (the order of their messages).</summary>
		internal static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
		private static readonly List<Object> s_pendingDestroy = new List<Object>();

		// ---- entering the scene and lifecycle ---------------------------------------------------

		/// <summary>Puts an object and its children in the scene; active scripts get Awake and OnEnable.</summary>
		internal static void Enter(GameObject go)
		{
			foreach (Transform t in go.m_transform.Subtree())
			{
				GameObject g = t.m_gameObject;
				if (g.m_inScene)
				{
					continue;
				}
				g.m_inScene = true;
				Objects.Add(g);
				foreach (Component c in g.m_components)
				{
					if (c is MonoBehaviour mb)
					{
						Scripts.Add(mb);
					}
				}
			}
			Refresh(go);
		}

		/// <summary>Brings the scripts of an object and its children in line with their active/enabled state.</summary>
		internal static void Refresh(GameObject go)
		{
			if (!go.m_inScene)
			{
				return;
			}
			foreach (Transform t in go.m_transform.Subtree())
			{
				foreach (Component c in t.m_gameObject.m_components.ToArray())
				{
					if (c is MonoBehaviour mb)
					{
						Sync(mb);
					}
				}
			}
		}

		private static void Sync(MonoBehaviour mb)
		{
			GameObject go = mb.m_gameObject;
			if (mb.m_destroyed || go == null || !go.m_inScene)
			{
				return;
			}
			if (!mb.m_awoken && go.activeInHierarchy)
			{
				mb.m_awoken = true;
				Messages.Call(mb, "Awake");
				if (mb.m_destroyed)
				{
					return;
				}
			}
			bool live = mb.m_awoken && mb.m_enabled && go.activeInHierarchy;
			if (live && !mb.m_live)
			{
				mb.m_live = true;
				Messages.Call(mb, "OnEnable");
			}
			else if (!live && mb.m_live)
			{
				mb.m_live = false;
				Messages.Call(mb, "OnDisable");
			}
			if (!go.activeInHierarchy)
			{
				Coroutines.StopOwner(mb);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb)
			{
				Sync(mb);
			}
		}

		internal static void Reparented(GameObject go)
		{
			Transform parent = go.m_transform.m_parent;
			if (parent != null && parent.m_gameObject.m_inScene && !go.m_inScene)
			{
				Enter(go);
			}
			else
			{
				Refresh(go);
			}
		}

		// ---- components -------------------------------------------------------------------------

		internal static bool CanMakeBlank(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
				&& type != typeof(Transform) && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform))
			{
				return go.m_transform;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type req = rc.m_Type0;
				if (req != null && req != type && go.FindComponent(req) == null && !req.IsAbstract)
				{
					AddComponent(go, req);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (go.m_blank)
			{
				FillInspectorFields(c);
			}
			if (c is MonoBehaviour mb && go.m_inScene)
			{
				Scripts.Add(mb);
				Sync(mb);
			}
			return c;
		}

		// ---- blank parts ------------------------------------------------------------------------

		internal static GameObject MakeBlank(string name)
		{
			return new GameObject(name, false, true);
		}

		/// <summary>A blank child of that name under parent (it enters the scene with its parent).</summary>
		internal static Transform MakeBlankChild(Transform parent, string name)
		{
			GameObject child = MakeBlank(name);
			child.m_layer = parent.m_gameObject.m_layer;
			child.m_transform.SetParent(parent, false);
			return child.m_transform;
		}

		/// <summary>GameObject.Find miss: a blank root object of that name.</summary>
		internal static GameObject MakeBlankRoot(string name)
		{
			GameObject root = MakeBlank(name);
			Enter(root);
			return root;
		}

		private static readonly Assembly s_standIns = typeof(Object).Assembly;
		private static readonly List<Type> s_filling = new List<Type>();

		/// <summary>The inspector fields of a script: public or [SerializeField], not [NonSerialized] or
		/// [HideInInspector], declared by the program's scripts (the stand-ins of outside code keep their own).</summary>
		private static IEnumerable<FieldInfo> InspectorFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != s_standIns; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), true))
					{
						continue;
					}
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
					{
						yield return f;
					}
				}
			}
		}

		private static bool IsSceneRefType(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		/// <summary>Gives each unset GameObject/Component inspector field of a script on a blank object a blank
		/// child named after the field; an unset (or empty) array of them gets three, named field0..2. (Lists are
		/// left alone: scripts use them as their own containers.)</summary>
		internal static void FillInspectorFields(Component c)
		{
			Type type = c.GetType();
			if (s_filling.Contains(type) || s_filling.Count > 4)
			{
				return;
			}
			s_filling.Add(type);
			try
			{
				foreach (FieldInfo f in InspectorFields(type))
				{
					Type ft = f.FieldType;
					object value = f.GetValue(c);
					if (IsSceneRefType(ft))
					{
						if (!(value is Object o) || !Object.IsAlive(o))
						{
							f.SetValue(c, BlankRef(c.transform, f.Name, ft));
						}
					}
					else if (ft.IsArray && IsSceneRefType(ft.GetElementType()))
					{
						Array arr = value as Array;
						if (arr == null || arr.Length == 0)
						{
							Type et = ft.GetElementType();
							arr = Array.CreateInstance(et, 3);
							for (int i = 0; i < 3; i++)
							{
								arr.SetValue(BlankRef(c.transform, f.Name + i, et), i);
							}
							f.SetValue(c, arr);
						}
					}
				}
			}
			finally
			{
				s_filling.Remove(type);
			}
		}

		private static object BlankRef(Transform parent, string name, Type type)
		{
			Transform child = null;
			foreach (Transform t in parent.m_children)
			{
				if (t.m_gameObject.name == name)
				{
					child = t;
					break;
				}
			}
			if (child == null)
			{
				child = MakeBlankChild(parent, name);
			}
			if (type == typeof(GameObject))
			{
				return child.m_gameObject;
			}
			return child.m_gameObject.GetComponent(type);
		}

		// ---- finding ----------------------------------------------------------------------------

		internal static GameObject FindByName(string name)
		{
			foreach (GameObject g in Objects)
			{
				if (!g.m_destroyed && g.name == name && g.activeInHierarchy)
				{
					return g;
				}
			}
			return null;
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Objects)
			{
				if (g.m_destroyed || !g.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(g))
				{
					found.Add(g);
					continue;
				}
				foreach (Component c in g.m_components)
				{
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
					{
						found.Add(c);
					}
				}
			}
			return found;
		}

		// ---- Instantiate ------------------------------------------------------------------------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// The scripts instantiate prefabs and objects only (GameObjects).
			GameObject source = original as GameObject;
			if (!Object.IsAlive(source))
			{
				throw new ArgumentException("Instantiate: the original is not a live GameObject");
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy = CloneTree(source, map, sources);
			foreach (Component src in sources)
			{
				CopyFields(src, (Component)map[src], map);
			}
			copy.m_name = source.name + "(Clone)";
			Transform ct = copy.m_transform;
			ct.m_localPosition = position ?? source.m_transform.position;
			ct.m_localRotation = rotation ?? source.m_transform.rotation;
			ct.m_localScale = source.m_transform.m_localScale;
			foreach (Transform t in ct.Subtree())
			{
				if (t.m_gameObject.m_blank)
				{
					foreach (Component c in t.m_gameObject.m_components.ToArray())
					{
						if (c is MonoBehaviour)
						{
							FillInspectorFields(c);
						}
					}
				}
			}
			Enter(copy);
			return copy;
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, false, source.m_blank);
			copy.m_activeSelf = source.m_activeSelf;
			copy.m_tag = source.m_tag;
			copy.m_layer = source.m_layer;
			map[source] = copy;
			Transform st = source.m_transform, ct = copy.m_transform;
			map[st] = ct;
			ct.m_localPosition = st.m_localPosition;
			ct.m_localRotation = st.m_localRotation;
			ct.m_localScale = st.m_localScale;
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_gameObject = copy;
				if (c is Behaviour b)
				{
					((Behaviour)cc).m_enabled = b.m_enabled;
				}
				copy.m_components.Add(cc);
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in st.m_children)
			{
				if (child.m_destroyed)
				{
					continue;
				}
				GameObject cchild = CloneTree(child.m_gameObject, map, sources);
				cchild.m_transform.m_parent = ct;
				ct.m_children.Add(cchild.m_transform);
			}
			return copy;
		}

		private static readonly Dictionary<Type, FieldInfo[]> s_copyFields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Instantiate copies, as Unity serializes them: public or [SerializeField]
		/// fields (any field of a stand-in of outside code), not [NonSerialized] or readonly, of a type Unity
		/// serializes.</summary>
		private static FieldInfo[] CopiedFields(Type type)
		{
			FieldInfo[] fields;
			if (s_copyFields.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !Serialized(f.FieldType))
					{
						continue;
					}
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == s_standIns)
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			s_copyFields[type] = fields;
			return fields;
		}

		/// <summary>Types Unity serializes: plain values, structs, engine objects, one-dimensional arrays and
		/// List&lt;T&gt; of those, and [Serializable] classes (the stand-ins' own classes count as such).</summary>
		private static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			}
			if (t.IsGenericType)
			{
				return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object) || (t.Namespace ?? "").StartsWith("System"))
			{
				return false;
			}
			return t.Assembly == s_standIns || t.IsSerializable;
		}

		private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in CopiedFields(src.GetType()))
			{
				f.SetValue(dst, Remap(f.GetValue(src), map, 0));
			}
		}

		/// <summary>A reference into the copied hierarchy points at the copy's counterpart; arrays, lists and
		/// [Serializable] class instances are copied (Unity copies serialized data, nested up to 7 levels), with
		/// their references re-pointed.</summary>
		private static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 7)
			{
				return value;
			}
			if (value is Object o)
			{
				Object r;
				return map.TryGetValue(o, out r) ? r : value;
			}
			if (value is Array arr)
			{
				Array copy = (Array)arr.Clone();
				if (!arr.GetType().GetElementType().IsValueType && arr.Rank == 1)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
					}
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map, depth + 1));
				}
				return copy;
			}
			Type t = value.GetType();
			if (t.IsClass && t != typeof(string) && Serialized(t))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in CopiedFields(t))
				{
					f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			return value;
		}

		// ---- Destroy ----------------------------------------------------------------------------

		internal static void Destroy(Object obj)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			s_pendingDestroy.Add(obj);
		}

		/// <summary>End of frame: destroys what Destroy asked for.</summary>
		internal static void ProcessPendingDestroys()
		{
			Object[] due = s_pendingDestroy.ToArray();
			s_pendingDestroy.Clear();
			foreach (Object o in due)
			{
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			if (obj is GameObject go)
			{
				DestroyGameObject(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && c.m_gameObject.m_inScene)
				{
					if (mb.m_live)
					{
						mb.m_live = false;
						Messages.Call(mb, "OnDisable");
					}
					if (mb.m_awoken)
					{
						Messages.Call(mb, "OnDestroy");
					}
				}
				RemoveRef(c.m_gameObject.m_components, c);
				Retire(c);
			}
			else
			{
				obj.m_destroyed = true;
			}
		}

		private static void DestroyGameObject(GameObject go)
		{
			List<Transform> subtree = go.m_transform.Subtree();
			if (go.m_inScene)
			{
				foreach (Transform t in subtree)
				{
					foreach (Component c in t.m_gameObject.m_components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_live && !mb.m_destroyed)
						{
							mb.m_live = false;
							Messages.Call(mb, "OnDisable");
						}
					}
				}
				foreach (Transform t in subtree)
				{
					foreach (Component c in t.m_gameObject.m_components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
						{
							Messages.Call(mb, "OnDestroy");
						}
					}
				}
			}
			Transform parent = go.m_transform.m_parent;
			if (parent != null)
			{
				RemoveRef(parent.m_children, go.m_transform);
			}
			foreach (Transform t in subtree)
			{
				GameObject g = t.m_gameObject;
				foreach (Component c in g.m_components)
				{
					Retire(c);
				}
				RemoveRef(Objects, g);
				g.m_destroyed = true;
				g.m_inScene = false;
			}
		}

		private static void Retire(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				mb.m_live = false;
				RemoveRef(Scripts, mb);
				Coroutines.StopOwner(mb);
			}
		}

		/// <summary>List.Remove by reference (Object.Equals treats every destroyed object as null).</summary>
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0)
			{
				list.RemoveAt(i);
			}
		}

		/// <summary>Empties the scene without any message.</summary>
		internal static void Clear()
		{
			foreach (GameObject g in Objects)
			{
				g.m_destroyed = true;
				g.m_inScene = false;
				foreach (Component c in g.m_components)
				{
					c.m_destroyed = true;
				}
			}
			Objects.Clear();
			Scripts.Clear();
			s_pendingDestroy.Clear();
			Coroutines.All.Clear();
		}
	}
}
