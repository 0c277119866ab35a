/*
 * Draws a health gauge over a target unit by projecting a point above it through the target's
 * camera into the GUI camera each LateUpdate. Setup must assign the target before Start runs,
 * because Start reads the target's layer, Body and rating to cache cameras, child widgets and the
 * element sprite. Update destroys the gauge once the target is gone or its HP reaches zero, and
 * refreshes buff and debuff count badges. LateUpdate eases the slider toward the HP ratio, picks
 * the fill sprite, and shows element advantage markers while the battle skill panel is open.
 */
using UnityEngine;

public class UIGaugebar : MonoBehaviour
{
	[HideInInspector]
	public GameObject target;

	UISlider	slider;

	public float progressSpeed = 2.0f;
	
	/// <summary>
	/// Local offset of the target's effect_dummy_top child; stays zero when that child is missing.
	/// </summary>
	protected Vector3 vPos = Vector3.zero;
	/// <summary>
	/// Scale of the dummy's parent on Y, applied to both the dummy offset and the unit height.
	/// </summary>
	private float fScale = 1.0f;
	private float fAddHeight = 0.5f;

	GameObject up;
	GameObject down;
	GameObject goodText;
	GameObject badText;

	GameObject buff;
	GameObject debuff;
	UILabel buffText;
	UILabel debuffText;
	UISprite foreground;

	UISprite property;
	private EUtil.MobProperty mobProperty;

	protected Camera worldCamera;
	protected Camera guiCamera;

	/// <summary>
	/// Last selection slot checked for element markers; -1 means none, so the next open panel
	/// always re-evaluates.
	/// </summary>
	private int nSelectSlot = -1;
	/// <summary>
	/// Starts at -1, which no HP ratio equals in normal play, so the first LateUpdate always sets
	/// the fill sprite.
	/// </summary>
	private float tempBeforeHP = -1f;
	/// <summary>
	/// Set only by Setup, so the destroy checks in Update wait until a target has been assigned.
	/// </summary>
	private bool isFirst = false;
	void Start()
	{
		slider = GetComponent<UISlider>();
		if (target)
		{
			// Camera that renders the target, used to project its world position into the
			// viewport.
			worldCamera = NGUITools.FindCameraForLayer(target.layer);
		}
		guiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		property = transform.FindChild("Background").GetComponent<UISprite>();
		mobProperty = SingletonMono<Managers>.I.Mob.GetMobBuffProperty(target.GetComponent<Body>());
		// Background sprite reflects the element property reported by the mob manager; Update
		// swaps it when that value changes.
		property.spriteName = CFunc.GetMobGaugePropertyTexture(mobProperty);

		labelhp = transform.FindChild("Hp").GetComponent<UILabel>();

		up = transform.FindChild("Up").gameObject;
		down = transform.FindChild("Down").gameObject;

		buff = transform.FindChild("buff").gameObject;
		buffText = buff.transform.FindChild("Label").GetComponent<UILabel>();

		goodText = transform.FindChild("GText").gameObject;
		badText = transform.FindChild("BText").gameObject;

		debuff = transform.FindChild("debuff").gameObject;
		debuffText = debuff.transform.FindChild("Label").GetComponent<UILabel>();

		foreground = transform.FindChild("Foreground").GetComponent<UISprite>();

		UILabel ratingText = this.transform.FindChild("Rating").GetComponent<UILabel>();
		MobData.MobInfo myInfo = target.GetComponent<Body>().Stat.MyData;

		ratingText.text = myInfo.Rating.ToString();
	}
	private Body tartgetBody;

	public void Setup(GameObject p)
	{
		target = p;
		tartgetBody = target.GetComponent<Body>();
		// Places the gauge at once so it does not show at its prefab position for a frame; skipped
		// while Start has not yet cached the slider.
		isFirst = true;
		GameObject effect_dummy_top = CFunc.GetChild(target, "effect_dummy_top");
		if (effect_dummy_top)
		{
			vPos.x = effect_dummy_top.transform.localPosition.x;
			vPos.y = effect_dummy_top.transform.localPosition.y;
			vPos.z = effect_dummy_top.transform.localPosition.z;
			fScale = effect_dummy_top.transform.parent.localScale.y;
		}
		Vector3 vTargetPos = target.transform.position;
		if (slider)
		{
			// Setup uses only the dummy offset and fixed padding; LateUpdate also adds the unit's
			// height.
			vTargetPos.y = target.transform.position.y + vPos.y * fScale + fAddHeight;

			Vector3 pos = worldCamera.WorldToViewportPoint(vTargetPos);
			pos = guiCamera.ViewportToWorldPoint(pos);
			// GUI elements sit on z 0 so the projected depth from the world camera is dropped.
			pos.z = 0.0f;

			transform.position = pos;
		}
	}
	public void Delete()
	{
		slider = null;
		worldCamera = null;
		guiCamera = null;
	}

