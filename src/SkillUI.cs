/*
 * Runs the skill menu: six active and six passive skill buttons, three equip slots, a three-stage
 * level ladder with a slider, current and next-level descriptions, the skill point count, a point
 * reset and two skill pages. Data and request results arrive through the GUIGlobalEvent events
 * subscribed in InitUIData. OnInitSkillInfo fills the skill arrays and slot handlers, and
 * OnRefreshSkill updates one skill. Clicks go through the selection fields m_asiClicked,
 * m_psiClicked and m_psiPosition, and requests are sent through GUIGlobalEventHandler. The shared
 * m_canSend flag blocks a second unlock or upgrade request until a result or a cancel reopens it.
 * InitMenuProc must obtain the accessor before any widget is touched, and DestroyMenuProc removes
 * every subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SkillUI : UILogicBase<SkillUI>
{
    #region 定义

    /// <summary>
    /// Prefab paths loaded by PlayUpdateVFX, PlayProgressVFX and PlayClearVFX. Each instance is
    /// parented to a skill button or ladder icon, centred, scaled by 100 and destroyed after a
    /// fixed delay of two or five seconds.
    /// </summary>
    const string m_skillUpdateVFXPath = "Prefabs/VFX/ui/ui_skill_01";
    const string m_skillProgressVFXPath = "Prefabs/VFX/ui/ui_skil_03";
    const string m_skillClearVFXPath = "Prefabs/VFX/ui/ui_skill_02";
    /// <summary>
    /// Item id for the point reset. ClearPointBtnOnClick looks it up in the bag to choose between
    /// auto-buy and a confirm dialog, and InitUIData loads its ItemConfig so that dialog can show
    /// the item name.
    /// </summary>
    const int CLEARITEMID = 135;
    //最大技能等级
    const int MAX_SKILL_LEVEL = 20;

    public SkillUIAccessor m_accessor;
    /// <summary>
    /// Every skill indexed by position: 0–5 are active skills and 6–11 passive ones.
    /// OnInitSkillInfo sets it, passive refreshes write back into it, and PsiOnClick,
    /// IsCanClearPoint and the passive upgrade button read it by position.
    /// </summary>
    private SkillInfo[] m_SkillInfo;
    /// <summary>
    /// Active skills by slot. OnInitSkillInfo keeps position i at index i, so a null incoming entry
    /// leaves that index untouched instead of shifting later skills down.
    /// </summary>
    private SkillInfo[] m_ActiveSkillInfoes = new SkillInfo[6];
    /// <summary>
    /// Passive skills from positions 6–11, stored at position minus 6, so position 8 lands at index
    /// 2.
    /// </summary>
    private SkillInfo[] m_PassiveSkillInfoes = new SkillInfo[6];
    private int m_PlayerSKillPoint;
    /// <summary>
    /// Backs the six active skill slots registered in InitSkillInfoSlot. Slot id equals skill
    /// position, so the upgrade code reads the selected skill back from here using
    /// m_asiClicked.position.
    /// </summary>
    private GUISkillInfoHandler m_SkillInfoHandler;
    /// <summary>
    /// Backs the equip slots. A skill's equipmentIndex is its slot id here, and ClearEquipSkill
    /// walks slots 0–2.
    /// </summary>
    public GUISkillInfoHandler m_SkillEquipHandler;
    /// <summary>
    /// Last selected active and passive skills. The upgrade buttons, ladder tips and the passive
    /// tab reselection all act on these.
    /// </summary>
    private SkillInfo m_asiClicked;
    private SkillInfo m_psiClicked;
    /// <summary>
    /// Passive position 6–11 chosen by the last PsiOnClick, used as the index into m_SkillInfo by
    /// the passive upgrade button.
    /// </summary>
    private int m_psiPosition;
    private int m_skillIndexLastUpdate;
    private SkillInfo m_nextSkillLastUpdate;
    private SkillInfo m_nextActiveSkill;
    private SkillInfo m_nextPassiveSkill;
    private SkillInfo m_middleSkill;
    private SkillInfo m_advancedSkill;
    private bool m_inited = true;
    /// <summary>
    /// Request gate. JudegeSkillInfo closes it when it lets a request through. The unlock and
    /// upgrade result handlers, the unlock cancel callback, the crystal shortfall path,
    /// EnableButton and JudgeSkillState set it again.
    /// </summary>
    private bool m_canSend = true;
    /// <summary>
    /// Highlighted active and passive skill buttons. FixedUpdate spins their Background child while
    /// they are set, and RotationSkill swaps them when the selection changes.
    /// </summary>
    private GameObject m_lastAsiBtn;
    private GameObject m_lastPsiBtn;
    /// <summary>
    /// Skill waiting on the unlock confirm dialog. JudegeSkillInfo stores it and
    /// ConfirmUnlockSkillClick sends the unlock request for it.
    /// </summary>
    private SkillInfo m_skillNeedToUnlock;
    /// <summary>
    /// Current and next-level description labels, taken in InitUIData from labels 0 and 1 of the
    /// right-hand description visitors and blanked by a point reset.
    /// </summary>
    private UILabel m_lblAsiCur;
    private UILabel m_lblAsiNext;
    private UILabel m_lblPsiCur;
    private UILabel m_lblPsiNext;
    /// <summary>
    /// Tip texts for the ladder icons: one text per icon, or a single text shown for all three.
    /// GetTipDesc fills it and ShowTip reads it.
    /// </summary>
    private string[] m_arrSkillTip = new string[3];

    private UISprite[] m_progressSprites = new UISprite[17];
    private ItemConfig m_skillReforgeCfg;
    private GUISkillSlot[] m_equipSkillSlots;
    private Vector3 m_vecUpdateLblMiddle = new Vector3(0, 0, 0);
    private Vector3 m_vecUpdateLblBot = new Vector3(0, -17, 0);
    /// <summary>
    /// Visible skill panel and selected left tab. ChangePanel and ChangePanelBtn use them to undo
    /// the previous choice, and PlayClearVFX checks the tab name.
    /// </summary>
    private Transform m_lastSkillPanel;
    private GameObject m_lastLeftBtn;

    private static System.Action btp;
    private static System.Action btq;
    #endregion

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuSkill;
        }
    }

    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    #region Override
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        // The accessor has to be fetched before InitUIData, which reads widgets from it
        // throughout, as do all later handlers.
        if ((UnityEngine.Object)this.uiCtrlObj != (UnityEngine.Object)null)
        {
            this.m_accessor = this.uiCtrlObj.GetComponent<SkillUIAccessor>();
        }
        this.InitUIData();
        // The page two tab starts disabled unless SkillManager reports the page unlocked.
        // HandlerActiveSkillPageRst enables it once activation succeeds.
        if (!SkillManager.Instance().isSkillPage2Opened)
        {
            this.SetSkillPage2BtnStatus(false);
        }
    }

    protected override void DestroyMenuProc()
    {
        // Subscriptions are removed before the base teardown, so no global event can reach a
        // handler that touches destroyed widgets.
        this.DestroyUIData();
        base.DestroyMenuProc();
    }
    #endregion

    #region Event handlers
    private void InitUIData()
    {
        // Each subscription here has a matching removal in DestroyUIData. Adding one without the
        // other leaves a handler attached to the global event after the menu is gone.
        GUIGlobalEvent.Instance().OnInitSkillInfo += OnInitSkillInfo;
        GUIGlobalEvent.Instance().OnPlayerSKillPoint += OnPlayerSKillPoint;
        GUIGlobalEvent.Instance().OnNextLevelSkillInfo += OnNextLevelSkillInfo;
        GUIGlobalEvent.Instance().OnRefreshSkill += OnRefreshSkill;
        GUIGlobalEvent.Instance().OnRefreshPlayerSkillPoint += OnRefreshPlayerSkillPoint;
        GUIGlobalEvent.Instance().OnRefreshNextSkill += OnRefreshNextSkill;
        GUIGlobalEvent.Instance().OnAdvancedSkill += OnAdvancedSkill;
        GUIGlobalEvent.Instance().OnClearPoint += HandleOnClearPoint;
        GUIGlobalEvent.Instance().OnEquipSkillRst += HandleOnEquipSkillRst;
        GUIGlobalEvent.Instance().OnShowUpdateArrow += HandlerShowUpdateArrow;
        GUIGlobalEvent.Instance().OnExchangeSkill += HandlerExchangeSkill;
        GUIGlobalEvent.Instance().OnUnloadSkill += HandlerUnloadSkill;
        GUIGlobalEvent.Instance().OnUnlockSkillRst += HandlerUnlockSkillRst;
        GUIGlobalEvent.Instance().OnSkillUpdateRst += HandlerSkillUpdateRst;
        GUIGlobalEvent.Instance().OnActiveSkillPageRst += HandlerActiveSkillPageRst;
        // There are two separate handlers: one for the six skill slots and one for the equip
        // slots. InitSkillInfoSlot later registers the scene slots in each.
        this.m_SkillInfoHandler = new GUISkillInfoHandler();
        this.m_SkillEquipHandler = new GUISkillInfoHandler();

        // Visitors 0–5 are the skill buttons. Index 6 holds the upgrade button and is left out of
        // these loops.
        for (var i = 0; i < 6; i++)
        {
            UIEventListener.Get(this.m_accessor.m_activeVisitor[i].gameObject).onClick = AsiOnClick;
        }

        for (var i = 0; i < 6; i++)
        {
            UIEventListener.Get(this.m_accessor.m_passiveVisistor[i].gameObject).onClick = PsiOnClick;
        }

        m_lblAsiCur = m_accessor.m_activeRightDescVisitor.labels[0];
        m_lblAsiNext = m_accessor.m_activeRightDescVisitor.labels[1];
        m_lblPsiCur = m_accessor.m_passiveRightDescVisitor.labels[0];
        m_lblPsiNext = m_accessor.m_passiveRightDescVisitor.labels[1];

        // HandleTweenAlpha passes its second argument as the tween duration, so these calls hide
        // both passive description groups at once.
        HandleTweenAlpha(m_accessor.m_psiSkillDesc[0], 0, 0);
        HandleTweenAlpha(m_accessor.m_psiSkillDesc[1], 0, 0);
        // Simulates a click on the active tab at start. Through ActiveBtnOnClick this sets
        // m_lastLeftBtn, which PlayClearVFX relies on, and shows the active panel.
        this.SendMessage("ActiveBtnOnClick", m_accessor.m_activeBtn);
        this.ChangeRoleWeapon();
        m_skillReforgeCfg = ItemConfigManager.Instance().GetItemConfigFromCSV(CLEARITEMID);
        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.Skill);

        // Highlights the tab of the page that SkillManager reports as current.
        SelectSkillScheme(SkillManager.Instance().SkillPage);

        string helpStr = GUIHelper.ParseStringTable(1005007);
        string helpstr2 = string.Empty;
        for (int i = 0; i < helpStr.Length; i++)
        {
            helpstr2 += "\n" + helpStr[i];
        }
        m_accessor.m_rightTagVisitors[0].labels[0].text = helpstr2 + "I";
        m_accessor.m_rightTagVisitors[1].labels[0].text = helpstr2 + "II";
    }

    private void ChangeRoleWeapon()
    {
        // Shows the weapon image for the player's job. The same name picks both the atlas and the
        // sprite.
        string weaponName = GUIHelper.GetOccuWeapon((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        m_accessor.m_roleWeapons.atlas = GUIHelper.GetSkillAtlas(weaponName);
        m_accessor.m_roleWeapons.spriteName = weaponName;
    }

    private void OnReplaceSkill(SkillInfo skillInfo)
    {

    }
    private void PlayClearVFX()
    {
        // The selected left tab decides which six buttons get the clear effect: the passive ones
        // if its name contains Passive, otherwise the active ones. Each instance destroys itself
        // after two seconds.
        if (m_lastLeftBtn.transform.name.Contains("Passive"))
        {
            for (int i = 0; i < 6; i++)
            {
                Transform vfx = GUIHelper.LoadGUIPrefab(m_skillClearVFXPath).transform;
                vfx.parent = m_accessor.m_passiveVisistor[i].transform;
                vfx.localPosition = Vector3.zero;
                vfx.localScale = 100 * Vector3.one;
                GameObject.Destroy(vfx.gameObject, 2.0f);
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                Transform vfx = GUIHelper.LoadGUIPrefab(m_skillClearVFXPath).transform;
                vfx.parent = m_accessor.m_activeVisitor[i].transform;
                vfx.localPosition = Vector3.zero;
                vfx.localScale = 100 * Vector3.one;
                GameObject.Destroy(vfx.gameObject, 2.0f);
            }
        }
    }
    private void HandleOnClearPoint()
    {
        // After a reset every skill is back at zero. Both upgrade buttons are re-enabled, the
        // equip slots emptied and all four description labels blanked.
        EnableButton(true, true, ref m_accessor.m_activeVisitor[6].buttons[0], m_accessor.m_activeVisitor[6].labels[0]);
        EnableButton(true, false, ref m_accessor.m_passiveVisistor[6].buttons[0], m_accessor.m_passiveVisistor[6].labels[0]);
        PlayClearVFX();

        ClearEquipSkill();
        m_lblAsiCur.text = string.Empty;
        m_lblAsiNext.text = string.Empty;
        m_lblPsiCur.text = string.Empty;
        m_lblPsiNext.text = string.Empty;
    }

    private void ClearEquipSkill()
    {
        // Only occupied slots are emptied and switched back to the empty background, so a slot
        // that is already empty is left alone.
        for (int i = 0; i < 3; i++)
        {
            if (m_SkillEquipHandler.GetSkillInfoSlot(i) == null)
            {
                continue;
            }
            m_SkillEquipHandler.Replace(i, null);
            ReplaceSkillIcon(i, false);
        }
    }

    private void ReplaceSkillIcon(int slotId, bool bEquip)
    {
        // The background sprite distinguishes an occupied equip slot from an empty one.
        // MakePixelPerfect resizes the widget to the new sprite's native size.
        if (bEquip)
        {
            m_accessor.m_equipSkillBg[slotId].spriteName = "jinenengdi2";
        }
        else
        {
            m_accessor.m_equipSkillBg[slotId].spriteName = "jinengdi";
        }
        m_accessor.m_equipSkillBg[slotId].MakePixelPerfect();
    }

    private IEnumerator EquipAnim(int slot)
    {
        // Plays a flash and switches to the occupied background. The slot then shrinks by 10
        // pixels each way over 0.2 seconds and grows back over another 0.2, so a 100×100 slot goes
        // to 90×90 and returns to 100×100.
        UISprite sp = m_accessor.m_equipSkillBg[slot];
        GUIHelper.PlayVFXByName("ui_flash_12", sp.transform, new Vector3(350, 350, 350), Vector3.zero, 2f);
        ReplaceSkillIcon(slot, true);
        int srcH = sp.height;
        int srcW = sp.width;

        int desW = sp.width - 10;
        int desH = sp.height - 10;
        float dur = 0.2f;

        TweenWidth tw = TweenWidth.Begin(sp, dur, desW);
        TweenHeight th = TweenHeight.Begin(sp, dur, desH);
        yield return new WaitForSeconds(dur);
        TweenWidth.Begin(sp, dur, srcW);
        TweenHeight.Begin(sp, dur, srcH);
    }

    private void HandleOnEquipSkillRst(bool rst, int slot)
    {
        // A failed equip removes whatever skill the slot holds. A successful one only plays the
        // equip animation, because the slot already holds the skill.
        if (!rst)
        {
            m_SkillEquipHandler.Replace(slot, null);
        }
        else
        {
            StartCoroutine(EquipAnim(slot));
        }
    }

    private void PlayUpdateVFX(Transform trans)
    {
        Transform vfx = GUIHelper.LoadGUIPrefab(m_skillUpdateVFXPath).transform;
        vfx.parent = trans;
        vfx.localPosition = Vector3.zero;
        vfx.localScale = 100 * Vector3.one;
        GameObject.Destroy(vfx.gameObject, 5.0f);
    }

    private void HandlerShowUpdateArrow(SkillInfo skillInfo)
    {
        GUISFXHelper.PlaySFX(E_SfxType.xingzuo_shengji);
        GameObject updateBtn;
        // Passive positions start at 6, so position 8 maps to passive visitor 2. The ladder is
        // redrawn with effects on, so reaching level 10 or the maximum plays the matching progress
        // effect.
        if (skillInfo.isActive)
        {
            updateBtn = m_accessor.m_activeVisitor[skillInfo.position].mTrans.gameObject;
            PlayUpdateVFX(m_accessor.m_activeVisitor[skillInfo.position].transform);
        }
        else
        {
            updateBtn = m_accessor.m_passiveVisistor[skillInfo.position - 6].mTrans.gameObject;
            PlayUpdateVFX(m_accessor.m_passiveVisistor[skillInfo.position - 6].transform);
        }

        ShowSkillLadder(skillInfo, true);
    }

    private void HandlerExchangeSkill(SkillInfo srcSkill, int srcSlotID, SkillInfo destSkill, int destSlotID)
    {
        // Handles three cases. A skill moved into an empty slot clears the source and resets its
        // background. Two empty slots clear the destination. Anything else swaps the two skills.
        // Only the destination slot is animated.
        if (destSkill == null && srcSkill != null)
        {
            m_SkillEquipHandler.Replace(destSlotID, srcSkill);
            m_SkillEquipHandler.Replace(srcSlotID, null);
            ReplaceSkillIcon(srcSlotID, false);
            StartCoroutine(EquipAnim(destSlotID));
        }
        else if (srcSkill == null && destSkill == null)
        {
            m_SkillEquipHandler.Replace(destSlotID, null);
        }
        else
        {
            m_SkillEquipHandler.Replace(srcSlotID, destSkill);
            m_SkillEquipHandler.Replace(destSlotID, srcSkill);
            StartCoroutine(EquipAnim(destSlotID));
        }
    }

    private void HandlerUnloadSkill(int pos)
    {
        // A position of -1 means there is nothing to unload. The unloaded skill's level-up marker
        // on its active button is hidden before its equip slot is emptied.
        if (pos != -1)
        {
            SkillInfo s = m_SkillEquipHandler.GetSkillInfo(pos);
            if (s != null)
            {
                m_accessor.m_activeVisitor[s.position].sprites[4].enabled = false;
            }
            m_SkillEquipHandler.Replace(pos, null);
            ReplaceSkillIcon(pos, false);
        }
    }

    private void PlayProgressVFX(Transform trans)
    {
        // Besides the progress prefab, the same flash as EquipAnim plays on the target.
        // ShowSkillLadder calls this on the middle or last ladder icon.
        Transform vfx = GUIHelper.LoadGUIPrefab(m_skillProgressVFXPath).transform;
        vfx.parent = trans;
        vfx.localPosition = Vector3.zero;
        vfx.localScale = 100 * Vector3.one;
        GameObject.Destroy(vfx.gameObject, 5.0f);
        GUIHelper.PlayVFXByName("ui_flash_12", trans, new Vector3(350, 350, 350), Vector3.zero, 2f);
    }

    private void HandlerUnlockSkillRst(SkillInfo skillInfo, bool result)
    {
        // Either result reopens the request gate, so a failed unlock can be tried again.
        m_canSend = true;
    }

    private void HandlerSkillUpdateRst(bool result)
    {
        m_canSend = true;
    }

    private void ChangeProgressBg(int skillPoint, List<UISprite> lstSprite)
    {
        // lstSprite must hold at least skillPoint entries. Only the first skillPoint sprites get
        // the filled sprite, and the rest keep theirs.
        for (int i = 0; i < skillPoint; i++)
        {
            lstSprite[i].spriteName = "jnjinengzengjia2";
        }
    }

    private void AdjustLeftLblBig(UILabel label)
    {
        label.fontSize = 25;
        label.transform.localPosition = new Vector3(7f, 0f, 0f);
    }

    private void AdjustLeftLblSmall(UILabel label)
    {
        label.fontSize = 20;
        label.transform.localPosition = new Vector3(13f, 0f, 0f);
    }

    private bool IsSkillCanUpgrade(int _skillLock)
    {
        // The skill is allowed once the player level reaches the lock level; level 30 against a
        // lock of 30 passes.
        if (MyPlayerInfo.Instance().Level >= _skillLock)
        {
            return true;
        }
        return false;
    }

    private void OnInitSkillInfo(SkillInfo[] _skillInfo)
    {
        // Expects at least 12 entries: 0–5 active, 6–11 passive. A null array leaves all state
        // unchanged.
        if (_skillInfo == null)
        {
            return;
        }

        m_SkillInfo = _skillInfo;
        int num = _skillInfo.Length;
        int index = 0;
        int index2 = 0;
        // index advances on null as well, so each skill keeps its position. A null at position 2
        // leaves m_ActiveSkillInfoes[2] holding whatever it had before.
        for (int i = 0; i < 6; i++)
        {
            if (_skillInfo[i] == null)
            {
                index++;
            }
            else
            {
                m_ActiveSkillInfoes[index++] = _skillInfo[i];
            }
        }

        for (int i = 6; i < 12; i++)
        {
            if (_skillInfo[i] == null)
            {
                index2++;
            }
            else
            {
                m_PassiveSkillInfoes[index2++] = _skillInfo[i];
            }
        }

        // The order matters. Equip slots are emptied first, then the buttons are drawn. Slots are
        // registered through AddSlot before InitSkillInfoToSlot looks them up by id with
        // GetSkillInfoSlot.
        ClearEquipSkill();
        DisplayActiveSkill();
        DisplayPassiveSkill();
        InitSkillInfoSlot();
        InitSkillInfoToSlot(m_ActiveSkillInfoes);
        // Simulated clicks select the first active and first passive skills. DontRequireReceiver
        // keeps SendMessage from logging an error when no method by that name exists.
        this.SendMessage("AsiOnClick", m_accessor.m_activeVisitor[0].gameObject, SendMessageOptions.DontRequireReceiver);
        this.SendMessage("OnClickActiveSkillInfo", m_ActiveSkillInfoes[0], SendMessageOptions.DontRequireReceiver);

        this.SendMessage("PsiOnClick", m_accessor.m_passiveVisistor[0].gameObject, SendMessageOptions.DontRequireReceiver);
        // Ladder icons 0–2 get press handlers. Their GameObject names are parsed back into the
        // icon index in AsiLadderOnPress and PsiLadderOnPress.
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(m_accessor.m_activeLadderVistor.sprites[i].gameObject).onPress = AsiLadderOnPress;
            UIEventListener.Get(m_accessor.m_passiveLadderVistor.sprites[i].gameObject).onPress = PsiLadderOnPress;
        }
    }

    private void OnNextLevelSkillInfo(SkillInfo skillInfo)
    {
        if (skillInfo == null)
        {
            return;
        }
        // Next-level info is cached per kind and its description goes to the matching next-level
        // label.
        if (skillInfo.isActive)
        {
            m_nextActiveSkill = skillInfo;
            ShowNextSkill(m_nextActiveSkill);
        }
        else
        {
            m_nextPassiveSkill = skillInfo;
            ShowNextSkill(m_nextPassiveSkill);
        }
    }

    private void ShowNextSkill(SkillInfo skillInfo)
    {
        if (skillInfo == null)
        {
            return;
        }
        string cost = skillInfo.cfg.Desc;
        if (skillInfo.isActive)
        {
            ShowSkillDesc(m_lblAsiNext, skillInfo.cfg, skillInfo);
        }
        else
        {
            ShowSkillDesc(m_lblPsiNext, skillInfo.cfg, skillInfo);
        }
    }

    private void OnPlayerSKillPoint(int playerSKillPoint)
    {
        this.m_PlayerSKillPoint = playerSKillPoint;
        DisplaySkillPoint(this.m_PlayerSKillPoint);
    }
    /// <summary>
    /// Makes two lookups: the config for id, then the config it names as its UpgradeID. For id 100
    /// whose UpgradeID is 101, config 101 is returned. Callers test the result for null.
    /// </summary>
    private ReactSkillConfig GetNextReactSkillConfig(int id)
    {
        var a = SkillConfigManager.Instance().GetSkillConfig((uint)id);
        a = SkillConfigManager.Instance().GetSkillConfig(a.UpgradeID);
        return a;
    }

    private void OnRefreshSkill(SkillInfo skillInfo, int position)
    {
        // Redraws one skill after a change: its level label, tint, lock state, upgrade button and
        // description. Active skills use the visitor at their position and passive skills the one
        // at position minus 6.
        m_skillIndexLastUpdate = position;
        ReactSkillConfig cfg = GetNextReactSkillConfig((int)(skillInfo.id));
        if (skillInfo.isActive)
        {
            UIVisitor activeVisitor = m_accessor.m_activeVisitor[skillInfo.position];
            UILabel lblTip = activeVisitor.labels[1];
            UISprite backGround = activeVisitor.sprites[0];
            UISprite icon_lock = activeVisitor.sprites[3];
            UILabel skillPoint = activeVisitor.labels[0];
            skillPoint.text = GenerateSkillLevel(skillInfo.skillPoint);

            if (skillInfo.skillPoint != 0)
            {
                backGround.color = Color.white;
            }

            if (!skillInfo.isLock)
            {
                lblTip.enabled = false;
                icon_lock.enabled = false;
                skillPoint.enabled = true;
            }
            m_SkillInfoHandler.Replace(skillInfo.position, skillInfo);

            // An equipped skill is put back into its equip slot and reselected so the panel shows
            // its new state.
            if (skillInfo.equip && skillInfo.equipmentIndex != -1)
            {
                m_SkillEquipHandler.Replace(skillInfo.equipmentIndex, skillInfo);
                this.SendMessage("AsiOnClick", activeVisitor.gameObject);
                this.SendMessage("OnClickActiveSkillInfo", skillInfo, SendMessageOptions.DontRequireReceiver);
            }

            JudgeSkillState(skillInfo, m_accessor.m_activeVisitor[6].labels[0], m_accessor.m_activeVisitor[6].buttons[0], true);
            ShowSkillInfo(skillInfo);
            // The coroutine is stopped by name, which only works because it is also started by
            // name. It is restarted only for levels 1 to 19.
            StopCoroutine("SwitchAcctiveSkillInfo");
            if (skillInfo.skillPoint != 0 && skillInfo.skillPoint != MAX_SKILL_LEVEL)
            {
                StartCoroutine("SwitchAcctiveSkillInfo");
            }
            activeVisitor.sprites[4].enabled = IsSkillCanLevelUp(skillInfo);
        }
        else
        {
            UIVisitor passiveVisitor = m_accessor.m_passiveVisistor[skillInfo.position - 6];
            UISprite backGround = passiveVisitor.sprites[0];
            UISprite icon_lock = passiveVisitor.sprites[3];
            UILabel lblTip = passiveVisitor.labels[1];
            UILabel skillPoint = passiveVisitor.labels[0];
            skillPoint.text = GenerateSkillLevel(skillInfo.skillPoint);

            // Passive refreshes also write into m_SkillInfo, which PsiOnClick, IsCanClearPoint and
            // the passive upgrade button read.
            m_SkillInfo[skillInfo.position] = skillInfo;
            if (skillInfo.skillPoint != 0)
            {
                backGround.color = Color.white;
            }
            if (!skillInfo.isLock)
            {
                lblTip.enabled = false;
                icon_lock.enabled = false;
                skillPoint.enabled = true;
            }
            JudgeSkillState(skillInfo, m_accessor.m_passiveVisistor[6].labels[0], m_accessor.m_passiveVisistor[6].buttons[0], false);
            ShowSkillInfo(skillInfo);
            StopCoroutine("SwitchPassiveSkillInfo");
            if (skillInfo.skillPoint != 0 && skillInfo.skillPoint != MAX_SKILL_LEVEL)
            {
                StartCoroutine("SwitchPassiveSkillInfo");
            }
            passiveVisitor.sprites[4].enabled = IsSkillCanLevelUp(skillInfo);
        }
    }

    private string GenerateSkillLevel(int skillPoint)
    {
        // Fills a string-table format with the number. LockTip uses the same format to show the
        // learn level.
        return System.String.Format(GUIHelper.ParseStringTable(1050703), skillPoint);

    }
    private void OnRefreshPlayerSkillPoint(int playerSkillPoint)
    {
        this.m_PlayerSKillPoint = playerSkillPoint;
        DisplaySkillPoint(this.m_PlayerSKillPoint);

        // With no points left, both upgrade buttons are disabled and all the level-up markers are
        // hidden. The loops stop before the last visitor, which holds the upgrade button at index
        // 6.
        if (playerSkillPoint == 0)
        {
            EnableButton(false, true, ref m_accessor.m_activeVisitor[6].buttons[0], m_accessor.m_activeVisitor[6].labels[0]);
            EnableButton(false, false, ref m_accessor.m_passiveVisistor[6].buttons[0], m_accessor.m_passiveVisistor[6].labels[0]);
            for (int i = 0; i < m_accessor.m_activeVisitor.Length - 1; i++)
            {
                m_accessor.m_activeVisitor[i].sprites[4].enabled = false;
            }

            for (int i = 0; i < m_accessor.m_passiveVisistor.Length - 1; i++)
            {
                m_accessor.m_passiveVisistor[i].sprites[4].enabled = false;
            }
        }
    }

    private void DisplaySkillPoint(int playerSkillPoint)
    {
        m_accessor.PlayerSkillPoint.text = playerSkillPoint.ToString();
        // The reset button stays enabled only while at least one skill has points.
        DisableClearPoint(!IsCanClearPoint());
    }

    private void OnRefreshNextSkill(SkillInfo skillInfo)
    {
        skillInfo = m_nextSkillLastUpdate;

    }

    private void DisplayActiveSkill()
    {
        for (int i = 0; i < 6; i++)
        {
            if (m_ActiveSkillInfoes[i] != null)
            {
                FormatSkillDisplay(m_accessor.m_activeVisitor[i].labels[0], m_ActiveSkillInfoes[i]);
            }
        }
    }
    private void FormatSkillDisplay(UILabel lbl, SkillInfo skillInfo)
    {
        // A locked skill hides its level label. An unlocked one shows its level, including level
        // 0.
        if (skillInfo.isLock)
        {
            lbl.enabled = false;
        }
        else
        {
            lbl.enabled = true;
            lbl.text = GenerateSkillLevel(skillInfo.skillPoint);
        }
    }
    private void DisplayPassiveSkill()
    {
        for (int i = 0; i < 6; i++)
        {
            if (m_PassiveSkillInfoes[i] != null)
            {
                UIVisitor uiVisitor = m_accessor.m_passiveVisistor[i];
                UISprite background = uiVisitor.sprites[0];
                UISprite icon_lock = uiVisitor.sprites[3];
                UILabel lbl = uiVisitor.labels[0];
                UILabel lblTip = uiVisitor.labels[1];
                background.atlas = GUIHelper.GetSkillAtlas(m_PassiveSkillInfoes[i].originCfg.Icon);
                background.spriteName = m_PassiveSkillInfoes[i].originCfg.Icon;
                FormatSkillDisplay(lbl, m_PassiveSkillInfoes[i]);

                // Unlearned skills get a dark tint. For a locked skill the tint is then
                // overwritten with a slightly different gray, the lock icon is shown and the tip
                // label shows the learn level.
                if (m_PassiveSkillInfoes[i].skillPoint == 0)
                {
                    background.color = GUIHelper.MakeColor(56, 51, 61);
                }
                else
                {
                    background.color = Color.white;
                }

                icon_lock.enabled = m_PassiveSkillInfoes[i].isLock;
                if (m_PassiveSkillInfoes[i].isLock)
                {
                    background.color = GUIHelper.MakeColor(56, 51, 51);
                    LockTip(m_PassiveSkillInfoes[i], lblTip);
                }
                else
                {
                    lblTip.enabled = false;
                }

                uiVisitor.sprites[4].enabled = IsSkillCanLevelUp(m_PassiveSkillInfoes[i]);
            }
        }
    }

    private void OnAdvancedSkill(SkillInfo middleSkillInfo, SkillInfo advancedSkillInfo)
    {
        // Cached for DisplayMiddleAdvancedSkill, which reads the icons of both.
        m_middleSkill = middleSkillInfo;
        m_advancedSkill = advancedSkillInfo;
    }

    private void InitSkillInfoSlot()
    {
        // Slot ids follow child order under each group. The hierarchy order therefore decides
        // which slot maps to which skill position or equip index.
        GUISkillSlot[] activeSlots = m_accessor.ActiveGroupTransform.GetComponentsInChildren<GUISkillSlot>();
        if (activeSlots.Length > 0)
        {
            int index = 0;
            foreach (GUISkillSlot activeSlot in activeSlots)
            {
                activeSlot.m_skillHandler = m_SkillInfoHandler;
                activeSlot.m_slotID = index++;
                activeSlot.OnClickSkill = OnClickActiveSkillInfo;
                m_SkillInfoHandler.AddSlot(activeSlot);
            }
        }

        m_equipSkillSlots = m_accessor.UseSkillTransform.GetComponentsInChildren<GUISkillSlot>();
        if (m_equipSkillSlots.Length > 0)
        {
            int index = 0;
            foreach (GUISkillSlot activeSlot in m_equipSkillSlots)
            {
                activeSlot.m_skillHandler = m_SkillEquipHandler;
                activeSlot.m_slotID = index++;
                activeSlot.OnClickSkill = ShowSkillEquipInfo;
                m_SkillEquipHandler.AddSlot(activeSlot);
            }
        }
    }
    /// <summary>
    /// An equipped skill goes into its equip slot as well as its skill slot. index tracks the array
    /// index and also advances on nulls, so the slot id stays equal to the array position.
    /// </summary>
    private void InitSkillInfoToSlot(SkillInfo[] skillInfoes)
    {
        if (skillInfoes.Length > 0)
        {
            int index = 0;

            foreach (SkillInfo activeSkillInfo in skillInfoes)
            {
                if (activeSkillInfo == null)
                {
                    index++;
                    continue;
                }

                if (activeSkillInfo.equip)
                {
                    SkillInfoToSlot(m_SkillEquipHandler, activeSkillInfo.equipmentIndex, activeSkillInfo);
                    ReplaceSkillIcon(activeSkillInfo.equipmentIndex, true);
                    m_accessor.m_activeVisitor[index].sprites[4].enabled = IsSkillCanLevelUp(activeSkillInfo);
                }
                SkillInfoToSlot(m_SkillInfoHandler, index++, activeSkillInfo);
            }
        }
    }
    private void SkillInfoToSlot(GUISkillInfoHandler handler, int slotID, SkillInfo skillInfo)
    {
        // Widgets come from the active visitor at skill.position, so this serves active skills
        // only.
        UILabel lvl = m_accessor.m_activeVisitor[skillInfo.position].labels[1];
        UISprite sprite_background = m_accessor.m_activeVisitor[skillInfo.position].sprites[0];
        UISprite icon_lock = m_accessor.m_activeVisitor[skillInfo.position].sprites[3];
        UISprite icon_lvl = m_accessor.m_activeVisitor[skillInfo.position].sprites[4];

        icon_lock.enabled = skillInfo.isLock;
        if (skillInfo.isLock)
        {
            handler.GetSkillInfoSlot(slotID).m_Icon.color = GUIHelper.MakeColor(56, 51, 51);
            LockTip(skillInfo, lvl);
        }
        else
        {
            handler.GetSkillInfoSlot(slotID).m_Icon.color = Color.white;
            lvl.enabled = false;
        }

        // This runs after the lock tint, so the final icon tint depends on skillPoint alone: gray
        // at 0 and white otherwise.
        if (skillInfo.skillPoint == 0)
        {
            handler.GetSkillInfoSlot(slotID).m_Icon.color = GUIHelper.MakeColor(56, 51, 51);
        }
        else
        {
            handler.GetSkillInfoSlot(slotID).m_Icon.color = Color.white;
        }

        icon_lvl.enabled = IsSkillCanLevelUp(skillInfo);

        handler.AddSkillInfo(slotID, skillInfo);
    }

    private void LockTip(SkillInfo skillInfo, UILabel lblTip)
    {
        lblTip.enabled = true;
        lblTip.text = GenerateSkillLevel(skillInfo.originCfg.Learn_Level);
    }

    private void UpdateTip(int skillLock, UILabel lblTip)
    {
        lblTip.enabled = true;
        lblTip.text = String.Format(GUIHelper.ParseStringTable(1050704), skillLock.ToString());
    }

    private void EnableButton(bool isEnable, bool isActive, ref UIButton uiButton, UILabel lblUpdate)
    {
        // Sprite 0 of the upgrade visitor is shown while the button is disabled. The button state
        // also sets m_canSend, so enabling the button reopens the request gate.
        if (isActive)
        {
            m_accessor.m_activeVisitor[6].sprites[0].enabled = !isEnable;
        }
        else
        {
            m_accessor.m_passiveVisistor[6].sprites[0].enabled = !isEnable;
        }

        m_canSend = isEnable;
        uiButton.enabled = isEnable;
        // The collider is toggled together with the button, so a disabled button stops receiving
        // touches.
        uiButton.transform.GetComponent<BoxCollider>().enabled = isEnable;
        if (isEnable)
        {
            lblUpdate.effectStyle = UILabel.Effect.Outline;
            lblUpdate.effectColor = GUIHelper.MakeColor(64, 7, 7);
        }
        else
        {
            lblUpdate.effectStyle = UILabel.Effect.None;
        }
    }

    private void DestroyUIData()
    {
        GUIGlobalEvent.Instance().OnInitSkillInfo -= OnInitSkillInfo;
        GUIGlobalEvent.Instance().OnPlayerSKillPoint -= OnPlayerSKillPoint;
        GUIGlobalEvent.Instance().OnNextLevelSkillInfo -= OnNextLevelSkillInfo;
        GUIGlobalEvent.Instance().OnRefreshSkill -= OnRefreshSkill;
        GUIGlobalEvent.Instance().OnRefreshPlayerSkillPoint -= OnRefreshPlayerSkillPoint;
        GUIGlobalEvent.Instance().OnRefreshNextSkill -= OnRefreshNextSkill;
        GUIGlobalEvent.Instance().OnAdvancedSkill -= OnAdvancedSkill;
        GUIGlobalEvent.Instance().OnClearPoint -= HandleOnClearPoint;
        GUIGlobalEvent.Instance().OnEquipSkillRst -= HandleOnEquipSkillRst;
        GUIGlobalEvent.Instance().OnShowUpdateArrow -= HandlerShowUpdateArrow;
        GUIGlobalEvent.Instance().OnExchangeSkill -= HandlerExchangeSkill;
        GUIGlobalEvent.Instance().OnUnloadSkill -= HandlerUnloadSkill;
        GUIGlobalEvent.Instance().OnUnlockSkillRst -= HandlerUnlockSkillRst;
        GUIGlobalEvent.Instance().OnSkillUpdateRst -= HandlerSkillUpdateRst;
        GUIGlobalEvent.Instance().OnActiveSkillPageRst -= HandlerActiveSkillPageRst;

    }
    #endregion


    private void FixedUpdate()
    {
        // Spins the Background child of each selected button at 30 degrees per second.
        // RotationSkill resets a rotation when the selection moves away.
        if (m_lastAsiBtn != null)
        {
            m_lastAsiBtn.transform.FindChild("Background").Rotate(Vector3.forward, 30 * Time.deltaTime);
        }

        if (m_lastPsiBtn != null)
        {
            m_lastPsiBtn.transform.FindChild("Background").Rotate(Vector3.forward, 30 * Time.deltaTime);
        }
    }

    #region 技能信息展示

    // 技能信息展示
    private void ShowSkillInfo(SkillInfo skillInfo)
    {
        // A null skill is ignored. Otherwise the first description group is shown at once, the
        // second hidden, and the name, cost, cooldown and description are filled for that kind.
        if (skillInfo == null)
        {
            return;
        }

        if (skillInfo.isActive)
        {
            HandleTweenAlpha(m_accessor.m_asiSkillDesc[0], 0, 1);
            HandleTweenAlpha(m_accessor.m_asiSkillDesc[1], 0, 0);
            ShowSkillInfoByAttatchPoint(skillInfo, m_accessor.m_lblAsiName, m_accessor.m_activeRightDescVisitor.labels[2], m_accessor.m_activeRightDescVisitor.labels[3], m_lblAsiCur);
        }
        else
        {
            HandleTweenAlpha(m_accessor.m_psiSkillDesc[0], 0, 1);
            HandleTweenAlpha(m_accessor.m_psiSkillDesc[1], 0, 0);
            ShowSkillInfoByAttatchPoint(skillInfo, m_accessor.m_lblPsiName, m_accessor.m_passiveRightDescVisitor.labels[2], m_accessor.m_passiveRightDescVisitor.labels[3], m_lblPsiCur);
        }
    }

    private void ShowSkillInfoByAttatchPoint(SkillInfo skillInfo, UILabel lblName, UILabel lblMP, UILabel lblCD, UILabel lblSkillDesc)
    {
        // The type text (active or passive) is passed into the name format used when attached
        // points exist.
        string TypeStr = skillInfo.isActive ? GUIHelper.ParseStringTable(1050037) : GUIHelper.ParseStringTable(1050036);
        // A learned skill shows its current config. If it has attached points the name uses the
        // formatted version that includes them, for example 3 extra points. An unlearned skill
        // shows its base config.
        if (skillInfo.skillPoint > 0)
        {
            if (skillInfo.skillAttachedPoint > 0)
            {
                lblName.text = String.Format(GUIHelper.ParseStringTable(1050705), GUIHelper.SpliteSkillName(skillInfo.cfg.Name), skillInfo.skillAttachedPoint, TypeStr);
            }
            else
            {
                lblName.text = string.Format("{0}", GUIHelper.SpliteSkillName(skillInfo.originCfg.Name));
            }
            lblMP.text = skillInfo.cfg.MP.ToString();
            lblCD.text = skillInfo.cfg.CDTime.ToString() + GUIHelper.ParseStringTable(1050209);
            ShowSkillDesc(lblSkillDesc, skillInfo.cfg, skillInfo);
        }
        else
        {
            lblName.text = string.Format("{0}", GUIHelper.SpliteSkillName(skillInfo.originCfg.Name));
            lblMP.text = skillInfo.originCfg.MP.ToString();
            lblCD.text = skillInfo.originCfg.CDTime.ToString() + GUIHelper.ParseStringTable(1050209);
            ShowSkillDesc(lblSkillDesc, skillInfo.originCfg, skillInfo);
        }
    }

    private void ShowSkillDesc(UILabel lblDesc, ReactSkillConfig cfg, SkillInfo skillInfo)
    {
        // An unlearned skill shows its tips wrapped in an NGUI colour tag. A learned one gets the
        // formatted description from GUIHelper.
        if (skillInfo.skillPoint == 0)
        {
            lblDesc.text = "[603115]" + cfg.SkillTips + "[-]";
        }
        else
        {
            lblDesc.text = GUIHelper.GetSkillDesc(cfg, null, "146d08");
        }
    }

    private void SetSpriteIcon(UISprite sprite, string iconName)
    {
        sprite.atlas = GUIHelper.GetSkillAtlas(iconName);
        sprite.spriteName = iconName;
    }

    #endregion



    #region 升级动画 UpdateArrow()
    private IEnumerator UpdateArrow(GameObject obj)
    {
        // Shows the Arrow child and slides it 30 units up over half a second. It is then hidden
        // and snapped back to its start position.
        GameObject arrow = obj.transform.Find("Arrow").gameObject;
        arrow.GetComponent<UISprite>().enabled = true;
        TweenPosition.Begin(arrow, 0.5f, new Vector3(0, 30, 0));
        yield return new WaitForSeconds(0.5f);
        arrow.GetComponent<UISprite>().enabled = false;
        TweenPosition.Begin(arrow, 0, Vector3.zero);
        yield return new WaitForSeconds(0.0f);
    }
    #endregion

    #region 主动技能信息
    private void OnClickActiveSkillInfo(SkillInfo skillInfo)
    {
        // Selecting an active skill redraws its ladder without effects and requests next-level
        // info unless the skill is at the maximum. It then updates the upgrade button, restarts
        // the description cycle and rebuilds the ladder tips.
        m_asiClicked = skillInfo;
        ShowSkillLadder(skillInfo, false);

        if (skillInfo.skillPoint != MAX_SKILL_LEVEL)
        {
            GUIGlobalEventHandler.Instance().RequestNextSkill(m_asiClicked.position);
        }

        JudgeSkillState(skillInfo, m_accessor.m_activeVisitor[6].labels[0], m_accessor.m_activeVisitor[6].buttons[0], true);
        StopCoroutine("SwitchAcctiveSkillInfo");
        ShowSkillInfo(skillInfo);

        if (skillInfo.skillPoint != 0 && skillInfo.skillPoint != MAX_SKILL_LEVEL)
        {
            StartCoroutine("SwitchAcctiveSkillInfo");
        }
        m_arrSkillTip = GetTipDesc(skillInfo);
    }

    // 根据等级切换技能描述及专精描述
    private string[] GetTipDesc(SkillInfo skillInfo)
    {
        // A null skill gives three null tips. Otherwise the tips of the ClearSkillID config are
        // split on the full-width period and empty pieces are dropped, so A。B。C。 gives three tips.
        if (skillInfo==null)
        {
            return new string[3];
        }
        uint clearSkillId = skillInfo.originCfg.ClearSkillID;
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig(clearSkillId);

        string[] strs = cfg.SkillTips.Split(new string[] { "。" }, System.StringSplitOptions.RemoveEmptyEntries);
        return strs;
    }
    private void JudgeSkillState(SkillInfo skillInfo, UILabel lblUpdate, UIButton btnUpdate, bool isActive)
    {
        if (skillInfo == null)
        {
            return;
        }
        // The upgrade button's visitor: labels[1] shows the crystal cost, labels[2] is resized for
        // the VIP case, sprites[0] is the disabled overlay and vipParentTs holds the VIP badge.
        UIVisitor updateBtn = btnUpdate.GetComponent<UIVisitor>();
        uint vipLev = (uint)Helper.GetVipCondition(VipPlusConfig.Type.SkillUnlock);
        // A locked skill can be unlocked with crystals if the VIP level reaches the requirement.
        // Otherwise the button is disabled and a VIP badge is created once under vipParentTs.
        if (skillInfo.isLock)
        {
            updateBtn.labels[1].transform.parent.gameObject.SetActive(true);
            updateBtn.labels[1].text = CaculateCrystalNumUnLock(skillInfo).ToString();
            lblUpdate.text = string.Empty;
            if (VipManager.Instance().VipLevel >= vipLev)
            {
                updateBtn.sprites[0].enabled = false;
                updateBtn.GetComponent<BoxCollider>().enabled = true;
                m_canSend = true;
                btnUpdate.enabled = true;
                updateBtn.labels[2].fontSize = 22;
                updateBtn.labels[2].transform.localPosition = new Vector3(30, 27, 0);
                GUIHelper.ShowActive(updateBtn.vipParentTs, false);
            }
            else
            {
                updateBtn.sprites[0].enabled = true;
                updateBtn.GetComponent<BoxCollider>().enabled = false;
                m_canSend = false;
                btnUpdate.enabled = false;
                updateBtn.labels[2].fontSize = 18;
                updateBtn.labels[2].transform.localPosition = new Vector3(48, 27, 0);
                GUIHelper.ShowActive(updateBtn.vipParentTs, true);
                if (updateBtn.vipParentTs != null)
                {
                    VipImage vipimage = updateBtn.vipParentTs.GetComponentInChildren<VipImage>();
                    if (vipimage == null)
                    {
                        VipManager.Instance().CreateVipImage(updateBtn.vipParentTs.gameObject, vipLev, UIWidget.Pivot.Left, MAX_SKILL_LEVEL, VipImage.Type.v);
                    }
                }
            }
        }
        else
        {
            updateBtn.sprites[1].color = Color.white;
            updateBtn.GetComponent<BoxCollider>().enabled = true;
            lblUpdate.text = GUIHelper.ParseStringTable(1050706);

            updateBtn.labels[1].transform.parent.gameObject.SetActive(false);
        }

        // The checks run in order and later ones override earlier ones. A learned skill is enabled
        // only if the next level's SkillLock is reached, otherwise the required level is shown.
        // Reaching the maximum level, or having no remaining points on an unlocked skill, then
        // disables it.
        if (!skillInfo.isLock)
        {
            bool isLearned = skillInfo.skillPoint != 0;
            if (isLearned)
            {
                ReactSkillConfig cfg = GetNextReactSkillConfig((int)skillInfo.originCfg.ID);
                if (cfg != null)
                {
                    if (cfg.SkillLock <= MyPlayerInfo.Instance().Level)
                    {
                        EnableButton(true, isActive, ref btnUpdate, lblUpdate);
                    }
                    else
                    {
                        EnableButton(false, isActive, ref btnUpdate, lblUpdate);
                        UpdateTip(cfg.SkillLock, lblUpdate);
                    }
                }
            }
            else
            {
                EnableButton(true, isActive, ref btnUpdate, lblUpdate);
            }
        }

        if (skillInfo.skillPoint == MAX_SKILL_LEVEL)
        {
            EnableButton(false, isActive, ref btnUpdate, lblUpdate);
        }
        if (SkillManager.Instance().RemainPoint == 0 && !skillInfo.isLock)
        {
            EnableButton(false, isActive, ref btnUpdate, lblUpdate);
        }
    }

    /// <summary>
    /// Formats the level against the maximum, so 5 becomes 5/20.
    /// </summary>
    private string TransferToSkillLev(int skillPoint)
    {
        return skillPoint.ToString() + "/" + MAX_SKILL_LEVEL;
    }

    private IEnumerator SwitchAcctiveSkillInfo()
    {
        // Cycle: description 0 shows for 2 seconds, then description 1 fades in over 1 second and
        // holds for 3, then description 0 fades back in over 1 second. It loops until stopped by
        // name.
        HandleTweenAlpha(m_accessor.m_asiSkillDesc[0], 0, 1);
        HandleTweenAlpha(m_accessor.m_asiSkillDesc[1], 0, 0);
        while (true)
        {
            yield return new WaitForSeconds(2);
            HandleTweenAlpha(m_accessor.m_asiSkillDesc[0], 0, 0);
            HandleTweenAlpha(m_accessor.m_asiSkillDesc[1], 1, 1);
            yield return new WaitForSeconds(3);
            HandleTweenAlpha(m_accessor.m_asiSkillDesc[0], 1, 1);
            HandleTweenAlpha(m_accessor.m_asiSkillDesc[1], 0, 0);
        }
    }
    private void HandleTweenAlpha(Transform obj, int from, int to)
    {
        // NGUI's TweenAlpha.Begin takes the duration and then the alpha, so from acts as the
        // duration and to as the target. (obj, 0, 1) shows instantly and (obj, 1, 1) fades in over
        // one second.
        UILabel[] ll = obj.transform.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in ll)
        {
            TweenAlpha.Begin(l.gameObject, from, to);
        }
    }


    // 左侧面板被点击
    private void AsiOnClick(GameObject obj)
    {
        // The upgrade button shares this click handler and is skipped by name, so it never becomes
        // the selected skill.
        if (obj.name == "ActiveSkillUpdateBtn")
        {
            return;
        }
        RotationSkill(obj, ref m_lastAsiBtn);
    }

    private void RotationSkill(GameObject obj, ref GameObject lastBtn)
    {
        // Clicking the selected button again does nothing. Otherwise the previous button's frame
        // sprite is restored and its rotation reset, and the new button gets the selected frame.
        if (lastBtn != obj)
        {
            if (lastBtn != null)
            {
                UISprite sp = lastBtn.GetComponent<UIVisitor>().sprites[2];
                sp.spriteName = "iconjinengbiankuang";
                sp.transform.localRotation = Quaternion.identity;
                sp.MakePixelPerfect();
            }
            lastBtn = obj;
            lastBtn.GetComponent<UIVisitor>().sprites[2].spriteName = "jnxuanzhongxiaoguo";
            lastBtn.GetComponent<UIVisitor>().sprites[2].MakePixelPerfect();
        }
    }
    private void DisplayMiddleAdvancedSkill()
    {
        // Ladder icons 1 and 2 take the icons of the middle and advanced skills cached by
        // OnAdvancedSkill.
        m_accessor.m_activeLadderVistor.sprites[1].atlas = GUIHelper.GetSkillAtlas(m_middleSkill.originCfg.Icon);
        m_accessor.m_activeLadderVistor.sprites[1].spriteName = m_middleSkill.originCfg.Icon;

        m_accessor.m_activeLadderVistor.sprites[2].atlas = GUIHelper.GetSkillAtlas(m_advancedSkill.originCfg.Icon);
        m_accessor.m_activeLadderVistor.sprites[2].spriteName =m_advancedSkill.originCfg.Icon;
    }
    private ReactSkillConfig GetMidSkillCfg(SkillInfo skillInfo)
    {
        ReactSkillConfig cfg;
        // Config for the middle ladder icon: ClearSkillID+9 while the skill id is at most
        // ClearSkillID+9, else originCfg. With ClearSkillID 1000, id 1004 gives config 1009 and id
        // 1012 gives originCfg.
        int id = (int)skillInfo.originCfg.ClearSkillID;
        if (skillInfo.id <= id + 9)
        {
            cfg = SkillConfigManager.Instance().GetSkillConfig((uint)(id + 9));
        }
        else
        {
            cfg = skillInfo.originCfg;
        }
        return cfg;
    }
    private ReactSkillConfig GetLastSkillCfg(SkillInfo skillInfo)
    {
        // Config for the last ladder icon is ClearSkillID+19, which is 1019 for ClearSkillID 1000.
        var cfg = SkillConfigManager.Instance().GetSkillConfig(skillInfo.originCfg.ClearSkillID + 19);
        return cfg;
    }

    private void AsiLadderOnPress(GameObject go, bool state)
    {
        int index = -1;
        // Ladder sprites are named by their index, so the name parses to 0–2, and names that are
        // not numbers are ignored. Tips are rebuilt from the selected skill before they are shown.
        bool suc = int.TryParse(go.name, out index);
        if (suc)
        {
            Transform root = m_accessor.m_activeLadderVistor.sprites[index].transform;
            m_arrSkillTip = GetTipDesc(m_asiClicked);
            ShowTip(state, root, index);
        }
    }

    private void PsiLadderOnPress(GameObject go, bool state)
    {
        int index = -1;
        bool suc = int.TryParse(go.name, out index);
        if (suc)
        {
            m_arrSkillTip = GetTipDesc(this.m_psiClicked);
            Transform root = m_accessor.m_passiveLadderVistor.sprites[index].transform;
            ShowTip(state, root, index);
        }
    }
    private void ShowTip(bool state, Transform root, int index)
    {
        if (state)
        {
            // The tip is parented to the pressed icon and placed 80 units above it. Its background
            // is sized to the text bounds plus 20, so 180×40 of text gives a 200×60 background.
            m_accessor.m_tipRoot.parent = root;
            Vector3 pos = new Vector3(0, root.localPosition.y + 80f, 0);
            m_accessor.m_tipRoot.transform.localPosition = pos;
            if (m_arrSkillTip.Length == 1)
            {
                this.m_accessor.m_tipRootVisitor.labels[0].text = m_arrSkillTip[0];
            }
            else
            {
                this.m_accessor.m_tipRootVisitor.labels[0].text = m_arrSkillTip[index];
            }
            Bounds bs = m_accessor.m_tipRootVisitor.labels[0].CalculateBounds();

            UISprite m = m_accessor.m_tipRootVisitor.sprites[0];
            m.width = (int)bs.size.x + 20;
            m.height = (int)bs.size.y + 20;

            StartCoroutine(ShowTipAnim(m_accessor.m_tipRoot.gameObject));
        }
        else
        {
            StartCoroutine(HideTipAnim(m_accessor.m_tipRoot.gameObject));
        }
    }
    IEnumerator ShowTipAnim(GameObject obj)
    {
        // Sets alpha to 0 at once, then fades it to 1 over 0.15 seconds.
        HideAnimChild(obj, 0);
        ShowAnimChild(obj, 0.15f);

        yield return null;
    }
    IEnumerator HideTipAnim(GameObject obj)
    {
        HideAnimChild(obj, 0.15f);
        yield return null;
    }
    private void ShowAnimChild(GameObject obj, float time)
    {
        // GetComponentsInChildren also returns obj's own transform, so the root fades with its
        // children.
        UnityEngine.Transform[] trans = obj.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            TweenAlpha.Begin(t.gameObject, time, 1);
        }
    }
    private void HideAnimChild(GameObject obj, float time)
    {
        UnityEngine.Transform[] trans = obj.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            TweenAlpha.Begin(t.gameObject, time, 0);
        }
    }

    private void ShowSkillLadder(SkillInfo skillInfo, bool showVFX)
    {
        if (skillInfo == null)
        {
            return;
        }

        UIVisitor vst;
        UISlider sld;
        if (skillInfo.isActive)
        {
            vst = m_accessor.m_activeLadderVistor;
            sld = m_accessor.m_asiSlider;
        }
        else
        {
            vst = m_accessor.m_passiveLadderVistor;
            sld = m_accessor.m_psiSlider;
        }
        // Attached points count toward the ladder, so 8 points plus 2 attached gives a ladder
        // level of 10.
        int skillPoint = skillInfo.skillPoint + skillInfo.skillAttachedPoint;
        SetSkillIcon(vst.sprites[0], skillInfo.originCfg, skillPoint);

        int id = (int)skillInfo.originCfg.ClearSkillID;
        var cfg1 = GetMidSkillCfg(skillInfo);
        SetSkillIcon(vst.sprites[1], cfg1, skillPoint);

        var cfg2 = GetLastSkillCfg(skillInfo);
        SetSkillIcon(vst.sprites[2], cfg2, skillPoint);

        float sc1 = 67;
        float sc2 = 70;
        float sc3 = 70;
        // The slider treats the bar as 360 units. The first stage takes 67 and the next two take
        // 70 each, leaving (360-67-70-70)/17 = 9 units per remaining level.
        float offset = ((360 - sc1 - sc2 - sc3) / 17);

        if (skillPoint == 0)
        {
            sld.value = 0;
        }

        // Worked values: level 1 gives 67/360 ≈ 0.19, level 5 gives 67+4×9=103 ≈ 0.29, level 10
        // gives 67+70+8×9=209 ≈ 0.58, level 19 gives 290 ≈ 0.81 and level 20 gives 1. A total
        // above 20 matches no branch and leaves the slider value as it was.
        if (skillPoint == MAX_SKILL_LEVEL)
        {
            sld.value = 1f;
        }
        else if (skillPoint >= 10 && skillPoint < MAX_SKILL_LEVEL)
        {
            sld.value = GetFillAmount(sc1 + sc2 + (skillPoint - 2) * offset);
        }
        else if (skillPoint > 1 && skillPoint < 10)
        {
            sld.value = GetFillAmount(sc1 + (skillPoint - 1) * offset);
        }
        else if (skillPoint == 1)
        {
            sld.value = GetFillAmount(sc1);
        }
        sld.thumb.gameObject.SetActive(sld.value < 1);
        if (showVFX)
        {
            // Effects play only when showVFX is set and the total is exactly 10 or the maximum, as
            // after an upgrade through HandlerShowUpdateArrow.
            if (skillPoint == 10)
            {
                PlayProgressVFX(vst.sprites[1].transform);
            }

            if (skillPoint == MAX_SKILL_LEVEL)
            {
                PlayProgressVFX(vst.sprites[2].transform);
            }
        }
    }

    private float GetFillAmount(float len)
    {
        return len / 360f;
    }
    private void SetSkillIcon(UISprite sp, ReactSkillConfig cfg, int level)
    {
        sp.atlas = GUIHelper.GetSkillAtlas(cfg.Icon);
        sp.spriteName = cfg.Icon;
        // The icon turns white once the level reaches cfg.Level and stays gray below it.
        var active = level >= cfg.Level;
        sp.color = active ? Color.white : GUIHelper.MakeColor(56, 51, 51);
    }

    private void SetSkillBorder(UISprite sp, int level)
    {
        // Levels 1–9 and 10–19 get the first two borders. Every other value, 0 and 20 included,
        // gets the third.
        if (level >= 1 && level <= 9)
        {
            sp.spriteName = "jinengpinzhi1";
        }
        else if (level >= 10 && level <= 19)
        {
            sp.spriteName = "jinengpinzhi2";
        }
        else
        {
            sp.spriteName = "jinengpinzhi3";
        }
    }

    #endregion

    #region 技能槽信息
    private void ShowSkillEquipInfo(SkillInfo skillInfo)
    {

    }
    private void ActiveSkillUpdateBtnOnClick(GameObject obj)
    {
        if (m_asiClicked == null)
        {
            return;
        }

        // IsSkillCanEquip is true for an unlocked, unequipped skill. Upgrading such a skill first
        // asks for confirmation, unless the player has chosen to ignore that message, in which
        // case it upgrades directly.
        int slotID = m_asiClicked.position;
        if (IsSkillCanEquip(slotID))
        {
            // 升级技能
            if (!MSGBoxUI.IsIgnore(E_CLI_SKILL_MSG.SKILL_LEVEL_UP_WITHOUT_EQUIP.ToString()))
            {
                Helper.ShowOpMsgWithOkAndCancelIgnore(1005005, ActivitySkillUpdate, null, E_CLI_SKILL_MSG.SKILL_LEVEL_UP_WITHOUT_EQUIP.ToString());
            }
            else
            {
                ActivitySkillUpdate();
            }
        }
        else
        {
            ActivitySkillUpdate();
        }
    }

    private void ActivitySkillUpdate()
    {
        if (m_asiClicked == null)
        {
            return;
        }
        // Goes through the request gate. When it passes, an upgrade request is followed by a
        // next-skill request for the same position.
        if (this.JudegeSkillInfo(m_SkillInfoHandler.GetSkillInfo(m_asiClicked.position)))
        {
            GUIGlobalEventHandler.Instance().RequestSkillUpgrade(m_asiClicked.position);
            // 重载激活
            GUIGlobalEventHandler.Instance().RequestNextSkill(m_asiClicked.position);

        }
    }

    private bool IsSkillCanEquip(int slotID)
    {
        SkillInfo skillInfo = m_SkillInfoHandler.GetSkillInfo(slotID);
        // A missing, locked or already equipped skill counts as not equippable.
        if (skillInfo == null || skillInfo.isLock || skillInfo.equip)
        {
            return false;
        }
        return true;
    }

    private void ClearPointBtnOnClick(GameObject obj)
    {
        // The dialog shows the reset item's name, or a string-table fallback when its config was
        // not loaded.
        string str = m_skillReforgeCfg != null ? m_skillReforgeCfg.name : GUIHelper.ParseStringTable(1050707);
        UIItem item = BagManager.Instance().getItem(CLEARITEMID);
        // Without the item in the bag, the auto-buy flow runs and sends the reset request in its
        // callback. With the item, the player confirms a dialog first.
        if (item == null)
        {
            AutoBuyManager.Instance().autoBuyOne(1005001, 1, CLEARITEMID, () => { GUIGlobalEventHandler.Instance().RequestClearPointAll(); });
        }
        else
        {
            Helper.ShowOpMsgWithOkAndCancel(1005002, ConfirmClearClick, null, str);
            ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050708));
        }

    }

    private void ConfirmClearClick()
    {
        GUIGlobalEventHandler.Instance().RequestClearPointAll();
    }
    private void ConfirmUnlockSkillClick()
    {
        // Crystals must be strictly more than crystalNum. Otherwise the gate is reopened and the
        // charge screen opened.
        if ((long)MyPlayerInfo.Instance().MyAssetProperty.totalCrystal > crystalNum)
        {
            GUIGlobalEventHandler.Instance().RequestUnLockSkill(m_skillNeedToUnlock);
        }
        else
        {
            m_canSend = true;
            AutoBuyManager.Instance().gotoCharge();
        }
    }

    private bool IsCanClearPoint()
    {
        if (m_SkillInfo == null)
        {
            return false;
        }
        // Returns true as soon as any skill has points. A null array, or one where every skill is
        // at zero, gives false.
        for (int i = 0; i < m_SkillInfo.Length; i++)
        {
            if (m_SkillInfo[i] != null && m_SkillInfo[i].skillPoint != 0)
            {
                return true;
            }
        }
        return false;
    }


    // 清除全部天赋点可以使用状态
    private void DisableClearPoint(bool flag)
    {
        // A flag of true disables the reset button and false enables it.
        GUIHelper.SetButtonActive(!flag, m_accessor.m_ClearPoint.GetComponent<UIButton>());
    }
    #endregion

    /// <summary>
    /// Unlock cost computed in JudegeSkillInfo and compared in ConfirmUnlockSkillClick.
    /// </summary>
    private int crystalNum = 0;
    #region UI切换按钮
    private void ChangePanel(Transform trans)
    {
        if (trans != m_lastSkillPanel)
        {
            // The new panel is shown by moving it to the origin, and the previous one is hidden
            // through GUIHelper.HideTransform.
            trans.localPosition = new Vector3(0, 0, 0);

            if (m_lastSkillPanel != null)
            {
                GUIHelper.HideTransform(m_lastSkillPanel);
            }

            m_lastSkillPanel = trans;
        }
    }

    private void ChangePanelBtn(GameObject obj)
    {
        if (obj != m_lastLeftBtn)
        {
            if (m_lastLeftBtn != null)
            {
                // Sprite 0 is a tab's normal look and sprite 1 its selected look, so the old tab
                // is restored before the new one is marked.
                m_lastLeftBtn.GetComponent<UIVisitor>().sprites[0].enabled = true;
                m_lastLeftBtn.GetComponent<UIVisitor>().sprites[1].enabled = false;
            }
            obj.GetComponent<UIVisitor>().sprites[0].enabled = false;
            obj.GetComponent<UIVisitor>().sprites[1].enabled = true;
            m_lastLeftBtn = obj;
        }
    }
    private void ActiveBtnOnClick(GameObject obj)
    {
        ChangePanelBtn(obj);
        // Re-sends the last active selection so the active panel redraws that skill.
        if (m_asiClicked!=null)
        {
            this.SendMessage("OnClickActiveSkillInfo", m_asiClicked, SendMessageOptions.DontRequireReceiver);
        }
        ChangePanel(m_accessor.m_activePanel);
    }

    private void PassiveBtnOnClick(GameObject obj)
    {
        ChangePanelBtn(obj);
        // Reselects the last passive skill, or the first one if none has been chosen yet.
        if (m_psiClicked == null)
        {
            this.SendMessage("PsiOnClick", m_accessor.m_passiveVisistor[0].gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            this.SendMessage("PsiOnClick", m_accessor.m_passiveVisistor[m_psiClicked.position - 6].gameObject, SendMessageOptions.DontRequireReceiver);
        }

        ChangePanel(m_accessor.m_pasivePanel);
    }

    private void HandlePassiveBtnOnClick()
    {
        PassiveBtnOnClick(m_accessor.m_PasiveBtn);
    }
    private void PsiOnClick(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        string name = obj.name;
        if (name.Contains("PassiveSkillUpdate"))
        {
            return;
        }
        RotationSkill(obj, ref m_lastPsiBtn);
        // The fourth character from the end of the button name is read as a digit counting from 1.
        // A '3' gives index 2 and position 8.
        int index = (int)((name[name.Length - 4] - 48) - 1);
        m_psiPosition = index + 6;
        if (m_SkillInfo != null && m_SkillInfo[m_psiPosition] != null && m_SkillInfo[m_psiPosition].skillPoint != MAX_SKILL_LEVEL)
        {
            GUIGlobalEventHandler.Instance().RequestNextSkill(m_psiPosition);
        }

        // Any running cycle is stopped before the data checks, so a missing skill leaves no cycle
        // running.
        StopCoroutine("SwitchPassiveSkillInfo");
        if (m_SkillInfo == null)
        {
            return;
        }
        if (m_SkillInfo[m_psiPosition] == null)
        {
            return;
        }
        if (m_SkillInfo[m_psiPosition].skillPoint != 0 && m_SkillInfo[m_psiPosition].skillPoint != MAX_SKILL_LEVEL)
        {
            StartCoroutine("SwitchPassiveSkillInfo");
        }
        if (m_SkillInfo[m_psiPosition] != null)
        {
            m_psiClicked = m_SkillInfo[m_psiPosition];
            ShowSkillInfo(m_psiClicked);
            JudgeSkillState(m_psiClicked, m_accessor.m_passiveVisistor[6].labels[0], m_accessor.m_passiveVisistor[6].buttons[0], false);
        }

        // Reached only when the position holds a skill, so the ladder and tip texts follow the
        // newly selected passive skill.
        ShowSkillLadder(m_psiClicked, false);
        this.m_arrSkillTip = GetTipDesc(this.m_psiClicked);
    }



    private IEnumerator SwitchPassiveSkillInfo()
    {
        HandleTweenAlpha(m_accessor.m_psiSkillDesc[0], 0, 1);
        HandleTweenAlpha(m_accessor.m_psiSkillDesc[1], 0, 0);
        while (true)
        {
            // Same cycle as the active one, except that description 1 holds for 2 seconds instead
            // of 3.
            yield return new WaitForSeconds(2);
            HandleTweenAlpha(m_accessor.m_psiSkillDesc[0], 0, 0);
            HandleTweenAlpha(m_accessor.m_psiSkillDesc[1], 1, 1);
            yield return new WaitForSeconds(2);
            HandleTweenAlpha(m_accessor.m_psiSkillDesc[0], 1, 1);
            HandleTweenAlpha(m_accessor.m_psiSkillDesc[1], 0, 0);
        }
    }

    private void PassiveSkillUpdateBtnOnClick(GameObject obj)
    {
        // Uses the same gate and request pair as the active upgrade, on the position stored by the
        // last PsiOnClick.
        if (this.JudegeSkillInfo(m_SkillInfo[m_psiPosition]))
        {
            GUIGlobalEventHandler.Instance().RequestSkillUpgrade(m_psiPosition);
            // 重载激活
            GUIGlobalEventHandler.Instance().RequestNextSkill(m_psiPosition);
        }
    }
    #endregion

    private bool JudegeSkillInfo(SkillInfo skillInfo)
    {
        // Null and max-level skills are rejected before the gate is checked. A locked skill opens
        // the unlock dialog instead and stays gated until the result, the cancel callback or a
        // crystal shortfall reopens it. An id of 0 is also rejected.
        if (skillInfo == null || skillInfo.skillPoint == MAX_SKILL_LEVEL)
        {
            return false;
        }
        if (!m_canSend)
        {
            return false;
        }
        m_canSend = false;
        if (skillInfo.isLock)
        {
            m_skillNeedToUnlock = skillInfo;
            crystalNum = CaculateCrystalNumUnLock(skillInfo);
            Helper.ShowOpMsgWithOkAndCancel(1005003, ConfirmUnlockSkillClick, () => { m_canSend = true; }, crystalNum);
            ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050709));
            AutoBuyManager.Instance().ChargeCostTipByTotalCrystal((uint)crystalNum,false);
            return false;

        }
        if (skillInfo.id == 0)
        {
            if (Logger.ms_bEnabled) { Logger.Log("id为0"); }
            return false;
        }
        return true;
    }
    private void AddSpriteToLabel(UILabel label, string splitor)
    {
        // Places an icon right after the text before the first splitor, then replaces splitor with
        // as many spaces. This leaves a gap in the text for the 34×34 icon.
        label.pivot = UIWidget.Pivot.TopLeft;
        label.transform.localPosition = new Vector3(-127, 41, 0);
        string[] strs = label.text.Split(new string[] { splitor }, StringSplitOptions.RemoveEmptyEntries);
        int width = GUIHelper.GetTextWidth(label, strs[0]);
        FaceStruct face = new FaceStruct(width - 2, 9, UIAtlasManager.Ins.GetAtlas("ItemAtlasRef"), "honglanbaoshi_68");
        UISprite sp = GUIHelper.CreateFace(face, label, Vector3.one, UIWidget.Pivot.TopLeft);
        sp.width = 34;
        sp.height = 34;
        string name = string.Empty;
        for (int i = 0; i < splitor.Length; i++)
        {
            name += " ";
        }
        label.text = label.text.Replace(splitor, name);
    }

    private int CaculateCrystalNumUnLock(SkillInfo skillInfo)
    {
        // Cost is (learn level minus player level) × parValue. Learn level 30, player level 25 and
        // parValue 10 give 50. A missing config gives 0.
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.UNLOCK_SKILL_NEED_CRYSTAL);
        if (cfg == null)
        {
            return 0;
        }
        return (skillInfo.originCfg.Learn_Level - MyPlayerInfo.Instance().Level) * (int)cfg.parValue;
    }
    public GUISkillSlot GetEmptySkillEquip()
    {
        // Returns null if the equip handler has not been created, which happens in InitUIData.
        if (m_SkillEquipHandler != null)
        {
            return m_SkillEquipHandler.GetFirstEmptySlot();
        }
        return null;
    }


    public bool IsSkillCanLevelUp(SkillInfo info)
    {
        // Needs remaining points and an unlocked skill below the maximum. A learned skill compares
        // the player level with the next level's SkillLock, and an unlearned one with its own cfg
        // SkillLock. Level 40 against a SkillLock of 45 gives false.
        if (SkillManager.Instance().RemainPoint > 0 && info != null && !info.isLock)
        {
            if (info.skillPoint == MAX_SKILL_LEVEL)
            {
                return false;
            }
            if (info.skillPoint != 0)
            {
                ReactSkillConfig cfg = GetNextReactSkillConfig((int)(info.originCfg.ID));
                if (cfg != null)
                {
                    return MyPlayerInfo.Instance().Level >= cfg.SkillLock;
                }
                return false;
            }
            else if (info.cfg != null)
            {
                return MyPlayerInfo.Instance().Level >= info.cfg.SkillLock;
            }
            return false;

        }
        return false;
    }

    private void HandlerActiveSkillPageRst()
    {
        // Page two activation succeeded: its tab is enabled, page index 1 is selected and that tab
        // is highlighted.
        SetSkillPage2BtnStatus(true);
        GUIGlobalEventHandler.Instance().SelectSkillPage(1);
        SelectSkillScheme(1);
    }

    private void SetSkillPage2BtnStatus(bool active)
    {
        // A disabled tab turns the button off, grays the label and shows sprite 2. Sprite 3, which
        // SelectSkillScheme uses as the selection marker, is cleared in both cases.
        m_accessor.m_rightTagVisitors[1].GetComponent<UIButton>().enabled = active;
        m_accessor.m_rightTagVisitors[1].labels[0].color = active ? Color.white : GUIHelper.DisableColor;
        m_accessor.m_rightTagVisitors[1].sprites[2].enabled = !active;
        m_accessor.m_rightTagVisitors[1].sprites[3].enabled = false;
    }

    private void SelectSkillScheme(int index)
    {
        // index must be 0 or 1, and 1 - index addresses the other tab, so exactly one tab shows
        // the selection marker.
        m_accessor.m_rightTagVisitors[index].sprites[0].enabled = false;
        m_accessor.m_rightTagVisitors[index].sprites[3].enabled = true;

        m_accessor.m_rightTagVisitors[1 - index].sprites[0].enabled = true;
        m_accessor.m_rightTagVisitors[1 - index].sprites[3].enabled = false;
    }

    private void SkillScheme1OnClick(GameObject go)
    {
        // Clicking the page that is already current sends nothing.
        if (SkillManager.Instance().SkillPage == 0)
        {
            return;
        }
        GUIGlobalEventHandler.Instance().SelectSkillPage(0);
        SelectSkillScheme(0);
    }

    private void SkillScheme2OnClick(GameObject go)
    {
        // While page two is locked, clicking asks to spend crystals at the configured cost and
        // then sends the activation request. HandlerActiveSkillPageRst handles the result.
        if (!SkillManager.Instance().isSkillPage2Opened)
        {
            AutoBuyManager.Instance().AutoUseBlueCrystal(1005006, (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNLOCK_SKILL_PAGE_COST).parValue,
            () => { GUIGlobalEventHandler.Instance().ActiveSkillPageReq(); },false);
        }
        else
        {
            if (SkillManager.Instance().SkillPage == 1)
            {
                return;
            }
            GUIGlobalEventHandler.Instance().SelectSkillPage(1);
            SelectSkillScheme(1);
        }
    }
}
