/*
 * Drives the artifact screen, which has three panels: a list of unlockable artifacts, an info
 * panel for the current artifact with its signet slots and an experience slider, and a rank-up
 * panel. InitMenuProc subscribes the global artifact events and DestroyMenuProc removes them;
 * those events route into the show methods. Button handlers forward unlock, add-experience and
 * rank-up requests through GUIGlobalEventHandler. Panels are switched by moving them between local
 * position zero and an x offset of 2000. artifactInfo is reread from MyPlayerInfo before most
 * uses. m_CurSignetStruct holds the active signet, so pressing a slot can preview another signet
 * and releasing it restores the active one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ArtifactSystemUI : UILogicBase<ArtifactSystemUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuArtifactUI;
        }
    }

    /// <summary>
    /// Reports the menu as non-modal to the base class.
    /// </summary>
    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Runs when the menu is created: it takes the accessor, subscribes the global artifact events,
    /// requests bag data and requests artifact data if none is cached yet.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ArtifactAccessor>();
        }
        // Reset here so HandleOpenArtifactShowUI attaches the first-slot unlock handler at most
        // once per opening of the menu.
        this.isAttachArtifactBtnListener = false;
        // Each subscription here has a matching removal in DestroyMenuProc; adding one without the
        // other would leave handlers on the global event singleton after the menu is gone.
        GUIGlobalEvent.Instance().OnOpenArtifactShowUI += new Action<uint>(this.HandleOpenArtifactShowUI);
        GUIGlobalEvent.Instance().OnOpenArtifactMainUI += new Action(this.openArtifactInfo);
        GUIGlobalEvent.Instance().OnOpenArtifactRankUpUI += new Action(this.HandleOpenArtiFactRankUpUI);
        GUIGlobalEvent.Instance().OnUpdateArtifactsignetStruct += new Action(this.UpdateArtifactsignetStruct);
        GUIGlobalEvent.Instance().OnshowlevelUpbtnRedTip += new Action<bool>(this.showlevelUpbtnRedTip);
        GUIGlobalEvent.Instance().OnSignetAddExpRst += new Action(this.UISignetAddExpRst);
        NetworkProxy.SendCGMobileElemenBagReq();
        // The artifact tooltip starts closed; artifactsOnPress opens it only while an artifact
        // icon is held.
        m_accessor.m_artifactinfotips.close();
        GUIHelper.RegisterHelpButton(m_accessor.m_helpRoot, HelpUI.HelpMenuType.Artifact, 20, -20);
		
		// When MyPlayerInfo has no current artifact yet, it is requested from the server; the
		// panels read it again from MyPlayerInfo when they are shown.
		this.artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
		if(this.artifactInfo== null){
			NetworkProxy.SendCGMobileGetArtifactInfoReq();
		}
		
    }

    /// <summary>
    /// Undoes InitMenuProc: it removes the handlers, stops the slider animation and drops the
    /// cached tip widgets and artifact reference.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        // Removing with a new delegate works because delegates bound to the same instance method
        // on the same object compare equal.
        GUIGlobalEvent.Instance().OnOpenArtifactShowUI -= new Action<uint>(this.HandleOpenArtifactShowUI);
        GUIGlobalEvent.Instance().OnOpenArtifactMainUI -= new Action(this.openArtifactInfo);
        GUIGlobalEvent.Instance().OnOpenArtifactRankUpUI -= new Action(this.HandleOpenArtiFactRankUpUI);
        GUIGlobalEvent.Instance().OnUpdateArtifactsignetStruct -= new Action(this.UpdateArtifactsignetStruct);
        GUIGlobalEvent.Instance().OnshowlevelUpbtnRedTip -= new Action<bool>(this.showlevelUpbtnRedTip);
        GUIGlobalEvent.Instance().OnSignetAddExpRst -= new Action(this.UISignetAddExpRst);
        this.StopCoroutine("signetaddexpaim");
        // Clearing the dictionary makes showSignetInfoTip create new tip widgets the next time the
        // menu opens.
        this.m_signetsInfolist.Clear();
		this.artifactInfo = null;
    }

    /// <summary>
    /// While an artifact icon is held, shows the tooltip for the artifact id stored in its
    /// UIVisitor.indexStr, which HandleOpenArtifactShowUI writes; releasing the icon closes the
    /// tooltip.
    /// </summary>
    private void artifactsOnPress(GameObject go, bool press)
    {
        if (press)
        {
            UIVisitor uIV_temp = go.GetComponent<UIVisitor>();
            m_accessor.m_artifactinfotips.Show(int.Parse(uIV_temp.indexStr));
        }
        else
        {
            m_accessor.m_artifactinfotips.close();
        }
    }

    /// <summary>
    /// Fills the artifact list panel. Slot i shows artifact id i+1, and ids 1 to curArtifactID
    /// count as unlocked. Example: with curArtifactID 2, slots 0 and 1 get their effect and hide
    /// their button, and slot 2 shows its unlock cost; it is clickable only if its preID is 2.
    /// </summary>
    private void HandleOpenArtifactShowUI(uint curArtifactID)
    {
        ArtifactConfig curacfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(curArtifactID);
        for (int i = 0; i < m_accessor.m_Artifacts.Length; i++)
        {
            UIVisitor artifactnode = m_accessor.m_Artifacts[i].GetComponent<UIVisitor>();
            ArtifactConfig acfg = ArtifactSystemConfigManager.Instance().getArtifactcfg((uint)(i + 1));
            // onPress is assigned rather than added, so reopening the list does not stack tooltip
            // handlers.
            UIEventListener.Get(m_accessor.m_Artifacts[i]).onPress = artifactsOnPress;
            if (curArtifactID > i)//已解锁
            {
                string vfxname = string.Format("ui_shenqi_0{0}", i + 1);
                // The effect child is found by the name set below, so reopening the list does not
                // spawn a second effect on the same slot.
                Transform instvfxTrans = m_accessor.m_Artifacts[i].transform.FindChild("shenqiVFX");
                if (instvfxTrans == null)
                {
                    GameObject vfxobj = GUIHelper.PlayVFXByName(vfxname, m_accessor.m_Artifacts[i].transform, new Vector3(300, 300, 300), Vector3.zero, float.MaxValue);
                    if (vfxobj != null)
                        vfxobj.name = "shenqiVFX";
                }
            }
            if (acfg != null)
            {
                artifactnode.labels[0].text = acfg.artifactName;
                // 神器解锁/升级
                if (curArtifactID <= 0 && i == 0)//还没拥有神器
                {
                    // The player level needed to unlock the first artifact; below it the slot
                    // shows that level and gets no click handler.
                    uint levelconditon = WorldParConfigManager.Instance().getParConfig(286).parValue;
                    artifactnode.labels[1].text = string.Empty;
                    artifactnode.sprites[1].enabled = false;
                    artifactnode.labels[2].text = GUIHelper.ParseStringTable(1050171);    // 解锁
                    if (levelconditon > MyPlayerInfo.Instance().Level)      // 玩家等级小于需求等级
                    {
                        artifactnode.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050235), levelconditon);
                    }
                    else if (!this.isAttachArtifactBtnListener)
                    {
                        // The flag stops += from adding ArtifactUpbtnOnclick again each time the
                        // list is reopened while the menu lives.
                        this.isAttachArtifactBtnListener = true;
                        UIEventListener.Get(artifactnode.buttons[0].gameObject).onClick += new UIEventListener.VoidDelegate(this.ArtifactUpbtnOnclick);
                    }
                }
                else if (curArtifactID > i)
                {
                    // Owned artifacts hide the unlock button, the cost icon and the count.
                    artifactnode.buttons[0].gameObject.SetActive(false);
                    artifactnode.sprites[1].enabled = false;
                    artifactnode.labels[1].text = string.Empty;
                }
                else         //还没解锁
                {
                    // Locked artifacts show the cost item icon and the owned/needed count, for
                    // example 3/5.
                    artifactnode.labels[2].text = GUIHelper.ParseStringTable(1050236);
                    ItemConfig curItemCfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)acfg.activeNeedItemID1);
                    if (curItemCfg != null)
                    {
                        artifactnode.sprites[1].atlas = UIAtlasManager.Ins.GetAtlas(curItemCfg.icon_atlas);
                        artifactnode.sprites[1].spriteName = curItemCfg.icon;
                        int itemnum = BagManager.Instance().getItemAllNum((uint)acfg.activeNeedItemID1);
                        artifactnode.labels[1].text = string.Format("{0}/{1}", itemnum, acfg.activeNeedItemNum1);
                        // 如果左边神器已解锁
                        if (curArtifactID == acfg.preID)
                        {
                            // Only the artifact whose preID matches the owned one can be unlocked;
                            // here onClick is assigned rather than added.
                            GUIHelper.SetButtonActive(true, artifactnode.buttons[0]);
                            UIEventListener.Get(artifactnode.buttons[0].gameObject).onClick = new UIEventListener.VoidDelegate(this.ArtifactUpbtnOnclick);
                        }
                        else
                        {
                            GUIHelper.SetButtonActive(false, artifactnode.buttons[0]);
                        }
                    }
                }
                // indexStr carries the artifact id that artifactsOnPress and ArtifactUpbtnOnclick
                // read back.
                artifactnode.indexStr = acfg.artifactid.ToString();
            }
        }
        UIEventListener.Get(m_accessor.m_InsPanesCloseBtn).onClick = new UIEventListener.VoidDelegate(this.closeArtifactshowui);
        // Moving the list panel to the origin shows it; panels are hidden by offsetting their x by
        // 2000.
        m_accessor.m_ArtifactInsPanel.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Leaving the list goes to the bag menu when no artifact is owned (no info, or artifactID 0),
    /// and otherwise to the current artifact's info panel.
    /// </summary>
    private void closeArtifactshowui(GameObject go)
    {
		if(artifactInfo== null){
			artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
		}
        if (artifactInfo != null)
        {
            if (artifactInfo.artifactID <= 0)
            {
                GUIGlobalEventHandler.Instance().OpenBagMenu();
            }
            else
            {
                this.openArtifactInfo();
            }
        }
        else
        {
            GUIGlobalEventHandler.Instance().OpenBagMenu();
        }
    }

    /// <summary>
    /// Maps artifact quality to the name label color; any quality other than 2, 3 or 4 falls back
    /// to white.
    /// </summary>
    private Color getArtifactLevelColor(int level)
    {
        switch (level)
        {
            case 2:
                return new Color(0, 0, 255);
            case 3:
                return new Color(128, 0, 255);
            case 4:
                return new Color(255, 128, 0);
            default:
                break;
        }
        return Color.white;
    }

    /// <summary>
    /// The effect playing on the current-artifact icon, kept so it can be destroyed before a new
    /// one is played.
    /// </summary>
    private GameObject m_currartifactbagvfx = null;
    /// <summary>
    /// Fills the info panel from MyPlayerInfo's current artifact and its config; nothing is shown
    /// if either is missing.
    /// </summary>
    private void showCurrentArtifact()
    {
		artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        if (artifactInfo != null)
        {
            ArtifactConfig artifactCfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(artifactInfo.artifactID);
            if (artifactCfg != null)
            {
                UIVisitor currArtifactInfo = m_accessor.m_currArtifact.GetComponent<UIVisitor>();
                currArtifactInfo.labels[0].color = getArtifactLevelColor(artifactCfg.quality);
                // The icon sprite is named by the artifact id itself.
                currArtifactInfo.sprites[0].spriteName = artifactInfo.artifactID.ToString();
                currArtifactInfo.sprites[1].spriteName = getFontSpriteNamefromId(artifactInfo.artifactID);
                currArtifactInfo.sprites[1].MakePixelPerfect();
                // The effect name is built from the id, so id 3 gives ui_shenqi_03; the list panel
                // uses the same pattern per slot.
                string vfxname = string.Format("ui_shenqi_0{0}", artifactInfo.artifactID);
                // The previous effect is destroyed first, so repeated opens do not pile effects
                // onto the icon.
                if (m_currartifactbagvfx != null)
                {
                    NGUITools.Destroy(m_currartifactbagvfx);
                }
                m_currartifactbagvfx = null;
                m_currartifactbagvfx = GUIHelper.PlayVFXByName(vfxname, m_accessor.m_currArtifact.transform, new Vector3(300, 300, 300), Vector3.zero, float.MaxValue);
                m_accessor.m_ArtifactLevelLabel.text = artifactInfo.artifactRank.ToString();
                // Refreshes the signet slots, the active signet and the per-slot tips for the new
                // data.
                UpdateArtifactsignetStruct();
                // 升级需求设置
                WorldParConfig levelupcondition = WorldParConfigManager.Instance().getParConfig(305);
                // Below the required player level, the add-experience button is disabled and its
                // label shows the level needed.
                if (levelupcondition != null)
                {
                    int needlevel = (int)levelupcondition.parValue;
                    if (MyPlayerInfo.Instance().Level < needlevel)
                    {
                        m_accessor.m_SignetUplevelBtnLabel.text = string.Format(GUIHelper.ParseStringTable(1050237), needlevel);
                        GUIHelper.SetButtonActive(false, m_accessor.m_AddExpBtn.GetComponent<UIButton>());
                    }
                }
                // Wires the return-to-list, rank-up and add-experience buttons of the info panel.
                GUIHelper.RegistButtonEvent(m_accessor.m_RetuinArtifactlistbtn, new UIEventListener.VoidDelegate(this.openArtifactList), false);
                GUIHelper.RegistButtonEvent(m_accessor.m_RankUpUIBtn, new UIEventListener.VoidDelegate(this.openRankUpUI), false);
                GUIHelper.RegistButtonEvent(m_accessor.m_AddExpBtn, new UIEventListener.VoidDelegate(this.RequestSignetAddExp), false);
            }
        }
    }

    /// <summary>
    /// Picks the title sprite for an artifact id; any id other than 2, 3 or 4, including 1, uses
    /// the default name.
    /// </summary>
    private string getFontSpriteNamefromId(uint artifactid)
    {
        switch (artifactid)
        {
            case 2:
                return "zhousidefengnu";
            case 3:
                return "yadiannadeenci";
            case 4:
                return "aboluodeshuguang";
            default:
                break;
        }
        return "gaiyadeshouhu";
    }

    /// <summary>
    /// Recomputes the active signet from the current artifact's signet list. It then shows that
    /// signet's details, moves the highlight over its slot and refreshes the per-slot tips.
    /// </summary>
    private void UpdateArtifactsignetStruct()
    {
		artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        ArtifactSignetConfig activetype = getcurrSignetType(artifactInfo.signetList);
        // Must be stored before showSignetinfo, which compares the shown signet against it to
        // decide whether the add-experience button is visible.
        this.m_CurSignetStruct = activetype;
        this.showSignetinfo(activetype);
        // Slots are indexed by subtype minus one, so subtype 1 is slot 0.
        m_accessor.m_Signethighlight.localPosition = m_accessor.m_SignetSlots[activetype.subtype - 1].transform.localPosition;
        showSignetInfoTip(true);
    }

    /// <summary>
    /// Runs on the server's add-experience result. It animates the slider with the values
    /// RequestSignetAddExp stored in the anim fields before sending the request.
    /// </summary>
    private void UISignetAddExpRst()
    {
        this.StopCoroutine("signetaddexpaim");
        this.StartCoroutine(signetaddexpaim(animfullexp, animcurexp, animaddexp));
    }

    /// <summary>
    /// Set by RequestSignetAddExp: the experience target for the next star, the current experience,
    /// and the amount being added.
    /// </summary>
    private uint animfullexp;
    private uint animcurexp;
    private uint animaddexp;
    private bool addexpSuccess = false;
    /// <summary>
    /// Animates the slider from curexp to curexp+addcurexp over about half a second, because the
    /// lerp factor grows by twice the frame time; it snaps to the target once within 1. Example:
    /// fullexp 100, curexp 40, add 30 moves the label from 40/100 to 70/100. It then plays a flash,
    /// waits 0.5 s and rebuilds the signet view from fresh player data.
    /// </summary>
    IEnumerator signetaddexpaim(uint fullexp, uint curexp, uint addcurexp)
    {
        bool isend = false;
        float from = (float)curexp;
        float to = (float)(curexp + addcurexp);
        float timeDur = 0;
        while (!isend)
        {
            timeDur += Time.deltaTime * 2;
            float value = Mathf.Lerp(from, to, timeDur);
            if (to - value < 1)
            {
                value = to;
                isend = true;
            }
            m_accessor.m_SignetSlider.value = value / fullexp;
            m_accessor.m_SliderLabel.text = string.Format("{0}/{1}", value.ToString("0"), fullexp);
            yield return 0;
        }
        GUIHelper.PlayVFXByName("ui_flash_11", m_accessor.m_SliderLabel.transform, new Vector3(400, 52, 1), Vector3.zero, 1);
        yield return new WaitForSeconds(0.5f);
        this.UpdateArtifactsignetStruct();
    }

    /// <summary>
    /// Fills the info panel first so artifactInfo is current, then opens the rank-up panel.
    /// </summary>
    private void HandleOpenArtiFactRankUpUI()
    {
        this.showCurrentArtifact();
        this.openRankUpUI(null);
    }

    /// <summary>
    /// Shows one signet's name, star icons and progress toward its next level; used both for the
    /// active signet and for previews while a slot is held.
    /// </summary>
    private void showSignetinfo(ArtifactSignetConfig signetcfg)
    {
        if(signetcfg==null)
            UpdateArtifactsignetStruct();
        // The player's data for this signet sits at subtype-1 in the signet list.
        ArtifactSignetStruct signetstruct = artifactInfo.signetList[signetcfg.subtype - 1];
        m_accessor.m_SignetNameLabel.text = signetcfg.SignetName;
        // Stars from the previous call are destroyed, then rebuilt one per star level.
        for (int st = 0; st < m_Starxing.Count; st++)
        {
            if (m_Starxing[st] != null)
                UnityEngine.Object.Destroy(m_Starxing[st]);
        }
        this.m_Starxing.Clear();
        for (int i = 0; i < signetstruct.signetStarLv; i++)
        {
            GameObject newStarLv = NGUITools.AddChild(m_accessor.m_SignetLevelNode.gameObject, m_accessor.m_LevelStar);
            newStarLv.SetActive(true);          
            m_Starxing.Add(newStarLv);
        }
        // Makes the grid lay out the new stars on its next update.
        this.m_accessor.m_SignetLevelNode.repositionNow = true;
        // The add-experience button appears only while the active signet is shown, so it hides
        // during a preview of another slot.
        if (this.m_CurSignetStruct.subtype != signetcfg.subtype)
        {
            m_accessor.m_AddExpBtn.SetActive(false);
        }
        else
        {
            m_accessor.m_AddExpBtn.SetActive(true);
        }
        // A positive SignetUpID points to the next level's config, whose starUpNeedLv is the
        // experience target; 30 of 120 shows 30/120 and fills a quarter. Without a next level the
        // slider shows full.
        if (signetcfg.SignetUpID > 0)
        {
            m_accessor.m_SignetSlider.gameObject.SetActive(true);
            ArtifactSignetConfig uppersigentcfg = ArtifactSystemConfigManager.Instance().getSignetcfg((uint)signetcfg.SignetUpID);
            m_accessor.m_SliderLabel.text = string.Format("{0}/{1}", signetstruct.signetStarExp, uppersigentcfg.starUpNeedLv);
            m_accessor.m_SignetSlider.value = (float)signetstruct.signetStarExp / uppersigentcfg.starUpNeedLv;
        }
        else
        {
            m_accessor.m_SliderLabel.text = "100%";
            m_accessor.m_SignetSlider.value = 1;
        }
    }

    /// <summary>
    /// Chooses the active signet. As a side effect it names each slot after its signet subtype and
    /// wires its click and press handlers. The first signet is the default; a later signet replaces
    /// it when its SignetUpCondition points to a signet with more stars, and the last such signet
    /// wins. Example: stars 3, 1, 0, with signet 2 conditioned on subtype 1 and signet 3 on subtype
    /// 2, picks signet 3.
    /// </summary>
    private ArtifactSignetConfig getcurrSignetType(ArtifactSignetStruct[] signetList)
    {
        ArtifactSignetConfig retsigcfg = null;
        for (int i = 0; i < signetList.Length; i++)
        {
            ArtifactSignetConfig cursigcfg=ArtifactSystemConfigManager.Instance().getSignetcfg(signetList[i].signetID);
            if (i == 0)
            {
                retsigcfg = cursigcfg;
            }
            // Slot names hold the subtype so OnSignetItemPress and OnSignetItemClick can parse it
            // back.
            m_accessor.m_SignetSlots[i].name=cursigcfg.subtype.ToString();
            GUIHelper.RegistButtonEvent(m_accessor.m_SignetSlots[i].gameObject, OnSignetItemClick, false);
            UIEventListener.Get(this.m_accessor.m_SignetSlots[i].gameObject).onPress = this.OnSignetItemPress;
            ArtifactSignetConfig condi = ArtifactSystemConfigManager.Instance().getSignetcfg((ushort)(cursigcfg.SignetUpCondition));
            if (condi != null&&signetList[i].signetStarLv < signetList[(condi.subtype)- 1].signetStarLv)
            {
                retsigcfg = cursigcfg;
            }
        }
        return retsigcfg;
    }

    /// <summary>
    /// Toggles the red marker on the level-up button from the global event.
    /// </summary>
    private void showlevelUpbtnRedTip(bool show)
    {
        this.m_accessor.m_levelUpRedTip.enabled = show;
    }

    private void showRankUpBtnRedTip(bool show)
    {
        this.m_accessor.m_RankUpRedTip.enabled = show;
    }

    /// <summary>
    /// Holding a slot previews the signet whose subtype is stored in the slot's name; releasing
    /// returns the display to m_CurSignetStruct.
    /// </summary>
    private void OnSignetItemPress(GameObject go, bool press)
    {
        if (press)
        {
            uint type = uint.Parse(go.name);
            ArtifactSignetStruct signetstruct = artifactInfo.signetList[type - 1];
            ArtifactSignetConfig signetcfg = ArtifactSystemConfigManager.Instance().getSignetcfg(signetstruct.signetID);
            showSignetinfo(signetcfg);
        }
        else
        {
            showSignetinfo(this.m_CurSignetStruct);
        }
    }

    /// <summary>
    /// Clicking a slot opens the signet bag on that slot's subtype.
    /// </summary>
    private void OnSignetItemClick(GameObject go)
    {
        int type = int.Parse(go.name);
        this.openEquipElementUI(type);
    }

    /// <summary>
    /// Whether the per-slot tips are shown; set by showSignetInfoTip.
    /// </summary>
    public bool isSignetInfoTipShow = false;
    /// <summary>
    /// Star objects created by showSignetinfo, kept so the next call can destroy them.
    /// </summary>
    private List<GameObject> m_Starxing = new List<GameObject>();
    /// <summary>
    /// Tip widget per signet, keyed by list position plus one; showSignetInfoTip creates each one
    /// once and then reuses it.
    /// </summary>
    private Dictionary<int, SignetInfo> m_signetsInfolist = new Dictionary<int, SignetInfo>();

    /// <summary>
    /// Shows the signet bag window if it is hidden, then tells it which subtype to display.
    /// </summary>
    private void openEquipElementUI(int type)
    {
        if (!ComponentSingleton<ArtifactSignetsBagUI>.Ins.IsShow)
        {
            ComponentSingleton<ArtifactSignetsBagUI>.Ins.Show();
        }
        GUIGlobalEventHandler.Instance().ChangeCurSignetType(type);
    }

    private void ShowArtifactInfoTip(uint artifactID)
    {
    }

    /// <summary>
    /// The button is a child of the artifact node, so the artifact id is read from the parent's
    /// UIVisitor.indexStr and sent with the request.
    /// </summary>
    private void ArtifactUpbtnOnclick(GameObject go)
    {
        UIVisitor uiv_temp = go.transform.parent.GetComponent<UIVisitor>();
        if (uiv_temp != null)
        {
            GUIGlobalEventHandler.Instance().RequestArtifactUp(uint.Parse(uiv_temp.indexStr));
        }
    }

    /// <summary>
    /// Spends player experience on the active signet. It refuses when the signet's star level has
    /// reached the artifact's limitStarLv. Otherwise it sends the lesser of the experience still
    /// missing for the next star and the player's experience.
    /// </summary>
    private void RequestSignetAddExp(GameObject go)
    {
        this.artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        ArtifactSignetConfig sc = this.getcurrSignetType(artifactInfo.signetList);
        ArtifactSignetConfig uppersigcfg = ArtifactSystemConfigManager.Instance().getSignetcfg((uint)sc.SignetUpID);
        ArtifactSignetStruct currsss = this.artifactInfo.signetList[sc.subtype - 1];
        ArtifactConfig artifactcfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(artifactInfo.artifactID);
        if (currsss.signetStarLv >= artifactcfg.limitStarLv)
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050238));
            return;
        }
        // Example: target 100, current 40 and player experience 25 sends 25; with 500 experience
        // it sends the missing 60.
        uint needexp = MyPlayerInfo.Instance().Exp >= uppersigcfg.starUpNeedLv - currsss.signetStarExp ?
            uppersigcfg.starUpNeedLv - currsss.signetStarExp :
            (uint)MyPlayerInfo.Instance().Exp;
        // Stored for the animation in UISignetAddExpRst, which runs when the server replies.
        animfullexp = uppersigcfg.starUpNeedLv;
        animcurexp = currsss.signetStarExp;
        animaddexp = needexp;
        // needexp is unsigned, so this triggers only at zero, meaning the player has no experience
        // or nothing is missing.
        if (needexp <= 0)
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050239));
            return;
        }
        GUIGlobalEventHandler.Instance().RequestSignetAddExp(sc.subtype, needexp);
    }

    /// <summary>
    /// Fills the rank-up panel for the current rank: title, icon and rank number, the items
    /// required for the next rank, and the property values at the current and next rank.
    /// </summary>
    private void openRankUpUI(GameObject go)
    {
        this.artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        if (artifactInfo != null)
        {
            int currrank = artifactInfo.artifactRank;
            m_accessor.TitleSprite.spriteName = getFontSpriteNamefromId(artifactInfo.artifactID);
            m_accessor.TitleSprite.MakePixelPerfect();
            m_accessor.m_currLabel.text = currrank.ToString();
            m_accessor.currArtifactIcon.spriteName = artifactInfo.artifactID.ToString();
            ArtifactRankUpConfig currRankUpCfg = ArtifactSystemConfigManager.Instance().getRankUpcfg(currrank);
            if (currRankUpCfg != null)
            {
                // At the last rank there is no nextID, so both columns show the current rank, the
                // item rows are hidden and the rank-up button is disabled.
                if (currRankUpCfg.nextID <= 0)
                {
                    m_accessor.m_needItem1.SetActive(false);
                    m_accessor.m_needItem2.SetActive(false);
                    setArtifactPropValue(m_accessor.m_CurrArtifactInfo.GetComponent<UIVisitor>(), currRankUpCfg);
                    setArtifactPropValue(m_accessor.m_NextArtifactInfo.GetComponent<UIVisitor>(), currRankUpCfg);
                    GUIHelper.SetButtonActive(false, m_accessor.m_RankUpBtn.GetComponent<UIButton>());
                    m_accessor.m_ArtifactRankUpPanel.transform.localPosition = Vector3.zero;
                    return;
                }
                ArtifactRankUpConfig nextRankUpCfg = ArtifactSystemConfigManager.Instance().getRankUpcfg(currRankUpCfg.nextID);
                // needlabel collects one line per required item, using NGUI color tags.
                string needlabel = GUIHelper.ParseStringTable(1050240);
                if (nextRankUpCfg.NeddItemID1 > 0)
                {
                    m_accessor.m_needItem1.SetActive(true);
                    UIVisitor needitem1 = m_accessor.m_needItem1.GetComponent<UIVisitor>();
                    int itemnum = BagManager.Instance().getItemAllNum((uint)nextRankUpCfg.NeddItemID1);
                    ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)nextRankUpCfg.NeddItemID1);
                    needitem1.labels[1].text = itemcfg.name;
                    needlabel += "[d708f8]" + itemcfg.name;
                    // Owning 2 of 5 appends the count in red; owning 5 of 5 appends it in the
                    // normal color.
                    if (itemnum < nextRankUpCfg.NeddItemNum1)
                        needlabel += string.Format(" [ff0000]{0}/{1}", itemnum, nextRankUpCfg.NeddItemNum1);
                    else
                        needlabel += string.Format(" [ffecb4]{0}/{1}", itemnum, nextRankUpCfg.NeddItemNum1);
                }
                else
                {
                    m_accessor.m_needItem1.SetActive(false);
                }
                if (nextRankUpCfg.NeddItemID2 > 0)
                {
                    UIVisitor needitem2 = m_accessor.m_needItem2.GetComponent<UIVisitor>();
                    // When only the second item is required, it is shown in the first row and the
                    // second row is hidden.
                    if (nextRankUpCfg.NeddItemID1 <= 0)
                    {
                        needitem2 = m_accessor.m_needItem1.GetComponent<UIVisitor>();
                        m_accessor.m_needItem2.SetActive(false);
                    }
                    needitem2.gameObject.SetActive(true);
                    int itemnum = BagManager.Instance().getItemAllNum((uint)nextRankUpCfg.NeddItemID2);
                    ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)nextRankUpCfg.NeddItemID2);
                    needitem2.labels[1].text = itemcfg.name;
                    needlabel += "\n[d708f8]" + itemcfg.name;
                    if (itemnum < nextRankUpCfg.NeddItemNum2)
                        needlabel += string.Format(" [ff0000]{0}/{1}", itemnum, nextRankUpCfg.NeddItemNum2);
                    else
                        needlabel += string.Format(" [ffecb4]{0}/{1}", itemnum, nextRankUpCfg.NeddItemNum2);
                }
                else
                {
                    m_accessor.m_needItem2.SetActive(false);
                }
                m_accessor.m_NeedLabel.text = needlabel;
                setArtifactPropValue(m_accessor.m_CurrArtifactInfo.GetComponent<UIVisitor>(), currRankUpCfg);
                if (currRankUpCfg.nextID > 0)
                {
                    // The next-rank column uses the config that nextID points to.
                    currRankUpCfg = ArtifactSystemConfigManager.Instance().getRankUpcfg(currRankUpCfg.nextID);
                    if (currRankUpCfg != null)
                    {
                        setArtifactPropValue(m_accessor.m_NextArtifactInfo.GetComponent<UIVisitor>(), currRankUpCfg);
                    }
                }
            }
            m_accessor.m_ArtifactRankUpPanel.transform.localPosition = Vector3.zero;
            // The rank-up button sends an advance request through GUIGlobalEventHandler.
            GUIHelper.RegistButtonEvent(m_accessor.m_RankUpBtn, new UIEventListener.VoidDelegate(this.ArtifactRankUpBtnOnclick), false);
        }
    }

    /// <summary>
    /// Writes the rank id and the current artifact's three base properties, scaled for that rank,
    /// into one column. Labels 1 to 3 hold property names and labels 4 to 6 the display values; a
    /// property with no description config leaves both its labels empty.
    /// </summary>
    private void setArtifactPropValue(UIVisitor visitor, ArtifactRankUpConfig RankUpCfg)
    {
        ArtifactConfig curartifactcfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(artifactInfo.artifactID);
        if (curartifactcfg != null)
        {
            visitor.labels[0].text = RankUpCfg.ID.ToString();

            // The artifact property type is converted through PropertyTypeSToC before the
            // description lookup and the display scaling.
            uint basePropType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)curartifactcfg.basePropType1);
            PropertyDescConfig curpdc = PropertyDescConfigManager.Instance().GetCofig((int)basePropType);
            if (curpdc != null)
            {
                int bpv = ArtifactSystemManager.Instance().Arifactshuxing(curartifactcfg.basePropValue1, RankUpCfg.factor1, RankUpCfg.factor2, (uint)RankUpCfg.ID);
                float bpvshow = PropertyForShow.scaleProperty(bpv, E_PropertyScaleType.ARTIFACT, basePropType);
                visitor.labels[1].text = curpdc.Chinese;
                visitor.labels[4].text = bpvshow.ToString();
            }
            else
            {
                visitor.labels[1].text = string.Empty;
                visitor.labels[4].text = string.Empty;
            }
            basePropType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)curartifactcfg.basePropType2);
            curpdc = PropertyDescConfigManager.Instance().GetCofig((int)basePropType);
            if (curpdc != null)
            {
                int bpv = ArtifactSystemManager.Instance().Arifactshuxing(curartifactcfg.basePropValue2, RankUpCfg.factor1, RankUpCfg.factor2, (uint)RankUpCfg.ID);
                float bpvshow = PropertyForShow.scaleProperty(bpv, E_PropertyScaleType.ARTIFACT, basePropType);
                visitor.labels[2].text = curpdc.Chinese;
                visitor.labels[5].text = bpvshow.ToString();
            }
            else
            {
                visitor.labels[2].text = string.Empty;
                visitor.labels[5].text = string.Empty;
            }
            basePropType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)curartifactcfg.basePropType3);
            curpdc = PropertyDescConfigManager.Instance().GetCofig((int)basePropType);
            if (curpdc != null)
            {
                int bpv = ArtifactSystemManager.Instance().Arifactshuxing(curartifactcfg.basePropValue3, RankUpCfg.factor1, RankUpCfg.factor2, (uint)RankUpCfg.ID);
                float bpvshow = PropertyForShow.scaleProperty(bpv, E_PropertyScaleType.ARTIFACT, basePropType);
                visitor.labels[3].text = curpdc.Chinese;
                visitor.labels[6].text = bpvshow.ToString();
            }
            else
            {
                visitor.labels[3].text = string.Empty;
                visitor.labels[6].text = string.Empty;
            }
        }
    }

    private void showSignetInfobtnOnClick()
    {
    }

	/// <summary>
	/// Shows or hides a tip widget on each signet slot. On show, one tip is created per list
	/// position, parented to the slot chosen by the signet's signetType, and reused afterwards.
	/// Each slot icon is enabled only when its signet has at least one star.
	/// </summary>
	private void showSignetInfoTip(bool show)
    {
        
        this.artifactInfo = MyPlayerInfo.Instance().m_CurArtifact;
        this.isSignetInfoTipShow = show;
        if (show)
        {
            for (int i = 0; i < artifactInfo.signetList.Length; i++)
            {
                if (!this.m_signetsInfolist.ContainsKey(i + 1))
                {
                    GameObject newSignetinfo = NGUITools.AddChild(m_accessor.m_SignetSlots[artifactInfo.signetList[i].signetType - 1].gameObject, m_accessor.m_SignetInfoProfab);
                    SignetInfo curSignetInfo = newSignetinfo.GetComponent<SignetInfo>();
                    curSignetInfo.setSignetInfo(artifactInfo.signetList[i].signetType);
                    this.m_signetsInfolist.Add(i + 1, curSignetInfo);
                }
                else
                {
                    this.m_signetsInfolist[i + 1].gameObject.SetActive(true);
                    this.m_signetsInfolist[i + 1].setSignetInfo(artifactInfo.signetList[i].signetType);
                }
                // The star level is read through signetType-1, the same index used to pick the
                // slot.
                ArtifactSignetStruct signetst = artifactInfo.signetList[artifactInfo.signetList[i].signetType - 1];
                if (signetst.signetStarLv > 0)
                    this.m_accessor.m_SignetIcon[i].enabled = true;
                else
                    this.m_accessor.m_SignetIcon[i].enabled = false;
            }
        }
        else
        {
            // Hiding only deactivates the tips, so the next show reuses them.
            for (int i = 0; i < artifactInfo.signetList.Length; i++)
            {
                if (this.m_signetsInfolist.ContainsKey(i + 1))
                {
                    this.m_signetsInfolist[i + 1].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the list for the current artifact id and moves the info panel off screen.
    /// </summary>
    private void openArtifactList(GameObject go)
    {
        HandleOpenArtifactShowUI(artifactInfo.artifactID);
        m_accessor.m_ArtifactInfoPanel.localPosition = new Vector3(2000, 0, 0);
    }

    /// <summary>
    /// Shows the info panel and moves the list panel off screen.
    /// </summary>
    private void openArtifactInfo()
    {
        this.showCurrentArtifact();
        m_accessor.m_ArtifactInfoPanel.localPosition = Vector3.zero;
        m_accessor.m_ArtifactInsPanel.localPosition = new Vector3(2000, 0, 0);
    }

    private void ArtifactRankUpBtnOnclick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().RequestArtifactAdvanced();
    }

    private void closeRankupButtonOnClick()
    {
        m_accessor.m_ArtifactRankUpPanel.transform.localPosition = new Vector3(2000, 0, 0);
    }

    private void closeArtifactUIButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenBagMenu();
    }
    /// <summary>
    /// Holds the panel's widget references; InitMenuProc takes it from uiCtrlObj.
    /// </summary>
    public ArtifactAccessor m_accessor;

    /// <summary>
    /// Cached current artifact, refreshed from MyPlayerInfo in most handlers and cleared on
    /// destroy.
    /// </summary>
    private RoleArtifactStruct artifactInfo;
    //是否已添加解锁按钮的监听事件
    private bool isAttachArtifactBtnListener;

    /// <summary>
    /// Active signet config chosen by getcurrSignetType; showSignetinfo compares against it and
    /// OnSignetItemPress restores it on release.
    /// </summary>
    private ArtifactSignetConfig m_CurSignetStruct;
}
