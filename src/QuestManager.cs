using UnityEngine;

/// <summary>
/// Quests. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class QuestManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
