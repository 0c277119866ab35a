/*
 * Animates a money icon from a point above a world target to the gold counter in the top HUD.
 * Setup must run first. It picks the cameras, converts the world point into the GUI camera's space
 * through viewport coordinates, and records the rise and end points. LateUpdate then moves the
 * icon in two phases on unscaled time: a short rise, then an easing glide. On arrival it refreshes
 * the gold label with the battle's PlayGold, clears the HUD's gMoneyObject and destroys the icon.
 */
using UnityEngine;

public class UIMoney : MonoBehaviour
{
    private Vector3         vPos = Vector3.zero;        
    private Vector3         vTarget = Vector3.zero;
    private Vector3         EndPos = Vector3.zero;
    private Camera worldCamera = null;
    private Camera guiCamera = null;
    private float fScale = 1.0f;
    private float fAddHeight = 0.5f;

    private Vector3 hPos;
    private Vector3 startPos;
    private float time = 0;
    private float timer = 0;

    private float htime = 0;
    private float htimer = 0;

    private int iMode = 0;
    public float Mode0Speed = 1;
    public float Mode1Speed = 0.2f;

    private bool isFirst = false;

    private float xPow = 0f;
    private float yPow = 0f;
    private float zPow = 0f;
    private int targetLayer = -1;

    public void Setup(Vector3 targetPos, Vector3 Pos, float Scale, int nLayer)
    {
        EndPos = CFunc.GetHUDC().GetTopHUDPos();
        // The end point sits 20 units right of and 20 units below the top HUD position.
        EndPos.x = EndPos.x + 20f;
        EndPos.y = EndPos.y - 20f;

        vTarget = targetPos;
        targetLayer = nLayer;

		isFirst = true;
        vPos = Pos;
        fScale = Scale;
        Vector3 worldPos = vTarget;
        // 엔티티의 위치를 NGUI 에서 사용하는 위치로 변경한다.
        if (targetLayer != -1)
        {
            worldCamera = NGUITools.FindCameraForLayer(targetLayer);
        }
        else
        {
            worldCamera = Camera.main;
        }
        guiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        
        // The start point is raised by the offset's y times Scale, e.g. an offset of 2 and a Scale
        // of 0.5 put it one unit above the target.
        worldPos.y = vTarget.y + vPos.y * fScale;

        // Without a layer (-1) the main camera projects the point.
        Vector3 screenPos = worldCamera.WorldToViewportPoint(worldPos);
        screenPos = guiCamera.ViewportToWorldPoint(screenPos);
        screenPos.z = 0f;

        transform.position = screenPos;

        // The local position is stored because both phases work in local space.
        startPos = transform.localPosition;
       hPos = startPos;
  
       // The rise is 0.35 units, so htime is 0.35 and phase 0 ends once htimer passes it, about
       // 0.35 s at Mode0Speed 1.
       hPos.y = hPos.y + 0.35f;
       htime = (hPos - startPos).magnitude;
        time = (EndPos - transform.position).magnitude;


        xPow = Random.Range(0.4f, 5);
        yPow = Random.Range(0.4f, 5);
    }

    public void Delete()
    {
        // Clearing the cameras makes LateUpdate return early, which freezes the icon.
        worldCamera = null;
        guiCamera = null;
    }

    public void SetVisible(bool bcheck)
    {
        gameObject.SetActive(bcheck);
    }

    void LateUpdate()
    {
        if (worldCamera == null || guiCamera == null)
        {
            return;
        }


        if (iMode == 0)
        {
            Vector3 pos;

            pos = startPos;
            pos.x = Mathf.Lerp(startPos.x, hPos.x , htimer);
            pos.y = Mathf.Lerp(startPos.y, hPos.y , htimer);
            pos.z = startPos.z;
            transform.localPosition = pos;

            // Unscaled time keeps the icon moving when the game's time scale changes.
            htimer += Time.unscaledDeltaTime * Mode0Speed;

            if (htimer > htime)
            {
                iMode = 1;
            }

        }
        else if( iMode == 1)
        {
            Vector3 pos = transform.localPosition;
            // Lerping from the current position with a growing timer gives an easing approach that
            // closes in faster as timer rises.
            pos.x = Mathf.Lerp(pos.x, EndPos.x, timer);
            pos.y = Mathf.Lerp(pos.y, EndPos.y, timer);
            pos.z = Mathf.Lerp(pos.z, EndPos.z, timer);
            transform.localPosition = pos;

            timer += Time.unscaledDeltaTime * Mode1Speed;

            time = (EndPos - transform.localPosition).magnitude;

            // isFirst makes the label update run only once before the icon is destroyed
            // immediately.
            if (time < 0.5f)
            {
                if (isFirst == true)
                {
                    isFirst = false;

                    CFunc.GetHUDC().GoldEffectStart();  
                    
                    CFunc.GetHUDC().GetTopHUD("goldbtn").transform.FindChild("Label").GetComponent<UILabel>().text = CFunc.T(Managers.I.Battle.PlayGold);
                    CFunc.GetHUDC().gMoneyObject = null;

                    DestroyImmediate(gameObject);
                }
            }
        }
    }
}
