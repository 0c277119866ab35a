/*
 * Flies a card icon from a point above a world target to a spot beside the top HUD. Setup projects
 * that point from the target's camera into GUI space and places the card there. LateUpdate then
 * lifts the card slightly, pulls it toward the HUD spot, and on arrival triggers the HUD's battle
 * zone and card effect and destroys it.
 */
using UnityEngine;

public class UICard : MonoBehaviour
{
	private Camera worldCamera;
	private Camera guiCamera;

	private Vector3 hPos;
	private Vector3 startPos;
	private float     time;
	private float    timer;
	private float    htime;
	private float   htimer;

	private int        iMode;

	public float Mode0Speed = 1f;
	public float Mode1Speed = 0.2f;

	private Vector3 vPos     = Vector3.zero;
	private Vector3 vTarget  = Vector3.zero;
	private Vector3 EndPos   = Vector3.zero;
	private float   fScale   = 1f;
	private float   fAddHeight = 0.5f;
	private bool    isFirst  = false;

	private int     targetLayer = -1;
	private float xPow;
	private float yPow;
	private float zPow;
	public void Setup(Vector3 targetPos, Vector3 Pos, float Scale, int nLayer)
	{
		// The goal is the top HUD position shifted 140 right and 20 down.
		EndPos = CFunc.GetHUDC().GetTopHUDPos();
		
		EndPos.x += 140f;
		EndPos.y -= 20f;

		vTarget         = targetPos;
		targetLayer     = nLayer;
		
		isFirst = true;
		vPos            = Pos;
		fScale          = Scale;
		
		Vector3 target = vTarget;
		// Without a layer, the main camera projects the target.
		if (targetLayer != -1) { // anchoring target object
			worldCamera = NGUITools.FindCameraForLayer(targetLayer);
		} else {
			worldCamera = Camera.main;
		}
		
	    guiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

		// Raises the anchor by the card's vertical offset times Scale, e.g. offset 2 and scale 1.5
		// give 3 units above the target.
		target.y = vTarget.y + (vPos.y * fScale);
		
		
		Vector3 mPos     = worldCamera.WorldToViewportPoint(target);
		mPos             = guiCamera.ViewportToWorldPoint(mPos);
		mPos.z           = 0f;

		transform.position = mPos;
		startPos         = transform.localPosition;



		hPos             = startPos;
		hPos.y += 0.35f;

		// hPos differs from startPos only by 0.35 in y, so htime is 0.35 and mode 0 ends once
		// htimer passes it.
		htime            = (hPos - startPos).magnitude;
		time             = (EndPos - transform.position).magnitude;

		xPow = Random.Range(0.4f,5f);
		yPow = Random.Range(0.4f,5f);
	}

	public void Delete()
	{
		// With either camera null, LateUpdate returns at once, freezing the card.
		worldCamera   = null;
		guiCamera     = null;
	}

	public void SetVisible(bool bcheck)
	{
		gameObject.SetActive(bcheck);
		
	}

	void LateUpdate ()
	{
	    if(worldCamera == null || guiCamera == null)
		{
			return;
		}

		if(iMode == 0)
		{

			Vector3 Pos = startPos;

			Pos.x = Mathf.Lerp(startPos.x, hPos.x, htimer);
			Pos.y = Mathf.Lerp(startPos.y, hPos.y, htimer);
			Pos.z = startPos.z;

			transform.localPosition = Pos;
			// Unscaled time keeps the card moving while timeScale is zero.
			htimer += Time.unscaledDeltaTime * Mode0Speed;

			if(htimer > htime)
			{
				iMode = 1;
			}
		}
		else if(iMode == 1)
		{
			Vector3 mPos = transform.localPosition;
			
			// Lerping from the current position with a growing factor closes a larger share of the
			// gap each frame, reaching EndPos once timer hits 1.
			mPos.x = Mathf.Lerp(mPos.x, EndPos.x, timer);
			mPos.y = Mathf.Lerp(mPos.y, EndPos.y, timer);
			mPos.z = Mathf.Lerp(mPos.z, EndPos.z, timer);
			
			transform.localPosition = mPos;

			timer += Time.unscaledDeltaTime * Mode1Speed;

			time = (EndPos - transform.localPosition).magnitude;
			
			// isFirst keeps the HUD calls to one, since Destroy only takes effect at frame end.
			if(time < 0.5f && isFirst)
			{
				isFirst = false;
				CFunc.GetHUDC().SettingBattleZoneUI();
				CFunc.GetHUDC().CardEffectStart();
				
				Destroy(gameObject);
			}

		}

	}

}
