/*
 * Runs the artifact feature while its screen is active. OnEnter hooks server result events from
 * GlobalEvent and player requests from GUIGlobalEventHandler, opens the artifact UI and asks the
 * server for artifact info. OnExit unhooks the same handlers, recomputes the artifact's stat
 * bonuses and hides the UI. Request handlers check bag counts, gold or config limits locally, then
 * either send a network request or show a message box. Result handlers write the reply into
 * MyPlayerInfo.m_CurArtifact or BagManager's element cells and refresh the GUI;
 * updateArtifactUpdate sums bonuses per property type and writes them into the player's ARTIFACT
 * and SCALE_ARTIFACT property items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArtifactSystemManager : ICommonManager
{
    #region ArtifactSystemManager

    /// <summary>
    /// Lazily created shared instance returned by Instance(); the first call constructs it and
    /// later calls reuse it.
    /// </summary>
    private static ArtifactSystemManager _instance = null;
    public ArtifactSystemManager()
    {
    }

    public static ArtifactSystemManager Instance()
    {
        if(_instance == null)
        {
            _instance = new ArtifactSystemManager();
        }
        return _instance;
    }

    #endregion
    /// <summary>
    /// Raw bonus totals keyed by the server-side property type code, summed from every source by
    /// addpropvaluetolist; cleared and rebuilt on each updateArtifactUpdate.
    /// </summary>
    private Dictionary<int, uint> m_artifactSystemprop = new Dictionary<int, uint>();
    public void OnEnter()
    {
        // Server result handlers; each one has a matching removal in OnExit, so a handler added
        // here must also be removed there or it keeps firing after the screen closes.
        GlobalEvent.Instance().OnMobileGetArtifactInfoRst += new Action<RoleArtifactStruct>(ArtifactInfoRst);
        GlobalEvent.Instance().OnMobileArtifactSignetAddExpRst += new Action<ArtifactSignetStruct>(SignetAddExpRst);
        GlobalEvent.Instance().OnMobileArtifactUpRst += new Action<uint>(MobileArtifactUpRst);
        GlobalEvent.Instance().OnMobileArtifactRankUpRst += new Action<int>(MobileArtifactRankUpRst);
        GlobalEvent.Instance().OnElementCellsUpdate += new Action(MobileElementCellsUpdate);
        GlobalEvent.Instance().OnMobileArtifactSignetEquipElementRst += new Action<ElementGridStruct, ElementGridStruct, ArtifactSignetStruct, bool>(MobileArtifactSignetEquipElementRst);
        GlobalEvent.Instance().OnMobileArtifactSignetCompoundRst += new Action<bool>(MobileArtifactSignetCompoundRst);

        // Player actions raised by the GUI, routed to the local checks below before anything is
        // sent to the server.
        GUIGlobalEventHandler.Instance().OnRequestSignetAddExp += new Action<int, uint>(RequestSignetAddExpHand);
        GUIGlobalEventHandler.Instance().OnRequestArtifactUp += new Action<uint>(RequestArtifactUp);
        GUIGlobalEventHandler.Instance().OnRequestArtifactAdvanced += new Action(RequestArtifactAdvanced);
        GUIGlobalEventHandler.Instance().OnChangeCurSignetsubtype += new Action<int>(RequestChangeCurSignetsubtype);
        GUIGlobalEventHandler.Instance().OnMobileArtifactSignetEquipElement += new Action<uint, uint, int,bool>(MobileArtifactSignetEquipElement);
        GUIGlobalEventHandler.Instance().OnMobileArtifactSignetCompoundReq += new Action<uint, uint, uint>(MobileArtifactSignetCompoundReq);

        // Shows the UI and sends the info request before the red tips are evaluated, so the tips
        // use whatever m_CurArtifact already holds until ArtifactInfoRst arrives.
        this.openArtifactSystemUI();
        updatelevelupandrankupRedTip();
    }

    public void OnExit()
    {
        // Removal works with freshly built delegates because C# delegate equality compares target
        // and method, not the delegate object.
        GlobalEvent.Instance().OnMobileGetArtifactInfoRst -= new Action<RoleArtifactStruct>(ArtifactInfoRst);
        GlobalEvent.Instance().OnMobileArtifactSignetAddExpRst -= new Action<ArtifactSignetStruct>(SignetAddExpRst);
        GlobalEvent.Instance().OnMobileArtifactUpRst -= new Action<uint>(MobileArtifactUpRst);
        GlobalEvent.Instance().OnMobileArtifactRankUpRst -= new Action<int>(MobileArtifactRankUpRst);
        GlobalEvent.Instance().OnElementCellsUpdate -= new Action(MobileElementCellsUpdate);
        GlobalEvent.Instance().OnMobileArtifactSignetEquipElementRst -= new Action<ElementGridStruct, ElementGridStruct, ArtifactSignetStruct, bool>(MobileArtifactSignetEquipElementRst);
        GlobalEvent.Instance().OnMobileArtifactSignetCompoundRst -= new Action<bool>(MobileArtifactSignetCompoundRst);

        GUIGlobalEventHandler.Instance().OnRequestSignetAddExp -= new Action<int, uint>(RequestSignetAddExpHand);
        GUIGlobalEventHandler.Instance().OnRequestArtifactUp -= new Action<uint>(RequestArtifactUp);
        GUIGlobalEventHandler.Instance().OnRequestArtifactAdvanced -= new Action(RequestArtifactAdvanced);
        GUIGlobalEventHandler.Instance().OnChangeCurSignetsubtype -= new Action<int>(RequestChangeCurSignetsubtype);
        GUIGlobalEventHandler.Instance().OnMobileArtifactSignetEquipElement -= new Action<uint, uint, int,bool>(MobileArtifactSignetEquipElement);
        GUIGlobalEventHandler.Instance().OnMobileArtifactSignetCompoundReq -= new Action<uint, uint, uint>(MobileArtifactSignetCompoundReq);

        // Bonuses are rebuilt into the ARTIFACT items before relcaculateAll runs, so the
        // recalculation sees the artifact state as it is when the screen closes.
        updateArtifactUpdate();
        PlayerProperty property= MyPlayerInfo.Instance().Property;
        property.relcaculateAll(1);
        // Writes PET_AFFECT_RATE back with its own current value, passing true as the last
        // argument as every setProperty call in this file does.
        property.setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_AFFECT_RATE, property.getProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_AFFECT_RATE),true);
        ComponentSingleton<ArtifactSystemUI>.Ins.Hide(true);
    }

    public void OnReset()
    {

    }

    /// <summary>
    /// Pushes m_artifactSystemprop into the player properties: each raw value is run through
    /// scaleProperty for SCALE_ARTIFACT and through tuneProperty for ARTIFACT, and both results are
    /// added to the value already stored for that type.
    /// </summary>
    private void setaArtifactAttrValue()
    {
        PlayerProperty property = MyPlayerInfo.Instance().Property;
        // Both property items get clearExtend before the additive loop, because the loop reads
        // each stored value and adds to it rather than overwriting.
        property.getPropertyItem(E_PROPERTY_ITEM_TYPE.ARTIFACT).clearExtend();
        property.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_ARTIFACT).clearExtend();
        float initvalue = 0;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("setaArtifactAttrValue start");
        }
        foreach (int type in m_artifactSystemprop.Keys)
        {
            int attrType = type;
            uint value = m_artifactSystemprop[type];
            // Keys are server-side type codes; PropertyTypeSToC converts each to the client
            // E_PROPERTY code used for every read and write below.
            uint setType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)attrType);
            if (Logger.ms_bEnabled)
            {
                Logger.Log("setaArtifactAttrValue type:" + ((E_PROPERTY)setType).ToString() + " val:" + value);
            }

            float ScaleValue = PropertyForShow.scaleProperty(value, E_PropertyScaleType.ARTIFACT, setType, 0, 0);
            // Reading before writing lets two server keys that convert to the same client type add
            // up instead of the later one replacing the earlier.
            initvalue = property.getProperty(E_PROPERTY_ITEM_TYPE.SCALE_ARTIFACT, (E_PROPERTY)setType);
            // Client codes 50 and 51 are written under PET_CRI_PER and PET_DMG_REDUCE_PER; every
            // other code is cast straight to E_PROPERTY. The read above still uses the uncoerced
            // code.
            if (setType == 50)
            {
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_ARTIFACT, E_PROPERTY.PET_CRI_PER, initvalue + ScaleValue);
            }
            else if (setType == 51)
            {
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_ARTIFACT, E_PROPERTY.PET_DMG_REDUCE_PER, initvalue + ScaleValue);
            }
            else
            {
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_ARTIFACT, (E_PROPERTY)setType, initvalue + ScaleValue);
            }

            // Same redirect rules as the scale branch, applied to the ARTIFACT item with the tuned
            // value.
            float TuneValue = PropertyForShow.tuneProperty(value, E_PropertyScaleType.ARTIFACT, setType, 0, 0);
            initvalue = property.getProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, (E_PROPERTY)setType);
            if (setType == 50)
            {
                property.setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_CRI_PER, initvalue + TuneValue, true);
            }
            else if (setType == 51)
            {
                property.setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_DMG_REDUCE_PER, initvalue + TuneValue, true);
            }
            else
            {
                property.setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, (E_PROPERTY)setType, initvalue + TuneValue, true);
            }
        }
    }

    /// <summary>
    /// Adds totalAttr to the running total for attrType, creating the entry on first use, so
    /// repeated types from different sources are summed.
    /// </summary>
    private void addpropvaluetolist(int attrType,uint totalAttr)
    {
        if (m_artifactSystemprop.ContainsKey(attrType))
        {
            m_artifactSystemprop[attrType] += totalAttr;
        }
        else
        {
            m_artifactSystemprop.Add(attrType, totalAttr);
        }
    }

    /// <summary>
    /// Scales a base stat by rank: Propvalue + Propvalue*factor1/factor2*(rank*(rank+1)/2 - 1),
    /// using integer math from left to right and clamping negatives to 0. Example: base 100,
    /// factors 10 and 100, rank 3 gives 100*10/100 = 10, triangular 3*4/2-1 = 5, result 100+50 =
    /// 150. Rank 1 returns the base unchanged. A factor2 of 0 throws DivideByZeroException.
    /// </summary>
    public int Arifactshuxing(int Propvalue,int factor1,int factor2,uint artifactrank)
    {
        int propvalue = Propvalue + Propvalue * factor1 / factor2 * (int)(artifactrank * (artifactrank + 1) / 2 - 1);
        return propvalue >0?propvalue:0;
    }

    public void updateArtifactUpdate()
    {
        // The map is cleared even when there is no artifact, but the player property items are
        // then left untouched because setaArtifactAttrValue is only called inside the branch.
        m_artifactSystemprop.Clear();
        RoleArtifactStruct roleArtifactinfo = MyPlayerInfo.Instance().m_CurArtifact;
        if (roleArtifactinfo != null && roleArtifactinfo.artifactID > 0)
        {
            // The rank config for the current rank supplies the factors used for all three base
            // stats.
            ArtifactRankUpConfig rankcfg = ArtifactSystemConfigManager.Instance().getRankUpcfg(roleArtifactinfo.artifactRank);
            ArtifactConfig artifaccfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(roleArtifactinfo.artifactID);
            if (artifaccfg.basePropType1 > 0)
            {
                int propvalue = Arifactshuxing(artifaccfg.basePropValue1, rankcfg.factor1, rankcfg.factor2, roleArtifactinfo.artifactRank);
                addpropvaluetolist(artifaccfg.basePropType1, (uint)propvalue);
            }
            if (artifaccfg.basePropType2 > 0)
            {
                int propvalue = Arifactshuxing(artifaccfg.basePropValue2, rankcfg.factor1, rankcfg.factor2, roleArtifactinfo.artifactRank);
                addpropvaluetolist(artifaccfg.basePropType2, (uint)propvalue);
            }
            if (artifaccfg.basePropType3 > 0)
            {
                int propvalue = Arifactshuxing(artifaccfg.basePropValue3, rankcfg.factor1, rankcfg.factor2, roleArtifactinfo.artifactRank);
                addpropvaluetolist(artifaccfg.basePropType3, (uint)propvalue);
            }
            // The attach bonus is added flat, without rank scaling.
            if (artifaccfg.attachType > 0)
            {
                addpropvaluetolist(artifaccfg.attachType, (uint)artifaccfg.attachValue);
            }

            // Each signet can add two bonuses: its star-level attach property, but only when the
            // star level is above 0, and the effect of the element item equipped in it.
            for (int i = 0; i < roleArtifactinfo.signetList.Length; i++)
            {
                if (roleArtifactinfo.signetList[i].signetStarLv > 0)
                {
                    ArtifactSignetConfig singetcfg = ArtifactSystemConfigManager.Instance().getSignetCfgformtype(roleArtifactinfo.signetList[i].signetType, roleArtifactinfo.signetList[i].signetStarLv);
                    if (singetcfg != null && singetcfg.attachPropID > 0)
                    {
                        addpropvaluetolist((int)singetcfg.attachPropID, (uint)singetcfg.attachPropValue);
                    }
                }
                if (roleArtifactinfo.signetList[i].equipElementID > 0)
                {
                    ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(roleArtifactinfo.signetList[i].equipElementID);
                    if (itemcfg != null)
                    {
                        addpropvaluetolist((int)itemcfg.effect, (uint)itemcfg.effect_value);
                    }
                }
            }
            setaArtifactAttrValue();
        }

    }
    /// <summary>
    /// Shows the artifact UI and picks the panel from cached data: ID 0 or below opens the show
    /// panel, while a positive ID or no cached artifact opens the main panel. It then requests
    /// fresh info, and ArtifactInfoRst may switch panels again.
    /// </summary>
    public void openArtifactSystemUI()
    {

        ComponentSingleton<ArtifactSystemUI>.Ins.Show();
        if (MyPlayerInfo.Instance().m_CurArtifact != null)
        {
            if (MyPlayerInfo.Instance().m_CurArtifact.artifactID <= 0)
            {
                GUIGlobalEvent.Instance().OpenArtifactShowUI(MyPlayerInfo.Instance().m_CurArtifact.artifactID);
            }
            else
            {
                GUIGlobalEvent.Instance().OpenArtifactMainUI();
            }
        }
        else
        {
            GUIGlobalEvent.Instance().OpenArtifactMainUI();
        }
       
        NetworkProxy.SendCGMobileGetArtifactInfoReq();
    }

    /// <summary>
    /// Upgrade is allowed only toward an artifact whose preID equals the current ID, meaning the
    /// requested one must directly follow the owned one. The network request carries no ID, and
    /// nothing is sent when the config is missing or the chain does not match.
    /// </summary>
    private void RequestArtifactUp(uint artifactId)
    {
        RoleArtifactStruct artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        if (artifactInfo != null)
        {
            ArtifactConfig artifaccfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(artifactId);

            if (artifaccfg != null && artifactInfo.artifactID == artifaccfg.preID)
            {
                if (artifaccfg.activeNeedItemID1 > 0)
                {
                    ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)artifaccfg.activeNeedItemID1);
                    int itemAllnum = BagManager.Instance().getItemAllNum((uint)artifaccfg.activeNeedItemID1);
                    // Only the first required item is checked; when the bag holds fewer than
                    // activeNeedItemNum1, a message box with string-table titles is shown instead
                    // of sending.
                    if (itemAllnum >= artifaccfg.activeNeedItemNum1)
                    {
                        NetworkProxy.SendCGMobileArtifactUpReq();
                    }
                    else
                    {
                        Helper.ShowOpMsgWithOkAndCancel(83413);
                        ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050128));
                        ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050083));
                    }
                }
                else
                {
                    NetworkProxy.SendCGMobileArtifactUpReq();
                }
            }
        }
    }

    /// <summary>
    /// Rank-up is judged against the config of the next rank, rankLv + 1. A missing config, or a
    /// limitQuality above the artifact's quality, shows a message box and stops.
    /// updatelevelupandrankupRedTip repeats these checks, so both must change together.
    /// </summary>
    private void RequestArtifactAdvanced()
    {
        int rankLv = MyPlayerInfo.Instance().m_CurArtifact.artifactRank;
        ArtifactRankUpConfig rankUpConfig = ArtifactSystemConfigManager.Instance().getRankUpcfg(rankLv + 1);
        ArtifactConfig artifaccfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(MyPlayerInfo.Instance().m_CurArtifact.artifactID);

        if (artifaccfg == null || rankUpConfig == null || rankUpConfig.limitQuality > artifaccfg.quality)
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050129));
            return;
        }
        bool bcanrankup = true;
        if (rankUpConfig.NeddItemID1 > 0)
        {
            int itemnum = (int)BagManager.Instance().getItemAllNum((uint)rankUpConfig.NeddItemID1);
            if (rankUpConfig.NeddItemNum1 > itemnum)
            {
                bcanrankup = false;
            }
        }
        // The second material is checked only while the first one is still satisfied; item ID 0
        // means no requirement for that slot.
        if (bcanrankup && rankUpConfig.NeddItemID2 > 0)
        {
            int itemnum = (int)BagManager.Instance().getItemAllNum((uint)rankUpConfig.NeddItemID2);
            if (rankUpConfig.NeddItemNum2 > itemnum)
            {
                bcanrankup = false;
            }
        }

        if (bcanrankup)
        {   
            NetworkProxy.SendCGMobileArtifactRankUpReq();
        }
        else
        {
            //提示材料不足
            Helper.ShowOpMsgWithOkAndCancel(83403);
            ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050128));
            ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050083));
        }
    }

    /// <summary>
    /// Opens the signet bag if it is hidden, then hands the GUI every bag element whose sub_type
    /// matches the chosen signet type.
    /// </summary>
    private void RequestChangeCurSignetsubtype(int signetType)
    {
        if (!ComponentSingleton<ArtifactSignetsBagUI>.Ins.IsShow)
        {
            ComponentSingleton<ArtifactSignetsBagUI>.Ins.Show();
        }
        GUIGlobalEvent.Instance().UpdateCurSignetInfo(signetType,getItemFormType(signetType));  
    }

    /// <summary>
    /// Scans BagManager.ElementCells, skipping empty slots, and keeps cells whose config sub_type
    /// equals type. It returns an empty array when nothing matches.
    /// </summary>
    private UIItem[] getItemFormType(int type)
    {
        List<UIItem> items = new List<UIItem>();
        for (int i = 0; i < BagManager.Instance().ElementCells.Length; i++)
        {
            if (BagManager.Instance().ElementCells[i]== null)
            {
                continue;
            }
            if ((int)BagManager.Instance().ElementCells[i].Cfg.sub_type == type)
            {
                items.Add(BagManager.Instance().ElementCells[i]);
            }
        }
        return items.ToArray();
    }
    /// <summary>
    /// Asks the player to confirm with the amount formatted into string 1050130. The request is
    /// sent only from the OK callback, and cancel does nothing.
    /// </summary>
    private void RequestSignetAddExpHand(int type, uint addexp)
    {
        string text = string.Format(GUIHelper.ParseStringTable(1050130), addexp);
        Helper.ShowMsgWithOkAndCancelDirect(text, () =>
            {
                NetworkProxy.SendCGMobileArtifactSignetAddExpReq(type, addexp);
            }, () =>
            {
            });
    }

    /// <summary>
    /// Forwarded unchanged; the equip or unequip rules are left to the server reply handled in
    /// MobileArtifactSignetEquipElementRst.
    /// </summary>
    private void MobileArtifactSignetEquipElement(uint elementPos, uint elementID,int signetType,bool isUnEquip)
    {
        NetworkProxy.SendCGMobileArtifactSignetEquipElementReq(elementPos, elementID, signetType, isUnEquip);
    }
    private void BtnLackgoldConfirmOnClick()
    {
    }

    /// <summary>
    /// The three element IDs are looked up as one recipe. When getCanCompositeCfg finds none, the
    /// call returns silently. Otherwise the request is sent only if the player's gold covers
    /// costGold.
    /// </summary>
    private void MobileArtifactSignetCompoundReq(uint elementID1, uint elementID2, uint elementID3)
    {
        int[] eleids = new int[3] { (int)elementID1, (int)elementID2, (int)elementID3 };
        ArtifactCompositeConfig compcfg = ArtifactSystemConfigManager.Instance().getCanCompositeCfg(eleids);
        if (compcfg != null)
        {
            long localGold = MyPlayerInfo.Instance().MyAssetProperty.gold;
            if ((long)compcfg.costGold > localGold)
            {
                Helper.ShowOpMsgWithOkAndCancel(1004001);
                ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050107));
                ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050083));
                return;
            }

            NetworkProxy.SendCGMobileArtifactSignetCompoundReq(elementID1, elementID2, elementID3);
        }
    }
    private void MobileElementCellsUpdate()
    {
        GUIGlobalEvent.Instance().UpdateElementCells();
    }

    /// <summary>
    /// Recomputes both red tips from the cached artifact and bag counts. The level-up tip is reset
    /// to off first, so it is on only when the checks below pass. The rank-up tip is always set
    /// explicitly, except when m_CurArtifact is null.
    /// </summary>
    private void updatelevelupandrankupRedTip()
    {
        GUIGlobalEvent.Instance().showlevelUpbtnRedTip(false);
        if (MyPlayerInfo.Instance().m_CurArtifact == null)
        {
            return;
        }
        //可升级
        if (MyPlayerInfo.Instance().m_CurArtifact.artifactID < 3)
        {
            ArtifactConfig artifaccfglv = ArtifactSystemConfigManager.Instance().getArtifactcfg(MyPlayerInfo.Instance().m_CurArtifact.artifactID + 1u);
            if (artifaccfglv != null)
            {
                ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)artifaccfglv.activeNeedItemID1);
                if (itemcfg != null)
                {
                    int itemAllnum = BagManager.Instance().getItemAllNum((uint)artifaccfglv.activeNeedItemID1);
                    if (artifaccfglv.activeNeedItemNum1 <= itemAllnum)
                    {
                        GUIGlobalEvent.Instance().showlevelUpbtnRedTip(true);
                    }
                }
            }
        }


        // Mirrors the checks in RequestArtifactAdvanced so the tip matches what that request would
        // allow.
        bool bcanrankup = true;
        int rankLv = MyPlayerInfo.Instance().m_CurArtifact.artifactRank;
        ArtifactRankUpConfig rankUpConfig = ArtifactSystemConfigManager.Instance().getRankUpcfg(rankLv + 1);
        ArtifactConfig artifaccfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(MyPlayerInfo.Instance().m_CurArtifact.artifactID);

        if (artifaccfg == null || rankUpConfig == null || rankUpConfig.limitQuality > artifaccfg.quality)
        {
            GUIGlobalEvent.Instance().showRankUpbtnRedTip(false);
            return;
        }
        if (rankUpConfig.NeddItemID1 > 0)
        {
            int itemnum = (int)BagManager.Instance().getItemAllNum((uint)rankUpConfig.NeddItemID1);
            if (rankUpConfig.NeddItemNum1 > itemnum)
            {
                bcanrankup = false;
            }
        }
        if (bcanrankup && rankUpConfig.NeddItemID2 > 0)
        {
            int itemnum = (int)BagManager.Instance().getItemAllNum((uint)rankUpConfig.NeddItemID2);
            if (rankUpConfig.NeddItemNum2 > itemnum)
            {
                bcanrankup = false;
            }
        }
        //可进阶
        if (bcanrankup)
        {
           GUIGlobalEvent.Instance().showRankUpbtnRedTip(true);
        }
        else
        {
            GUIGlobalEvent.Instance().showRankUpbtnRedTip(false);
        }
    }

    //服务器信息
    private void ArtifactInfoRst(RoleArtifactStruct info)
    {
        // The reply is stored and the panel switched only while ArtifactSystemUI is showing; a
        // reply arriving after the screen has closed is dropped.
        if (ComponentSingleton<ArtifactSystemUI>.Ins.IsShow)
        {
            MyPlayerInfo.Instance().m_CurArtifact = info;
            if (info.artifactID <= 0)
            {
                GUIGlobalEvent.Instance().OpenArtifactShowUI(info.artifactID);
            }
            else
            {
                GUIGlobalEvent.Instance().OpenArtifactMainUI();
            }
        }
    }

    //升级并传递新id
    private void MobileArtifactUpRst(uint newArtifactId)
    {
        RoleArtifactStruct artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        if (artifactInfo != null)
        {
            // The new ID is narrowed to ushort before being stored into the cached artifact.
            artifactInfo.artifactID = (ushort)newArtifactId;
            MyPlayerInfo.Instance().m_CurArtifact = artifactInfo;
            GUIGlobalEvent.Instance().OpenArtifactMainUI();
            // The element bag is requested only when it has not been loaded yet, that is while
            // ElementCells is null.
            if (BagManager.Instance().ElementCells == null)
            {
                NetworkProxy.SendCGMobileElemenBagReq();
            }
            // Tips are recomputed because the new ID changes the next-upgrade and rank-up configs.
            updatelevelupandrankupRedTip();
        }
    }

    //升阶并传递新rank
    private void MobileArtifactRankUpRst(int newRank)
    {
        RoleArtifactStruct artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        if (artifactInfo != null)
        {
            // The new rank is stored as ushort. Red tips are recomputed because the next-rank
            // config used for them has shifted.
            artifactInfo.artifactRank = (ushort)newRank;
            MyPlayerInfo.Instance().m_CurArtifact = artifactInfo;
            GUIGlobalEvent.Instance().OpenArtifactRankUpUI();
            updatelevelupandrankupRedTip();
        }
    }
    /// <summary>
    /// 印记加经验
    /// </summary>
    private void SignetAddExpRst(ArtifactSignetStruct signetStruct)
    {
        RoleArtifactStruct artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        // Replaces the first signet with the same signetType with the server copy. If none
        // matches, the list stays as it is but the GUI is still notified.
        for (int i = 0; i < artifactInfo.signetList.Length; i++)
        {
            if (artifactInfo.signetList[i].signetType == signetStruct.signetType)
            {
                artifactInfo.signetList[i] = signetStruct;
                break;
            }
        }
        GUIGlobalEvent.Instance().UISignetAddExpRst();
    }

    private void MobileArtifactSignetEquipElementRst(ElementGridStruct fromgrid, ElementGridStruct toGrid,ArtifactSignetStruct signetInfo,bool isUnEquip)
    {
        // On equip the source bag cell is rewritten from the server grid. The target grid is
        // written only when it holds an element (ID above 0), for example the item taken off a
        // signet.
        if (!isUnEquip)
        {
            BagManager.Instance().setElementCell(fromgrid);
        }
        if (toGrid.elementID>0)
        {
            BagManager.Instance().setElementCell(toGrid);
        }
        RoleArtifactStruct artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        // The signet entry is replaced by type, as in SignetAddExpRst. Stat bonuses are not
        // recomputed here; in this file that happens only through updateArtifactUpdate in OnExit.
        for (int i = 0; i < artifactInfo.signetList.Length; i++)
        {
            if (artifactInfo.signetList[i].signetType == signetInfo.signetType)
            {
                artifactInfo.signetList[i] = signetInfo;
                break;
            }
        }
        GUIGlobalEvent.Instance().UpdateElementCells();
    }
    
    /// <summary>
    /// isSuccess is not read. The element list shown is refreshed only through
    /// MobileElementCellsUpdate and the equip result handler.
    /// </summary>
    private void MobileArtifactSignetCompoundRst(bool isSuccess)
    {
        //什么都不需要做，股reset ElementCells就OK
    }
}
