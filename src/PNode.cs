/*
 * Moves the object to startPos on Start and starts battles when its collider enters tagged
 * triggers. A "BattleTrigger" hit ends the current mini zone, plays the battle BGM and sets the
 * mode to BattleReady. It then either runs the boss intro chain (camera clip, then SetBoss, then
 * SetBattleR, then SetBattleReady) or calls SetBattleReady directly. A "SpawnSettingTrigger" hit
 * in dungeon battles advances the map's fight-zone setting index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PNode : MonoBehaviour {
	/// <summary>
	/// Applied in Start, so it overrides wherever the object was placed in the scene.
	/// </summary>
	public Vector3 startPos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		this.transform.position = startPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider obj)
	{
		if(null == obj) return;

		// 전투 부분 트리거 처리
		if(obj.gameObject.tag.Equals("BattleTrigger"))
		{
			// Passes the zone index before it changes; in non-dungeon, non-tournament battles
			// SetBattleReady increments NowFightZoneIndx later.
			CFunc.GetHUDC().MiniZoneEnd(SingletonMono<Managers>.I.Map.NowFightZoneIndx);
			SingletonMono<Managers>.I.Sound.BgmSoundPlay(CM_SOUND.BGM_03_BATTLE_THEME);
			CFunc.eGameMode = EUtil.GameMode.BattleReady;

			// 보스 체크여부에 따라..
			GameObject  bossObj = SingletonMono<Managers>.I.Mob.CheckBoss(obj.name);
			// A non-null result from CheckBoss(trigger name) selects the boss intro; otherwise the
			// player stands and battle setup runs at once.
			if(bossObj != null)
			{
				CFunc.GetHUDC().BattleUIVisible(false);
				CFunc.isCameraAni = true;
				GameObject realCamera = Camera.main.gameObject;

				string szCompare = "boss_emergence_start";
				// If no camera clip is named "boss_emergence_start", SetBoss is never started and
				// only Play below runs.
				float leSec = 0.0f;
				// AnimationClip Play //
				foreach(AnimationState aniState in realCamera.animation)
				{
					if(szCompare.Equals(aniState.clip.name))
					{
						realCamera.animation.clip = aniState.clip;
						leSec = realCamera.animation.clip.length;
						// The coroutine starts before Play, so its wait is measured from roughly
						// the start of the intro clip.
						StartCoroutine(SetBoss(leSec,obj,bossObj));
						break;
					}
				}

				// Play with no argument plays animation.clip, which the loop has just set to the
				// matched clip.
				realCamera.animation.Play();
			}else{
				SingletonMono<Managers>.I.Mob.MyPlayer.SetAni("Stand");
				SetBattleReady(obj);
			}

		}//전투 부분 트리거 처리 END //

		// 다음 맵으로 넘어가기 전에 현재 맵의 적몹 셋팅을 초기화 시켜주는 트리커 입니다. //
		if(obj.gameObject.tag.Equals("SpawnSettingTrigger") && SingletonMono<Managers>.I.Battle.MainBattleType == EUtil.BattleType.Dungeon)
		{
			// Pre-increment: the index is raised first and the new value is passed, e.g. 2 becomes
			// 3 and setting 3 is loaded.
			SingletonMono<Managers>.I.Map.EnemyMonsterSetting(++SingletonMono<Managers>.I.Map.MapFightZoneSettingIndex);
		}
	} // END OnTriggerEnter

	/// <summary>
	/// Waits the intro clip length plus 0.5 s (a 2 s clip gives 2.5 s) and plays the boss Win
	/// animation at 0.7 speed. After WinTime it freezes the boss with grayscale and shows the boss
	/// info for 2 s. It then restores speed and effects, plays the end clip and chains SetBattleR.
	/// </summary>
	IEnumerator SetBoss(float le, Collider obj, GameObject boss)
	{
		yield return new WaitForSeconds(le+0.5f);
		CFunc.MCamera().SetCameraMotionBlur(true,1.000f);

		boss.GetComponent<Body>().AnimCtrl.PlayOrder(EUtil.EOrderType.Win);
		boss.GetComponent<Body>().AnimCtrl.Ani.speed = 0.7f;

		yield return new WaitForSeconds(boss.GetComponent<Body>().AnimCtrl.WinTime);
		CFunc.MCamera().SetGrayScaleEffect(true);
		boss.GetComponent<Body>().AnimCtrl.Ani.speed = 0f;

		// 보스 닉네임 표기
		UIBossInfo.SetActive(true,boss.GetComponent<Body>());

		yield return new WaitForSeconds(2.0f);

		UIBossInfo.SetActive(false ,null);
		CFunc.MCamera().SetCameraMotionBlur(false ,0.800f);
		CFunc.MCamera().SetGrayScaleEffect(false);

		boss.GetComponent<Body>().AnimCtrl.Ani.speed = 1.0f;

		string szCompare = "boss_emergence_end";
		float le1 = 0.000f;
		GameObject realCamera = Camera.main.gameObject;

		foreach(AnimationState aniState in realCamera.animation)
		{
			if(szCompare.Equals(aniState.clip.name))
			{
				realCamera.animation.clip = aniState.clip;
				le1 = realCamera.animation.clip.length;
				StartCoroutine(SetBattleR(le1,obj));
				break;
			}
		}

		realCamera.animation.Play();
	}

	/// <summary>
	/// Shows the battle UI straight away, then waits the end clip's length before standing the
	/// player and starting battle setup.
	/// </summary>
	IEnumerator SetBattleR(float le,Collider obj)
	{
		CFunc.GetHUDC().BattleUIVisible(true);
		yield return new WaitForSeconds(le);
		SingletonMono<Managers>.I.Mob.MyPlayer.SetAni("Stand");
		SetBattleReady(obj);
	}

	/// <summary>
	/// The Dungeon and Tournament branches do the same thing: hide the UI, flag a camera animation
	/// and play "daesa_camera_start_enemy". Other battle types start the enemies at once. Every
	/// branch registers the trigger and stores its grandparent's name.
	/// </summary>
	void SetBattleReady(Collider obj)
	{
		if(SingletonMono<Managers>.I.Battle.MainBattleType == EUtil.BattleType.Dungeon)
		{
			CFunc.isCameraAni = true;
			CFunc.GetHUDC().BattleUIVisible(false);
			
			GameObject realCamera = Camera.main.gameObject;
			
			string compareAniName = "daesa_camera_start_enemy";
			
			foreach(AnimationState ani in realCamera.animation)
			{
				if(compareAniName.Equals(ani.clip.name))
				{
					realCamera.animation.clip = ani.clip;
					break;
				}
			}
			
			realCamera.animation.Play();
			SingletonMono<Managers>.I.Map.SettingBattleTrigger(obj.gameObject);
			// Requires the trigger to sit at least two levels deep in the hierarchy.
			SingletonMono<Managers>.I.Map.strNowground = obj.transform.parent.parent.name;
		}
		else if(SingletonMono<Managers>.I.Battle.MainBattleType == EUtil.BattleType.Tournament)
		{
			CFunc.isCameraAni = true;
			CFunc.GetHUDC().BattleUIVisible(false);
			
			GameObject realCamera = Camera.main.gameObject;
			
			string compareAniName = "daesa_camera_start_enemy";
			
			foreach(AnimationState ani in realCamera.animation)
			{
				if(compareAniName.Equals(ani.clip.name))
				{
					realCamera.animation.clip = ani.clip;
					break;
				}
			}
			
			realCamera.animation.Play();
			SingletonMono<Managers>.I.Map.SettingBattleTrigger(obj.gameObject);
			SingletonMono<Managers>.I.Map.strNowground = obj.transform.parent.parent.name;
		}
		else
		{
			// 적들 움직임
			SingletonMono<Managers>.I.Mob.AddEnemyRigidbody(obj.name);
			
			// 몹들 체력게이지 바 붙이기
			SingletonMono<Managers>.I.Mob.AddEnemyGaugeBar();
			
			// 전투가 벌어지는 구간의 인덱스 증가
			SingletonMono<Managers>.I.Map.NowFightZoneIndx++;
			
			// 트리거 호출을 위해서, 중첩되는 전투 배틀 트리거 오브젝트 겟팅
			SingletonMono<Managers>.I.Map.SettingBattleTrigger(obj.gameObject);
			
			SingletonMono<Managers>.I.Map.strNowground = obj.transform.parent.parent.name;
		}
	}
}
