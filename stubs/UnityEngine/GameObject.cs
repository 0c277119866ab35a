// Stand-in for Unity's UnityEngine.GameObject: a named node of the scene with a Transform and components,
// active state (SetActive delivers OnEnable/OnDisable), tag and layer, GetComponent/AddComponent,
// SendMessage and GameObject.Find. Objects the stand-in makes blank (prefab copies, missing children,
// GameObject.Find misses) make a missing component on first GetComponent (see Scene.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_components = new List<Component>();
		[NonSerialized] internal Transform m_transform;
		[NonSerialized] internal bool m_activeSelf = true;
		[NonSerialized] internal string m_tag = "Untagged";
		[NonSerialized] internal int m_layer;
		[NonSerialized] internal bool m_inScene;
		[NonSerialized] internal bool m_blank;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true, false)
		{
		}

		internal GameObject(string name, bool inScene, bool blank)
		{
			m_name = name;
			m_blank = blank;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene)
			{
				Scene.Enter(this);
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
				{
					if (!t.m_gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			m_activeSelf = value;
			Scene.Refresh(this);
		}

		public string tag
		{
			get { return m_tag; }
			set
			{
				if (value != "Untagged" && !TagManager.Tags.Contains(value))
				{
					throw new UnityException("Tag: " + value + " is not defined.");
				}
				m_tag = value;
			}
		}

		public int layer
		{
			get { return m_layer; }
			set
			{
				if (value < 0 || value > 31)
				{
					throw new ArgumentException("layer " + value + " is not 0..31");
				}
				m_layer = value;
			}
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		// ---- components -------------------------------------------------------------------------

		public Component AddComponent(Type componentType)
		{
			return Scene.AddComponent(this, componentType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Scene.AddComponent(this, typeof(T));
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// Unity's GetComponent gives null for a missing component. In this stub, a blank
			// object instead gets that component made and added when Scene.CanMakeBlank allows the
			// type, so later lookups find that same instance.
			if (c == null && m_blank && Scene.CanMakeBlank(type))
			{
				c = Scene.AddComponent(this, type);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return m_components.FindAll(c => c is T && !c.m_destroyed).ConvertAll(c => (T)(object)c).ToArray();
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> into)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
				{
					into.Add(c);
				}
			}
			foreach (Transform child in m_transform.m_children)
			{
				child.m_gameObject.CollectInChildren(type, includeInactive, into);
			}
		}

		/// <summary>On a blank object, a component found nowhere below is made on the object itself.</summary>
		public T GetComponentInChildren<T>()
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), false, found);
			if (found.Count == 0 && m_blank && Scene.CanMakeBlank(typeof(T)))
			{
				return (T)(object)Scene.AddComponent(this, typeof(T));
			}
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			return found.ConvertAll(c => (T)(object)c).ToArray();
		}

		// ---- messages ---------------------------------------------------------------------------

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ---- finding ----------------------------------------------------------------------------

		/// <summary>Finds an active object of the scene by name; in the blank scene a name that is not
		/// there is made as a blank root object.</summary>
		public static GameObject Find(string name)
		{
			GameObject found = Scene.FindByName(name);
			if (found == null)
			{
				// Unity's GameObject.Find gives null for a name it does not find. This stub
				// instead makes a blank root object with that name.
				found = Scene.MakeBlankRoot(name);
			}
			return found;
		}
	}
}
