/*
 * Shows a monster's evolution chain: one 3D model per stage under the shared UI 3D point, plus a
 * row of stage info panels in EvolutionScroll. curIndex is the stage in view. Buttons and
 * horizontal drags step it between minIndex and 3, tweening both the panel row and the 3D point to
 * match. Static SetActive must store SelectMobIndex before Start, which builds the models from it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using StansAssets.Animation;

public class UIEvolutionInfo : MonoBehaviour
{
    /// <summary>
    /// Accumulated drag distance, in pixels, that triggers one step.
    /// </summary>
    private const int MoveNext = 150;
    private int SelectMobIndex = -1;
    private List<GameObject> pHeros;
    private static UIEvolutionInfo s_inst = null;
    /// <summary>
    /// Drag distance summed since the last step or the last drag end.
    /// </summary>
    private float tempMoveX; 
    private Transform InfoScroll = null;
    private int curIndex;
    /// <summary>
    /// Counts stages with no mob data. MoveChar and the arrow buttons treat it as the lowest
    /// reachable curIndex.
    /// </summary>
    private int minIndex;
    private Camera worldCamera;
    private Camera guiCamera;
    private static UIEvolutionInfo Inst
    {
        get
        {
            if (s_inst == null)
            {
                GameObject pEnterPopup = (GameObject)Instantiate(Resources.Load("UI/UIEvolutionInfo", typeof(GameObject)), Vector3.zero, Quaternion.identity);
                pEnterPopup.name = "UIEvolutionInfo";
                CFunc.UIChildAttach(pEnterPopup);
                pEnterPopup.gameObject.transform.localPosition = Vector3.zero;
                pEnterPopup.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst;
        }
    }

    public static UIEvolutionInfo GetInst()
    {
        return s_inst;
    }
    void OnEnable()
    {
        s_inst = this;
    }
    /// <summary>
    /// The models are parented to the shared 3D point, not to this popup, so they are destroyed
    /// here or they would outlive it.
    /// </summary>
    void OnDisable()
    {
        if (pHeros != null)
        {
            for (int i = 0; i < pHeros.Count; ++i)
            {
                DestroyImmediate(pHeros[i]);
            }
        }

        s_inst = null;
    }

    public static bool GetActive() 
    { 
        if (UIEvolutionInfo.s_inst == null) return false; 
        return UIEvolutionInfo.s_inst.gameObject.activeSelf; 
    }
    /// <summary>
    /// Opening creates the popup through Inst and stores the selection before Start runs. Closing
    /// deactivates the object, so OnDisable clears s_inst and the models, then destroys it.
    /// </summary>
    public static void SetActive(bool bActive, int SelectMobIndex)
    {
        UIEvolutionInfo inst = null;
        if (bActive)
        {
            inst = UIEvolutionInfo.Inst;
            inst.SelectMobIndex = SelectMobIndex;
        }
        else
        {
            inst = UIEvolutionInfo.s_inst;
            if (inst)
            {
                if (inst.gameObject.activeSelf == true)
                {
                    inst.gameObject.SetActive(false);
                }
                Destroy(inst.gameObject);
            }
        }
    }
    void Start()
    {
        pHeros = new List<GameObject>();

        Transform tPoint = CFunc.GetUI3DPoint();
        this.worldCamera = NGUITools.FindCameraForLayer(tPoint.gameObject.layer);

        this.guiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        InitString();
        CreateHero();
    }
    void Update()
    {

    }
    void LateUpdate()
    {
        
    }
    void InitString()
    {
        Transform tDetailTop = transform.FindChild("DetailTop");
        tDetailTop.FindChild("topname").GetComponent<UILabel>().text = LangData.Get("Text_421");
        tDetailTop.FindChild("Desc").GetComponent<UILabel>().text = LangData.Get("Text_687");
        
        InfoScroll = transform.FindChild("EvolutionScroll");
    }

    /// <summary>
    /// GetEvolutionInfo also writes the starting stage into curIndex. For each stage index i, a
    /// missing mob hides panel Info{i}; otherwise a model is spawned at x = i * 4 under the 3D
    /// point, with a zero-size collider.
    /// </summary>
    void CreateHero()
    {
        Nullable<TrainingEvolutionData.EvolutionInfo> info = TrainingEvolutionData.I.GetEvolutionInfo(SelectMobIndex, out curIndex);
        if (info == null) return;

        Transform tPoint = CFunc.GetUI3DPoint();
        // The material config index is the stage index plus 2. It advances for skipped stages too,
        // so stage 1 always reads config 3.
        int iMaterialIndex = 2;
        for (int i = 0; i < info.Value.MobIndexs.Length; ++i)
        {
            Transform tInfo = InfoScroll.FindChild(string.Format("Info{0}", i));

            Nullable<MobData.MobInfo> mInfo = MobData.I.GetMobInfo(info.Value.MobIndexs[i]);
            if (mInfo == null)
            {
                tInfo.gameObject.SetActive(false);
                minIndex++;
                iMaterialIndex++;
                continue;
            }
            GameObject pMobHero = Managers.I.Mob.CreateHUDHero(mInfo.Value.Index);

            int nLight = CFunc.GetUI3DLight();

            tPoint.transform.localPosition = new Vector3(0, -5.14f, -4);
            pMobHero.transform.parent = tPoint;
            pMobHero.transform.localPosition = new Vector3(i * 4.0f, 0, 0);
            pMobHero.GetComponent<CapsuleCollider>().radius = 0;
            pMobHero.GetComponent<CapsuleCollider>().height = 0;
            pMobHero.transform.localScale = new Vector3(1, 1, 1);
            pHeros.Add(pMobHero);

            string name = LangData.Get(mInfo.Value.Name);
            tInfo.FindChild("Name").GetComponent<UILabel>().text = name;

            string rating = CFunc.GetRatingTexture(mInfo.Value.Rating);
            tInfo.FindChild("star").GetComponent<UISprite>().spriteName = rating;
            tInfo.FindChild("star").GetComponent<UISprite>().MakePixelPerfect();

            // Only the first three stages show an evolution material; later panels hide the
            // material widgets.
            if (i < 3)
            {
                Nullable<TrainingEvolutionData.EvolutionConfigInfo> config = TrainingEvolutionData.I.GetEvolutionConfigInfo(iMaterialIndex, mInfo.Value.eProperty);

                tInfo.FindChild("Label").GetComponent<UILabel>().text = config.Value.Material1_Quantity.ToString();

                Texture tMaterialImg = Resources.Load("Image/RewardIcon/" + config.Value.Material1_Type.ToString(), typeof(Texture)) as Texture;
                tInfo.FindChild("Texture").GetComponent<UITexture>().mainTexture = tMaterialImg;
            }
            else
            {
                tInfo.FindChild("Sprite").gameObject.SetActive(false);
                tInfo.FindChild("Label").gameObject.SetActive(false);
                tInfo.FindChild("Texture").gameObject.SetActive(false);
            }
            
            iMaterialIndex++;
        }

        // The start position follows curIndex. For example, curIndex 2 puts the panel row at x =
        // -1.5 and the 3D point at x = -16.
        Vector3 vPos = InfoScroll.position;
        vPos.x = curIndex * -0.75f;
        InfoScroll.position = vPos;

        vPos = tPoint.transform.localPosition;
        vPos.x = curIndex * -8f;
        tPoint.position = vPos;

        transform.FindChild("RightSlotBtn").gameObject.SetActive(true);
        transform.FindChild("LeftSlotBtn").gameObject.SetActive(true);
        // The right arrow is hidden at the last stage index, 3, and the left arrow at minIndex.
        if (curIndex == 3)
        {
            transform.FindChild("RightSlotBtn").gameObject.SetActive(false);
        }
        else if (curIndex == minIndex)
        {
            transform.FindChild("LeftSlotBtn").gameObject.SetActive(false);
        }
            
    }

    public void OnBtnClick()
    {
        if (UIButton.current.name.Equals("RightSlotBtn"))
        {
            MoveChar(true);
        }
        else if (UIButton.current.name.Equals("LeftSlotBtn"))
        {
            MoveChar(false);
        }
    }

    /// <summary>
    /// isLeft true steps to the next stage (curIndex + 1), sliding the content left; the right
    /// arrow calls it with true. Both moves tween over 0.5 seconds to the same per-index offsets
    /// CreateHero uses.
    /// </summary>
    void MoveChar(bool isLeft)
    {
        if (isLeft && curIndex == 3) return;
        if (!isLeft && curIndex == minIndex) return;

        curIndex = isLeft ? curIndex + 1 : curIndex - 1;

        Vector3 vPos = InfoScroll.position;
        vPos.x = curIndex * -0.75f;
        iTween.MoveTo(InfoScroll.gameObject, iTween.Hash("position", vPos, "time", 0.5f));

        Transform tPoint = CFunc.GetUI3DPoint();
        vPos = tPoint.transform.localPosition;
        vPos.x = curIndex * -8f;
        iTween.MoveTo(tPoint.gameObject, iTween.Hash("position", vPos, "time", 0.5f));

        

        transform.FindChild("RightSlotBtn").gameObject.SetActive(true);
        transform.FindChild("LeftSlotBtn").gameObject.SetActive(true);

        if (curIndex == 3)
        {
            transform.FindChild("RightSlotBtn").gameObject.SetActive(false);
        }
        else if (curIndex == minIndex)
        {
            transform.FindChild("LeftSlotBtn").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Direction comes from the latest delta, not the total. For example, deltas -60, -60 and -40
    /// sum to -160, which passes 150, so one step to the next stage follows and the total resets to
    /// 0.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        tempMoveX += delta.x;
        
        bool isLeft = false;
        if (delta.x < 0)
        {
            isLeft = true;
        }
        if (Mathf.Abs(tempMoveX) > MoveNext)
        {
            MoveChar(isLeft);
            tempMoveX = 0;
        }
    }

    public void OnDragEnd()
    {
        tempMoveX = 0;
    }

}
