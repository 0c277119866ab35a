using UnityEngine;

/// <summary>
/// Floating battle texts. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class MsgTextManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
