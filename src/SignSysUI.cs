/*
 * Drives the daily sign-in window. InitMenuProc fetches the accessor, subscribes to the sign-info
 * event and hides the second view and every reward cell; DestroyMenuProc unsubscribes. Each time
 * the event delivers the sign state and the reward configs, every cell is filled and styled as
 * claimed, today's or upcoming. Only a claimable cell for today gets a click callback and the line
 * highlight. The same fill stores today's config in _secondCache, which the click handler reads to
 * open the second view with a flip animation, and SignOnClick then closes that view and requests
 * the gift.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 签到系统逻辑处理
/// </summary>
public class SignSysUI : UILogicBase<SignSysUI>
{
    public SignSysAccessor _accessor;
    private GameObject _lineVFX;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSignSys; }
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            _accessor = uiCtrlObj.GetComponent<SignSysAccessor>();
        }

        // Subscribing here and unsubscribing in DestroyMenuProc stops a destroyed menu from still
        // receiving sign-info updates.
        GUIGlobalEvent.Instance().OnSetSignUIInfoDelegate += SignSysUI_OnSetSignUIInfoDelegate;
        InitUI();
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSetSignUIInfoDelegate -= SignSysUI_OnSetSignUIInfoDelegate;
        base.DestroyMenuProc();
    }

    private void InitUI()
    {
        // The second view and the cells stay hidden until the first sign-info update fills them.
        _accessor.SecondView.SetActive(false);
        for (int i = 0; i < _accessor.items.Count; i++)
        {
            _accessor.items[i].gameObject.SetActive(false);
        }

        GUIHelper.RegisterHelpButton(_accessor.helpRoot, HelpUI.HelpMenuType.SignIn);
    }

    private void SignSysUI_OnSetSignUIInfoDelegate(SignDailySys data, List<SignSysConfig> configData)
    {
        // If any piece is missing, the whole update is skipped and the cells are left as they
        // were.
        if(_accessor == null || configData == null || data == null)
        {
            return;
        }
        // Hides the highlight first so that it reappears only if some cell qualifies in this
        // update.
        SetLineVFXActive(null, false);

        _accessor.titile.text = String.Format(GUIHelper.ParseStringTable(1050701), data.alreadyReceiveNum);
        // configData is indexed by cell index, so it must hold at least as many entries as there
        // are cells.
        for (int i = 0; i < _accessor.items.Count; i++)
        {
            ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV(configData[i].rewardItemID);
            GUIHelper.FormatEquipView(_accessor.items[i].iconSprite, itemConfig, _accessor.items[i].qualitySprite);
            _accessor.items[i].countLabel.text = GUIHelper.FormatNumStr(configData[i].rewardItemNum);
            _accessor.items[i].lvLabel.text = configData[i].equipmentLevel > 0 ? configData[i].equipmentLevel.ToString() : string.Empty;
            // Each cell's VIP image is created once and then only relevelled on later updates.
            // Cells without a VIP requirement leave their image untouched.
            if (configData[i].vipLevel > 0)
            {
                if (_accessor.items[i].vipImage == null)
                {
                    _accessor.items[i].vipImage = VipManager.Instance().CreateVipImage(_accessor.items[i].vipRoot, configData[i].vipLevel, UIWidget.Pivot.Center);
                }
                else
                {
                    _accessor.items[i].vipImage.ChangeVipLevel(configData[i].vipLevel);
                }
            }
            _accessor.items[i].vipMutliSprite.enabled = configData[i].vipLevel != 0;

            // Picks the cell that stands for today. With 3 days received and today's base or VIP
            // gift taken, the index is 2, the cell just claimed. With neither gift taken, it is 3,
            // the next cell. Cells before the index count as claimed and cells after it as
            // upcoming.
            uint currentShowIndex = (data.alreadyReceiveBaseGift || data.alreadyReceiveVipGift) ? (data.alreadyReceiveNum - 1) : data.alreadyReceiveNum;
            // Greys the icon when either of today's gifts was taken. Each branch below sets the
            // colour again, except on today's cell when only the VIP gift is taken, where this
            // value stays.
            _accessor.items[i].iconSprite.color = (data.alreadyReceiveBaseGift || data.alreadyReceiveVipGift )? Color.black : Color.white;
            _accessor.items[i].qualitySprite.color = (data.alreadyReceiveBaseGift || data.alreadyReceiveVipGift) ? Color.black : Color.white;
            // Clears any callback left from an earlier update, so only the cell chosen below stays
            // clickable.
            _accessor.items[i].SetInfo(null);

            // Pressing a cell shows its item tip, and OnPressMeEvent moves the shared tip root
            // onto that cell.
            PressShowItemInfo info = PressShowItemInfo.Get(_accessor.items[i].gameObject, _accessor.tipRoot.transform, itemConfig, _accessor.items[i].GetComponent<Collider>(), new Vector2(170, 0));
            if (info != null)
            {
                info.OnPressMeEvent = OnPressMeEvent;
            }
            _accessor.items[i].gameObject.SetActive(true);
            if (i < currentShowIndex)
            {
                //领取过
                _accessor.items[i].okSprite.enabled = true;
                _accessor.items[i].selectSprite.spriteName = "qdfangkuang";
                _accessor.items[i].iconSprite.color = Color.black;
                _accessor.items[i].qualitySprite.color = Color.black;
            }
            else if (i == currentShowIndex)
            {
                // Both gifts taken: the cell is finished and greyed out.
                if (data.alreadyReceiveBaseGift && data.alreadyReceiveVipGift)
                {
                    //领取了两次的
                    _accessor.items[i].okSprite.enabled = true;
                    _accessor.items[i].selectSprite.spriteName = "qdfangkuang";
                    _accessor.items[i].iconSprite.color = Color.black;
                    _accessor.items[i].qualitySprite.color = Color.black;
                }
                else if (!data.alreadyReceiveBaseGift && !data.alreadyReceiveVipGift)
                {
                    //  领取初始基础奖励
                    _accessor.items[i].okSprite.enabled = false;
                    _accessor.items[i].selectSprite.spriteName = "qdfangkuang2";
                    _accessor.items[i].iconSprite.color = Color.white;
                    _accessor.items[i].qualitySprite.color = Color.white;
                    // Nothing taken yet: the cell is lit and becomes the one click target that
                    // opens the second view.
                    _accessor.items[i].SetInfo(OnClickCallBack);
                    SetLineVFXActive(_accessor.items[i].transform, true);
                }
                else if (data.alreadyReceiveBaseGift && !data.alreadyReceiveVipGift)
                {
                    //是否领取过vip
                    bool isGotVip = (configData[i].vipLevel <= VipManager.Instance().VipLevel) && (configData[i].vipLevel != 0);
                    // Base gift taken: the cell stays clickable for the VIP gift only if its VIP
                    // requirement is nonzero and the player's VIP level meets it. Otherwise it is
                    // greyed out as finished.
                    if (isGotVip)
                    {
                        _accessor.items[i].okSprite.enabled = true;
                        _accessor.items[i].selectSprite.spriteName = "qdfangkuang2" ;
                        _accessor.items[i].iconSprite.color = Color.white;
                        _accessor.items[i].qualitySprite.color = Color.white;
                        _accessor.items[i].SetInfo(OnClickCallBack);
                        SetLineVFXActive(_accessor.items[i].transform, true);
                    }
                    else
                    {
                        _accessor.items[i].okSprite.enabled = true;
                        _accessor.items[i].selectSprite.spriteName = "qdfangkuang";
                        _accessor.items[i].iconSprite.color = Color.black;
                        _accessor.items[i].qualitySprite.color = Color.black;
                    }
                }
                
                // The second view's result card mirrors today's reward, and _secondCache keeps
                // today's config for OnClickCallBack.
                GUIHelper.FormatEquipView(_accessor.showResult.iconSprite, itemConfig, _accessor.showResult.qualitySprite);
                _accessor.showResult.countLabel.text = GUIHelper.FormatNumStr(configData[i].rewardItemNum);
                _accessor.showResult.lvLabel.text = configData[i].equipmentLevel > 0 ? configData[i].equipmentLevel.ToString() : string.Empty;
                _secondCache = configData[i];
                
                _accessor.showResult.vipMutliSprite.enabled = configData[i].vipLevel != 0;
                // The upgrade hint shows only when the reward has a VIP requirement above the
                // player's level, and a requirement of 0 never shows it. Its text is formatted
                // with the current VIP level and the required one.
                bool hasVIP = VipManager.Instance().VipLevel < configData[i].vipLevel;
                if (configData[i].vipLevel == 0)
                {
                    hasVIP = false;
                }
                if (hasVIP)
                {
                    _accessor.desGo.SetActive(true);
                    _accessor.vipDesLabel.text = String.Format(GUIHelper.ParseStringTable(1050702), VipManager.Instance().VipLevel, configData[i].vipLevel);
                }
                else
                {
                    _accessor.desGo.SetActive(false);
                }
            }
            else
            {
                _accessor.items[i].okSprite.enabled = false;
                _accessor.items[i].selectSprite.spriteName = "qdfangkuang";
                _accessor.items[i].iconSprite.color = Color.white;
                _accessor.items[i].qualitySprite.color = Color.white;
            }

            bool isAniOpen = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
            if (isAniOpen)
            {
                // Each cell scales in from zero over 0.1 s, staggered by 0.025 s: cell 0 starts at
                // 0.35 s and cell 4 at 0.45 s. Setting localScale to zero keeps the cell invisible
                // during its delay.
                TweenScale ts = TweenScale.Begin(_accessor.items[i].gameObject, 0.1f, Vector3.one);
                ts.from = Vector3.zero * 0.5f;
                ts.delay = i * 0.025f + 0.35f;
                _accessor.items[i].transform.localScale = Vector3.zero;
            }
        }
    }

    void OnPressMeEvent(PressShowItemInfo obj)
    {
        // Moves the single shared tip root under the pressed cell and centres it there, so one tip
        // serves every cell.
        _accessor.tipRoot.transform.parent = obj.transform;
        _accessor.tipRoot.transform.localPosition = Vector3.zero;
    }

    private SignSysConfig _secondCache;
    /// <summary>
    /// This is the result card's own VIP image, separate from the cells' images; it is created on
    /// first use and relevelled afterwards.
    /// </summary>
    private VipImage _vipImage;
    void OnClickCallBack()
    {
        _accessor.SecondView.SetActive(true);
        
        // With no cached config, or a config without a VIP requirement, the card's VIP image is
        // left as it was.
        if (_secondCache != null && _secondCache.vipLevel > 0)
        {
            if (_vipImage == null)
            {
                _vipImage = VipManager.Instance().CreateVipImage(_accessor.showResult.vipRoot, _secondCache.vipLevel, UIWidget.Pivot.Center);
            }
            else
            {
                _vipImage.ChangeVipLevel(_secondCache.vipLevel);
            }
        }
        bool isAniOpen = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
        if (isAniOpen)
        {
            // The second view fades in, grows, and turns from -90 degrees on Z back to zero, all
            // over 0.35 s.
            TweenAlpha.Begin(_accessor.SecondRotateRoot, 0.35f, 1).from = 0;
            TweenScale.Begin(_accessor.SecondRotateRoot, 0.35f, Vector3.one).from = Vector3.zero;

            TweenRotationPlus.Begin(_accessor.SecondRotateRoot, 0.35f, Vector3.zero).from = new Vector3(0, 0, -90);
            // Stopping by name before starting keeps repeated clicks from running two delays at
            // once. The 0.35 s wait in DelayShowDes matches the tween length, so the text appears
            // when the flip ends.
            StopCoroutine("DelayShowDes");
            StartCoroutine("DelayShowDes");
        }
        else
        {
            _accessor.desGoParent.SetActive(true);
        }
    }

    IEnumerator DelayShowDes()
    {
        _accessor.desGoParent.SetActive(false);
        yield return new WaitForSeconds(0.35f);
        _accessor.desGoParent.SetActive(true);
    }

    void SignOnClick()
    {
        // Closes the second view before the gift is requested.
        _accessor.SecondView.SetActive(false);
        GUIGlobalEventHandler.Instance().SetGetSignSysGift();
    }

    void CloseSecondOnClick()
    {
        _accessor.SecondView.SetActive(false);
    }

    void CloseOnClick()
    {
        GUIGlobalEventHandler.Instance().SetSignSysUIClose();
    }

    void HelpOnClick()
    {
        GUIGlobalEventHandler.Instance().SetSignSysHelp();
    }

    void ChargeOnClick()
    {
        // Exits the sign system before opening the payment window.
        SignSysManager.Instance().OnExit();
        GamePayManager.Instance().ShowPayUI();
    }

    private GameObject GetLineVFX(Transform _parent)
    {
        // The line effect is created once, under the first parent passed in. Later calls return
        // the cached object and ignore _parent.
        if (_lineVFX != null)
        {
            return _lineVFX;
        }
        _lineVFX = GUIHelper.GetLineVFXGo(_parent);
        GUIHelper.SetLineVFXTexByName(_lineVFX, "ui_line_r");
        Material lineMat = GUIHelper.GetLineVFXMat(_lineVFX);
        if (lineMat != null)
        {
            lineMat.shader = Shader.Find("Custom/ClippedUnlitModel_Top");
        }
        return _lineVFX;
    }

    private void SetLineVFXActive(Transform _parent, bool active)
    {
        if (active)
        {
            GameObject lineVFX = GetLineVFX(_parent);
            lineVFX.SetActive(true);
        }
        else
        {
            // Deactivating before any effect has been created does nothing.
            if (_lineVFX != null)
            {
                _lineVFX.SetActive(false);
            }
        }
    }
}
