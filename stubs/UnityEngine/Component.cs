// Stand-in for Unity's UnityEngine.Component: something attached to a GameObject; forwards the
// GameObject's shortcuts (transform, tag, GetComponent...) and the old camera one.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject != null ? m_gameObject.transform : null; }
		}

		public override string name
		{
			get { return m_gameObject != null ? m_gameObject.name : m_name; }
			set
			{
				if (m_gameObject != null)
				{
					m_gameObject.name = value;
				}
				else
				{
					m_name = value;
				}
			}
		}

		/// <summary>
		/// Read-only here; in Unity, Component.tag can also be set, which sets the tag of its
		/// GameObject.
		/// </summary>
		public string tag
		{
			get { return m_gameObject.tag; }
		}

		public Camera camera
		{
			get { return m_gameObject.camera; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}
}
