/*
 * Every frame, while the game mode is RunReady or Run, it closes the battle-info panel and
 * disables its button; in any other mode it re-enables the button. FixedUpdate rotates the object
 * backwards about its X axis while running or while isToolMove is set.
 */
using UnityEngine;

public class ZoneSetting : MonoBehaviour {
	public GameObject BeforeBattleTrigger;
	public bool isToolMove = false;
	
	public float moveSpeed = 1.0f;
	
	public Transform[] HeroSp = new Transform[4];

	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(CFunc.eGameMode == EUtil.GameMode.RunReady ||CFunc.eGameMode == EUtil.GameMode.Run)
		{
			// 전투정보가 활성화 되어있었으면, 강제로닫는다.
			if(UIBattleInfo.GetActive())
			{
				UIBattleInfo.SetActive(false);
			}
			
			if(CFunc.GetHUDC().Battleinfobtn.GetComponent<UIButton>().isEnabled)
			{
				CFunc.GetHUDC().Battleinfobtn.GetComponent<UIButton>().isEnabled = false;
			}
		}else
		{
			if(!CFunc.GetHUDC().Battleinfobtn.GetComponent<UIButton>().isEnabled)
			{
				CFunc.GetHUDC().Battleinfobtn.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}
	void FixedUpdate()
	{
		// Turns by moveSpeed degrees per second in the negative direction, e.g. 1.0 gives -1° each
		// second.
		if(CFunc.eGameMode == EUtil.GameMode.Run || isToolMove)
			transform.Rotate(Vector3.right,moveSpeed * -1f * Time.deltaTime);
	}
}
