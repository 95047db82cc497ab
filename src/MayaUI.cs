/*
 * Runs a screen of six body parts, each with six energy holes, where the player upgrades hole
 * quality and rolls hole attributes. Server events are subscribed in InitMenuProc and removed in
 * DestroyUIData, and they deliver MayaBodyPartData arrays. HandlerMayaInitBodyData builds the part
 * views once through InitUIData, while later refresh events only redraw holes. Clicking a top tag
 * switches the shown part, which selects that part's first hole and fills the right-hand panels.
 * The quality button sends an upgrade request, and the start button spins a pointer whose stopping
 * angle picks a region that is sent with an attribute request. A rolled attribute set is held in
 * m_oldAtrr and m_tempArrPropItem until the result dialog saves or discards it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MayaUI : UILogicBase<MayaUI>
{
    private MayaUI()
    {
        // Starts with no stone cost; EnergyHoleOnClick sets the real cost when a hole is picked.
        m_iMayaStoneNumUsed = 0;
    }

    #region Fields

    #region Const

    /// <summary>
    /// Item id passed to BagManager to count the stones a hole needs, and to the auto-buy call when
    /// the bag holds too few.
    /// </summary>
    private const int m_mayaID = 12009;

    /// <summary>
    /// Effect prefabs for the quality panel, one per quality. SwitchPlayVFXUpdate picks one, and
    /// any other quality gets an empty path, which clears the panel.
    /// </summary>
    private const string m_VfXGreenPath = "Prefabs/VFX/ui/ui_gem_green";
    private const string m_VfXBluePath = "Prefabs/VFX/ui/ui_gem_blue";
    private const string m_VfXPurplePath = "Prefabs/VFX/ui/ui_gem_pur";
    private const string m_VfXOrangePath = "Prefabs/VFX/ui/ui_gem_or";

    /// <summary>
    /// Line effect played after an upgrade result; its end callback triggers the quality effect.
    /// </summary>
    private const string m_VfXGemLine = "Prefabs/VFX/ui/ui_gem_line";
    /// <summary>
    /// Burst effect played in the quality panel root and on the upgraded hole.
    /// </summary>
    private const string m_VFXBroken = "Prefabs/VFX/ui/ui_gem_break";

    /// <summary>
    /// Centre effects kept on a part once all six holes share a minimum quality;
    /// GetVfxStrMiddleHole picks one.
    /// </summary>
    private const string m_VfxMayaGreen = "Prefabs/VFX/ui/ui_maya_green";
    private const string m_VfxMayaBlue = "Prefabs/VFX/ui/ui_maya_blue";
    private const string m_VfxMayaPur = "Prefabs/VFX/ui/ui_maya_pur";
    private const string m_VfxMayaOrgane = "Prefabs/VFX/ui/ui_maya_organe";


    private const string m_VfXcymtestPath = "Prefabs/VFX/ui/ui_cymtest";

    #endregion

    #endregion

    #region Properties

    /// <summary>
    /// Scene references for the labels, sprites, tweens and containers used here. InitMenuProc sets
    /// it from the control object, and the other methods assume it is set.
    /// </summary>
    public MayaUIAccessor m_accessor;

    #region PropContainer

    private Transform m_lastPropBtn;

    /// <summary>
    /// Tracks a selected property entry; the setter records only a changed value.
    /// </summary>
    private Transform m_curPropBtn
    {
        get
        {
            return m_lastPropBtn;
        }
        set
        {
            if(value != m_lastPropBtn)
            {
                m_lastPropBtn = value;
            }
        }
    }

    /// <summary>
    /// Localized attribute names in the same order as m_EProperty. Its length also serves as the
    /// part count in loops such as InitUIData and CalculatePropertyValue.
    /// </summary>
    private readonly string[] m_propNames = new string[]
    {
        GUIHelper.ParseStringTable(1050569),
        GUIHelper.ParseStringTable(1050570),
        GUIHelper.ParseStringTable(1050571),
        GUIHelper.ParseStringTable(1050572),
        GUIHelper.ParseStringTable(1050461),
        GUIHelper.ParseStringTable(1050573)
    };

    /// <summary>
    /// Player level cached when body data first arrives.
    /// </summary>
    private int m_playerLev = 0;
    //临时赋值的属性数组,用于覆盖异常属性使用.属性必须要解除覆盖,恢复原始数据
    private MayaAttributeItem[] m_tempArrPropItem;
    //临时覆盖的属性.属性必须要解除覆盖,恢复原始数据
    private MayaAttributeItem[] m_oldAtrr;

    #endregion

    #region Body

    /// <summary>
    /// Localized part names. Index i here is the part index used by every per-part array and by
    /// m_bodyPartDatas.
    /// </summary>
    private readonly string[] m_bodyPartNames = new string[]
    {
        GUIHelper.ParseStringTable(1050574), 
        GUIHelper.ParseStringTable(1050575), 
        GUIHelper.ParseStringTable(1050576), 
        GUIHelper.ParseStringTable(1050577), 
        GUIHelper.ParseStringTable(1050578),
        GUIHelper.ParseStringTable(1050579)
    };

    /// <summary>
    /// Sprite names for each part's tab icon, reused for the part's large icon in
    /// EnergyHoleOnClick.
    /// </summary>
    private readonly string[] m_bodyPartIcon = new string[6] {"SHOUBU", "JIAOBU", "JIANBU", "TUIBU", "SHENTI", "TOUBU"};

    /// <summary>
    /// Per-part offset of the tab icon, applied in InitUpTags.
    /// </summary>
    private readonly Vector3[] m_bodyPartIconVec = new Vector3[6]
    {
        new Vector3(4.13f, -2f, 0f),
        new Vector3(0.79f, -5.5f, 0f),
        new Vector3(1.28f, -8f, 0f),
        new Vector3(-0.36f, -6.32f, 0f),
        new Vector3(0.08f, -0.36f, 0f),
        new Vector3(-0.14f, -5.5f, 0f)
    };

    /// <summary>
    /// Per-part tab icon rotation; the 180 degree turn about Y mirrors the icon for parts 1 and 3.
    /// </summary>
    private readonly Vector3[] m_bodyPartIconRotaion = new Vector3[6] {Vector3.zero, new Vector3(0, 180, 0), Vector3.zero, new Vector3(0, 180, 0), Vector3.zero, Vector3.zero};


    /// <summary>
    /// Result dialog title sprite per spin region. Index 0 is empty because WhichRegion yields 1 to
    /// 4 for a hit.
    /// </summary>
    private readonly string[] m_obtainTitle = new string[] {string.Empty, "chaojixishou", "gaojixishou", "zhongjixishou", "chujixishou"};

    private readonly string[] m_qualityIcon = new string[6] {string.Empty, "mylslvse", "mylslanse", "mylszise", "mylschengse", "mylshuise"};

    private Transform m_lastRight;

    /// <summary>
    /// Right-side panel currently shown. Panels are swapped by position rather than by active
    /// state: the old one is pushed to x = 500 and the new one is placed at the origin. Assigning
    /// null only moves the old one away.
    /// </summary>
    private Transform m_curRight
    {
        get
        {
            return m_lastRight;
        }
        set
        {
            if(value != m_lastRight)
            {
                if(m_lastRight != null)
                {
                    m_lastRight.localPosition = new Vector3(500, 0, 0);
                }

                if(value != null)
                {
                    value.localPosition = Vector3.zero;
                }

                m_lastRight = value;
            }
        }
    }

    private Transform[] m_propTrans = new Transform[6];

    /// <summary>
    /// Per-part server data, replaced whole by the init and refresh handlers; the slots stay null
    /// until the init event arrives.
    /// </summary>
    private MayaBodyPartData[] m_bodyPartDatas = new MayaBodyPartData[6];

    public MayaBodyPartData[] BodyPartDatas
    {
        get
        {
            return m_bodyPartDatas;
        }
    }

    /// <summary>
    /// Spin speed given to the selected hole's rotating ring.
    /// </summary>
    private int m_rotationSpeed = 30;

    private GameObject m_lastHole;

    /// <summary>
    /// Selected hole object. Setting a different one hides the previous hole's ring sprite
    /// (sprites[4]) and caches the new hole's MayaVisitor, whose part and hole index later requests
    /// read. It then starts the new ring spinning. There is no getter; reads go through
    /// m_lastHoleVisitor.
    /// </summary>
    private GameObject m_curHole
    {
        set
        {
            if(value != m_lastHole)
            {
                if(m_lastHoleRot != null)
                {
                    GUIHelper.ShowActive(m_lastHoleRot.transform, false);
                }

                m_lastHoleVisitor = value.GetComponent<MayaVisitor>();
                m_lastHole = value;
                m_lastHoleRot = m_lastHole.GetComponent<MayaVisitor>().sprites[4];

                RotateSelf.Get(m_lastHoleRot.gameObject).m_rotationSpeed = m_rotationSpeed;
                GUIHelper.ShowActive(m_lastHoleRot.transform, true);
            }
        }
    }

    /// <summary>
    /// Visitor of the selected hole. Its m_partIndex and Index address m_bodyPartDatas in every
    /// request sent from this screen.
    /// </summary>
    private MayaVisitor m_lastHoleVisitor;
    private UISprite m_lastHoleRot;
    /// <summary>
    /// Hole views for all parts in one flat array at part * 6 + hole; for example part 2, hole 3 is
    /// at 15. RefreshEnergyHole fills it.
    /// </summary>
    private readonly MayaVisitor[] m_arrEnergyHoleVistor = new MayaVisitor[6 * 6];
    /// <summary>
    /// Stones in the bag, re-read from BagManager on each check.
    /// </summary>
    private int m_iMayaStoneNumTotal = 0;
    /// <summary>
    /// Stones the selected hole needs, taken from needMayaStone on each hole click.
    /// </summary>
    private int m_iMayaStoneNumUsed = 0;

    public MayaVisitor[] ArrEnergyHoleVisitor
    {
        get
        {
            return m_arrEnergyHoleVistor;
        }
    }

    private Transform m_lastBodyPart;

    /// <summary>
    /// Shown body part. Setting a different one hides the previous part. It then clicks the first
    /// hole of the part at m_lastUpTagIndex, zeroes that part's hole and light-column alpha before
    /// the part becomes visible, and starts the staggered fade-in. Callers must update
    /// m_lastUpTagIndex first, as TagOnClick does, because the setter reads that index rather than
    /// the new transform.
    /// </summary>
    private Transform m_curBodyPart
    {
        get
        {
            return m_lastBodyPart;
        }
        set
        {
            if(m_lastBodyPart != value)
            {
                if(m_lastBodyPart != null)
                {
                    GUIHelper.HideTransform(m_lastBodyPart);
                    GUIHelper.ShowActive(m_lastBodyPart, false);
                }

                GUIHelper.ShowActive(value, true);

                this.SelectFirstHoleInPart(m_lastUpTagIndex);
                //初始化右下角的光柱的透明度，以免下面的转动和透明度变化的动作错位
                InitEnergyHoleAlpha(m_lastUpTagIndex);
                GUIHelper.ShowTransform(value);
                //播放动画结束之后再播放高亮区动画
                PlayEnergyHoleAnim(m_lastUpTagIndex);
                m_lastBodyPart = value;
            }
        }
    }

    private readonly Vector3 VEC3HOLEBG = new Vector3(60, 60, 0);

    /// <summary>
    /// True while the pointer spins. StartRotation loops on it and, once it turns false, sends the
    /// attribute request.
    /// </summary>
    private bool m_begain = false;

    /// <summary>
    /// Per-part view (centre icon, bonus labels, light columns, hole container), indexed like
    /// m_bodyPartDatas.
    /// </summary>
    private MayaVisitor[] m_arrBodyItemVisitor = new MayaVisitor[6];

    /// <summary>
    /// Angle bands in degrees, measured from the positive x axis, that together cover 0 to 360.
    /// WhichRegion maps them to results: 72-108 gives 1, 216-288 gives 2, 108-216 gives 3, and both
    /// 0-72 and 288-360 give 4. Result 4 is therefore a single 144 degree band across zero.
    /// </summary>
    private AngleRegion[] m_arrAngleRegion = new AngleRegion[5]
    {
        new AngleRegion(72, 108), new AngleRegion(216, 288), new AngleRegion(108, 216), new AngleRegion(0, 72),
        new AngleRegion(288, 360)
    };

    /// <summary>
    /// Rows of the left attribute table, one per entry of m_EProperty.
    /// </summary>
    private UIVisitor[] m_arrLeftTagsVisitor = new UIVisitor[6];

    /// <summary>
    /// Attribute order for the left table; HandlerMayaRefreshAttr writes row i from the value
    /// stored under entry i.
    /// </summary>
    E_PROPERTY[] m_EProperty = new E_PROPERTY[6]
    {
        E_PROPERTY.HIT,
        E_PROPERTY.DODGE,
        E_PROPERTY.ATK,
        E_PROPERTY.DEF,
        E_PROPERTY.CRI,
        E_PROPERTY.MAX_HP
    };

    public E_PROPERTY[] EProperty
    {
        get
        {
            return m_EProperty;
        }
    }

    private Dictionary<E_PROPERTY, float> m_dictAttValue = new Dictionary<E_PROPERTY, float>();

    /// <summary>
    /// Result region of the last spin: 1 to 4 on a hit, or -1 when the angle lands exactly on a
    /// band edge.
    /// </summary>
    private int m_regionIndex = 0;
    private int m_lastLeavePart = 0;

    #endregion

    #region Up Tag

    /// <summary>
    /// Top tag objects. They also serve as the SendMessage targets used to select a tag in code.
    /// </summary>
    private readonly GameObject[] m_tagObj = new GameObject[6];

    private readonly MayaVisitor[] m_upTagVisitor = new MayaVisitor[6];

    /// <summary>
    /// True until the first body-data init restores the saved tab. DestroyUIData resets it so the
    /// next open restores the tab again.
    /// </summary>
    private bool m_init;

    /// <summary>
    /// Selected tag and part index; -1 before any tag is clicked.
    /// </summary>
    private int m_lastUpTagIndex = -1;
    #endregion

    #region Dlg Super Obtain

    /// <summary>
    /// True while VIP free upgrades remain, computed as the allowance minus the uses already made.
    /// With an allowance of 3 and 3 used, this is false and the knowledge and stone costs apply.
    /// </summary>
    private bool IsFreeUpdateQuality
    {
        get
        {
            return MaxFreeUpdateQualityNum - MayaManager.Instance().AlreayUseUpateQualityNum > 0;
        }
    }

    /// <summary>
    /// Free upgrade allowance taken from the player's VIP value.
    /// </summary>
    private int MaxFreeUpdateQualityNum
    {
        get
        {
            return Helper.GetMyVipValue(VipPlusConfig.Type.MayaFreeTimes);
        }
    }
    #endregion
    #endregion

    #region Maya

    private readonly string[] m_relics = new string[6]
    {
        GUIHelper.ParseStringTable(1050589),
        GUIHelper.ParseStringTable(1050590),
        GUIHelper.ParseStringTable(1050591),
        GUIHelper.ParseStringTable(1050592),
        GUIHelper.ParseStringTable(1050593),
        GUIHelper.ParseStringTable(1050594)
    };

    #endregion

    #region Life Time

    /// <summary>
    /// PlayerPrefs key for the last tab. InitMenuProc builds it from the role id, so each role
    /// keeps its own value.
    /// </summary>
    private string m_strMayaLeavePart = string.Empty;

    /// <summary>
    /// Stores a tab index under the per-role key; InitUIData reads it back on the next open.
    /// </summary>
    public void SetLastLeavePartIndex(int index)
    {
        PlayerPrefs.SetInt(m_strMayaLeavePart, index);
    }
    /// <summary>
    /// Whether the last upgrade result raised or set the hole's quality; NcOnEndAniFunction reads
    /// it to show or hide the obtain marker.
    /// </summary>
    private bool isObtain = false;
    /// <summary>
    /// Blocks tag clicks while the hole fade-in runs.
    /// </summary>
    private bool bInPlayAnim = false;
    /// <summary>
    /// Quality shown in the right panel. A hole click sets it, and each upgrade result replaces it,
    /// including a lower roll.
    /// </summary>
    private MayaQuality m_lastClickEnergyHole = MayaQuality.Maya_Quality_NULL;
    /// <summary>
    /// Whether the player's knowledge covers the selected hole's cost. ShowFirstNeedSeeing
    /// recomputes it, and it gates the paid upgrade path.
    /// </summary>
    private bool isSeeingEnough = false;
    /// <summary>
    /// Looping spin sound. It is stopped on hide, on a hole change, on a spin stop and on teardown.
    /// </summary>
    private AudioObject audioLoopSfx = null;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuMaya; }
    }
    protected override bool NeedModal
    {
        get { return false; }
    }
    /// <summary>
    /// Stops the spin loop sound so it does not keep playing after the menu is hidden.
    /// </summary>
    protected override void OnHideActive()
    {
        base.OnHideActive();
        GUISFXHelper.Stop(audioLoopSfx);
    }
    /// <summary>
    /// Caches the accessor, marks the first init, subscribes to the server events and builds the
    /// left and top rows. The tag objects must exist before body data arrives, because
    /// InitBodyParts and InitUIData use m_tagObj.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if(uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<MayaUIAccessor>();
        }

        m_init = true;
        GUIGlobalEvent.Instance().OnMayaInitBodyData += HandlerMayaInitBodyData;
        GUIGlobalEvent.Instance().OnMayaRefreshBodyData += HandlerMayaRefreshBodyData;
        GUIGlobalEvent.Instance().OnMayaUpdateQualityRst += HandlerMayaUpdateQualityRst;
        GUIGlobalEvent.Instance().OnMayaAttributeModifyRst += HandlerMayaAttributeModifyRst;
        GUIGlobalEvent.Instance().OnMayaSaveDataRst += HandlerMayaSaveDataRst;
        GUIGlobalEvent.Instance().OnRefreshMayaAttrValue += HandlerMayaRefreshAttr;
        GUIGlobalEvent.Instance().OnRefreshKnowledge += HandlerRefreshKnowledge;
        GUIGlobalEvent.Instance().OnReconnnectedCallback += HandlerReconnectedCallBack;
        this.m_strMayaLeavePart = MyPlayerInfo.Instance().RoleID + "_maya_leave_part";
        InitLeftTags();
        InitUpTags();
        m_accessor.m_lblDisplayExp.text = ConvertNumToCH(MyPlayerInfo.Instance().MyAssetProperty.knowledge);
    }

    /// <summary>
    /// Saves the current tab for the next open, discards any roll the player never saved, then
    /// unsubscribes.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        PlayerPrefs.SetInt(m_strMayaLeavePart, m_lastUpTagIndex);
        PlayerPrefs.Save();

        if(!bSaveAttr)
        {
            DeleteUnSavedAttr();
        }

        bSaveAttr = false;
        DestroyUIData();
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Runs the first fill after body data arrives. It builds the part views and applies each
    /// part's set bonus. On the first init it then reselects the saved tab through TagOnClick, so
    /// the normal selection path runs. A saved index outside 0-5 selects nothing, including the -1
    /// stored when no tab was picked.
    /// </summary>
    private void InitUIData()
    {
        m_playerLev = MyPlayerInfo.Instance().Level;

        this.InitBodyParts();

        for(int i = 0; i < m_propNames.Length; ++i)
        {
            ActiveAttachAtt(i);
        }

        if(m_init)
        {
            int tagIndex = 0;
            if(PlayerPrefs.HasKey(m_strMayaLeavePart))
            {
                tagIndex = PlayerPrefs.GetInt(m_strMayaLeavePart);
            }

            if(tagIndex >= 0 && tagIndex < m_tagObj.Length)
            {
                SendMessage("TagOnClick", m_tagObj[tagIndex], SendMessageOptions.DontRequireReceiver);
            }

            m_init = false;
        }
    }

    /// <summary>
    /// Redraws the holes of every part when fullUpdate is set, otherwise only those of the selected
    /// part.
    /// </summary>
    private void RefreshUIData(bool fullUpdate)
    {
        for(int i = 0; i < m_bodyPartNames.Length; ++i)
        {
            MayaVisitor vistor = m_arrBodyItemVisitor[i];
            MayaBodyPartData partData = m_bodyPartDatas[i];

            if(fullUpdate || (i == m_lastUpTagIndex))
            {
                RefreshEnergyHole(i, vistor, partData, false);
            }
        }
    }

    /// <summary>
    /// Binds part i's six hole views into the flat array and draws each hole's state. Views beyond
    /// six, or missing ones, are skipped. The click handler is registered on every call. The first
    /// flag is true only from InitBodyParts, where it adds the light-column fill for holes that
    /// already have a quality.
    /// </summary>
    private void RefreshEnergyHole(int i, MayaVisitor _visitor, MayaBodyPartData data, bool first)
    {
        var visitors = _visitor.m_energyHoleTrans.GetComponentsInChildren<MayaVisitor>(true);
        for(int j = 0; j < 6; ++j)
        {
            if(j >= visitors.Length || (j + i * 6) >= m_arrEnergyHoleVistor.Length)
            {
                continue;
            }

            m_arrEnergyHoleVistor[j + i * 6] = visitors[j];
            visitors[j].Index = j;
            visitors[j].m_partIndex = i;
            // A hole with a quality shows its colour. The marker at m_showTrans[0] appears only
            // while no attribute is saved and the next upgrade is affordable.
            if(data.energyHoles[j].quality != MayaQuality.Maya_Quality_NULL)
            {
                visitors[j].sprites[5].enabled = true;
                visitors[j].sprites[5].color = GetColor(data.energyHoles[j].quality);
                visitors[j].labels[3].enabled = false;
                if(IsHoleHasAtt(data.energyHoles[j].attrItem) || !IsHoleHasKnowledge(data.energyHoles[j]))
                {
                    GUIHelper.ShowActive(visitors[j].m_showTrans[0], false);
                }
                else
                {
                    GUIHelper.ShowActive(visitors[j].m_showTrans[0], true);
                }
            }
            else
            {
                // An empty hole shows the marker only if it is unlocked and affordable.
                if(!data.energyHoles[j].isLock && IsHoleHasKnowledge(data.energyHoles[j]))
                {
                    visitors[j].labels[3].enabled = true;
                    GUIHelper.ShowActive(visitors[j].m_showTrans[0], true);
                }
                else
                {
                    GUIHelper.ShowActive(visitors[j].m_showTrans[0], false);
                }
            }

            // A locked hole shows the lock icon. The level label appears only while the required
            // level is above the player's; otherwise the lock is centred.
            if(data.energyHoles[j].isLock)
            {
                visitors[j].sprites[3].enabled = true;
                if(data.energyHoles[j].level > MyPlayerInfo.Instance().Level)
                {
                    visitors[j].labels[1].enabled = true;
                    visitors[j].labels[1].text = "Lv" + (data.energyHoles[j].level).ToString();
                }
                else
                {
                    visitors[j].sprites[3].transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                visitors[j].sprites[3].enabled = false;
                visitors[j].labels[1].enabled = false;
                visitors[j].labels[2].enabled = true;
                visitors[j].sprites[5].enabled = true;
            }

            if(first && data.energyHoles[j].quality != MayaQuality.Maya_Quality_NULL)
            {
                //光柱淡入的动画
                StartCoroutine(TweenFillAmount(m_arrBodyItemVisitor[i].m_guangZhu[j], data.energyHoles[j].quality, 0f));
            }
            GUIHelper.RegistButtonEvent(visitors[j].mTrans.gameObject, EnergyHoleOnClick, false);
        }
    }

    /// <summary>
    /// Compares the stones in the bag with the selected hole's need. Equal counts pass, so 3 owned
    /// against 3 needed is enough. It also refreshes m_iMayaStoneNumTotal, which
    /// BtnMayaBrokenOnClick uses to size an auto-buy.
    /// </summary>
    private bool IsMayaNumEnough()
    {
        m_iMayaStoneNumTotal = BagManager.Instance().getItemTotalNum((uint)m_mayaID);

        if(m_iMayaStoneNumTotal < m_iMayaStoneNumUsed)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each frame, turns the pointer around the inner ring by Time.deltaTime * 1500 degrees, a
    /// little over four turns a second, until m_begain is cleared. It then reads the pointer's
    /// angle, maps it to a region and asks the server for an attribute roll for the selected hole.
    /// Because it is started by name, EnergyHoleOnClick can stop it with StopCoroutine before any
    /// request goes out.
    /// </summary>
    private IEnumerator StartRotation()
    {
        float startTime = RealTime.time;

        while(m_begain)
        {
            float curTime = RealTime.time - startTime;
            float speed = 1.5f;

            m_accessor.m_right_property_dot.RotateAround(this.m_accessor.m_right_property_inner.transform.position,
                                                         Vector3.forward, Time.deltaTime * speed * 1000);
            yield return null;
        }

        if(m_begain == false)
        {
            Vector2 dotVector =
                new Vector2(this.m_accessor.m_right_property_dot.localPosition.x, this.m_accessor.m_right_property_dot.localPosition.y);
            // For a pointer at (0, -1), the raw angle is 90 and y is below zero, so Vector2Angle
            // gives 270. That falls in the 216-288 band and yields region 2.
            float angle = Vector2Angle(Vector2.right, dotVector);

            this.m_regionIndex = this.WhichRegion(angle);

            try
            {
                if(Logger.ms_bEnabled)
                {
                    Logger.Log(string.Format("在第{0}区间内, 身体部位:{1}", m_regionIndex, m_bodyPartNames[m_lastHoleVisitor.m_partIndex]));
                }

                // The part index goes out one-based and the hole index zero-based; the reply
                // arrives in HandlerMayaAttributeModifyRst.
                GUIGlobalEventHandler.Instance().RequestMayaAttributeModify(this.m_lastHoleVisitor.m_partIndex + 1,
                                                                            this.m_lastHoleVisitor.Index, this.m_regionIndex);
            }

            catch(Exception e)
            {
                Debug.LogError("StartRotation happened error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Colours each given column orange and tweens its width to 80, starting one column per frame.
    /// </summary>
    private IEnumerator StartGuangZhuAnim(UISprite[] guangZhu, float time)
    {
        for(int i = 0; i < guangZhu.Length; ++i)
        {
            UISprite sprite = guangZhu[i];

            sprite.enabled = true;
            sprite.color = GetColor(MayaQuality.Maya_Quality_Orange);
            TweenWidth.Begin(sprite, time, 80);
            yield return null;
        }
    }

    /// <summary>
    /// Fills a column in its quality colour over duration seconds, one step per frame; with 2
    /// seconds the fill is about 0.5 after one second. If the column is already filled in that
    /// colour, it only yields once, so repeated refreshes do not restart the fill.
    /// </summary>
    private IEnumerator TweenFillAmount(UISprite sp, MayaQuality quality, float duration)
    {
        float time = 0.0f;
        if(sp.fillAmount == 0 || sp.color != GetColor(quality))
        {
            sp.color = GetColor(quality);
            sp.MakePixelPerfect();
            while(time <= duration)
            {
                time += Time.deltaTime;
                float percent = (time / duration);
                sp.fillAmount = percent;
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    private IEnumerator ActiveSingleLaser(UISprite sprite, MayaQuality quality, float time)
    {
        sprite.enabled = true;
        sprite.color = GetColor(quality);
        TweenWidth.Begin(sprite, time, 80);
        yield return null;
    }

    #endregion

    #region Init UI

    /// <summary>
    /// Builds one left row per attribute, and even-numbered rows get a background sprite. The value
    /// labels stay empty until HandlerMayaRefreshAttr.
    /// </summary>
    private void InitLeftTags()
    {
        for(int i = 0; i < m_propNames.Length; ++i)
        {
            #region ReuseFuncImm 生成左边属性条目

            Transform trans = m_accessor.m_leftTableEx.Add(String.Empty).transform;
            var lel = UIEventListener.Get(trans.gameObject);
            lel.onClick = PropOnClick;
            UIVisitor visitor = trans.GetComponent<UIVisitor>();
            m_arrLeftTagsVisitor[i] = visitor;
            visitor.Index = i;
            visitor.labels[0].text = GUIHelper.ConvertProperty(EProperty[i], false);
            if(i % 2 == 0)
            {
                visitor.sprites[0].enabled = true;
            }

            #endregion
        }

        m_accessor.m_leftTableEx.repositionNow = true;
    }

    /// <summary>
    /// Builds the six part tags with icon, placement and click handler, and keeps both the object
    /// and the visitor for each index.
    /// </summary>
    private void InitUpTags()
    {
        #region ReuseFuncImm 生成上边部位按钮

        for(int i = 0; i < m_bodyPartNames.Length; ++i)
        {
            Transform tag = m_accessor.m_tagEx.Add(String.Empty);
            var upTagVisitor = tag.GetComponent<MayaVisitor>();
            upTagVisitor.Index = i;
            upTagVisitor.labels[0].text = m_bodyPartNames[i];
            upTagVisitor.sprites[0].spriteName = m_bodyPartIcon[i];
            upTagVisitor.sprites[0].transform.localEulerAngles = m_bodyPartIconRotaion[i];
            upTagVisitor.sprites[0].transform.localPosition = m_bodyPartIconVec[i];
            m_tagObj[i] = tag.gameObject;
            UIEventListener.Get(tag.gameObject).onClick = TagOnClick;
            m_upTagVisitor[i] = upTagVisitor;
        }

        #endregion

        m_accessor.m_tagEx.repositionNow = true;

        // Points the shared help button at this screen's help type.
        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.Maya);
    }

    /// <summary>
    /// Builds the six part views only once: if the container already holds six children it returns,
    /// so later init events reuse them. Each view is parked at x = 2000 and deactivated until
    /// selected. A locked part's tag shows its level, turns grey and loses TagOnClick, so clicking
    /// it cannot select that part.
    /// </summary>
    private void InitBodyParts()
    {
        if(m_accessor.m_bodyPartsEx.transform.childCount >= 6)
        {
            return;
        }

        #region ReuseFuncImm

        for(int i = 0; i < m_bodyPartNames.Length; ++i)
        {
            var partTrans = m_accessor.m_bodyPartsEx.Add(String.Empty);
            MayaVisitor visitor = partTrans.GetComponent<MayaVisitor>();
            visitor.labels[0].text = m_bodyPartNames[i];
            visitor.Index = i;
            visitor.mTrans.localPosition = new Vector3(2000f, 0f, 0f);
            m_arrBodyItemVisitor[i] = visitor;
            var model = m_bodyPartDatas[i];
            var meshRender = visitor.m_showTrans[0].GetComponentInChildren<MeshRenderer>();
            if(meshRender != null)
            {
                // Dims the centre mesh tint, then switches its shader. The property check avoids
                // setting a colour the material does not have.
                var mat = meshRender.materials[0];
                if(mat.HasProperty("_TintColor"))
                {
                    mat.SetColor("_TintColor", GUIHelper.MakeColor(112, 112, 112));
                }
                meshRender.material.shader = Shader.Find("Particles/AdditiveNGUI_50");
            }

            if(model.IsLock)
            {
                var upTagVisitor = m_tagObj[i].GetComponent<MayaVisitor>();
                upTagVisitor.labels[0].enabled = false;
                upTagVisitor.labels[1].enabled = true;
                upTagVisitor.labels[1].text = string.Format("{0}Lv{1}", m_bodyPartNames[i], m_bodyPartDatas[i].level);
                upTagVisitor.sprites[1].enabled = true;
                upTagVisitor.sprites[0].enabled = false;
                var uiel = UIEventListener.Get(m_tagObj[i].gameObject);
                uiel.onClick -= TagOnClick;
                upTagVisitor.sprites[2].color = GUIHelper.MakeColor(133, 133, 133);
            }

            RefreshEnergyHole(i, visitor, model, true);
            GUIHelper.ShowActive(partTrans, false);
        }

        #endregion

        m_accessor.m_bodyPartsEx.repositionNow = true;
    }

    /// <summary>
    /// Resets the init and animation flags, so a reopened menu restores its tab and accepts tag
    /// clicks. It then unsubscribes every handler added in InitMenuProc.
    /// </summary>
    private void DestroyUIData()
    {
        m_init = true;
        bInPlayAnim = false;
        GUIGlobalEvent.Instance().OnMayaInitBodyData -= HandlerMayaInitBodyData;
        GUIGlobalEvent.Instance().OnMayaRefreshBodyData -= HandlerMayaRefreshBodyData;
        GUIGlobalEvent.Instance().OnMayaUpdateQualityRst -= HandlerMayaUpdateQualityRst;
        GUIGlobalEvent.Instance().OnMayaAttributeModifyRst -= HandlerMayaAttributeModifyRst;
        GUIGlobalEvent.Instance().OnMayaSaveDataRst -= HandlerMayaSaveDataRst;
        GUIGlobalEvent.Instance().OnRefreshMayaAttrValue -= HandlerMayaRefreshAttr;
        GUIGlobalEvent.Instance().OnRefreshKnowledge -= HandlerRefreshKnowledge;
        GUIGlobalEvent.Instance().OnReconnnectedCallback -= HandlerReconnectedCallBack;
        GUISFXHelper.Stop(audioLoopSfx);
    }
    #endregion

    #region Helper

    /// <summary>
    /// Returns the quality colour; NULL and any unknown value get a neutral grey.
    /// </summary>
    public Color GetColor(MayaQuality quality)
    {
        switch(quality)
        {
            case MayaQuality.Maya_Quality_Green:
                return GUIHelper.ColorGreen;
            case MayaQuality.Maya_Quality_Blue:
                return GUIHelper.ColorBlue;
            case MayaQuality.Maya_Quality_Purple:
                return GUIHelper.ColorPurple;
            case MayaQuality.Maya_Quality_Orange:
                return GUIHelper.ColorOrange;
            default:
                return GUIHelper.MakeColor(194, 185, 173);
        }
    }

    public string GetVfxStrMiddleHole(MayaQuality quality)
    {
        switch(quality)
        {
            case MayaQuality.Maya_Quality_Green:
                return m_VfxMayaGreen;
            case MayaQuality.Maya_Quality_Blue:
                return m_VfxMayaBlue;
            case MayaQuality.Maya_Quality_Purple:
                return m_VfxMayaPur;
            case MayaQuality.Maya_Quality_Orange:
                return m_VfxMayaOrgane;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns the part's set bonus for a quality, or -1 for NULL or an unknown value.
    /// </summary>
    public int GetAddValByQuality(MayaBodyPartData data, MayaQuality quality)
    {
        switch(quality)
        {
            case MayaQuality.Maya_Quality_Green:
                return data.AddtionAttValueGreen;
            case MayaQuality.Maya_Quality_Blue:
                return data.AddtionAttValueBlue;
            case MayaQuality.Maya_Quality_Purple:
                return data.AddtionAttValuePurple;
            case MayaQuality.Maya_Quality_Orange:
                return data.AddtionAttValueOrange;
            default:
                return -1;
        }
    }

    private string GetQualityName(MayaQuality quality)
    {
        switch(quality)
        {
            case MayaQuality.Maya_Quality_Green:
                return GUIHelper.ParseStringTable(1050580);
            case MayaQuality.Maya_Quality_Blue:
                return GUIHelper.ParseStringTable(1050581);
            case MayaQuality.Maya_Quality_Purple:
                return GUIHelper.ParseStringTable(1050582);
            case MayaQuality.Maya_Quality_Orange:
                return GUIHelper.ParseStringTable(1050583);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Uses the same string ids as m_propNames, so the names match the left table; unmapped values
    /// fall back to the enum name.
    /// </summary>
    public string GetPropertyName(E_PROPERTY property)
    {
        switch(property)
        {
            case E_PROPERTY.HIT:
                return GUIHelper.ParseStringTable(1050569);
            case E_PROPERTY.DODGE:
                return GUIHelper.ParseStringTable(1050570);
            case E_PROPERTY.ATK:
                return GUIHelper.ParseStringTable(1050571);
            case E_PROPERTY.DEF:
                return GUIHelper.ParseStringTable(1050572);
            case E_PROPERTY.CRI:
                return GUIHelper.ParseStringTable(1050461);
            case E_PROPERTY.MAX_HP:
                return GUIHelper.ParseStringTable(1050573);
            default:
                return property.ToString();
        }
    }

    /// <summary>
    /// Index of the last unlocked hole, or -1 when every hole is locked.
    /// </summary>
    private int FindLastIndexActive(MayaEnergyHole[] energyHole)
    {
        return energyHole.ToList().FindLastIndex((MayaEnergyHole x) =>
                                                 {
                                                     return !x.isLock;
                                                 }
            );
    }

    /// <summary>
    /// True when no hole of the part is locked.
    /// </summary>
    private bool IsAllEnergyHoleActive(int partIndex)
    {
        return m_bodyPartDatas[partIndex].energyHoles.All((x) => { return !x.isLock; });
    }

    /// <summary>
    /// Selects the part's first hole by sending EnergyHoleOnClick to its view, which fills the
    /// right panels. If that hole is locked, the right panel is cleared instead.
    /// </summary>
    private void SelectFirstHoleInPart(int partIndex)
    {
        if(!m_bodyPartDatas[partIndex].energyHoles[0].isLock)
        {
            SendMessage("EnergyHoleOnClick", m_arrEnergyHoleVistor[partIndex * 6].mTrans.gameObject,
                        SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            this.m_curRight = null;
        }
    }

    /// <summary>
    /// 一个energyHole中有几个属性
    /// </summary>
    private int GetEnergyHolePerpertyNum(MayaEnergyHole energyHole)
    {
        return energyHole.attrItem.Length;
    }

    /// <summary>
    /// Destroys every child from index onward. Unity defers Destroy to the end of the frame, so
    /// childCount and GetChild stay valid during the loop.
    /// </summary>
    private void DeleteChildren(Transform rootTrans, int index)
    {
        int childCount = rootTrans.childCount;

        if(childCount <= index)
        {
            return;
        }

        for(int i = index; i < childCount; ++i)
        {
            GameObject.Destroy(rootTrans.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Turns an unsigned angle into a 0-360 value. Vector2.Angle returns 0 to 180, and when to lies
    /// below from the result is mirrored to 360 minus the angle. Callers pass Vector2.right, so any
    /// pointer below the x axis is mirrored.
    /// </summary>
    private float Vector2Angle(Vector2 from, Vector2 to)
    {
        var angle = Vector2.Angle(from, to);

        if(from.y > to.y)
        {
            return 360f - angle;
        }

        return angle;
    }

    /// <summary>
    /// Looks up the band with strict bounds; m_arrAngleRegion lists the results. An angle exactly
    /// on a bound, such as 72, matches no band and gives -1.
    /// </summary>
    private int WhichRegion(float angle)
    {
        for(int i = 0; i < m_arrAngleRegion.Length; ++i)
        {
            if(angle > m_arrAngleRegion[i].from && angle < m_arrAngleRegion[i].to)
            {
                if(i == 4)
                {
                    return 4;
                }
                return i + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Fills rows for an attribute list. A zero value leaves a blank row, and any other value shows
    /// the name and +value. infoVisitor needs at least as many rows as propItems; a null list
    /// changes nothing.
    /// </summary>
    private void DisplayPropertyInfo(MayaVisitor[] infoVisitor, MayaAttributeItem[] propItems)
    {
        if(propItems != null)
        {
            for(int i = 0; i < propItems.Length; ++i)
            {
                infoVisitor[i].mTrans.gameObject.SetActive(true);
                if(propItems[i].value == 0)
                {
                    infoVisitor[i].labels[0].text = string.Empty;
                    infoVisitor[i].labels[1].text = string.Empty;
                }
                else
                {
                    infoVisitor[i].labels[0].text = GetPropertyName(propItems[i].eAtt);
                    infoVisitor[i].labels[1].text = "+" + propItems[i].value.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Works like DisplayPropertyInfo, but hides zero rows and shows each value against its cap, as
    /// in +12/40.
    /// </summary>
    private void DisplayPropertyInfo2(MayaVisitor[] infoVisitor, MayaAttributeItem[] propItems)
    {
        if(propItems != null)
        {
            for(int i = 0; i < propItems.Length; ++i)
            {
                infoVisitor[i].mTrans.gameObject.SetActive(true);
                if(propItems[i].value == 0)
                {
                    infoVisitor[i].mTrans.gameObject.SetActive(false);
                }
                else
                {
                    infoVisitor[i].labels[0].text = GetPropertyName(propItems[i].eAtt);
                    infoVisitor[i].labels[1].text = string.Format("+{0}/{1}", propItems[i].value, propItems[i].maxValue);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the quality heading; lblDesc may be null, lblQuality may not.
    /// </summary>
    private void DisplayPropertyTitle(UILabel lblDesc, UILabel lblQuality, MayaQuality quality)
    {
        if(quality == MayaQuality.Maya_Quality_NULL)
        {
            if(lblDesc != null)
            {
                lblDesc.enabled = false;
            }
            lblQuality.enabled = false;
        }
        else
        {
            if(lblDesc != null)
            {
                lblDesc.enabled = true;
            }

            lblQuality.enabled = true;
            if(lblDesc != null)
            {
                lblDesc.color = GetColor(quality);
            }

            lblQuality.color = GetColor(quality);
            lblQuality.text = GetQualityName(quality);
        }
    }

    /// <summary>
    /// Totals one attribute over all parts and holes, counting only the first matching item per
    /// hole.
    /// </summary>
    private float CalculatePropertyValue(E_PROPERTY eAtt)
    {
        float val = 0;
        for(int i = 0; i < m_propNames.Length; ++i)
        {
            for(int j = 0; j < m_bodyPartDatas[i].energyHoles.Length; ++j)
            {
                var att = m_bodyPartDatas[i].energyHoles[j].attrItem;
                if(att != null)
                {
                    var item = att.ToList().Find((x) => { return x.eAtt == eAtt; });
                    if(item != null)
                    {
                        val += item.value;
                    }
                }
            }
        }

        return val;
    }

    /// <summary>
    /// Shows the part's set bonus for the lowest quality shared by all six holes. The qualities
    /// present are tried from highest to lowest, and the first one every hole meets wins. Example:
    /// holes Orange, Orange, Blue, Green, Green, Green fail Orange and Blue and pass Green, so the
    /// green bonus shows. If any hole has no quality, no tier passes and the default text is shown.
    /// </summary>
    private void ActiveAttachAtt(int partIndex)
    {
        bool setted = false;

        #region ReuseFuncImm

        var ret =
            m_bodyPartDatas[partIndex].energyHoles.GroupBy(hole => hole.quality, hole => hole).OrderByDescending(
                                                                                                                 g => g.Key).
                                                       Select(g => new { quality = g.Key, count = g.Count() });

        var rd = ret.ToArray();
        for(int i = 0; i < rd.Length; ++i)
        {
            if(IsHoleAllQualityBE(m_bodyPartDatas[partIndex], rd[i].quality))
            {
                m_arrBodyItemVisitor[partIndex].sprites[0].enabled = false;
                m_arrBodyItemVisitor[partIndex].labels[2].enabled = true;
                m_arrBodyItemVisitor[partIndex].labels[1].color = GetColor(rd[i].quality);
                m_arrBodyItemVisitor[partIndex].labels[2].color = GetColor(rd[i].quality);
                m_arrBodyItemVisitor[partIndex].labels[1].transform.localPosition = new Vector3(170, 30, 0);
                m_arrBodyItemVisitor[partIndex].labels[1].text = GetPropertyName(m_bodyPartDatas[partIndex].eAddtionAtt);
                m_arrBodyItemVisitor[partIndex].labels[2].text = "+" +
                                                                GetAddValByQuality(m_bodyPartDatas[partIndex], rd[i].quality);
                m_arrBodyItemVisitor[partIndex].sprites[1].color = GetColor(rd[i].quality);
                SetMayaTip(partIndex, rd[i].quality);
                setted = true;
                // Clears the previous centre effect before adding the new one, which is kept
                // because its delete time is 0.
                DeleteChildren(m_arrBodyItemVisitor[partIndex].m_showTrans[0], 0);
                PlayVFX(m_arrBodyItemVisitor[partIndex].m_showTrans[0], GetVfxStrMiddleHole(rd[i].quality),
                        Vector3.zero, Vector3.one, 0);
                break;
            }
        }

        #endregion

        if(!setted)
        {
            m_arrBodyItemVisitor[partIndex].labels[1].text = GUIHelper.ParseStringTable(1050282);
            m_arrBodyItemVisitor[partIndex].labels[1].transform.localPosition = new Vector3(170, 20, 0);
            m_arrBodyItemVisitor[partIndex].labels[2].enabled = false;
            SetMayaTip(partIndex, MayaQuality.Maya_Quality_NULL);
        }
    }

    /// <summary>
    /// Hands the tooltip the part data and the active bonus tier.
    /// </summary>
    private void SetMayaTip(int partIdx, MayaQuality activeQuality)
    {
        MayaVisitor bpvis = m_arrBodyItemVisitor[partIdx];
        var tip = bpvis.m_mayaTip;
        tip.bodyPartData = this.m_bodyPartDatas[partIdx];
        tip.activeQuality = activeQuality;
    }

    /// <summary>
    /// Runs the orange column animation only when every hole is orange.
    /// </summary>
    private void ActiveLaser(int partIndex, float time)
    {
        if(IsHoleAllOrange(m_bodyPartDatas[partIndex]))
        {
            StartCoroutine(StartGuangZhuAnim(m_arrBodyItemVisitor[partIndex].m_guangZhu, time));
        }
    }

    private bool IsHoleAllOrange(MayaBodyPartData bodyData)
    {
        return bodyData.energyHoles.All(x => x.quality == MayaQuality.Maya_Quality_Orange);
    }

    private bool IsHoleAllPurple(MayaBodyPartData bodyData)
    {
        return bodyData.energyHoles.All(x => x.quality == MayaQuality.Maya_Quality_Purple);
    }

    /// <summary>
    /// True when every hole has a quality at or above the given one; the comparison relies on the
    /// enum order ranking qualities.
    /// </summary>
    private bool IsHoleAllQualityBE(MayaBodyPartData bodyData, MayaQuality quality)
    {
        return bodyData.energyHoles.All(x => (x.quality != MayaQuality.Maya_Quality_NULL &&  x.quality >= quality));
    }

    /// <summary>
    /// True if any item names an attribute; an empty array gives false.
    /// </summary>
    private bool IsHoleHasAtt(MayaAttributeItem[] atts)
    {
        foreach(var item in atts)
        {
            if(item.eAtt != E_PROPERTY.NONE)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsHoleHasQuality(MayaEnergyHole hole)
    {
        return hole.quality != MayaQuality.Maya_Quality_NULL ? true : false;
    }

    /// <summary>
    /// Tells whether the hole's next upgrade is affordable. The knowledge cost is exp for a hole
    /// with a quality and firstNeedSeeing otherwise, and the stones must also cover needMayaStone.
    /// Any remaining VIP free upgrade makes it true regardless. Example: knowledge 500, cost 300
    /// and 2 stones against 3 needed gives false unless an upgrade is free.
    /// </summary>
    private bool IsHoleHasKnowledge(MayaEnergyHole hole)
    {
        var exp = IsHoleHasQuality(hole) ? hole.exp : hole.firstNeedSeeing;
        return IsFreeUpdateQuality || (MyPlayerInfo.Instance().MyAssetProperty.knowledge >= exp && BagManager.Instance().getItemTotalNum((uint) m_mayaID) >= ((hole.needMayaStone)));
    }

    /// <summary>
    /// Shows the stones as bag/needed, in red when short, and colours the knowledge label from
    /// isSeeingEnough. ShowFirstNeedSeeing should therefore run first for the current hole.
    /// </summary>
    private void DisplayMayaNum(bool bJudeBtnMayaBroken)
    {
        m_iMayaStoneNumTotal = BagManager.Instance().getItemTotalNum((uint)m_mayaID);
        m_accessor.m_right_quality_lblMaya_num.text = string.Format("{0}/{1}", m_iMayaStoneNumTotal, m_iMayaStoneNumUsed);
        m_accessor.m_lblMayaTotal.text = m_iMayaStoneNumTotal.ToString();
        m_accessor.m_right_quality_lblMaya_num.color =
            IsMayaNumEnough() ? GUIHelper.MakeColor(255, 236, 180) : Color.red;

        m_accessor.m_quality_lblSeeingNum.color = isSeeingEnough ? GUIHelper.MakeColor(255, 236, 180) : Color.red;
    }

    private void EnableBtnMayaBroken(bool bEnable)
    {
        GUIHelper.SetButtonActive(bEnable, m_accessor.m_right_qualigy_mayaBroken.GetComponent<UIButton>());
    }

    private void EnableButton(Transform btnRoot, bool enable)
    {
        GUIHelper.SetButtonActive(enable, btnRoot.GetComponent<UIButton>());
    }

    /// <summary>
    /// Shows or hides the obtain sprite and its collider; either one may be unset.
    /// </summary>
    private void DisplayObtain(bool enable, MayaQuality cur)
    {
        if(m_accessor.m_right_quality_spObtain != null)
            m_accessor.m_right_quality_spObtain.enabled = enable;

        if(m_accessor.m_right_quality_collider != null)
            m_accessor.m_right_quality_collider.enabled = enable;
    }

    #region VFX

    /// <summary>
    /// Plays a two second burst at scale 250 in the quality panel. Load or setup errors are caught
    /// and logged only when logging is on.
    /// </summary>
    private void PlayVFXBroken(string vfxPath)
    {
        try
        {
            if(string.IsNullOrEmpty(vfxPath))
            {
                return;
            }

            var trans = GUIHelper.LoadGUIPrefab(vfxPath).transform;
            trans.parent = m_accessor.m_right_quality_vfxBrokenRoot;
            trans.localPosition = Vector3.zero;
            trans.localScale = 250 * Vector3.one;
            GameObject.Destroy(trans.gameObject, 2.0f);
        }
        catch(Exception e)
        {
            if(Logger.ms_bEnabled)
            {
                Logger.Log(string.Format("播放特效文件({0})失败,错误信息:{1}", vfxPath, e.Message));
            }
        }
    }

    /// <summary>
    /// Plays a one second effect on the hole at flat index part * 6 + hole.
    /// </summary>
    private void PlayVFXObtainQuality(int index, string vfxPath)
    {
        var trans = m_arrEnergyHoleVistor[index].transform;
        PlayVFX(trans, vfxPath, Vector3.zero, 120 * Vector3.one, 1.0f);
    }

    /// <summary>
    /// Parents an effect under root at the given position and scale; a deleteTime of 0 keeps it.
    /// Any exception, including one from a prefab with no child, is caught and logged only when
    /// logging is on.
    /// </summary>
    private void PlayVFX(Transform root, string vfxPath, Vector3 pos, Vector3 scale, float deleteTime)
    {
        try
        {
            if(string.IsNullOrEmpty(vfxPath))
            {
                return;
            }

            var trans = GUIHelper.LoadGUIPrefab(vfxPath).transform;
            trans.parent = root;
            trans.localPosition = pos;
            trans.localScale = scale;
            if(deleteTime != 0f)
            {
                GameObject.Destroy(trans.gameObject, deleteTime);
            }
            var uvAnim = trans.GetChild(0).GetComponent<NcUvAnimation>();
            if(uvAnim != null)
            {
                uvAnim.renderer.material.shader = Shader.Find("Particles/AdditiveNGUI_50");
            }
        }
        catch(Exception e)
        {
            if(Logger.ms_bEnabled)
            {
                Logger.Log(string.Format("播放特效文件({0})失败,错误信息:{1}", vfxPath, e.Message));
            }
        }
    }

    /// <summary>
    /// Keeps at most one quality effect in the panel by clearing the root before loading. An empty
    /// path, which NULL quality produces, leaves the panel empty and hides the obtain marker.
    /// </summary>
    private void PlayVFXUpdateQuality(string vfxPath)
    {
        try
        {
            this.DeleteChildren(m_accessor.m_right_quality_vfxRoot, 0);

            if(string.IsNullOrEmpty(vfxPath))
            {
                DisplayObtain(false, MayaQuality.Maya_Quality_NULL);
                return;
            }

            var trans = GUIHelper.LoadGUIPrefab(vfxPath).transform;
            trans.parent = m_accessor.m_right_quality_vfxRoot;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
        }
        catch(Exception e)
        {
            if(Logger.ms_bEnabled)
            {
                Logger.Log(string.Format("播放特效文件({0})失败,错误信息:{1}", vfxPath, e.Message));
            }
        }
    }

    /// <summary>
    /// Plays the line effect under the quality panel for two seconds and plays a sound. It asks the
    /// sprite animation to call NcOnEndAniFunction on this object by name when it ends, so renaming
    /// that method breaks the follow-up.
    /// </summary>
    private void PlayVFXGemLine(MayaQuality color)
    {
        try
        {
            var trans = GUIHelper.LoadGUIPrefab(m_VfXGemLine).transform;
            trans.parent = m_accessor.m_right_quality_container;
            trans.localPosition = new Vector3(0, -106, 0);
            trans.localScale = new Vector3(62, 50, 1);
            NcSpriteAnimation anim = trans.GetComponentInChildren<NcSpriteAnimation>();
            anim.SetCallBackEndAnimation(this.gameObject);
            anim.m_OnEndAniFunction = "NcOnEndAniFunction";
            GameObject.Destroy(trans.gameObject, 2.0f);

            GUISFXHelper.PlaySFX(E_SfxType.linghunhuanrao);
        }
        catch(Exception e)
        {
            if(Logger.ms_bEnabled)
            {
                Logger.Log(string.Format("播放特效文件失败,错误信息:{0}", e.Message));
            }
        }
    }

    private void SwitchPlayVFXUpdate(MayaQuality quality)
    {
        string vfxName = string.Empty;
        switch(quality)
        {
            case MayaQuality.Maya_Quality_Green:
                vfxName = m_VfXGreenPath;
                break;

            case MayaQuality.Maya_Quality_Blue:
                vfxName = m_VfXBluePath;
                break;

            case MayaQuality.Maya_Quality_Purple:
                vfxName = m_VfXPurplePath;
                break;

            case MayaQuality.Maya_Quality_Orange:
                vfxName = m_VfXOrangePath;
                break;

            default:
                vfxName = string.Empty;
                break;
        }

        PlayVFXUpdateQuality(vfxName);
    }

    // ReSharper disable once InconsistentNaming
    private void NcOnEndAniFunction()
    {
        // Runs when the line animation ends. HandlerMayaUpdateQualityRst has already set isObtain
        // and m_lastClickEnergyHole, so the marker and quality effect follow the roll just
        // received.
        this.DisplayObtain(isObtain, m_lastClickEnergyHole);
        SwitchPlayVFXUpdate(m_lastClickEnergyHole);
    }

    /// <summary>
    /// 检查某个MayaBodyPart上是否有可提升或者可打造的energyhole,以此决定其红点是否显示
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool IsPartHasRedPoint(MayaBodyPartData data)
    {
        // Returns false for a missing or locked part. Otherwise it walks the holes in order: the
        // first locked hole ends the walk with false, and the first unlocked hole that has no
        // saved attribute and is affordable gives true.
        if(data == null || data.IsLock)
        {
            return false;
        }

        for(int j = 0; j < data.energyHoles.Length; ++j)
        {
            if(data.energyHoles[j].isLock)
            {
                return false;
            }
            if(!IsHoleHasAtt(data.energyHoles[j].attrItem) && IsHoleHasKnowledge(data.energyHoles[j]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows each tag's red dot (m_showTrans[1]) from IsPartHasRedPoint.
    /// </summary>
    private void JudgeUpTagRedPoint()
    {
        for(int i = 0; i < m_bodyPartDatas.Length; ++i)
        {
            GUIHelper.ShowActive(m_tagObj[i].GetComponent<MayaVisitor>().m_showTrans[1], IsPartHasRedPoint(m_bodyPartDatas[i]));
        }
    }

    #endregion
    #endregion

    #region Anim

    /// <summary>
    /// 初始化右下角光柱的透明度
    /// </summary>
    /// <param name="index"></param>
    private void InitEnergyHoleAlpha(int index)
    {
        // With UI animation off, nothing is faded and bInPlayAnim stays false. Otherwise tag
        // clicks are blocked until EnergyHoleAnim finishes, and a zero-length TweenAlpha overrides
        // any fade still running on the columns.
        if(!IsUIAnimOpen)
        {
            return;
        }

        this.bInPlayAnim = true;
        for(int i = 6 * index; i < 6 * index + 6; ++i)
        {
            //光星
            BattleHUDUI.AlphaGradual(m_arrEnergyHoleVistor[i].mTrans, 0, 0);
        }
        MayaVisitor visitor = this.m_arrBodyItemVisitor[index];
        for(int j = 0; j < 6; ++j)
        {
            if(visitor != null && visitor.m_guangZhu[j] != null)
            {
                visitor.m_guangZhu[j].alpha = 0;
                TweenAlpha.Begin(visitor.m_guangZhu[j].gameObject, 0, 0);
            }
        }
    }
    private void PlayEnergyHoleAnim(int index)
    {
        if(!IsUIAnimOpen)
        {
            return;
        }
        StartCoroutine(EnergyHoleAnim(index));
    }

    /// <summary>
    /// Waits 0.1 s for the new part's layout. It then fades each hole and its column in over 0.3 s,
    /// starting each one GUIHelper.SPF / 2 seconds after the last, and finally unblocks tag clicks.
    /// If the coroutine is cut short, DestroyUIData clears the block on teardown.
    /// </summary>
    private IEnumerator EnergyHoleAnim(int index)
    {
        //等设置位置生效
        yield return new WaitForSeconds(0.1f);
        for(int i = 6 * index, j = 0; i < 6 * index + 6; i++, j++)
        {
            //光星
            BattleHUDUI.AlphaGradual(m_arrEnergyHoleVistor[i].mTrans, 0.3f, 1);
            var v = m_arrBodyItemVisitor[index];
            if(v != null && j < v.m_guangZhu.Length && v.m_guangZhu[j] != null)
            {
                TweenAlpha.Begin(v.m_guangZhu[j].gameObject, 0.3f, 1);
            }
            yield return new WaitForSeconds(GUIHelper.SPF / 2f);
        }
        this.bInPlayAnim = false;
    }
    #endregion

    #region Button Event

    /// <summary>
    /// Handles a tag click, also reached by SendMessage from InitUIData and the arrow buttons. It
    /// moves the highlight and sets m_lastUpTagIndex before switching the part, because the
    /// m_curBodyPart setter reads that index. Clicking the part already shown only moves the
    /// highlight.
    /// </summary>
    private void TagOnClick(GameObject go)
    {
        if(bInPlayAnim)
        {
            return;
        }

        var behavior = go.GetComponent<MayaVisitor>();
        if(behavior != null)
        {
            var index = behavior.Index;

            if(this.m_lastUpTagIndex != -1)
            {
                m_upTagVisitor[m_lastUpTagIndex].sprites[3].enabled = false;
            }

            this.m_lastUpTagIndex = index;
            m_upTagVisitor[index].sprites[3].enabled = true;
            var bpvis = m_arrBodyItemVisitor[index];

            if(bpvis != null)
            {
                if(this.m_curBodyPart == bpvis.mTrans)
                {
                    return;
                }
                this.m_curBodyPart = bpvis.mTrans;
            }
        }
    }

    /// <summary>
    /// Scrolls the tag strip left and selects the previous tag, unless the first tag is selected.
    /// </summary>
    private void BtnTagLeftOnClick(GameObject go)
    {
        m_accessor.m_upTagScrollView.Scroll(-0.8f);
        if(this.m_lastUpTagIndex == 0)
        {
            return;
        }

        SendMessage("TagOnClick", m_upTagVisitor[this.m_lastUpTagIndex - 1].mTrans.gameObject,
                    SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Scrolls right and selects the next tag, unless the last tag is selected or the next part is
    /// locked.
    /// </summary>
    private void BtnTagRightOnClick(GameObject go)
    {
        m_accessor.m_upTagScrollView.Scroll(0.8f);
        if(this.m_lastUpTagIndex == 5)
        {
            return;
        }

        if(this.m_bodyPartDatas[this.m_lastUpTagIndex + 1].IsLock)
        {
            return;
        }

        SendMessage("TagOnClick", m_upTagVisitor[this.m_lastUpTagIndex + 1].mTrans.gameObject,
                    SendMessageOptions.DontRequireReceiver);
    }

    private void PropOnClick(GameObject go)
    {
    }

    /// <summary>
    /// Handles a hole click, also sent by SelectFirstHoleInPart. For a locked hole, it shows a hint
    /// only when the player already meets the hole's level, and otherwise does nothing. For an
    /// unlocked hole, it fills the right side: quality effect and attribute list, then the choose
    /// panel if attributes are saved or the quality panel if not, then costs and the spinning ring.
    /// It also stops any spin in progress without sending a roll request, and resets the start
    /// button.
    /// </summary>
    private void EnergyHoleOnClick(GameObject go)
    {
        var tag = go.GetComponent<MayaVisitor>();
        var bodyData = m_bodyPartDatas[tag.m_partIndex];
        var hole = bodyData.energyHoles[tag.Index];
        if(hole.isLock)
        {
            if(MyPlayerInfo.Instance().Level >= hole.level)
            {
                var str = GUIHelper.ParseStringTable(1007104);
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(str, true);
                ComponentSingleton<HintBoxUI>.Ins.m_accessor.m_MSGLabel.spacingX = 2;
            }
            return;
        }
        m_lastClickEnergyHole = hole.quality;
        m_accessor.m_right_choose_lblQuality.text = GetQualityName(hole.quality);
        this.SwitchPlayVFXUpdate(hole.quality);
        DisplayPropertyInfo2(m_accessor.m_right_property_info, hole.attrItem);
        DisplayPropertyTitle(m_accessor.m_right_choose_lblDesc, m_accessor.m_right_choose_lblQuality, hole.quality);
        if(IsHoleHasAtt(hole.attrItem))
        {
            this.m_curRight = m_accessor.m_right_choose;
            //已有属性，也需要获取生命源质，只不过是为了显示数据。必须满足获取生命源质的条件才能打造，否则打造时会弹出提示（由服务器返回）
            isSeeingEnough = true;
        }
        else
        {
            this.m_curRight = m_accessor.m_right_quality;
            bool haveQuality = IsHoleHasQuality(hole);
            this.DisplayObtain(haveQuality, hole.quality);
        }
        ShowFirstNeedSeeing(true, hole);
        m_accessor.m_right_property_explbl.text = hole.exp.ToString();

        // Also assigns m_lastHoleVisitor, which every later request and reply reads to address
        // this hole.
        this.m_curHole = go;

        //显示需要消耗的强化石
        this.m_iMayaStoneNumUsed = hole.needMayaStone;
        this.DisplayMayaNum(true);

        // Stopping by name ends StartRotation before it sees m_begain turn false, so no roll is
        // requested for the hole just left.
        StopCoroutine("StartRotation");
        DisplayExpTip(false);
        m_accessor.m_right_property_btnlbl.text = GUIHelper.ParseStringTable(1050584);
        this.m_begain = false;

        GUISFXHelper.Stop(audioLoopSfx);

        // Refreshes the part's large icon, then sets a fixed 1.4 scale after MakePixelPerfect
        // resizes it.
        m_arrBodyItemVisitor[m_lastUpTagIndex].sprites[1].spriteName = m_bodyPartIcon[m_lastUpTagIndex];
        m_arrBodyItemVisitor[m_lastUpTagIndex].sprites[1].MakePixelPerfect();
        m_arrBodyItemVisitor[m_lastUpTagIndex].sprites[1].transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
    }

    /// <summary>
    /// While free upgrades remain, swaps the cost row for the VIP free label. Given a hole, it
    /// recomputes isSeeingEnough against firstNeedSeeing for a hole without a quality, or against
    /// ChangeNeedSeeing for one with a quality. When show is also set, it writes the player's
    /// formatted knowledge over that cost.
    /// </summary>
    private void ShowFirstNeedSeeing(bool show, MayaEnergyHole hole = null)
    {
        if (IsFreeUpdateQuality)
        {
            GUIHelper.HideTransform(m_accessor.m_costLayout);
            m_accessor.m_lblVipFree.enabled = true;
        }
        else
        {
            GUIHelper.ShowTransform(m_accessor.m_costLayout);
            m_accessor.m_lblVipFree.enabled = false;
        }
        if (hole != null)
        {
            if (!IsHoleHasQuality(hole))
            {
                isSeeingEnough = MyPlayerInfo.Instance().MyAssetProperty.knowledge >= hole.firstNeedSeeing;
            }
            else
            {
                isSeeingEnough = MyPlayerInfo.Instance().MyAssetProperty.knowledge >= hole.ChangeNeedSeeing;
            }

        }

        if (show && hole != null)
        {
            if (!IsHoleHasQuality(hole))
            {
                m_accessor.m_quality_lblSeeingNum.text = string.Format("{0}/{1}",
                                                                       ConvertNumToCH(
                                                                                      MyPlayerInfo.Instance().
                                                                                          MyAssetProperty.knowledge),
                                                                       hole.firstNeedSeeing);
            }
            else
            {
                m_accessor.m_quality_lblSeeingNum.text = ConvertNumToCH(MyPlayerInfo.Instance().MyAssetProperty.knowledge) + "/" + hole.ChangeNeedSeeing.ToString();
            }
        }
    }

    /// <summary>
    /// Brings up the attribute panel and enables its start button.
    /// </summary>
    private void BtnPropertyOnClick()
    {
        this.m_curRight = m_accessor.m_right_property;
        this.EnableButton(m_accessor.m_right_property_btnlbl.transform.parent, true);
    }


    /// <summary>
    /// Brings up the quality panel; the obtain marker shows only if the selected hole already has a
    /// quality.
    /// </summary>
    private void BtnQualityOnClick()
    {
        var hole = m_bodyPartDatas[m_lastHoleVisitor.m_partIndex].energyHoles[m_lastHoleVisitor.Index];
        if(IsHoleHasQuality(hole))
        {
            m_accessor.m_right_quality_spObtain.enabled = true;
            m_accessor.m_right_quality_collider.enabled = true;
        }
        else
        {
            m_accessor.m_right_quality_spObtain.enabled = false;
            m_accessor.m_right_quality_collider.enabled = false;
        }

        m_curRight = m_accessor.m_right_quality;
    }

    /// <summary>
    /// Handles the upgrade button. A one-second cooldown disables it first, even when the request
    /// is then refused, and orange holes are refused. With free upgrades left, the request goes out
    /// without the cost checks. Otherwise knowledge must suffice, and a stone shortfall triggers an
    /// auto-buy of the missing count whose completion sends the request. Example: 5 needed and 2
    /// owned buys 3.
    /// </summary>
    private void BtnMayaBrokenOnClick()
    {
        var cd = TimeCoolDown.Begin(m_accessor.m_right_quality_lblCount.gameObject, 1);
        cd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        EnableBtnMayaBroken(false);
        cd.OnFinish = (delegate { EnableBtnMayaBroken(true); });

        if(m_bodyPartDatas[m_lastHoleVisitor.m_partIndex].energyHoles[m_lastHoleVisitor.Index].quality == MayaQuality.Maya_Quality_Orange)
        {
            Helper.showOpMsg(1007102);//橙色生命源质无法再次加工
            return;
        }
        if (this.IsFreeUpdateQuality)
        {
            RequestMayaStoneBroken();
            return;
        }

        //这儿的提升品质，必须满足isSeeingEnough之后才能执行，否则会被打断
        if (!isSeeingEnough)
        {
            Helper.ShowOpFeedback(40003); 
            return;
        }
        //生命源质不够消耗时，需要使用钻石进行购买
        if (!IsMayaNumEnough())
        {
            AutoBuyManager.Instance().autoBuyOne(1007101/*物理配方精粹不足*/, m_iMayaStoneNumUsed - m_iMayaStoneNumTotal, m_mayaID, () => { RequestMayaStoneBroken(); });
        }
        else 
        {
            RequestMayaStoneBroken();
        }
    }
    /// <summary>
    /// Sends the upgrade for the selected hole with the part index one-based; the reply arrives in
    /// HandlerMayaUpdateQualityRst.
    /// </summary>
    private void RequestMayaStoneBroken()
    {
        GUIGlobalEventHandler.Instance().RequestMayaStoneBroken(
                                                                m_lastHoleVisitor.m_partIndex + 1, m_lastHoleVisitor.Index);
    }
    private void BtnObtainOnClick()
    {
        m_curRight = m_accessor.m_right_property;
    }

    /// <summary>
    /// Toggles the spin, and refuses when knowledge is below the hole's exp. The first press starts
    /// StartRotation by name and shows the tip and loop sound. The second press clears m_begain, so
    /// the coroutine sends the roll, and disables the button. A failed reply, the end of
    /// PlayObtainAnim, a reconnect or BtnPropertyOnClick re-enables it.
    /// </summary>
    private void BtnStartOnClick()
    {
        MayaEnergyHole holeConfig = m_bodyPartDatas[m_lastHoleVisitor.m_partIndex].energyHoles[m_lastHoleVisitor.Index];

        if (holeConfig.exp > MyPlayerInfo.Instance().MyAssetProperty.knowledge)
        {
            //1007103:生命源质需求未满足
            Helper.showOpMsg(1007103);
            return;
        }

        if(m_begain == false)
        {
            this.m_begain = true;
            this.StartCoroutine("StartRotation");
            m_accessor.m_right_property_btnlbl.text = GUIHelper.ParseStringTable(1050585);

            DisplayExpTip(true);

            audioLoopSfx = GUISFXHelper.PlaySFX(E_SfxType.zhuanpanzhuandong);
        }
        else
        {
            this.m_begain = false;
            DisplayExpTip(false);
            EnableButton(m_accessor.m_right_property_btnlbl.transform.parent, false);
            GUISFXHelper.Stop(audioLoopSfx);
            GUISFXHelper.PlaySFX(E_SfxType.zhizhentingzhi);
        }

        GUIHelper.HideTransform(m_accessor.m_dlg_Super_Obtain);
    }
    /// <summary>
    /// Shows either the spin tip or the exp cost row, hiding the other.
    /// </summary>
    private void DisplayExpTip(bool show)
    {
        m_accessor.m_right_property_lblTip.gameObject.SetActive(show);
        //显示经验消耗
        m_accessor.m_right_property_explbl.transform.parent.gameObject.SetActive(!show);
    }

    /// <summary>
    /// Rolls again: switches to the attribute panel and starts a new spin through BtnStartOnClick,
    /// since m_begain is false after a stop. It then discards the unsaved roll.
    /// </summary>
    private void BtnDlgAgainOnClick()
    {
        this.m_curRight = m_accessor.m_right_property;
        GUIHelper.HideTransform(m_accessor.m_dlg_Super_Obtain);

        base.SendMessage("BtnStartOnClick", SendMessageOptions.DontRequireReceiver);
        DeleteUnSavedAttr();
    }

    /// <summary>
    /// Closes the result dialog and discards the unsaved roll.
    /// </summary>
    private void BtnDlgQuitOnClick()
    {
        GUIHelper.HideTransform(m_accessor.m_dlg_Super_Obtain);

        //点击按钮之后复原按钮文字状态
        m_accessor.m_right_property_btnlbl.text = GUIHelper.ParseStringTable(1050584);
        DeleteUnSavedAttr();
    }
    /// <summary>
    /// Asks the server to drop the pending roll, sending both the old and the rolled attributes. It
    /// runs only while both are held and then clears them, so repeated calls send only once.
    /// </summary>
    private void DeleteUnSavedAttr()
    {
        if(m_oldAtrr != null && m_tempArrPropItem != null)
        {
            GUIGlobalEventHandler.Instance().RequestDeleteUnSavedAttr(m_oldAtrr, m_tempArrPropItem);
            m_oldAtrr = null;
            m_tempArrPropItem = null;
        }
    }

    /// <summary>
    /// Set when the player saves and cleared by each new roll; on close, DestroyMenuProc discards
    /// the roll unless it was saved.
    /// </summary>
    private bool bSaveAttr = false;

    /// <summary>
    /// Saves the pending roll for the selected hole and forgets it locally, so later discards send
    /// nothing.
    /// </summary>
    private void BtnDlgSaveOnClick()
    {
        GUIHelper.HideTransform(m_accessor.m_dlg_Super_Obtain);
        //点击按钮之后复原按钮文字状态
        m_accessor.m_right_property_btnlbl.text = GUIHelper.ParseStringTable(1050584);
        GUIGlobalEventHandler.Instance().RequestMayaSaveData(m_lastHoleVisitor.m_partIndex + 1, m_lastHoleVisitor.Index);
        bSaveAttr = true;
        m_oldAtrr = null;
        m_tempArrPropItem = null;
    }

    #endregion

    #region GUIGlobalEvnt

    /// <summary>
    /// Handles the initial data: stores the array, updates the red dots and builds the views
    /// through InitUIData.
    /// </summary>
    private void HandlerMayaInitBodyData(MayaBodyPartData[] datas)
    {
        this.m_bodyPartDatas = datas;
        JudgeUpTagRedPoint();
        this.InitUIData();
    }

    /// <summary>
    /// Handles later data, redrawing only the selected part's holes.
    /// </summary>
    private void HandlerMayaRefreshBodyData(MayaBodyPartData[] datas)
    {
        this.m_bodyPartDatas = datas;
        JudgeUpTagRedPoint();
        this.RefreshUIData(false);
    }

    /// <summary>
    /// Redraws the red dots and every part's holes.
    /// </summary>
    public void RefreshAllRedPoint()
    {
        JudgeUpTagRedPoint();
        RefreshUIData(true);
    }
    /// <summary>
    /// Quality recorded when an upgrade result rises above the quality previously shown.
    /// </summary>
    MayaQuality m_lastModifyQuality = MayaQuality.Maya_Quality_NULL;

    /// <summary>
    /// Handles the upgrade reply, and a false rst does nothing. On success it updates the cost
    /// labels and plays the burst. A roll at or above the stored quality is applied locally: a 2 s
    /// column fill, the hole colour, the set bonus and the exp from config. The sound and hole
    /// effect play only for a rise or a first quality, and a lower roll leaves the stored quality
    /// unchanged. Example: stored Blue, roll Green: isObtain turns false and m_lastClickEnergyHole
    /// becomes Green, so the line animation ends by showing the Green effect with the marker
    /// hidden.
    /// </summary>
    private void HandlerMayaUpdateQualityRst(bool rst, MayaQuality color, int partIndex, int holeIdx)
    {
        if (rst)
        {
            ShowFirstNeedSeeing(true, m_bodyPartDatas[partIndex].energyHoles[holeIdx]);
            this.DisplayMayaNum(false);

            PlayVFXBroken(m_VFXBroken);
            //播放获得品质动画
            if(color != MayaQuality.Maya_Quality_NULL && color >= m_bodyPartDatas[partIndex].energyHoles[holeIdx].quality)
            {
                //大于之前的获得的品质就播放动画
                if(color > m_bodyPartDatas[partIndex].energyHoles[holeIdx].quality || m_lastClickEnergyHole == MayaQuality.Maya_Quality_NULL)
                {
                    GUISFXHelper.PlaySFX(E_SfxType.shuxingjihuo);
                    this.PlayVFXObtainQuality(partIndex * 6 + holeIdx, m_VFXBroken);
                    
                }

                if(color > m_lastClickEnergyHole)
                {
                    m_lastModifyQuality = color;
                }

                m_lastClickEnergyHole = color;
                // The local quality is updated here, so IsHoleHasKnowledge and ActiveAttachAtt see
                // it before the next refresh event.
                m_bodyPartDatas[partIndex].energyHoles[holeIdx].quality = color;
                StartCoroutine(TweenFillAmount(m_arrBodyItemVisitor[partIndex].m_guangZhu[holeIdx], color, 2f));

                m_arrEnergyHoleVistor[partIndex * 6 + holeIdx].sprites[5].color = GetColor(color);
                ActiveAttachAtt(partIndex);

                isObtain = true;

                //初始化生命源质经验
                MayaConfig config = MayaConfigManager.Instance().GetMayaConfig(partIndex + 1, holeIdx);
                // The hole's exp is looked up from config for the new quality, with the part id
                // one-based.
                m_bodyPartDatas[partIndex].energyHoles[holeIdx].exp = (int)MayaManager.Instance().GetExpByQuality((int)color, config);

                m_accessor.m_right_property_explbl.text = m_bodyPartDatas[partIndex].energyHoles[holeIdx].exp.ToString();
            }
            else
            {
                isObtain = false;
                m_lastClickEnergyHole = color;
            }

            

            // Restarts the result label fade and names the rolled quality in its colour.
            if(m_accessor != null)
            {
                var trans = ActorHelper.FindChild(m_accessor.m_right_quality_collider.transform, "QualityRst").gameObject;
                var tweenAlpha = trans.GetComponent<TweenAlpha>();
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
                trans.GetComponent<UILabel>().text = GetQualityName(color) + GUIHelper.ParseStringTable(1050586);
                trans.GetComponent<UILabel>().color = GetColor(color);
            }

            this.PlayVFXGemLine(color);
        }
    }

    /// <summary>
    /// Handles the attribute roll reply. On success the current attributes go to the dialog's from
    /// side and the roll to its to side, and both are held for save or discard. The title follows
    /// the spin region, and PlayObtainAnim is started by name. On failure the start button is
    /// re-enabled.
    /// </summary>
    private void HandlerMayaAttributeModifyRst(MayaAttributeItem[] items, bool result)
    {
        // Range-checks the selected hole before indexing the data.
        if(m_lastHoleVisitor.m_partIndex >= m_bodyPartDatas.Length || m_lastHoleVisitor.m_partIndex < 0)
        {
            return;
        }

        if(m_lastHoleVisitor.Index >= 6 || m_lastHoleVisitor.Index < 0)
        {
            return;
        }

        if(result)
        {
            //命中 
            var hole = m_bodyPartDatas[m_lastHoleVisitor.m_partIndex].energyHoles[m_lastHoleVisitor.Index];
            DisplayPropertyInfo(m_accessor.m_dlg_vistor_from, hole.attrItem);
            if(m_accessor.m_dlg_QualityInfo_from.Length >= 2)
            {
                DisplayPropertyTitle(m_accessor.m_dlg_QualityInfo_from[0], m_accessor.m_dlg_QualityInfo_from[1],
                                     hole.quality);
            }

            this.m_tempArrPropItem = items;
            this.m_oldAtrr = hole.attrItem;
            bSaveAttr = false;

            // Region 1 to 4 picks the title; index 0 is the empty slot.
            m_accessor.m_dlg_title.spriteName = m_obtainTitle[(int)m_regionIndex];
            GUIHelper.ShowTransform(m_accessor.m_dlg_Super_Obtain);
            ResetPropertyInfo();
            StartCoroutine("PlayObtainAnim");
            m_accessor.m_right_property_btnlbl.text = GUIHelper.ParseStringTable(1050587);
            DisplayPropertyInfo(m_accessor.m_dlg_visitor_to, items);
            m_accessor.m_dlg_QualityInfo_to[0].color = GetColor(hole.quality);
            m_accessor.m_dlg_QualityInfo_to[0].text = GUIHelper.ParseStringTable(1050588) + GetQualityName(hole.quality);
        }
        else
        {
            EnableButton(m_accessor.m_right_property_btnlbl.transform.parent, true);
        }
    }

    /// <summary>
    /// Handles the save reply: stores the attributes locally and hides the hole marker once the
    /// hole has any attribute. It then recomputes the part's red dot inside a try block, so an
    /// error there is only logged.
    /// </summary>
    private void HandlerMayaSaveDataRst(int partIndex, int holeIdx, MayaAttributeItem[] att)
    {
        m_bodyPartDatas[partIndex].energyHoles[holeIdx].attrItem = att;
        if(IsHoleHasAtt(att))
        {
            GUIHelper.ShowActive(m_arrEnergyHoleVistor[partIndex * 6 + holeIdx].m_showTrans[0], false);
        }
        else
        {
            GUIHelper.ShowActive(m_arrEnergyHoleVistor[partIndex * 6 + holeIdx].m_showTrans[0], true);
        }
        //服务器没有推送身体的属性时的异常
        try
        {
            GUIHelper.ShowActive(m_tagObj[partIndex].GetComponent<MayaVisitor>().m_showTrans[1], IsPartHasRedPoint(m_bodyPartDatas[partIndex]));
        }
        catch(Exception e)
        {
            Logger.LogError("HandlerMayaSaveDataRst: " + e.Message);
        }
    }

    /// <summary>
    /// Writes scaled values to the left rows in m_EProperty order. Row i reads dict[m_EProperty[i]]
    /// for every i below dict.Count, so the dictionary must hold those keys. Values are scaled for
    /// display and truncated to int.
    /// </summary>
    private void HandlerMayaRefreshAttr(Dictionary<E_PROPERTY, float> dict)
    {
        var eAttr = E_PROPERTY.NONE;
        for(int i = 0; i < dict.Count; ++i)
        {
            eAttr = m_EProperty[i];
            int VALUE = (int)PropertyForShow.scaleProperty(dict[eAttr],E_PropertyScaleType.MAYA,(uint)eAttr,0,0);
            m_arrLeftTagsVisitor[i].labels[1].text = VALUE.ToString();
        }
    }

    private void HandlerRefreshKnowledge(uint fKnowledge)
    {
        //重新显示知识数量 
        m_accessor.m_lblDisplayExp.text = ConvertNumToCH(fKnowledge);
    }

    /// <summary>
    /// After a reconnect, re-enables the start button, which a stopped spin waiting for its reply
    /// leaves disabled.
    /// </summary>
    private void HandlerReconnectedCallBack()
    {
        this.EnableButton(m_accessor.m_right_property_btnlbl.transform.parent, true);
    }
    #endregion

    #region Utility

    private string ConvertNumToCH(uint num)
    {

        return GUIHelper.FormatNumStr(num);
    }


    /// <summary>
    /// Returns every result-dialog tween target to its from value and hides the top part, so
    /// PlayObtainAnim starts from the same state each time.
    /// </summary>
    private void ResetPropertyInfo()
    {
        GUIHelper.ShowActive(m_accessor.m_info_Up, false);

        m_accessor.m_obtain_bottomRootTA.enabled = false;
        m_accessor.m_obtain_fromTP.transform.localPosition = m_accessor.m_obtain_fromTP.from;
        m_accessor.m_obtain_toTP.transform.localPosition = m_accessor.m_obtain_toTP.from;
        m_accessor.m_obtain_arrowTS.transform.localScale = m_accessor.m_obtain_arrowTS.from;

        GUIHelper.ShowActive(m_accessor.m_obtain_arrowBgTS.transform, true);
        m_accessor.m_obtain_arrowBgTS.transform.localScale = m_accessor.m_obtain_arrowBgTS.from;

        m_accessor.m_obtain_bottomRootTA.GetComponent<UIPanel>().alpha = m_accessor.m_obtain_bottomRootTA.from;
    }

    /// <summary>
    /// Chains the result-dialog tweens: top, from side, arrow, arrow background, then the to side
    /// while hiding the arrow background, then the bottom fade, and finally re-enables the start
    /// button. Each link is added as one-shot, so it is removed after firing and repeated rolls do
    /// not stack callbacks.
    /// </summary>
    private IEnumerator PlayObtainAnim()
    {
        GUIHelper.ShowActive(m_accessor.m_info_Up, true);

        m_accessor.m_obtain_upTP.ResetToBeginning();
        m_accessor.m_obtain_fromTP.ResetToBeginning();
        m_accessor.m_obtain_toTP.ResetToBeginning();
        m_accessor.m_obtain_arrowTS.ResetToBeginning();
        m_accessor.m_obtain_arrowBgTS.ResetToBeginning();
        m_accessor.m_obtain_bottomRootTA.ResetToBeginning();

        m_accessor.m_obtain_upTP.enabled = true;

        EventDelegate.Add(m_accessor.m_obtain_upTP.onFinished,
                          delegate { m_accessor.m_obtain_fromTP.enabled = true; },
                          true);
        EventDelegate.Add(m_accessor.m_obtain_fromTP.onFinished,
                          delegate { m_accessor.m_obtain_arrowTS.enabled = true; },
                          true);

        EventDelegate.Add(m_accessor.m_obtain_arrowTS.onFinished,
                          delegate { m_accessor.m_obtain_arrowBgTS.enabled = true; },
                          true


            );

        EventDelegate.Add(m_accessor.m_obtain_arrowBgTS.onFinished, delegate
                                                                    {
                                                                        this.m_accessor.m_obtain_toTP.enabled = true;

                                                                        GUIHelper.ShowActive(
                                                                                             this.m_accessor.
                                                                                                 m_obtain_arrowBgTS.transform,
                                                                                             false);
                                                                    }, true);

        EventDelegate.Add(m_accessor.m_obtain_toTP.onFinished,
                          delegate { m_accessor.m_obtain_bottomRootTA.enabled = true; },
                          true);

        EventDelegate.Add(m_accessor.m_obtain_bottomRootTA.onFinished,
                          delegate { EnableButton(m_accessor.m_right_property_btnlbl.transform.parent, true); },
                          true);
        yield return null;
    }
    #endregion
}
