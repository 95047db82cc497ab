/*
 * Runs the NPC conversation panel. While it is open, it pauses local player input and listens to
 * global events that push each dialog section, reward items and NPC anchor queries. ShowDialog
 * places the portrait and text on the left or right, optionally with a typewriter effect, and
 * plays a staged fade-in. SetRewardItems then adds item icons and turns the next advance into a
 * reward claim. A click, or holding the screen, goes through OnModalClick, which plays the
 * fade-out when animations are on and then either claims the reward or asks for the next section.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class DialogUI : UILogicBase<DialogUI>
{
    /// <summary>
    /// Portrait resting positions; the show and hide tweens slide between these and fixed offsets
    /// of -70 or 200 on x.
    /// </summary>
    private Vector3 NPC_LEFT_VECTOR = new Vector3(184f, 0, 0);
    private Vector3 NPC_RIGHT_VECTOR = new Vector3(-184f, 0, 0);
    private Vector3 ITEM_LEFT_EX = new Vector3(-80f, 38f, 0);
    private Vector3 ITEM_RIGHT_EX = new Vector3(-80f, 38f, 0);
    /// <summary>
    /// The UP positions are used once reward items take space below the text.
    /// </summary>
    private Vector3 DIALOG_LEFT_LABEL = new Vector3(356f, 120f, 0);
    private Vector3 DIALOG_LEFT_UP_LABEL = new Vector3(356f, 180f, 0);
    private Vector3 DIALOG_RIGHT_LABEL = new Vector3(-940f, 120f, 0);
    private Vector3 DIALOG_RIGHT_UP_LABEL = new Vector3(-940f, 180f, 0);
    private Vector3 BTN_LEFT = new Vector3(-800, 44, 0);
    private Vector3 BTN_RIGHT = new Vector3(840, 44, 0);
	/// <summary>
	/// Amount the dialog label is raised when the speaker name is empty.
	/// </summary>
	private const float ADJUST_POS_Y = 10f;

    public DialogAccessor m_accessor;
    private System.Action OnGetReward;
    /// <summary>
    /// Gate for advancing. It is set only for non-typewriter sections and cleared while the hide
    /// animation runs.
    /// </summary>
    private bool canClick;
    private bool countDown;
    private bool m_isEnd;
    private bool bShowReward;
    private bool bInUIAnim;
    /// <summary>
    /// Real time by which the typewriter section was given to finish: waitTime plus one second
    /// after it started.
    /// </summary>
    private float endTime;
	private bool skipbtn = true;
    private bool m_isPressing;
    private List<UIVisitor> m_itemList = new List<UIVisitor>();
    /// <summary>
    /// Also decides where SetRewardItems moves the text and main widget, so ShowDialog must set it
    /// before rewards arrive.
    /// </summary>
    private bool bDialogSection = true;       // 记录当前是左边还是右边
	const float bottomAnchorHeightAward = 122f;
	const float bottomAnchorHeightNoAward = 99f;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDialog; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (null != uiCtrlObj)
        {
            m_accessor = uiCtrlObj.GetComponent<DialogAccessor>();
        }
		// Routes screen presses to OnPress; DestroyMenuProc removes this hook.
		MenuPlatform.Ins.RigestClickAndPressingEvent(null, OnPress);
		
        // Starts every animated element invisible so the first show fades in from nothing.
        InitAnim();

        GUIGlobalEvent.Instance().OnRefreshDialogInfo += ShowDialog;
        GUIGlobalEvent.Instance().OnRefreshDialogRewardItems += SetRewardItems;
        GUIGlobalEvent.Instance().OnGetNPCRectSize += GetNPCRect;


        // Player input stays paused while the panel is open; DestroyMenuProc resumes it.
        if(ActorManager.Instance().LocalPlayer)
            ActorManager.Instance().LocalPlayer.SetInputPaused(true, false);
    }

    protected override void DestroyMenuProc()
    {
        // 取消按住屏幕时持续调用OnModalClick
		MenuPlatform.Ins.RemoveClickAndPressingCommpont();
        // Clears the reward callback and flags so a reopened panel starts with no pending reward
        // or click state.
        OnGetReward = null;

        skipbtn = true;
        canClick = false;
        countDown = false;
        bShowReward = false;

        // Each subscription added in InitMenuProc is removed here, so a closed panel stops
        // receiving dialog events.
        GUIGlobalEvent.Instance().OnRefreshDialogInfo -= ShowDialog;
        GUIGlobalEvent.Instance().OnRefreshDialogRewardItems -= SetRewardItems;
        GUIGlobalEvent.Instance().OnGetNPCRectSize -= GetNPCRect;

        base.DestroyMenuProc();

        if (ActorManager.Instance().LocalPlayer)
            ActorManager.Instance().LocalPlayer.SetInputPaused(false, false);
    }

    void ShowDialog(DialogSection dialog, bool isEND, float waitTime, int perChar, bool writerEffect = false)
    {
        m_isEnd = isEND;

        // 还原动画现场
        InitAnim();
        // SetPositions resets the label position before SetDialogLabel may raise it, so the
        // ADJUST_POS_Y shift does not build up across sections.
        SetPositions(dialog.LeftOrRight);
        bDialogSection = dialog.LeftOrRight;

        // 显示顶部
        if (writerEffect)
        {
            m_accessor.m_top_label.text = string.Empty;
        }
        else
        {
            m_accessor.m_top_label.text = GUIHelper.ParseStringTable(1050390);
        }

        m_accessor.m_npc.atlas = UIAtlasManager.Ins.GetNPCAtlas(dialog.GetPortraitIconAtlas());
        m_accessor.m_npc.spriteName = dialog.GetPortraitIconSprite();
        m_accessor.m_npc.MakePixelPerfect();

        skipbtn = true;

        if (writerEffect)
        {
            SetDialogLabel(dialog.Name, dialog.DialogContent);
            canClick = false;
            TypewriterEffect tea = m_accessor.m_dialogLabel.gameObject.AddComponent<TypewriterEffect>();
            // English types twenty times faster for the same setting: perChar 3 gives 60
            // characters per second, while other languages get 3.
            if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
            {
                tea.charsPerSecond = perChar * 20;
            }
            else
            {
                tea.charsPerSecond = perChar;
            }
            
            // Example: waitTime 2 at real time 100 gives endTime 103.
            endTime = waitTime + 1.0f + Time.realtimeSinceStartup;
            Logger.Log("startTime : " + Time.realtimeSinceStartup + "=====" + "endTime : " + endTime);
            countDown = true;
        }
        else
        {
            canClick = true;
            countDown = false;
            SetDialogLabel(dialog.Name, dialog.DialogContent);
        }
        // 播放出现动画
        PlayAnimShow(dialog.LeftOrRight);
    }

    void SetDialogLabel(string name, string content)
    {
        if (string.IsNullOrEmpty(name))
        {
            m_accessor.m_dialogLabel.transform.localPosition = new Vector3(m_accessor.m_dialogLabel.transform.localPosition.x, 
                                                                                m_accessor.m_dialogLabel.transform.localPosition.y + ADJUST_POS_Y, 
                                                                                m_accessor.m_dialogLabel.transform.localPosition.z);
        }

        // A name carrying a color tag is wrapped again using the color GetColor takes from its
        // start, and a plain name only gets full-width brackets. The result is used as a format
        // string whose {0} becomes the local player's name.
        if (name != null && name.Contains("[-]"))
        {
            name = "[" + GetColor(name) + "]【" + (name) + "】[-]";
        }
        else if(!string.IsNullOrEmpty(name))
        {
            name = "【" + name + "】[-]";
        }
        m_accessor.m_npcNameLabel.text = string.Format(name, MyPlayerInfo.Instance().Name);
        m_accessor.m_dialogLabel.text = content;
    }

    string GetName(string txt)
    {
        // Takes the text between the 8-character opening tag and the first [-]. For
        // [FFC766]Bob[-], the tag is at index 11, so count is 3 and the result is Bob; a missing
        // [-] clamps count to 0.
        int endIndex = txt.IndexOf("[-]");
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Dialog endIndex [-] : " + endIndex);
        }
        int count = endIndex - 8;
        if (count < 0)
            count = 0;
        if (count > txt.Length)
            count = txt.Length - 8;
        txt = txt.Substring(8, count);
        return txt;
    }

    string GetColor(string txt)
    {
        if (txt.Contains("[-]"))
        {
            // Returns the six characters after the opening bracket, FFC766 for [FFC766]Bob[-], or
            // an empty string when there is no [-].
            return txt.Substring(1, 6);
        }
        return "";
    }

    #region UI位置设置

    void SetPositions(bool left)
    {
        if (left)
        {
            m_accessor.m_npcAnchor.side = UIAnchor.Side.BottomLeft;
            m_accessor.m_npc.transform.localPosition = NPC_LEFT_VECTOR;
            m_accessor.m_npc.transform.localEulerAngles = new Vector3(0, 0, 0);
            m_accessor.m_dialogLabel.transform.localPosition = DIALOG_LEFT_LABEL;
            m_accessor.m_dialogLabel.width = 590;
        }
        else
        {
            m_accessor.m_npcAnchor.side = UIAnchor.Side.BottomRight;
            m_accessor.m_npc.transform.localPosition = NPC_RIGHT_VECTOR;
            // Rotating 180 degrees around y mirrors the portrait for the right side.
            m_accessor.m_npc.transform.localEulerAngles = new Vector3(0, 180, 0);
            m_accessor.m_dialogLabel.transform.localPosition = DIALOG_RIGHT_LABEL;
            m_accessor.m_dialogLabel.width = 540;
        }
        // Re-enabling the anchor makes it position again for the chosen side.
        m_accessor.m_npcAnchor.enabled = true;
    }

    void SetRewardItems(UIItem[] items, System.Action onGetReward)
    {
        // 清除掉原来的道具们
        if (m_itemList.Count > 0)
        {
            // Old rewards are removed before new ones are built. Null items only clear them and
            // leave the layout and reward state unchanged.
            foreach (UIVisitor item in m_itemList)
            {
                m_accessor.m_itemEX.Remove(item.mTrans);
            }
            m_itemList.Clear();
        }
        if (items == null)
        {
            return;
        }

        // 生成新道具们
        foreach (UIItem item in items)
        {
            Transform trans = m_accessor.m_itemEX.Add(string.Empty, false);
            UIVisitor uiVisitor = trans.GetComponent<UIVisitor>();

            // Equipment shows no count; other items show their stack count.
            uiVisitor.labels[0].text = GUIHelper.IsEquip(item.Cfg) ? string.Empty : item.Count.ToString();

            //装备则显示等级
            if (item != null)
            {
                if (GUIHelper.IsEquip(item.Cfg) && item.Level > 0)
                {
                    uiVisitor.labels[1].enabled = true;
                    uiVisitor.labels[1].text = item.GetLevelString();
                }
            }

            GUIHelper.FormatEquipView(uiVisitor.sprites[0], item, uiVisitor.sprites[1]);
            m_itemList.Add(uiVisitor);
            // Pressing an item shows its details under m_ItemShowRoot, and PressShowItemEvent then
            // moves that root beside the pressed item.
            PressShowItemInfo psii = PressShowItemInfo.Get(uiVisitor.mTrans.gameObject, m_accessor.m_ItemShowRoot, item, uiVisitor.GetComponent<BoxCollider>(), 0);
            psii.OnPressMeEvent = PressShowItemEvent;
        }
        m_accessor.m_itemEX.repositionNow = true;

        skipbtn = false;

        // 设置领取奖励按钮
        m_accessor.m_btnlabel.text = GUIHelper.ParseStringTable(1050391);
        OnGetReward = onGetReward;
		// Raises the bottom anchor to the height used while rewards are shown.
		m_accessor.m_bottomAnchorSprite.localPosition = new Vector3(0, bottomAnchorHeightAward, 0);
		GUIHelper.ShowTransform(m_accessor.m_centerTrans);
        if (bDialogSection)
        {
            m_accessor.m_dialogLabel.transform.localPosition = DIALOG_LEFT_UP_LABEL;
            m_accessor.m_main.localPosition = new Vector3(295, 105, 0);
        }
        else
        {
            m_accessor.m_dialogLabel.transform.localPosition = DIALOG_RIGHT_UP_LABEL;
            m_accessor.m_main.transform.localPosition = new Vector3(-80f, 105f, 0f);
        }
        // From here the next advance claims the reward through BtnAwardOnClick instead of
        // requesting the next section.
        bShowReward = true;

        m_accessor.m_top_label.text = string.Empty;
        m_accessor.m_bottomAnchor.enabled = true;
    }

    void PressShowItemEvent(PressShowItemInfo psii)
    {
        // x is the item's x minus 446 (-80 - 366), so an item at x 100 puts the details at -346,
        // with y fixed at 65.
        psii.m_showRoot.localPosition = new Vector3(ITEM_LEFT_EX.x - 366 + psii.MTrans.localPosition.x, 65,0);
    }

    #endregion

    #region 动画

    /// <summary>
    /// Zero-length tweens set the alpha to 0 at once. ShowDialog calls this for every section, so
    /// each show starts hidden.
    /// </summary>
    void InitAnim()
    {
        // 无动画则直接跳出
        if (m_accessor == null || !IsUIAnimOpen) return;
        // 初始化各个元件的位置透明度
        TweenAlpha.Begin(m_accessor.m_GoTopAnchorSp, 0, 0);
        TweenAlpha.Begin(m_accessor.m_GoBottomAnchorSp, 0, 0);
        TweenAlpha.Begin(m_accessor.m_npc.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_npcNameLabel.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_dialogLabel.gameObject, 0, 0);
        m_accessor.m_top_label.enabled = false;

        TweenAlpha.Begin(m_accessor.m_GoAwardWgt.gameObject, 0, 0);
    }

    void PlayAnimShow(bool bLeft)
    {
        if (!IsUIAnimOpen) return;
        StartCoroutine(AnimShow(bLeft));
    }

    /// <summary>
    /// Timeline: 0.1 s delay, the bars grow from zero height over 0.2 s, the NPC fades and slides
    /// in at 0.3 s, the name follows at 0.5 s, and text and rewards at 0.6 s. bInUIAnim spans these
    /// steps so PlayAnimHide is ignored meanwhile.
    /// </summary>
    IEnumerator AnimShow(bool bLeft)
    {
        bInUIAnim = true;

        yield return new WaitForSeconds(0.1f);
        // 上下红条放大过程
        TweenScale.Begin(m_accessor.m_GoBottomAnchorSp, 0.2f, Vector3.one).from = new Vector3(1, 0, 1);
        TweenAlpha.Begin(m_accessor.m_GoBottomAnchorSp, 0.2f, 1);
        TweenScale.Begin(m_accessor.m_GoTopAnchorSp, 0.2f, Vector3.one).from = new Vector3(1, 0, 1);
        TweenAlpha.Begin(m_accessor.m_GoTopAnchorSp, 0.2f, 1);
        m_accessor.m_top_label.enabled = true;

        yield return new WaitForSeconds(0.2f);
        // NPC进场动画
        TweenAlpha.Begin(m_accessor.m_npc.gameObject, 0.2f, 1f);

        // 缩短npc 出现进度条的距离
        TweenPosition.Begin(m_accessor.m_npc.gameObject, 0.2f, bLeft ? NPC_LEFT_VECTOR : NPC_RIGHT_VECTOR).from = bLeft ? new Vector3(-70, 0, 0) : new Vector3(200, 0, 0);

        yield return new WaitForSeconds(0.2f);
        // 名称文字显示动画
        TweenAlpha.Begin(m_accessor.m_npcNameLabel.gameObject, 0.2f, 1);

        yield return new WaitForSeconds(0.1f);
        // 对话文字出现动画
        TweenAlpha.Begin(m_accessor.m_dialogLabel.gameObject, 0.2f, 1);
        
        // 道具出现动画
        TweenAlpha.Begin(m_accessor.m_GoAwardWgt.gameObject, 0.2f, 1f);

        bInUIAnim = false;

    }

    void PlayAnimHide(bool bLeft, System.Action callBack)
    {
        // A hide requested during the show animation is dropped, not queued, so that click does
        // nothing.
        if (bInUIAnim) return;
        StartCoroutine(AnimHide(bLeft, callBack));
    }

    IEnumerator AnimHide(bool bLeft, System.Action callBack)
    {
        // Clearing canClick first makes further clicks ignored during the fade; the callback runs
        // 0.3 s later, after the 0.2 s tweens finish.
        canClick = false;
        // 上下红条缩小过程
        TweenScale.Begin(m_accessor.m_GoBottomAnchorSp, 0.2f, new Vector3(1, 0, 1));
        TweenAlpha.Begin(m_accessor.m_GoBottomAnchorSp, 0.2f, 0);
        TweenScale.Begin(m_accessor.m_GoTopAnchorSp, 0.2f, new Vector3(1, 0, 1));
        TweenAlpha.Begin(m_accessor.m_GoTopAnchorSp, 0.2f, 0);

        // NPC离场动画
        TweenAlpha.Begin(m_accessor.m_npc.gameObject, 0.2f, 0);
        Vector3 vecShow = bLeft ? NPC_LEFT_VECTOR : NPC_RIGHT_VECTOR;
        Vector3 vecHide = bLeft ? new Vector3(-70, 0, 0) : new Vector3(200, 0, 0);
        TweenPosition.Begin(m_accessor.m_npc.gameObject, 0.2f, vecHide).from = vecShow;

        // 名称文字隐藏动画
        TweenAlpha.Begin(m_accessor.m_npcNameLabel.gameObject, 0.1f, 0);

        // top文字隐藏动画
        TweenAlpha.Begin(m_accessor.m_top_label.gameObject, 0.1f, 0);

        // 对话文字消失动画
        TweenAlpha.Begin(m_accessor.m_dialogLabel.gameObject, 0.1f, 0);

        // 道具消失动画
        TweenAlpha.Begin(m_accessor.m_GoAwardWgt.gameObject, 0.1f, 0);

        yield return new WaitForSeconds(0.3f);

        if (callBack != null)
            callBack();
    }

    #endregion

    /// <summary>
    /// 通过左边或右边获取NPC捏脸数据相关特效需要的锚点参数
    /// </summary>
    Rect GetNPCRect(bool left)
    {
        // Left gives x 0 and right gives x 1; y is 1 and the size is zero in both cases.
        return new Rect()
        {
            x = left ? 0 : 1,
            y = 1,
            width = 0,
            height = 0
        };
    }

    #region 事件

    void SkipBtnOnClick()
    {
        // Skip is ignored while canClick is false, such as during a typewriter section or the hide
        // animation.
        if (!canClick) return;
        GUIGlobalEventHandler.Instance().ClickDialogSkip();
		
    }

    void BtnAwardOnClick()
    {
        // The callback runs at most once per reward set, but the award request and sound fire on
        // every call.
        if (OnGetReward != null)
        {
            OnGetReward();
            OnGetReward = null;
        }
        GUIGlobalEventHandler.Instance().RequestAwardDialog();
        GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
    }

    void BottomColliderOnClick()
    {
    }

    void TopColliderOnClick()
    {
    }




    void OnPress(GameObject go, bool state)
    {
        m_isPressing = state;
        // The coroutine also starts on release; with state false it ends at once.
        StartCoroutine(TestCanSendNext(state));
    }

    IEnumerator TestCanSendNext(bool state)
    {

        // While held, advances every 0.4 s with animations on or 0.5 s without. The first advance
        // comes only after one full wait, and releasing stops the loop at its next check.
        while (state && m_isPressing)
        {
            if (IsUIAnimOpen)
                yield return new WaitForSeconds(0.4f);
            else
                yield return new WaitForSeconds(0.5f);

            OnModalClick();
        }
        yield return null;
    }

    void OnModalClick()
    {
        if (!canClick) return;

        // The final section skips the hide animation and requests the next step at once.
        if (IsUIAnimOpen && !m_isEnd)
        {
            PlayAnimHide(bDialogSection, RequestNext);
        }
        else
        {
            RequestNext();
        }
    }

    private void RequestNext()
    {
        // Once rewards are shown, advancing claims them instead of requesting the next section.
        if (bShowReward)
        {
            BtnAwardOnClick();
        }
        else
        {
            GUIGlobalEventHandler.Instance().RequestNextDialog();
        }
    }

    #endregion

}
