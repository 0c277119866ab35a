/*
 * Shows the enhancement menu for the card selected in the UI manager and routes its buttons to the
 * matching screens. The menu is a lazily created singleton: SetActive(true) loads and attaches the
 * prefab through Inst, OnEnable and OnDisable keep s_inst on the live instance, and
 * SetActive(false) hides and destroys it. On Start, labels come from language data, each action
 * button is enabled from the selected card's level, rating and mob data, and a tutorial popup
 * appears while the training tutorial is not cleared.
 */
using UnityEngine;

/// <summary>
/// 몬스터 카드 강화메뉴 UI
/// </summary>
public class UICardEnchantMenu : MonoBehaviour
{
    private static UICardEnchantMenu s_inst;
	void Start() 
	{
		InitString();
		
		if(!SingletonMono<Managers>.I.Tutorial.GetTutorialClear((int)EUtil.TutorialIndex.Traning))
		{
			UITutorialPopup.SetActive(true, EUtil.TutorialIndex.Traning, LangData.Get("Text_87"));
			
		}
	}

	void Update () 
	{
		
	}

	private void InitString()
	{
        // These child names must match the names OnButtonClick tests, since the same objects are
        // labelled here and dispatched by name there.
        transform.FindChild("DetailTop").FindChild("topname").GetComponent<UILabel>().text = LangData.Get("Text_88");
        transform.FindChild("LevelupBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_89");
        transform.FindChild("TranscendenceBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_90");
        transform.FindChild("Combine").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_76");
        transform.FindChild("EvolutionBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_92");
        transform.FindChild("EquipItemBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_93");


		// Level up stays off once the card's level has reached its own cap.
		if(CFunc.GetUICM().SelectInfo.MobLevel >= CFunc.GetUICM().SelectInfo.MaxLevel)
		{
			transform.FindChild("LevelupBtn").GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			transform.FindChild("LevelupBtn").GetComponent<UIButton>().isEnabled = true;
		}

		// Compose and evolution share one rule: rating 3 or lower and level at least the basic
		// monster cap; a rating 4 card keeps both off at any level.
		if(CFunc.GetUICM().SelectInfo.Rating <= 3 && 
			CFunc.GetUICM().SelectInfo.MobLevel >= EtcData.MonsterBasicMAXLevel)
		{
			transform.FindChild("Combine").GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			transform.FindChild("Combine").GetComponent<UIButton>().isEnabled = false;
		}

		if(CFunc.GetUICM().SelectInfo.Rating <= 3 && 
			CFunc.GetUICM().SelectInfo.MobLevel >= EtcData.MonsterBasicMAXLevel)
		{
			transform.FindChild("EvolutionBtn").GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			transform.FindChild("EvolutionBtn").GetComponent<UIButton>().isEnabled = false;
		}


		// Transcendence turns off once the card's level cap has reached TranscendenceMAXLevel.
		if(CFunc.GetUICM().SelectInfo.MaxLevel >= EtcData.TranscendenceMAXLevel)
		{
			transform.FindChild("TranscendenceBtn").GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			transform.FindChild("TranscendenceBtn").GetComponent<UIButton>().isEnabled = true;
		}

		var mob = MobData.I.GetMobInfo(CFunc.GetUICM().SelectInfo.MobIndex);
		// The equip button needs the card's mob data to allow at least one item.
		if(mob.Value.EquipItemCount <= 0)
		{
			transform.FindChild("EquipItemBtn").GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			transform.FindChild("EquipItemBtn").GetComponent<UIButton>().isEnabled = true;
		}

	}

	public void OnButtonClick()
	{
		// The checks compare the clicked object's name, so renaming a child in the prefab leaves
		// its click doing nothing.
		if(UIButton.current.name.Equals("LevelupBtn"))
		{
			CFunc.GetUICM().SetUICommand(UIManager.UICommand.CardLevelup, EUtil.MainUIMode.TopMenu);
		}

		if(UIButton.current.name.Equals("Combine"))
		{
			CFunc.GetUICM().SetUICommand(UIManager.UICommand.CardCompose, EUtil.MainUIMode.TopMenu);
		}

		if(UIButton.current.name.Equals("EvolutionBtn"))
		{
			CFunc.GetUICM().SetUICommand(UIManager.UICommand.CardEvolution, EUtil.MainUIMode.TopMenu);
		}

		if(UIButton.current.name.Equals("TranscendenceBtn"))
		{
			CFunc.GetUICM().SetUICommand(UIManager.UICommand.CardTranscendence, EUtil.MainUIMode.TopMenu);
		}

		if(UIButton.current.name.Equals("EquipItemBtn"))
		{
			CFunc.GetUICM().SetUICommand(UIManager.UICommand.ItemList, EUtil.MainUIMode.TopMenu);
		}	

		if(UIButton.current.name.Equals("HelpBtn"))
		{
			UIQuestionPopup.SetActive(true);			

		}
	}

	public void Open()
	{
		
	}

    //================================================================================================
    // 정적 함수

    /// <summary> 인스턴스 </summary>
    private static UICardEnchantMenu Inst
    {
        // s_inst is assigned only in OnEnable, so the new copy is returned only if its OnEnable
        // already ran during Instantiate; otherwise this yields null.
        get
        {
            if (s_inst == null)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load("UI/UICardEnchantMenu", typeof(GameObject))
                                                        , Vector3.zero, Quaternion.identity);
                go.name = "UICardEnchantMenu";
                CFunc.UIChildAttach(go);
                go.gameObject.transform.localPosition = Vector3.zero;
                go.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst;
        }
    }

    /// <summary> 인스턴스 리턴 </summary>
    public static UICardEnchantMenu GetInst()
    {
        return s_inst;
    }

	void OnEnable()
	{
		// Enabling a copy makes it the one all static calls reach.
		s_inst = this;
	}

	void OnDisable()
	{
		// Clearing here makes GetActive return false and GetInst null while the menu is inactive.
		s_inst = null;
	}

    public static bool GetActive()
    {
        if (s_inst == null)
            return false;

        return s_inst.gameObject.activeSelf;
    }

	/// <summary> 강화메뉴 UI On/Off </summary>
	public static void SetActive(bool bActive)
	{
        UICardEnchantMenu inst = null;
        if (bActive == true)
        {
            inst = UICardEnchantMenu.Inst;
        }
        else
        {
            inst = UICardEnchantMenu.s_inst;
            if( inst )
            {
                // Deactivating first runs OnDisable now and clears s_inst, because Destroy only
                // removes the object at the end of the frame.
                if (inst.gameObject.activeSelf == true)
                    inst.gameObject.SetActive(false);
                Destroy(inst.gameObject);
            }
        }
	}

}
