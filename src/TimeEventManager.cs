using UnityEngine;

/// <summary>
/// Timed events. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class TimeEventManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
