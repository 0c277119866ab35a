/*
 * Shows a battle HUD panel for the monster being hit: name and level, rating, attribute icon,
 * portrait, an HP bar that drains smoothly, and counts of active buffs and debuffs. Visible is the
 * entry point. It creates the single instance under UI/HUD/TopBattleMobInfo through Instance, then
 * either updates the target HP fraction for the same Body or resets the panel for a new one. Each
 * frame, Update animates the bar toward that fraction and recounts buffs. It hides the panel after
 * the visible time passes or, when time checking is off, once the bar empties. NotVisible and
 * AtiveFalse destroy the panel.
 */
using UnityEngine;

public class UIMobInfo : MonoBehaviour
{
    private static UIMobInfo s_inst = null; // 반드시 있어야 한다.
    static UIMobInfo Instance
    {
        get
        {
            if (s_inst == null)
            {
                // 인스턴스를 생성한다.
                GameObject mob_Info = Instantiate(Resources.Load("UI/UIMobInfo", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                GameObject UI = GameObject.Find("UI");

                // Requires a scene object named "UI" with a HUD/TopBattleMobInfo child to hold the
                // panel.
                mob_Info.transform.parent = UI.transform.FindChild("HUD").FindChild("TopBattleMobInfo");
                mob_Info.transform.localPosition = new Vector3(0, 0, 0);
                mob_Info.transform.localScale = Vector3.one;
                mob_Info.name = "UIMobInfo";
            }
            return s_inst;
        }
    }    // 필수.

	void OnEnable()
	{
		s_inst = this;
	}
	void OnDisable()
	{
		s_inst = null;
	}

    /// <summary>
    /// Seconds since the current target was first shown; compared against _VisbleTime.
    /// </summary>
    private float _TickTime = 0.0f;
    private UISlider _MobGauge;
    private UISprite foreground;
    /// <summary>
    /// _fMonsterHP is the HP fraction the bar drains toward; _fMonInit is the fraction the bar
    /// starts at for a new target.
    /// </summary>
    private float _fMonsterHP = 0.0f;
    private float _fMonInit = 0.0f;
    private float _VisbleTime = 2.0f;

    Body _targetBody = null;

    void Start()
    {
        _TickTime = 0.0f;
        _MobGauge = transform.FindChild("HPBar").GetComponent<UISlider>();
        foreground = _MobGauge.transform.FindChild("Foreground").GetComponent<UISprite>();
        

		// Tournament, PvP and guild battles place the panel 60 units lower than other battle
		// types.
		if(Managers.I.Battle.MainBattleType == EUtil.BattleType.Tournament || Managers.I.Battle.MainBattleType == EUtil.BattleType.Pvp ||
		   Managers.I.Battle.MainBattleType == EUtil.BattleType.GuildBattle)
		{
			transform.localPosition = new Vector3(116, -90, 0);
		}
		else
		{
           transform.localPosition = new Vector3(116, -30, 0);
		}


        // Start runs only once, so later targets get their starting value from Visible directly.
        _MobGauge.value = _fMonInit;

        SetHPTextureChange(_MobGauge.value);
    }


    /// <summary>
    /// Drain rate in bar fractions per second: going from 0.8 to 0.6 takes about 0.2 / 1.1, roughly
    /// 0.18 s.
    /// </summary>
    private float _progressSpeed = 1.1f;
    private Color _mobColor = Color.black;
    /// <summary>
    /// When false, the panel ignores the timer and instead hides once the bar reaches zero.
    /// </summary>
    private bool _CheckTime = true;

    void Update()
    {
        if (_MobGauge)
        {
            float value = _MobGauge.value;    // 표시하는 게이지양...
            if (value != _fMonsterHP)
            {
                // The step only moves down. If the target is higher, e.g. value 0.5 and target
                // 0.7, Max picks 0.7 and the bar jumps up at once.
                value -= _progressSpeed * Time.deltaTime;      // 속도만큼 감소를 시키는 부분...
                value = Mathf.Max(_fMonsterHP, value);

                _MobGauge.value = Mathf.Clamp(value, 0.0f, 1.0f);		// 슬라이더에 실제로 표시되는 값...

                SetHPTextureChange(_MobGauge.value);
            }

            if (_MobGauge.value <= 0.0f)
            {
                if(_CheckTime == false)
                {
                    NotVisible();
                }
            }
        }
   
        if(_targetBody != null)
        {

	        int buff = 0;
	        int debuff = 0;
	        // Only active-type buffs with a turn check are counted. Each is tallied as a buff or a
	        // debuff by its effect kind, and any other kind is skipped.
	        for (int i = 0; i < _targetBody.Stat.BuffStates.Count; i++)
	        {
	            State.BuffState b = _targetBody.Stat.BuffStates[i];
	
	            if (b.buffData.TurnCheck == EUtil.BuffTurnCheckType.None)
	            {
	                continue;
	            }
	            
                if(b.buffData.BuffType != EUtil.BuffType.ActiveBuff)
                {
                    continue;
                }

	            switch (b.buffData.BuffEffectKind)
	            {
	                case EUtil.BuffEffectKind.Buff: buff += 1;  break;
	                case EUtil.BuffEffectKind.Debuff: debuff += 1;  break;
	            }
	        }
	        // Each icon is shown, with its count, only when that count is above zero.
	        if (buff > 0)
	        {
	            this.buff.SetActive(true);
	            buffText.text = buff.ToString();
	        }
	        else
	        {
	            this.buff.SetActive(false);
	        }
	
	        if (debuff > 0)
	        {
	            this.debuff.SetActive(true);
	            debuffText.text = debuff.ToString();
	        }
	        else
	        {
	            this.debuff.SetActive(false);
	        }
        }

        if(_CheckTime == false)
        {
            return;
        }

      

        // With _VisbleTime at 2, the panel hides about two seconds after the target first
        // appeared.
        if (_TickTime > _VisbleTime)
        {
            NotVisible();
        }

        _TickTime += Time.deltaTime;

    }

    public void NotVisible()
    {
        // Works on s_inst. Deactivating first clears s_inst through OnDisable before the deferred
        // Destroy.
        UIMobInfo mobInfo = s_inst;

        if (mobInfo != null)
        {
            mobInfo.gameObject.SetActive(false);
            Destroy(mobInfo.gameObject);
        }
    }


    void SetHPTextureChange(float hp)
    {

        // A full bar uses the HP01 sprite, 0.3 up to just below 1 uses HP02, and below 0.3 uses
        // the plain HP sprite.
        if (hp >= 1.0f)
        {
            foreground.spriteName = "monter_info_HP01";
        }
        else if (hp < 1.0f && hp >= 0.3f)
        {
            foreground.spriteName = "monter_info_HP02";
        }
        else if(hp < 0.3f)
        {
            foreground.spriteName = "monter_info_HP";
        }
    }

    /// <summary>
    /// The damage is about to land, so the target fraction is (HP - damage) / MaxHP, e.g. (800 - 200) /
    /// 1000 = 0.6; for a new target the bar starts at the current HP and then falls.
    /// </summary>
    public static void Visible(Body b, float damage, bool checkTime = true)
    {

		UIMobInfo mobInfo = UIMobInfo.Instance;
		if (mobInfo == null)
		{
			return;
		}

		// For the same target only the HP goal and visible time change; the tick count keeps
		// running from the first hit.
		if(mobInfo._targetBody == b)
        {
            mobInfo._fMonsterHP = (b.Stat.HP - damage) / b.Stat.MaxHP;
            mobInfo._VisbleTime = 2.0f;
        }
        else
        {

            // A new target restarts the timer and takes its own time-check setting.
            mobInfo._CheckTime = checkTime;
            mobInfo._TickTime = 0.0f;
            mobInfo._targetBody = b;

            mobInfo._fMonsterHP = (b.Stat.HP - damage) / b.Stat.MaxHP;
            mobInfo._fMonInit = b.Stat.HP / b.Stat.MaxHP;
            
            mobInfo.transform.FindChild("property").GetComponent<UISprite>().spriteName = CFunc.GetMobPropertyTexture(b.Stat.MyData.eProperty);
			// Sets the slider directly because Start, which applies _fMonInit, has already run on
			// a reused panel.
			mobInfo.transform.FindChild("HPBar").GetComponent<UISlider>().value = mobInfo._fMonInit;                  // 최대 체력량으로 셋팅...
    		mobInfo.transform.FindChild("name").GetComponent<UILabel>().text = string.Format("Lv.{0} {1}", b.Stat.Level, LangData.Get(b.Stat.MyData.Name));       // 몹 이름 출력...
            UILabel rating = mobInfo.transform.FindChild("Rating").GetComponent<UILabel>();

            MobData.MobInfo info = b.Stat.MyData;

            rating.text = info.Rating.ToString();

            UITexture mobImageTexture = mobInfo.transform.FindChild("img").GetComponent<UITexture>();

            Texture mobImage = Resources.Load(CFunc.SetString(new string[] { "Image/Mon/Mon" + b.Stat.MyData.Icon }), typeof(Texture)) as Texture;

            // A missing portrait leaves the previous texture in place.
            if (mobImage != null)
            {
                mobImageTexture.mainTexture = mobImage;
            }
        }
    
    }

    public static void AtiveFalse()
    {
        UIMobInfo mobInfo = s_inst;

		if (mobInfo == null)
		{
			return;
		}

        // Unlike NotVisible, this does not deactivate the object first, so s_inst stays set until
        // Unity destroys the object at the end of the frame.
        Destroy(mobInfo.gameObject);
    }

    public GameObject buff;
    public GameObject debuff;
    public UILabel buffText;
    public UILabel debuffText;
}
