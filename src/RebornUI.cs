/*
 * Runs the revive panel shown after the player dies in a level. On open it closes chat during
 * battle, disables revive on the two hardest difficulties, and subscribes to coin-refresh and
 * system-power events. RefreshRebornCoin updates the cost area. SetRebornType picks which controls
 * and countdown label to use, and what happens when the countdown ends: leaving the level or
 * confirming a revive. The system-power request it sends comes back through
 * InitMiddleFailureQuick, which attaches the failure quick menu once.
 */
using UnityEngine;

public class RebornUI : UILogicBase<RebornUI>
{

    public RebornAccessor m_accesssor;
    private FailureMiddleRoot m_FailureMiddleRoot;
    #region 初始化相关

    override protected GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuReborn; }
    }

    /// <summary>
    /// Lists the level clearing and level failure menus as conflicting with this one.
    /// </summary>
    override protected GUIMenuConfig.E_UINameType[] ConflictBlockMenuTypes
    {
        get 
        {
            return new GUIMenuConfig.E_UINameType[] {
                GUIMenuConfig.E_UINameType.MenuLevelClearing,
                GUIMenuConfig.E_UINameType.MenuLevelFailure };
        }
    }


    override protected void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accesssor = uiCtrlObj.GetComponent<RebornAccessor>();
        }

        CloseChat();

        HandleCheckLevelModle();

        GUIGlobalEvent.Instance().OnRefreshRebornCoin += RefreshRebornCoin;
		GUIGlobalEvent.Instance().OnAllSystemPowerPercentsRes += InitMiddleFailureQuick;
    }

    override protected void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshRebornCoin -= RefreshRebornCoin;
		GUIGlobalEvent.Instance().OnAllSystemPowerPercentsRes -= InitMiddleFailureQuick;
		base.DestroyMenuProc();
    }
    #endregion

    private void CloseChat()
    {
        if (ComponentSingleton<MainBattleUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<ChatUI>.Ins.CloseChatOnClick();
        }
    }
    private void HandleCheckLevelModle()
    {
        // On Harder and Hardest difficulty the revive button is disabled and the hint text is
        // blanked.
        if (GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHarder || GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHardest)
        {
            m_accesssor.m_rebornuibtn.isEnabled = false;
            m_accesssor.m_hintLabel.text = string.Empty;
        }
    }

    private void RefreshRebornCoin(E_RebornCost costType, int curCoin, int needCoin)
    {
        // NotBuy hides the cost area and disables the revive button, and any other type shows
        // both. A cost type without a listed icon keeps whatever sprites were set before.
        if (costType == E_RebornCost.NotBuy)
        {
            GUIHelper.ShowActive(m_accesssor.m_costRoot, false);
            GUIHelper.SetButtonActive(false, m_accesssor.m_rebornBtn.buttons[(int)UIButtonColor.State.Normal]);
            return;
        }
        GUIHelper.ShowActive(m_accesssor.m_costRoot, true);
        GUIHelper.SetButtonActive(true, m_accesssor.m_rebornBtn.buttons[(int)UIButtonColor.State.Normal]);

        if (costType == E_RebornCost.RebornCoin)
        {
            SetRebornCostIcon("fuhuobi_68");
        }
        else if (costType == E_RebornCost.Crystal)
        {
            SetRebornCostIcon("honglanbaoshi_68");
        }
        else if (costType == E_RebornCost.BlueCrystal)
        {
             SetRebornCostIcon("lanseshuijing_68");
        }
        else if (costType == E_RebornCost.RedCryStal)
        {
            SetRebornCostIcon("hongseshuijing_68");
        }

        m_accesssor.m_cur_RebornCoin.text = curCoin.ToString();
        // The needed amount turns red only when it exceeds the current one: 2 owned and 5 needed
        // shows red, while 5 and 5 stays white.
        m_accesssor.m_need_RebornCoin.color = needCoin > curCoin ? Color.red : Color.white;
        m_accesssor.m_need_RebornCoin.text = needCoin.ToString();
    }

    private void SetRebornCostIcon(string name)
    {
        m_accesssor.m_curicon.spriteName = name;
        m_accesssor.m_needicon.spriteName = name;
    }

    /// <summary>
    /// 重生
    /// </summary>
    private void RebornBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().ConfirmReborn(true);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    private void ExitBtnOnClick()
    {
        // For a golden castle guarder this does nothing, so neither the button nor the countdown's
        // end takes them out of the level.
        if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && GameInfo.Instance().IsGoldenGuarder)
        {
        }
        else
        {
            GUIGlobalEventHandler.Instance().ExitLevelAfterDead();
        }
    }
    /// <summary>
    /// 倒计时时间到 自动点击退出游戏
    /// </summary>
	public void SetRebornType(E_RebornType type, uint uCountDownTime = 20)
    {
		// Ignored unless the panel is shown and active.
		if (!IsShowAndActive())
		    return;

		E_RebornType realType = type;
		UILabel countDownLabel = m_accesssor.m_remain_TimeLabel;

		// A golden castle guarder is handled as Union and sends no system-power request. Everyone
		// else sends it, and its reply fills the failure quick menu.
		if (GameInfo.Instance().LevelType == ELevelType.GoldenCastle && GameInfo.Instance().IsGoldenGuarder)
		{
			realType = E_RebornType.Union;
		}
		else
		{
			GUIGlobalEventHandler.Instance().AllSystemPowerReq();
		}

        // Types other than Ectype and Union keep the default countdown label and get no finish
        // action below.
        switch (realType)
        {
            case E_RebornType.Ectype:
                GUIHelper.ShowActive(m_accesssor.m_worldUnionCountRoot, false);
                break;
            case E_RebornType.Union:
                GUIHelper.ShowActive(m_accesssor.m_tranTimeInfo, false);
                HideReturnTowenBtn();
                countDownLabel = m_accesssor.m_worldUnionCountLabel;
                break;
            default:
                break;
        }

		// Starts the countdown on the chosen label, 20 seconds unless another value is given.
		TimeCoolDown tc = TimeCoolDown.Begin(countDownLabel, uCountDownTime);
		tc.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
		tc.eventReceiver = gameObject;

		if (realType == E_RebornType.Ectype)
		{
			tc.OnFinish = ExitBtnOnClick;// game end
		}
		else if (realType == E_RebornType.Union)
		{
			// Union revives automatically when time runs out, passing false where the revive
			// button passes true.
			tc.OnFinish = () =>
			{
				GUIGlobalEventHandler.Instance().ConfirmReborn(false);
			};
		}
    }

    private void HideReturnTowenBtn()
    {
        m_accesssor.m_btnReturnTown.gameObject.SetActive(false);
        // With the return button hidden, the revive button moves to a fixed position and the
        // description switches to a string-table entry.
        m_accesssor.m_btnRebornNow.transform.localPosition = new Vector3(20f, 124.42f, 0f);
        m_accesssor.m_lblRebornDesc.text = GUIHelper.ParseStringTable(1050670);
    }
    
    private void InitMiddleFailureQuick(float[] powerPercents, int totalMaxPower)
    {
        // Attached only once, so further replies are ignored, though a null attach lets a later
        // reply try again. The menu's exit button uses ExitBtnOnClick.
        if (m_FailureMiddleRoot == null)
        {
            m_FailureMiddleRoot = GUIHelper.AttachFailureQuickMenu(m_accesssor.transform);

            if (m_FailureMiddleRoot != null)
            {
                m_FailureMiddleRoot.InitButtons(ExitBtnOnClick, powerPercents);
            }
        }
    }
}
