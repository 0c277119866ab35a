/*
 * Shows a single message label created on demand from the UI/UIMsgLabel resource. SetActive(true,
 * text) creates or reuses the instance and stores the text. SetActive(false, ...) hides and
 * destroys it, and OnDisable clears s_inst at once.
 */
using UnityEngine;

public class UIMsgLabel : MonoBehaviour
{
    private static UIMsgLabel	s_inst = null; // 반드시 있어야 한다.
    static UIMsgLabel Inst { 
        get {
            // Instantiate runs OnEnable, which sets s_inst, before this getter returns it.
            if (s_inst == null)
            {                 
                GameObject go = Instantiate(Resources.Load("UI/UIMsgLabel", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                go.name = "UIMsgLabel";
                CFunc.UIChildAttach( go);    // UI 리스트에 추가...
                go.gameObject.transform.localPosition = new Vector3(0, 0, -100);
                go.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst; 
        } 
    }    // 필수.

    UILabel pLabel;

    void OnEnable()
    {
        s_inst = this;
    }
    void OnDisable()
    {
        s_inst = null;
    }


	/// <summary>
	/// Text is copied in Start; once started, SetActive(true) sets the label itself.
	/// </summary>
	void Start ()
    {
        pLabel = transform.FindChild("Label").GetComponent<UILabel>();
        pLabel.text = sz;
	}

    public void Delete()
    {        
    }


    /// <summary>
    /// Holds the text until Start can apply it.
    /// </summary>
    string sz = string.Empty;

        public static void SetActive(bool bActive, string sz)
    {
        UIMsgLabel _inst = null;

        if (bActive)
        {
            _inst = UIMsgLabel.Inst;
            _inst.sz = sz;
            if (_inst.pLabel) _inst.pLabel.text = sz;
        }
        else
        {
            _inst = s_inst;

            if (_inst)
            {
                if (_inst.gameObject.activeSelf)
                {
                    // Deactivating before the deferred Destroy clears s_inst right away, so a
                    // following SetActive(true) builds a new label.
                    _inst.gameObject.SetActive(false);
                }

                Destroy(_inst.gameObject);
            }
        }
    }
}
