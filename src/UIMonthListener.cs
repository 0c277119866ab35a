/*
 * While pressed, shows an info box with a caption and the time left from UserInfo.MonthRemainTime;
 * releasing hides it.
 */
using UnityEngine;

public class UIMonthListener : MonoBehaviour {

    public GameObject infobox;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            infobox.SetActive(true);
            infobox.transform.FindChild("Label0").GetComponent<UILabel>().text = LangData.Get("Text_959");
            // The remaining time is cast to whole seconds, dropping any fraction, before
            // formatting.
            infobox.transform.FindChild("Label1").GetComponent<UILabel>().text = LangData.Get("Text_29") + ": " + CFunc.SecToFullTime4((int)Managers.I.UserInfo.MonthRemainTime);
        }
        else
        {
            infobox.SetActive(false);
        }
    }
}
