// Stand-in for Unity's UnityEngine.Transform: position, rotation and scale of an object and its place in
// the hierarchy. Local TRS is stored; world values are composed through the parents (full TRS).
// Find/FindChild take a child name or an "a/b" path; on a blank object a missing child is made blank.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps only local position, rotation and scale plus parent and child links; world position,
	/// rotation, lossyScale and the point conversions are recomputed up the parent chain on every
	/// access. SetParent throws on a cycle, moves the child between the parents' child lists and,
	/// when the world pose should stay, rewrites the local values from the saved world ones,
	/// dividing by the new parent's lossyScale with zero components giving zero.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
		[NonSerialized] internal Vector3 m_localPosition = Vector3.zero;
		[NonSerialized] internal Quaternion m_localRotation = Quaternion.identity;
		[NonSerialized] internal Vector3 m_localScale = Vector3.one;

		internal Transform()
		{
		}

		// ---- local ------------------------------------------------------------------------------

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value.Normalized(); }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		// ---- world ------------------------------------------------------------------------------

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = m_localRotation * Vector3.Scale(m_localScale, position) + m_localPosition;
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = m_parent == null ? position : m_parent.InverseTransformPoint(position);
			return Vector3.Scale(Quaternion.Inverse(m_localRotation) * (p - m_localPosition), Vector3.Reciprocal(m_localScale));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		/// <summary>Turns angle degrees around axis, in the object's own space.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f)
			{
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}

		// ---- hierarchy --------------------------------------------------------------------------

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_parent)
			{
				return;
			}
			for (Transform t = parent; t != null; t = t.m_parent)
			{
				if (t == this)
				{
					throw new InvalidOperationException("Cannot make a transform a child of itself.");
				}
			}
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null)
			{
				Scene.RemoveRef(m_parent.m_children, this);
			}
			m_parent = parent;
			if (parent != null)
			{
				parent.m_children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = Vector3.Scale(scale, Vector3.Reciprocal(ps));
			}
			Scene.Reparented(m_gameObject);
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return m_children[index];
		}

		/// <summary>Direct child by name, or a path "a/b"; a blank object makes a missing child blank.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in t.m_children)
				{
					if (child.m_gameObject.name == part && !child.m_destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					if (!t.m_gameObject.m_blank)
					{
						return null;
					}
					next = Scene.MakeBlankChild(t, part);
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		/// <summary>This transform and every descendant, parents before children.</summary>
		internal List<Transform> Subtree()
		{
			List<Transform> list = new List<Transform>();
			AddSubtree(list);
			return list;
		}

		private void AddSubtree(List<Transform> list)
		{
			list.Add(this);
			foreach (Transform child in m_children)
			{
				child.AddSubtree(list);
			}
		}
	}
}
