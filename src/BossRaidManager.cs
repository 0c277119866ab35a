using UnityEngine;

/// <summary>
/// Boss raids. No script here reads its state yet; Managers initialises and releases it with the
/// other managers.
/// </summary>
public class BossRaidManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}

	/// <summary>
	/// Called by Managers every frame. The raid battle is not among these scripts, so there is
	/// nothing to advance here yet.
	/// </summary>
	public void cUpdate()
	{
	}
}
