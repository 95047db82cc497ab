/*
 * Fills a ranking menu with one card per job slot, each showing a player's force, win count, job
 * and name, plus either a 3D model or an equipment panel. Opening the menu subscribes three global
 * events and closing it unsubscribes them, clears both lists and destroys every model camera. The
 * rank-data event must come first because it creates the cards in m_viList; the model and
 * equipment events then find their card by index and quietly ignore any index outside that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalPvpRankUI : UILogicBase<LocalPvpRankUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType { get { return GUIMenuConfig.E_UINameType.MenuLocalPvpRank; } }
    public LocalPvpRankAccessor m_accessor;

    /// <summary>
    /// Subtracted from a model's role ID to get its card index, so role ID 502 lands on card 2.
    /// </summary>
    private const int ROLE_ID_MASK = 500;
    /// <summary>
    /// Number of cards built per rank-data event; card i also shows job type i.
    /// </summary>
    private const int MAX_MODEL_NUM = 4;

    private List<LocalPvpRankDataST> m_rankDataList = new List<LocalPvpRankDataST>();
    private List<LocalPvpVisitor> m_viList = new List<LocalPvpVisitor>();

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if(uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<LocalPvpRankAccessor>();   
        }
        GUIGlobalEvent.Instance().OnCreateRoleModle += HandleDisplayModle;
        GUIGlobalEvent.Instance().OnShowLocalPvpRankData += HandleShowLocalPvpRankData;
        GUIGlobalEvent.Instance().OnSetLocalPvpRankEquipInfo += HandleSetLocalPvpRankEquipInfo;
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        m_rankDataList.Clear();
        m_viList.Clear();
        UIModleCameraController.DestroyAllUIModleCamera();
        GUIGlobalEvent.Instance().OnCreateRoleModle -= HandleDisplayModle;
        GUIGlobalEvent.Instance().OnShowLocalPvpRankData -= HandleShowLocalPvpRankData;
        GUIGlobalEvent.Instance().OnSetLocalPvpRankEquipInfo -= HandleSetLocalPvpRankEquipInfo;
    }

    /// <summary>
    /// Expects dataList to hold at least MAX_MODEL_NUM entries, since entry i is read for each of
    /// the four cards.
    /// </summary>
    private void HandleShowLocalPvpRankData(List<LocalPvpRankDataST> dataList)
    {
        m_rankDataList.Clear();
        m_rankDataList.AddRange(dataList);

        // Cleared before the loop so the card indexes used by the model and equipment handlers
        // match the cards built here.
        m_viList.Clear();

        for( int i = 0; i < MAX_MODEL_NUM; ++i)
        {
            Transform trans = m_accessor.m_itemEx.Add(string.Empty, true, false);
            LocalPvpVisitor Vis = trans.GetComponent<LocalPvpVisitor>();
            // A card without a LocalPvpVisitor is left out of m_viList, which would shift the
            // indexes of the cards after it.
            if(Vis != null)
            {
                m_viList.Add(Vis);

                Vis.labels[0].text = dataList[i].force.ToString();
                Vis.labels[1].text = dataList[i].winTimes.ToString();
                Vis.labels[2].text = GUIHelper.ParseStringTable(1050511) + GUIHelper.GetJobStr((E_JOB_TYPE)i);
                Vis.labels[4].text = dataList[i].name;

                // A role UID of zero marks an empty slot; it switches on the no-body view, hides
                // the body view and moves the job label to y = -7.
                bool noBody = dataList[i].roleUID == 0;
                GUIHelper.ShowActive(Vis.m_noBodyTs, noBody);
                GUIHelper.ShowActive(Vis.m_hasBodyTs, !noBody);

                if(noBody)
                {
                    Vis.labels[2].transform.localPosition = new Vector3(
                        Vis.labels[2].transform.localPosition.x, -7, Vis.labels[2].transform.localPosition.z);
                }
                // Only the fourth card moves its tip root to x = -460.
                if(i == 3)
                {
                    Vis.m_tipRoot.localPosition = new Vector3(
                        -460, Vis.m_tipRoot.localPosition.y, Vis.m_tipRoot.localPosition.z);
                }
                // The tip panel's render queue is pinned to begin at 3200 rather than being
                // assigned automatically.
                var p = Vis.m_tipRoot.GetComponent<UIPanel>();
                if(p)
                {
                    p.renderQueue = UIPanel.RenderQueue.StartAt;
                    p.startingRenderQueue = 3200;
                }
            }
        }
    }

    private void HandleDisplayModle(RoleUI.DisplayType type, ulong roleID, GameObject go)
    {
        if ((int)type != (int)RoleUI.DisplayType.LocalPvpRank || go == null)
        {
            return;
        }
        // Example: a roleID of 503 gives index 3, the fourth card; any result outside the card
        // list is dropped below.
        int index = (int)(roleID - ROLE_ID_MASK);
        if(index < 0 || index >= m_viList.Count)
        {
            return;
        }
        Vector3 modlePos = new Vector3(0, -2.4f, 15f);
        Vector3 moldelRot = new Vector3(0, 180f, 0);
        Vector3 modleScale = 2.0f * Vector3.one;
        if (go != null)
        {
            NGUITools.SetLayer(go, LayerMask.NameToLayer("NUI"));
            // Each card index keeps its own model camera: the first model for an index builds a
            // 256x512 render-texture view into that card's model view, and later models are
            // attached to the existing camera.
            UIModleCameraController modleCameraCtr = UIModleCameraController.GetUIModleCameraCtr(index);
            if (modleCameraCtr == null)
            {
                modleCameraCtr = GUIHelper.CreateUIModleView(new GUIHelper.UIModleViewParm()
                {
                    modlecameraControllerIndex = index,
                    renderTexWidth = 256, renderTexHeight = 512,
                    modle = go, modlePos = modlePos, modleRot = moldelRot, modleScale = modleScale,
                    modleview = m_viList[index].m_modelView,
                    viewPlaneDepth = 10, viewPlaneSize = new Vector2(230, 360),
                    cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255),
                    viewPlanePos = new Vector3(0, 29, 0),
                    useRTT = true
                });
                // Only a newly built view has its spin control pointed at the model; an existing
                // camera keeps the target it already had.
                SpinWithMouse s = m_viList[index].m_modelView.GetComponent<SpinWithMouse>();
                if(s != null)
                {
                    s.target = go.transform;
                }
            }
            else
            {
                modleCameraCtr.AttachModle(go, modlePos, moldelRot, modleScale);
            }
            modleCameraCtr.SetCameraField(25);
        }
    }

    private void HandleSetLocalPvpRankEquipInfo(int idx, UIItem[] equipments, int guardianType, int wingType)
    {
        // Indexes outside the cards built by the rank-data handler are ignored.
        if( idx >= m_viList.Count || idx < 0)
        {
            return;
        }
        LocalPvpVisitor visitor = m_viList[idx];
        // Slots 0 to 7 are item slots and need equipments to hold at least eight entries; an empty
        // or unconfigured item leaves its slot as it was.
        for(int i  = 0; i < 8; ++i)
        {
            UIVisitor Vis = visitor.m_equipments[i];
            UIItem item = equipments[i];

            if (item == null || item.Cfg == null)
                continue;

            Collider cd = Vis.GetComponent<Collider>();
            if (cd != null)
            {
                PressShowItemInfo.Get(Vis.gameObject, visitor.m_tipRoot, item, cd, 20);
            }

            Vis.sprites[0].atlas = item.IconAtlas;
            Vis.sprites[0].spriteName = item.IconName;

            Vis.sprites[1].atlas = UIAtlasManager.Ins.GetAtlas("MUBagAtlasRef");
            Vis.sprites[1].spriteName = UIItem.GetItemColorSprite(item.Cfg, E_ITEMOP_REGION_CSharp.EQUIP);
            Vis.labels[0].text = item.GetLevelString();

            if (item.HasLineVFX)
            {
                GameObject go = item.GetLineVFXGo(Vis.transform, false, true);
                GUIHelper.SetVFXShaderTop(go);
                // The line effect's scale depends on the slot's equipment kind; kinds not listed
                // keep the scale returned by GetLineVFXGo.
                switch ((E_UI_ITEMS_EQUIP)i)
                {
                    case E_UI_ITEMS_EQUIP.None:
                    case E_UI_ITEMS_EQUIP.Size:
                        return;
                    case E_UI_ITEMS_EQUIP.Clothes:
                        go.transform.localScale = GUIHelper.m_lineVFXRectScale;
                        break;
                    case E_UI_ITEMS_EQUIP.Weapon:
                        go.transform.localScale = GUIHelper.m_lineVFXScale;
                        break;
                    case E_UI_ITEMS_EQUIP.Necklace:
                    case E_UI_ITEMS_EQUIP.RingLeft:
                    case E_UI_ITEMS_EQUIP.RingRight:
                        go.transform.localScale = GUIHelper.m_lineVFXAccessorScale;
                        break;
                }
            }
        }


        // Slot 8 shows the guardian icon and slot 9 the wing; a type of zero hides the icon.
        visitor.m_equipments[8].sprites[0].enabled = (guardianType != 0);
        visitor.m_equipments[8].sprites[0].atlas = UIAtlasManager.Ins.GetAtlas("MULevelMapRef2");
        visitor.m_equipments[8].sprites[0].spriteName = GetDevilAngleIconName(guardianType);

        visitor.m_equipments[9].sprites[0].enabled = (wingType != 0);
        WingConfig wc = GuardianConfigManager.Instance().GetWingCFG(wingType);
        visitor.m_wingPress.wc = wc;
    }

    /// <summary>
    /// Maps guardian types 1, 2 and 3 to their sprite names; any other value gives an empty name.
    /// </summary>
    private string GetDevilAngleIconName(int type)
    {
        if (type == 1)
        {
            return "xiaoermo_68";
        }
        else if (type == 2)
        {
            return "xiaotianshi_68";
        }
        else if (type == 3)
        {
            return "xiaodan_68";
        }
        return string.Empty;
    }

    void WrapContentCallback(Transform t, int index)
    {
        // Logs only while the logger is enabled.
        if (Logger.ms_bEnabled)
        {
            Logger.Log(t.name + ":" + index);
        }
    }

    void ExitUIOnClick()
    {
        this.Hide(true);
    }
}
