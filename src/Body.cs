using UnityEngine;

/// <summary>
/// A fighter in the world (hero, enemy or boss): its battle state and the controller of its model's
/// animations. The Animator is the one on the model under the fighter.
/// </summary>
public class Body : MonoBehaviour
{
	public State Stat = new State();
	public AniController AnimCtrl = new AniController();

	void Awake()
	{
		AnimCtrl.Ani = GetComponentInChildren<Animator>();
	}
}
