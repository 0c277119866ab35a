using UnityEngine;

/// <summary>
/// Guilds. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class GuildManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
