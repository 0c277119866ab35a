using UnityEngine;

/// <summary>
/// Facebook sign-in. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class FBManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
