/*
 * Keeps the client-side state of six body parts with six energy holes each, built from server
 * responses, and adds their attribute values into the player's properties. The singleton
 * subscribes to server responses once, in its private constructor, while OnEnter and OnExit add
 * and remove the UI request handlers that send quality, modify and save requests. Init clears
 * state and asks for data. Each successful response fills one limb group's row of m_holeList, and
 * the sixth triggers SendMayaDataToUI, which builds m_bodyPartDatas, rebuilds m_dictAttValue and
 * pushes the totals to the player and UI. Later quality and save responses adjust those totals in
 * steps, and a save triggers a full refetch through Init.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MayaManager : ICommonManager
{
    /// <summary>
    /// Both sizes are 6; m_holeList is indexed [part, hole], and every loop over parts or holes
    /// uses these bounds.
    /// </summary>
    private const int MAXHOLENUM = 6;
    private const int MAXPARTNUM = 6;

    private static MayaManager m_instance;
    /// <summary>
    /// Counts successful data responses since the last full set. It reaches 6 after six responses
    /// whether or not they carry distinct limb groups.
    /// </summary>
    private int m_recCount;
    private HoleInMayaSys[,] m_holeList;
    /// <summary>
    /// Set by Init and cleared after the first full set, so SendMayaDataToUI chooses between the
    /// init event and the refresh event.
    /// </summary>
    private bool m_init;
    /// <summary>
    /// Cached by the WorldPar getter on first read.
    /// </summary>
    WorldParConfig worldPar;

    /// <summary>
    /// Loaded from the server count when a full set arrives after Init, then increased by one on
    /// each successful quality update.
    /// </summary>
    private int m_alreayUseUpateQualityNum;
    public int AlreayUseUpateQualityNum
    {
        get { return m_alreayUseUpateQualityNum; }
        set { m_alreayUseUpateQualityNum = value; }
    }


    public int MayaUpdatePartIndex;

    

    /// <summary>
    /// The six properties that m_dictAttValue totals and that noticeCliAttrChanged writes to the
    /// player.
    /// </summary>
    private List<E_PROPERTY> m_EProperty = new List<E_PROPERTY>()
    {
        E_PROPERTY.HIT,
        E_PROPERTY.DODGE,
        E_PROPERTY.ATK,
        E_PROPERTY.DEF,
        E_PROPERTY.CRI,
        E_PROPERTY.MAX_HP
    };
    /// <summary>
    /// Per-property total: the sum of hole attribute values plus each part's active quality bonus.
    /// Keys come from GetTotalAttValue, so the += and -= bonus updates need the part's bonus
    /// attribute to be one of these six.
    /// </summary>
    private Dictionary<E_PROPERTY, float> m_dictAttValue = new Dictionary<E_PROPERTY, float>();
    public Dictionary<E_PROPERTY, float> AttributeDict { get { return m_dictAttValue; } }
    /// <summary>
    /// Null entries until the first full set arrives; IsHasRedPoint treats all-null as data not yet
    /// loaded.
    /// </summary>
    private MayaBodyPartData[] m_bodyPartDatas = new MayaBodyPartData[MAXPARTNUM];


    //记录每个部件已经激活的最高品质
    private MayaQuality[] m_activeQuality = new MayaQuality[MAXPARTNUM];


    public WorldParConfig WorldPar
    {
        get
        {
            if (worldPar == null)
            {
                worldPar = WorldParConfigManager.Instance().getParConfig((ushort)eWorldPar.WORLD_PAR_MAYA_NEED_LEVEL);
            }

            return worldPar;
        }
    }

    private MayaManager()
    {
        // These server and red-point subscriptions live for the life of the singleton and are
        // never removed.
        GUIGlobalEvent.Instance().OnSetMayaRedPointTipReq += SetMayaRedPointTipReq;

        GlobalEvent.Instance().OnGetMayaDataRes += HandleGetMayaDataRes;
        GlobalEvent.Instance().OnUpdateQualityRes += HandleUpdateQualityRes;
        GlobalEvent.Instance().OnUpdateMayaAttRes += HandleUpdateMayaAttRes;
        GlobalEvent.Instance().OnSaveMayaAddAttRes += HandleSaveMayaAddAttRes;
    }

    public static MayaManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MayaManager();
        }
        return m_instance;
    }

    public void OnEnter()
    {
        // OnExit removes exactly these four handlers, so OnEnter and OnExit must be called in
        // pairs to avoid duplicate handlers.
        GUIGlobalEventHandler.Instance().OnRequestMayaStoneBroken += HandleRequestMayaStoneBroken;
        GUIGlobalEventHandler.Instance().OnRequestMayaAttributeModify += HandleRequestMayaAttributeModify;
        GUIGlobalEventHandler.Instance().OnRequestMayaSaveData += HandlerRequestMayaSaveData;
        GUIGlobalEventHandler.Instance().OnRequestDeleteUnSavedAttr += HandlerRequestUnSavedAttr;

        // Init sends the data request before the UI shows, and the UI gets its body data later
        // through the init event.
        Init();
        ComponentSingleton<MayaUI>.Ins.Show();
    }

    public void OnExit()
    {
        ComponentSingleton<MayaUI>.Ins.Hide(CommonUIManager.DestroySystemMenu);

        GUIGlobalEventHandler.Instance().OnRequestMayaStoneBroken -= HandleRequestMayaStoneBroken;
        GUIGlobalEventHandler.Instance().OnRequestMayaAttributeModify -= HandleRequestMayaAttributeModify;
        GUIGlobalEventHandler.Instance().OnRequestMayaSaveData -= HandlerRequestMayaSaveData;
        GUIGlobalEventHandler.Instance().OnRequestDeleteUnSavedAttr -= HandlerRequestUnSavedAttr;
    }

    public void OnReset()
    {

    }

    #region 网络逻辑

    /// <summary>
    /// Must run before any data response, because HandleGetMayaDataRes writes into the array
    /// allocated here. Clearing m_dictAttValue lets SendMayaDataToUI rebuild it from scratch.
    /// </summary>
    public void Init()
    {
        m_recCount = 0;
        m_holeList = new HoleInMayaSys[MAXPARTNUM, MAXHOLENUM];
        m_dictAttValue.Clear();
        m_init = true;
        CGGetMayaDataReq req = new CGGetMayaDataReq();
        NetworkProxy.SendMsg(req, true, false);
    }

    private void HandleGetMayaDataRes(int limbGroup, HoleInMayaSys[] holeList, int result, int alreadyUseNum)
    {
        // Responses with any result other than 40000 are dropped without counting toward the full
        // set.
        if (result != 40000)
        {
            return;
        }
        m_recCount++;
        for (int i = 0; i < MAXHOLENUM; i++)
        {
            // limbGroup is 1-based, and holeList must hold at least MAXHOLENUM entries.
            m_holeList[limbGroup - 1, i] = holeList[i];
        }
        if (m_recCount == MAXPARTNUM)//接受到全部部件数据
        {
            SendMayaDataToUI(alreadyUseNum);
            // Reset after building, so a following refetch starts counting again from zero.
            m_recCount = 0;
        }
    }

    private void HandleUpdateQualityRes(uint limbGroup, uint holeIdx, int quality, int result)
    {
        string str = string.Empty;

        // The server sends a 1-based limb group; partIdx is the 0-based index into m_bodyPartDatas
        // and m_activeQuality.
        int partIdx = (int)limbGroup - 1;
        MayaQuality curPartQuality;
        MayaReturnCode returnCode = (MayaReturnCode)result;
        switch (returnCode)
        {
            case MayaReturnCode.Maya_TYPE_SUCCESS:
                AlreayUseUpateQualityNum++;
                GUIGlobalEvent.Instance().MayaUpdateQualityRst(true, (MayaQuality)quality, partIdx, (int)holeIdx);
                // Only a quality equal to or above the stored one is kept, so a lower result still
                // counts as a use and notifies the UI but leaves the part data and bonus
                // unchanged.
                if (m_bodyPartDatas[partIdx].energyHoles[holeIdx].quality <= (MayaQuality)quality)
                {
                    m_bodyPartDatas[partIdx].energyHoles[holeIdx].quality = (MayaQuality)quality;
                    curPartQuality = FindActiveHighQuality(m_bodyPartDatas[partIdx]);
                    // The bonus changes only when the part's lowest hole quality crosses a tier.
                    // For example, holes at Blue with one at Green moving to Blue raise the active
                    // tier from Green to Blue: the Green bonus is taken off and the Blue bonus is
                    // added.
                    if (m_activeQuality[partIdx] != curPartQuality)
                    {
                        // A NULL previous tier means no bonus was ever added, so there is nothing
                        // to subtract.
                        if (m_activeQuality[partIdx] != MayaQuality.Maya_Quality_NULL)
                            m_dictAttValue[m_bodyPartDatas[partIdx].eAddtionAtt] -= ComponentSingleton<MayaUI>.Ins.GetAddValByQuality(m_bodyPartDatas[partIdx], m_activeQuality[partIdx]);
                        m_dictAttValue[m_bodyPartDatas[partIdx].eAddtionAtt] += ComponentSingleton<MayaUI>.Ins.GetAddValByQuality(m_bodyPartDatas[partIdx], curPartQuality);
                        m_activeQuality[partIdx] = curPartQuality;
                        noticeCliAttrChanged();
                    }
                }

                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }



        // Red points refresh after both success and failure.
        ComponentSingleton<MayaUI>.Ins.RefreshAllRedPoint();

        RefreshMayaRedPointTip();
    }

    private void HandleUpdateMayaAttRes(CacheAddMayaAtt cacheAddMayaAtt, int result)
    {
        string str = string.Empty;
        MayaReturnCode returnCode = (MayaReturnCode)result;
        switch (returnCode)
        {
            case MayaReturnCode.Maya_TYPE_SUCCESS:
                str = MayaReturnCode.Maya_TYPE_SUCCESS.ToString();

                // The new attributes are only a candidate here; the stored hole data changes only
                // after a save response.
                MayaAttributeItem[] mayaAttr = ConvertServerAttrToUI(cacheAddMayaAtt.limbGroup, cacheAddMayaAtt.holeIdx, cacheAddMayaAtt.attribute);
                GUIGlobalEvent.Instance().MayaAttributeModifyRst(mayaAttr, true);

                // Compares the hole's stored attributes with the candidate to set the gain or loss
                // preview.
                PreAddToProperty(m_bodyPartDatas[cacheAddMayaAtt.limbGroup - 1].energyHoles[cacheAddMayaAtt.holeIdx].attrItem, mayaAttr);
                break;
            default:
                GUIGlobalEvent.Instance().MayaAttributeModifyRst(null, false);
                Helper.ShowOpFeedback(result);
                break;
        }
    }

    private void HandleSaveMayaAddAttRes(int limbGroup, uint holeIdx, HoleAttInMayaSys[] attribute, int result)
    {
        string str = string.Empty;
        MayaReturnCode returnCode = (MayaReturnCode)result;
        switch (returnCode)
        {
            case MayaReturnCode.Maya_TYPE_SUCCESS:
                str = ((MayaReturnCode)result).ToString();

                // Updates totals and player properties in steps first; the following call then
                // refetches all data through Init, which rebuilds everything.
                RefreshAttr(limbGroup, holeIdx, attribute);

                SetMayaRedPointTipReq();
                break;
            default:
                str = ((MayaReturnCode)result).ToString();
                Helper.ShowOpFeedback(result);
                break;
        }
    }

    private void HandleRequestMayaStoneBroken(int partIdx, int holeIdx)
    {
        CGUpdateQualityReq req = new CGUpdateQualityReq
        {
            limbGroup = partIdx,
            holeIdx = (uint)holeIdx,
        };
        NetworkProxy.SendMsg(req, true, false);
    }

    private void HandleRequestMayaAttributeModify(int partIdx, int holeIdx, int area)
    {
        CGUpdateMayaAttReq req = new CGUpdateMayaAttReq()
        {
            limbGroup = partIdx,
            holeIdx = (uint)holeIdx,
            area = (uint)area
        };
        NetworkProxy.SendMsg(req, true, false);
    }

    private void HandlerRequestMayaSaveData(int partIdx, int holeIdx)
    {
        CGSaveMayaAddAttReq req = new CGSaveMayaAddAttReq()
        {
            limbGroup = partIdx,
            holeIdx = (uint)holeIdx,
        };
        NetworkProxy.SendMsg(req, true, false);
    }

    private void HandlerRequestUnSavedAttr(MayaAttributeItem[] oldAttr, MayaAttributeItem[] newAddr)
    {
    }

    //取得属性
    private MayaAttributeItem[] ConvertServerAttrToUI(int limbGroup, uint holeIdx, HoleAttInMayaSys[] attr)
    {
        // One config per limb group and hole; its OneAreaMaxVal becomes the maxValue of every item
        // in the result.
        MayaConfig cfg = MayaConfigManager.Instance().GetMayaConfig(limbGroup, (int)holeIdx);
        MayaAttributeItem[] attribute = new MayaAttributeItem[attr.Length];
        for (int i = 0; i < attr.Length; i++)
        {
            attribute[i] = new MayaAttributeItem();
            //属性类型
            attribute[i].eAtt = AstrologyConfigManager.Instance().propertyChange((PlayerAttributeType)attr[i].attribute);
            //属性值
            attribute[i].value = (int)attr[i].attributeVal;
            //区间最大值
            attribute[i].maxValue = (int)cfg.OneAreaMaxVal;

        }
        return attribute;
    }


    //存储数据
    private void SendMayaDataToUI(int alreadyUseNum)
    {
        for (int i = 0; i < MAXPARTNUM; i++)
        {
            MayaBodyPartData mayaBdayData = new MayaBodyPartData();

            // Hole 0's config supplies the part-level settings: lock level and the four bonus
            // values.
            MayaConfig mayaCfgBody = MayaConfigManager.Instance().GetMayaConfig((i + 1), 0);
            //根据基础配置判断是否上锁
            mayaBdayData.IsLock = (mayaCfgBody.NeedCharacterLevel > MyPlayerInfo.Instance().Level) ? true : false;
            mayaBdayData.level = (int)mayaCfgBody.NeedCharacterLevel;
            //附加属性
            mayaBdayData.eAddtionAtt = AstrologyConfigManager.Instance().propertyChange((PlayerAttributeType)(int)mayaCfgBody.AdditionAtt);
            mayaBdayData.AddtionAttValueOrange = (int)mayaCfgBody.AdditionAttValOrange;
            mayaBdayData.AddtionAttValuePurple = (int)mayaCfgBody.AdditionAttValPurple;
            mayaBdayData.AddtionAttValueBlue = (int)mayaCfgBody.AdditionAttValBlue;
            mayaBdayData.AddtionAttValueGreen = (int)mayaCfgBody.AdditionAttValGreen;


            MayaEnergyHole[] holes = new MayaEnergyHole[MAXHOLENUM];
            for (int j = 0; j < MAXHOLENUM; j++)
            {
                MayaConfig mayaCfg = MayaConfigManager.Instance().GetMayaConfig((i + 1), j);
                // Needs every slot filled, that is, all six limb groups received since Init.
                HoleInMayaSys serverData = m_holeList[i, j];

                MayaEnergyHole hole = new MayaEnergyHole();
                hole.isLock = serverData.isLock;
                hole.level = (int)mayaCfg.NeedCharacterLevel;
                hole.quality = (MayaQuality)serverData.quality;
                hole.exp = (int)GetExpByQuality(serverData.quality, mayaCfg);
                hole.firstNeedSeeing = (int)mayaCfg.FirstNeedSeeing;
                hole.needMayaStone = (int)mayaCfg.NeedMayaStone;
                hole.ChangeNeedSeeing = (int)mayaCfg.NeedSeeing;

                //属性
                hole.attrItem = ConvertServerAttrToUI((i + 1), (uint)j, serverData.attribute);

                holes[j] = hole;
            }
            mayaBdayData.energyHoles = holes;
            m_bodyPartDatas[i] = mayaBdayData;
        }

        // Must run before ActiveAddVal: it overwrites each of the six totals with the hole sum,
        // and the bonus loop then adds onto those entries.
        GetTotalAttValue();

        for (int i = 0; i < m_bodyPartDatas.Length; i++)
        {
            ActiveAddVal(m_bodyPartDatas[i]);
            // Recorded so later quality updates can subtract the bonus of this tier before adding
            // the new one.
            m_activeQuality[i] = FindActiveHighQuality(m_bodyPartDatas[i]);
        }

        noticeCliAttrChanged();
        // Init always sets m_init, so the refresh branch is taken only when a full set arrives
        // without an Init since the last one.
        if (m_init)
        {
            AlreayUseUpateQualityNum = alreadyUseNum;
            RefreshMayaRedPointTip();
            GUIGlobalEvent.Instance().MayaInitBodyData(m_bodyPartDatas);
            m_init = false;

        }
        else
        {
            GUIGlobalEvent.Instance().MayaRefreshBodyData(m_bodyPartDatas);
        }
    }

    /// <summary>
    /// Maps a hole quality to the config's matching amount; NULL or any other value gives 0.
    /// </summary>
    public uint GetExpByQuality(int quality, MayaConfig cfg)
    {
        switch ((MayaQuality)quality)
        {
            case MayaQuality.Maya_Quality_Green:
                return cfg.NeedSeeingGreen;
            case MayaQuality.Maya_Quality_Blue:
                return cfg.NeedSeeingBlue;
            case MayaQuality.Maya_Quality_Purple:
                return cfg.NeedSeeingPurple;
            case MayaQuality.Maya_Quality_Orange:
                return cfg.NeedSeeingOrange;
        }
        return 0;
    }

    private void GetTotalAttValue()
    {
        for (int i = 0; i < m_EProperty.Count; i++)
        {
            m_dictAttValue[m_EProperty[i]] = CalculatePropertyValue(m_EProperty[i]);
        }
    }

    /// <summary>
    /// Each hole contributes at most one item per property: Find takes the first match. A hole with
    /// ATK 10 and ATK 5 adds 10, not 15.
    /// </summary>
    private float CalculatePropertyValue(E_PROPERTY eAtt)
    {
        float sumTotal = 0;
        for (int i = 0; i < m_bodyPartDatas.Length; i++)
        {
            for (int j = 0; j < m_bodyPartDatas[i].energyHoles.Length; j++)
            {
                MayaAttributeItem[] atts = m_bodyPartDatas[i].energyHoles[j].attrItem;
                if (atts != null)
                {
                    MayaAttributeItem att = atts.ToList().Find(x => x.eAtt == eAtt);
                    if (att != null)
                    {
                        sumTotal += att.value;
                    }
                }
            }
        }
        return sumTotal;
    }

    //激活额外加成
    private void ActiveAddVal(MayaBodyPartData data)
    {
        // No bonus is added while any hole is at NULL quality.
        if (FindActiveHighQuality(data) != MayaQuality.Maya_Quality_NULL)
        {
            m_dictAttValue[data.eAddtionAtt] += ComponentSingleton<MayaUI>.Ins.GetAddValByQuality(data, FindActiveHighQuality(data));
        }
    }

    /// <summary>
    /// Returns the lowest hole quality, limited to the Green to Orange range, or NULL if any hole
    /// is NULL. For holes at Orange, Purple and Blue, Orange and Purple fail the check, so the
    /// result is Blue. The search runs from Orange downward and relies on the enum order Green &lt;
    /// Blue &lt; Purple &lt; Orange.
    /// </summary>
    private MayaQuality FindActiveHighQuality(MayaBodyPartData data)
    {
        if (data != null && data.energyHoles != null)
        {
            for (int i = 0; i < data.energyHoles.Length; i++)
            {
                if (data.energyHoles[i].quality == MayaQuality.Maya_Quality_NULL)
                {
                    return MayaQuality.Maya_Quality_NULL;
                }
            }
        }

        for (int i = (int)MayaQuality.Maya_Quality_Orange; i >= (int)MayaQuality.Maya_Quality_Green; i--)
        {
            if (IsHoleAllQualityBE(data, (MayaQuality)i))
            {
                return (MayaQuality)i;
            }
        }
        return MayaQuality.Maya_Quality_NULL;
    }

    private bool IsHoleAllQualityBE(MayaBodyPartData bodyData, MayaQuality quality)
    {
        // True only when every hole has a quality and each one is at or above the given tier.
        return bodyData.energyHoles.All(x => x.quality != MayaQuality.Maya_Quality_NULL && x.quality >= quality);
    }
    #endregion

    private void RefreshAttr(int limbGroup, uint holeIdx, HoleAttInMayaSys[] attribute)
    {

        // Read before the hole is overwritten, so the old values can be taken off the totals.
        MayaAttributeItem[] oldAttr = m_bodyPartDatas[limbGroup - 1].energyHoles[holeIdx].attrItem;

        MayaAttributeItem[] newAttr = ConvertServerAttrToUI(limbGroup, holeIdx, attribute);

        GUIGlobalEvent.Instance().MayaSaveDataRst(limbGroup - 1, (int)holeIdx, newAttr);

        //1 先去掉旧属性
        for (int i = 0; i < oldAttr.Length; i++)
        {
            // An attribute type not found gives a default pair, and the change applies only when
            // that pair's key is a dictionary key.
            var pair = m_dictAttValue.FirstOrDefault(x => x.Key == oldAttr[i].eAtt);
            if (m_dictAttValue.ContainsKey(pair.Key))
                m_dictAttValue[pair.Key] -= oldAttr[i].value;
        }
        m_bodyPartDatas[limbGroup - 1].energyHoles[holeIdx].attrItem = newAttr;
        //2 加上当前属性
        for (int i = 0; i < newAttr.Length; i++)
        {
            var pair = m_dictAttValue.FirstOrDefault(x => x.Key == newAttr[i].eAtt);
            if (m_dictAttValue.ContainsKey(pair.Key))
                m_dictAttValue[pair.Key] += newAttr[i].value;
        }

        GUIGlobalEvent.Instance().RefreshMayaAttr(m_dictAttValue);

        // Moves the same difference onto the player's properties: old values subtracted, new
        // values added.
        SetOrAddToProperties(oldAttr, newAttr, true);
    }

    private bool IsHasRedPoint()
    {
        // Below the required level there is never a red point, and MayaUpdatePartIndex is left
        // unchanged.
        if (MyPlayerInfo.Instance().Level < WorldParConfigManager.Instance().getParConfig((ushort)eWorldPar.WORLD_PAR_MAYA_NEED_LEVEL).parValue)
        {
            return false;
        }
        // Before any data has loaded, an eligible player always gets a red point pointing at part
        // 0.
        if (m_bodyPartDatas.All(x => x == null) && MyPlayerInfo.Instance().Level >= WorldParConfigManager.Instance().getParConfig((ushort)eWorldPar.WORLD_PAR_MAYA_NEED_LEVEL).parValue)
        {
            MayaUpdatePartIndex = 0;
            return true;
        }
        for (int i = 0; i < m_bodyPartDatas.Length; i++)
        {
            // The first part the UI flags wins, so MayaUpdatePartIndex points at the lowest
            // flagged index.
            if (ComponentSingleton<MayaUI>.Ins.IsPartHasRedPoint(m_bodyPartDatas[i]))
            {
                MayaUpdatePartIndex = i;
                return true;
            }
        }
        return false;
    }

    private void SetMayaRedPointTipReq()
    {
        // Any red-point request refetches all part data; the red point itself refreshes when the
        // full set arrives.
        Init();
    }


    private void RefreshMayaRedPointTip()
    {
        bool hasTip = IsHasRedPoint();
        GUIGlobalEvent.Instance().SetRedPointTip(hasTip, CommonUI.EButtonType.Maya);
        NotificationManager.Instance().SetTotalTip(NotificationManager.EType.Maya, hasTip);
    }


    /// <summary>
    /// With bRemoveOld true, old values are subtracted and new ones added; with false, the signs
    /// are reversed. Items with type 0 or value 0 are skipped.
    /// </summary>
    void SetOrAddToProperties(MayaAttributeItem[] oldAttr, MayaAttributeItem[] newAttr, bool bRemoveOld)
    {
        for (int i = 0; i < oldAttr.Length; i++)
        {
            if ((int)oldAttr[i].eAtt == 0 || oldAttr[i].value == 0)
            {
                continue;
            }
            SetOrAddToProperty(oldAttr[i].eAtt, bRemoveOld ? -1 * oldAttr[i].value : oldAttr[i].value, MyPlayerInfo.Instance().Property, true);
        }
        for (int i = 0; i < newAttr.Length; i++)
        {
            if ((int)newAttr[i].eAtt == 0 || newAttr[i].value == 0)
            {
                continue;
            }
            SetOrAddToProperty(newAttr[i].eAtt, bRemoveOld ? newAttr[i].value : -1 * newAttr[i].value, MyPlayerInfo.Instance().Property, true);
        }
    }



    /// <summary>
    /// Adding converts val to both the display value and the scaled value and adds each to its
    /// current MAYA slot; otherwise both slots are overwritten. ap must be a PlayerProperty for the
    /// scaled write.
    /// </summary>
    void SetOrAddToProperty(E_PROPERTY ep, float val, ActorProperty ap, bool bAdd)
    {
        if (ep == E_PROPERTY.E_PROPERTY_NONE)
        {
            return;
        }
        float newVal = PropertyForShow.tuneProperty(val, E_PropertyScaleType.MAYA, (uint)ep);
        float newValScaleVal = PropertyForShow.scaleProperty(val, E_PropertyScaleType.MAYA, (uint)ep);
        float curVal = ap.getProperty(E_PROPERTY_ITEM_TYPE.MAYA, ep);

        if (bAdd)
        {
            ap.setProperty(E_PROPERTY_ITEM_TYPE.MAYA, ep, curVal + newVal);
            (ap as PlayerProperty).setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_MAYA, ep, ap.getProperty(E_PROPERTY_ITEM_TYPE.SCALE_MAYA, ep) + newValScaleVal);
        }
        else
        {
            ap.setProperty(E_PROPERTY_ITEM_TYPE.MAYA, ep, newVal);
            (ap as PlayerProperty).setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_MAYA, ep, newValScaleVal);
        }
    }


    void PreAddToProperty(MayaAttributeItem[] oldAttrs, MayaAttributeItem[] newAttrs)
    {
        // Positive means the candidate's summed values beat the stored ones. For example, new ATK
        // 30 and DEF 20 (50) against old ATK 40 (40) gives 10, so the first sprite is shown and
        // the label reads 10.
        int span = PowerSpan(newAttrs, oldAttrs);
        if (span != 0)
        {
            if (span > 0)
            {
                ComponentSingleton<MayaUI>.Ins.m_accessor.m_preForceTipVisitor.sprites[0].spriteName = "zhuangbeipinzhi1";
            }
            else
            {
                ComponentSingleton<MayaUI>.Ins.m_accessor.m_preForceTipVisitor.sprites[0].spriteName = "zhuangbeipinzhi3";
            }
            ComponentSingleton<MayaUI>.Ins.m_accessor.m_preForceTipVisitor.labels[0].text = Mathf.Abs(span).ToString();
        }
        else
        {
            // On a zero difference only the label changes; the sprite keeps whatever name it last
            // had.
            ComponentSingleton<MayaUI>.Ins.m_accessor.m_preForceTipVisitor.labels[0].text = GUIHelper.ParseStringTable(1050137);
        }
    }

    int PowerSpan(MayaAttributeItem[] newAttrs, MayaAttributeItem[] oldAttrs)
    {
        int sumNew = 0;
        int sumOld = 0;
        // Null arrays and null items count as zero, so a hole without stored attributes compares
        // against 0.
        if (newAttrs != null)
        {
            foreach (MayaAttributeItem newAttr in newAttrs)
            {
                if (null != newAttr)
                {
                    sumNew += newAttr.value;
                }
            }
        }
        if (oldAttrs != null)
        {
            foreach (MayaAttributeItem oldAttr in oldAttrs)
            {
                if (null != oldAttr)
                {
                    sumOld += oldAttr.value;
                }
            }
        }
        return sumNew - sumOld;
    }

    /// <summary>
    /// Rebuilds the player's Maya properties from the totals instead of applying differences. Each
    /// of the six is first overwritten with the converted zero value, then the converted total is
    /// added.
    /// </summary>
    void noticeCliAttrChanged()
    {
        GUIGlobalEvent.Instance().RefreshMayaAttr(m_dictAttValue);

        for (int i = 0; i < m_EProperty.Count; i++)
        {
            SetOrAddToProperty(m_EProperty[i], 0, MyPlayerInfo.Instance().Property, false);

            SetOrAddToProperty(m_EProperty[i], m_dictAttValue[m_EProperty[i]], MyPlayerInfo.Instance().Property, true);

        }

        // Power is recalculated only while the Maya UI is visible.
        if (ComponentSingleton<MayaUI>.Ins.IsShow)
        {
            ActorHelper.RefreshPower(true);
        }

    }

}
