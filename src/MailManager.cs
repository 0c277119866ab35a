using UnityEngine;

/// <summary>
/// The mailbox. No script here reads its state yet; Managers
/// initialises and releases it with the other managers.
/// </summary>
public class MailManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}
}
