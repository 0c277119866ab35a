using UnityEngine;

/// <summary>
/// Resource loading. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class ResLoadManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
