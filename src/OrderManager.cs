using UnityEngine;

/// <summary>
/// Mob orders. No script here gives it an order yet; Managers initialises and releases it with the
/// other managers.
/// </summary>
public class OrderManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}

	/// <summary>
	/// Called by Managers every frame with the frame's scaled time; with no order given there is
	/// nothing to run.
	/// </summary>
	public void OrderUpdate(float deltaTime)
	{
	}
}
