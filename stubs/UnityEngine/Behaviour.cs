// Stand-in for Unity's UnityEngine.Behaviour: a Component that can be enabled or disabled.
// For scripts, enabling/disabling while the object is active delivers OnEnable/OnDisable.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
				{
					return;
				}
				m_enabled = value;
				Scene.EnabledChanged(this);
			}
		}
	}
}
