using UnityEngine;

/// <summary>
/// Battle effects. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
