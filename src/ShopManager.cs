using UnityEngine;

/// <summary>
/// The shop. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class ShopManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
