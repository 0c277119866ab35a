using System.Collections.Generic;

/// <summary>
/// A fighter's state in a battle (Body.Stat): HP, level, its mob data and the buffs on it.
/// </summary>
[System.Serializable]
public class State
{
	/// <summary>
	/// A buff or debuff on the fighter.
	/// </summary>
	[System.Serializable]
	public class BuffState
	{
		public BuffData.BuffInfo buffData;
	}

	public float HP;
	public float MaxHP;
	public int Level;
	public MobData.MobInfo MyData;
	public List<BuffState> BuffStates = new List<BuffState>();
}
