/*
 * Shows a single reward popup built from a Resources prefab, filling its title, subject, count and
 * description labels. The static instance is set when the popup is enabled and cleared when it is
 * disabled or destroyed. SetActive with true creates it on demand and fills it; with false it
 * hides and destroys it.
 */
using UnityEngine;

public class UIGetOhooPopup : MonoBehaviour 
{
	public GameObject gDecide;

	private static UIGetOhooPopup s_inst;
	private static UIGetOhooPopup Inst
	{
		get 
		{
			// Instantiating an active prefab runs OnEnable, which stores the instance, so the
			// getter returns the new object even though it never assigns s_inst itself.
			if( s_inst == null )
			{
				GameObject go = Instantiate( Resources.Load( "UI/UIGetOhooPopup", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
				go.name = "UIGetOhooPopup";
				
				CFunc.UIChildAttach( go );
				// Negative z places the popup in front of other attached UI.
				go.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, -200.0f );
				go.gameObject.transform.localScale = Vector3.one;
			}
			
			return s_inst;
		}
	}
	void OnEnable()
	{
		s_inst = this;
	}
	void OnDisable()
	{
		s_inst = null;
	}
	void Start () 
	{
		
	}
	
	void Update ()
	{


	}
	
	public void OnSubmit( string sz )
	{

	}
	
	public void OnBtnClick() 
	{
		string szKey = UIButton.current.name;
		if( szKey.Equals( "decide" ) )
		{
			// Only the button named decide closes the popup; destroying it clears s_inst through
			// OnDisable so the next call builds a new one.
			Destroy( this.gameObject );
		}
	}

	public static UIGetOhooPopup GetInst()
	{
		return s_inst;
	}

	public static bool GetActive()
	{
		if( s_inst == null )
		{
			return false;
		}

		return s_inst.gameObject.activeSelf;
	}
	
	public static void SetActive( bool bActive, string szTitle, string szSubject, int MobIndex, int OhooCnt, string desc, string szDecide = "OK" )
	{
		UIGetOhooPopup inst = null;
		if( bActive )
		{
			inst = UIGetOhooPopup.Inst;

			inst.gDecide.gameObject.transform.Find("Label").GetComponent<UILabel>().text = szDecide;

			inst.transform.FindChild("Label1").GetComponent<UILabel>().text = szTitle;
			inst.transform.FindChild("Label2").GetComponent<UILabel>().text = szSubject;
			// Example: a count of 3 shows the localized text followed by " x 3".
			inst.transform.FindChild("Label3").GetComponent<UILabel>().text = LangData.Get("Text_1109") + " x " + OhooCnt.ToString();
			
			inst.transform.FindChild("Desc").GetComponent<UILabel>().text = desc;
		}
		else
		{
			inst = s_inst;
			if( inst )
			{
				if( inst.gameObject.activeSelf )
				{
					inst.gameObject.SetActive(false);
				}
				Destroy (inst.gameObject);
			}
		}
	}

	public void OnEscapekey()
	{
		Destroy( this.gameObject );
	}

}