	public void SetVisible(bool bcheck)
	{
		gameObject.SetActive(bcheck);
	}

	void Update()
	{
		if (isFirst == true)
		{
			if (target != null)
			{
				// 이펙트 삭제를 위해 추가
				if( tartgetBody.Stat.HP <= 0 )
				{
					// Removing the gauge as soon as HP reaches zero keeps it from lingering over a
					// defeated unit.
					Destroy(this.gameObject);
				}
			}
			else
				Destroy(this.gameObject);
		}

		if (target != null)
		{
			Body body = target.GetComponent<Body>();

			EUtil.MobProperty mp = SingletonMono<Managers>.I.Mob.GetMobBuffProperty(target.GetComponent<Body>());

			if (mobProperty != mp)
			{
				mobProperty = mp;
				property.spriteName = CFunc.GetMobGaugePropertyTexture(mobProperty);
			}

			int nGoodCnt = 0;
			int nBadCnt = 0;

			for (int i = 0; i < body.Stat.BuffStates.Count; i++)
			{
				State.BuffState buff = body.Stat.BuffStates[i];
				// Only buffs that track turns and are active buffs are counted for the badges.
				if (buff.buffData.TurnCheck == EUtil.BuffTurnCheckType.None) continue; //  no_turn check
				if (buff.buffData.BuffType != EUtil.BuffType.ActiveBuff) continue;
				if (buff.buffData.BuffEffectKind == EUtil.BuffEffectKind.Buff)
				{
					nGoodCnt++;
				}
				else if (buff.buffData.BuffEffectKind == EUtil.BuffEffectKind.Debuff)
				{
					nBadCnt++;
				}
			}
			// A badge shows only for a nonzero count, e.g. two buffs and no debuffs shows the buff
			// badge with "2" and hides the debuff badge.
			if (nGoodCnt > 0)
			{
				buff.SetActive(true);
				buffText.text = nGoodCnt.ToString();
			}
			else
			{
				buff.SetActive(false);
			}

			if (nBadCnt > 0)
			{
				debuff.SetActive(true);
				debuffText.text = nBadCnt.ToString();
			}
			else
			{
				debuff.SetActive(false);
			}
		}
	}

	UILabel labelhp;
	void LateUpdate()
	{
		if( target == null )
		{
			return;
		}

		if (worldCamera == null || guiCamera == null)
		{
			return;
		}

		Vector3 vTargetPos = target.transform.position;

		if (slider)
		{
			// set hp
			float fHP = target.GetComponent<Body>().Stat.HP;
			float fMaxHp = target.GetComponent<Body>().Stat.MaxHP;

			labelhp.text = fHP + "/" + fMaxHp;

			float fFinalValue = 0.0f;
			fFinalValue = fHP / fMaxHp;

			// Hp Texture change
			if (fFinalValue != tempBeforeHP)
			{
				tempBeforeHP = fFinalValue;

				SetHPTextureChange(fFinalValue);
			}

			if (tartgetBody)
				vTargetPos.y = target.transform.position.y + vPos.y * fScale + tartgetBody.Stat.MyData.Height * fScale + fAddHeight;
			else
				vTargetPos.y = target.transform.position.y + vPos.y * fScale + fScale + fAddHeight;

			Vector3 pos = worldCamera.WorldToViewportPoint(vTargetPos);
			pos = guiCamera.ViewportToWorldPoint(pos);
			pos.z = 0.0f;
			transform.position = pos;

			// The bar moves toward the HP ratio at progressSpeed per second instead of jumping;
			// with speed 2 at 60 fps each step is about 0.033, so a drop from 1.0 to 0.5 takes
			// about 15 frames, and Min or Max stops it from overshooting.
			float f = slider.value;
			if (f != fFinalValue)
			{
				if (fFinalValue > f)
				{
					f += (progressSpeed * Time.deltaTime);
					f = Mathf.Min(fFinalValue, f);
				}
				else
				{
					f -= (progressSpeed * Time.deltaTime);
					f = Mathf.Max(fFinalValue, f);
				}
				slider.value = Mathf.Clamp(f, 0.0f, 1.0f);
			}

			SetIncompatible();
		}
	}

