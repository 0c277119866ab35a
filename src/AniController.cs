using UnityEngine;

/// <summary>
/// Plays a fighter's orders on its model's Animator (Body.AnimCtrl): each order is the Animator
/// state of the same name. WinTime is how long the model's win pose lasts.
/// </summary>
[System.Serializable]
public class AniController
{
	public Animator Ani;
	public float WinTime;
	public EUtil.EOrderType Order = EUtil.EOrderType.None;

	public void PlayOrder(EUtil.EOrderType order)
	{
		Order = order;
		Ani.Play(order.ToString());
	}
}
