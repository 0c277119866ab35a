/*
 * Keeps a name label on the UI positioned over a world object. Init sets the target and the text,
 * Start picks the cameras, and LateUpdate maps the target's position through both cameras every
 * frame.
 */
using UnityEngine;
public class UIRandomInfo : MonoBehaviour
{
	private GameObject target;
	/// <summary>
	/// A world-space offset added to the target's height; -1 puts the label one unit below the
	/// target.
	/// </summary>
	private float fAddHeight = -1.0f;
	
	protected Camera worldCamera;
	protected Camera guiCamera;
	
	private bool isFirst = false;
	
	Body tartgetBody;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    void Start()
	{
        Camera main = GameObject.Find("StickerEffect").transform.FindChild("GameObject").FindChild("Main Camera").camera;
		// The world camera is set only if Init ran before Start; otherwise LateUpdate never moves
		// the label.
		if (target)
		{
            worldCamera = main;
		}
		guiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);

		isFirst = true;
	}

	/// <summary>
	/// Clearing the cameras stops the tracking in LateUpdate.
	/// </summary>
	public void Delete()
	{
		worldCamera = null;
		guiCamera = null;
	}

	public void Init(GameObject p, string szName, int level, bool isConform = false)
	{
		target = p;

		if (isConform)
		{
			// Prepends a red Text_1240 line, then shows the name in white, using NGUI colour tags.
			SetName(string.Format("[FF0000]{0}[FFFFFF]\n{1}", LangData.Get("Text_1240"), szName));
		}
		else
		{
			SetName(szName);
		}
	}
	
	public void SetName(string szName)
	{
		this.transform.Find("Label").GetComponent<UILabel>().text = szName;
	}

	void Update()
	{
	}

	void LateUpdate()
	{
		if (target == null)
			return;

		if (worldCamera == null || guiCamera == null)
			return;
		
		Vector3 vPos = target.transform.position;
		vPos.y = target.transform.position.y + fAddHeight;
		
		// Converts world to viewport with the scene camera, then viewport back to world with the
		// GUI camera, and sets z to 0.
		Vector3 vFixPos = worldCamera.WorldToViewportPoint(vPos);

		// UI position
		vFixPos = guiCamera.ViewportToWorldPoint(vFixPos);
		vFixPos.z = 0.0f;
		
		this.transform.position = vFixPos;
	}




}