	void SetHPTextureChange(float hp)
	{
		// Example: ratio 1.0 gives HP01, 0.5 gives HP02, 0.2 gives HP.
		if( hp >= 1.0f )
		{
			foreground.spriteName = "HP01";
		}
		else if( ( hp < 1.0f ) && ( hp >= 0.3f ) )
		{
			foreground.spriteName = "HP02";
		}
		else if( hp < 0.3f )
		{
			foreground.spriteName = "HP";
		}
	}

	void SetIncompatible()
	{
		// Markers are recomputed only when the selected slot changes while the battle skill panel
		// is visible.
		if( CFunc.GetHUDC().BattleSkill.gameObject.activeSelf  == true )
		{
			if( nSelectSlot != SingletonMono<Managers>.I.Mob.SelectSlotNum ) // 슬롯이 바뀔때 한번만 체크
			{
				nSelectSlot = SingletonMono<Managers>.I.Mob.SelectSlotNum;

				// 스킬 사용하는 주인공 찾기. 
				Body hero = SingletonMono<Managers>.I.Mob.GetHero( CFunc.GetHeroSlot( SingletonMono<Managers>.I.Mob.SelectSlotNum ) );

				if( hero == null )
				{
					hero = SingletonMono<Managers>.I.Mob.GetHero( CFunc.GetHeroSlot( SingletonMono<Managers>.I.Mob.SelectSlotNum ) );
					if( hero == null )
					{
						return;
					}
				}

				int nUpValue = 0;
				EUtil.MobProperty hero_property = hero.Stat.MyData.eProperty;
				EUtil.MobProperty target_property = this.tartgetBody.Stat.MyData.eProperty;

				// Same-element pairs and pairs without a listed relation leave the value at zero,
				// which hides every marker.
				if( target_property != hero_property )
				{
					switch( hero_property )
					{
					// Cycle of advantage: Water beats Fire, Fire beats Earth, Earth beats Wind,
					// Wind beats Water; e.g. a Water hero against a Fire target gives 1.
					case EUtil.MobProperty.Water:
						if( target_property == EUtil.MobProperty.Fire )
						{
							nUpValue = 1;
						}
						else if( target_property == EUtil.MobProperty.Wind )
						{
							nUpValue = -1;
						}
						break;
					case EUtil.MobProperty.Fire:
						if( target_property == EUtil.MobProperty.Water )
						{
							nUpValue = -1;
						}
						else if( target_property == EUtil.MobProperty.Earth )
						{
							nUpValue = 1;
						}
						break;
					case EUtil.MobProperty.Wind:
						if( target_property == EUtil.MobProperty.Water )
						{
							nUpValue = 1;
						}
						else if( target_property == EUtil.MobProperty.Earth )
						{
							nUpValue = -1;
						}
						break;
					case EUtil.MobProperty.Earth:
						if( target_property == EUtil.MobProperty.Fire )
						{
							nUpValue = -1;
						}
						else if( target_property == EUtil.MobProperty.Wind )
						{
							nUpValue = 1;
						}
						break;
					}
				}

				// A negative value means the target resists the hero, shown with the up arrow and
				// the bad text; a positive value shows the down arrow and the good text.
				if( nUpValue < 0 )
				{
					if( down.activeSelf )
					{
						down.SetActive( false );
					}
					if( !up.activeSelf )
					{
						up.SetActive( true );
					}
					if( goodText.activeSelf )
					{
						goodText.SetActive( false );
					}
					if( !badText.activeSelf )
					{
						badText.SetActive( true );
					}
				}
				else if( nUpValue > 0 )
				{
					if( up.activeSelf )
					{
						up.SetActive( false );
					}
					if( !down.activeSelf )
					{
						down.SetActive( true );
					}
					if( badText.activeSelf )
					{
						badText.SetActive( false );
					}
					if( !goodText.activeSelf )
					{
						goodText.SetActive( true );
					}
				}
				else
				{
					if( up.activeSelf )
					{
						up.SetActive( false );
					}
					if( down.activeSelf )
					{
						down.SetActive( false );
					}
					if( badText.activeSelf )
					{
						badText.SetActive( false );
					}
					if( goodText.activeSelf )
					{
						goodText.SetActive( false );
					}
				}
			}
		}
		else
		{
			// Resetting the slot forces a fresh check the next time the panel opens.
			nSelectSlot = -1;

			if( up.activeSelf )
			{
				up.SetActive( false );
			}
			if( down.activeSelf )
			{
				down.SetActive( false );
			}

			if( badText.activeSelf )
			{
				badText.SetActive( false );
			}
			if( goodText.activeSelf )
			{
				goodText.SetActive( false );
			}
		}
	}
}
