/*
 * Runs the level-failure menu. On init it hides the item popup, adds a black background, hides the
 * boss, one-versus-one and lower roots, and subscribes to the failure-info and system-power
 * events. SetInfo fills the view for the failure type and starts a one-second delay before clicks
 * count. For PVP and Qualify it requests system power, and the response builds a quick menu whose
 * buttons route back to OnModalClick. DestroyMenuProc clears the item-popup flag and removes both
 * subscriptions.
 */
using UnityEngine;
using System.Collections;

public class LevelFailureAccessor : UIAccessorBase
{
    public UnityEngine.Transform m_FailureTitle;
    public UILabel m_rank;
    public UILabel m_hurtReward;
    public UILabel m_rankReward;

    public UILabel m_anawerRewardCount;
    public UISprite m_answerRewardIcon;
    public UISprite m_anawerRewardBg;
    public UnityEngine.Transform m_answerRewardRoot;
    public UnityEngine.Transform m_DownRoot;
    public UnityEngine.Transform m_NormalRoot;   
    public UnityEngine.Transform m_OneVOneRoot;
    public UnityEngine.Transform m_hit;
    public UILabel m_IntergralLabel;
    public UILabel m_dungeonMsg;
    public UnityEngine.Transform m_rewardsRoot;//有关联reborn.x force=3的ui的节点, 主要为了表明失败原因, 因此不需要reborn里的东西
    public UnityEngine.Transform m_BossRoot;
}

public class LevelFailureUI : UILogicBase<LevelFailureUI> 
{
    public enum EType 
    { 
        BOSS, 
        PET, 
        PVP, 
        Qualify, 
        OneVOne,
        DUNGEON,
    };

    /// <summary>
    /// Payload for BOSS and DUNGEON in SetInfo. DUNGEON reads only rank.
    /// </summary>
    public class BossFailureData
    {
        public int rank;
        public int hurtExpReward;
        public int hurtReward;

        public UIItem answerReward;
    }

    /// <summary>
    /// Payload for OneVOne; integral is shown as a plain number.
    /// </summary>
    public class OneVoneFailureData
    {
        public int integral;
    }

    public LevelFailureAccessor m_accessor;

    /// <summary>
    /// Gates OnModalClick. It is false from init until Waiting finishes, one second after SetInfo.
    /// </summary>
    bool canClick = false;
    /// <summary>
    /// Built at most once, by InitMiddleFailureQuick.
    /// </summary>
    FailureMiddleRoot m_FailureMiddleRoot;


    /// <summary>
    /// Created on init; only the PET case disables it.
    /// </summary>
    UISprite m_blackSprite;
	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
        get 
        { 
            return GUIMenuConfig.E_UINameType.MenuLevelFailure;
        }
	}

    protected override GUIMenuConfig.E_UINameType ConflictMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuReborn;
        }
    }


    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if(uiCtrlObj!=null)
        {
            m_accessor = uiCtrlObj.GetComponent<LevelFailureAccessor>();
        }

        // The item popup is hidden and set to skip its queue while this menu is up;
        // DestroyMenuProc clears the flag.
        GetItemUI.Ins.Hide(true);
        GetItemUI.Ins.IsSkipQueue = true;

        canClick = false;

        m_blackSprite = GUIHelper.CreateBlackBG(m_accessor.transform);

        GUIHelper.ShowActive(m_accessor.m_BossRoot, false);
        GUIHelper.ShowActive(m_accessor.m_OneVOneRoot, false);
        GUIHelper.ShowActive(m_accessor.m_DownRoot, false);

        // Removed in DestroyMenuProc with a new delegate of the same target and method. That
        // removes this one because delegate equality compares target and method.
        GUIGlobalEvent.Instance().OnSetBossFairlureInfo += new GUIGlobalEvent.SetBossFairlureInfoDelegate(SetInfo);
        GUISFXHelper.PlaySFXFailure();

		//优化：加快迷你菜单出现的时机
		GUIGlobalEvent.Instance().OnAllSystemPowerPercentsRes += InitMiddleFailureQuick;		
    }

    protected override void DestroyMenuProc()
    {
        GetItemUI.Ins.IsSkipQueue = false;
        GUIGlobalEvent.Instance().OnSetBossFairlureInfo -= new GUIGlobalEvent.SetBossFairlureInfoDelegate(SetInfo);
		GUIGlobalEvent.Instance().OnAllSystemPowerPercentsRes -= InitMiddleFailureQuick;
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Chooses the layout by type. If the BossFailureData cast fails, the BOSS or DUNGEON view is
    /// left unchanged, but the click delay still starts below.
    /// </summary>
    void SetInfo(EType type, object parm)
    {
        if (type == EType.BOSS)
        {
            BossFailureData data = parm as BossFailureData;
            if (data != null)
            {
                GUIHelper.ShowActive(m_accessor.m_DownRoot, true);
                GUIHelper.ShowActive(m_accessor.m_BossRoot, true);
                m_accessor.m_rank.text = data.rank.ToString();
                m_accessor.m_hurtReward.text = data.hurtReward.ToString();
                m_accessor.m_rankReward.text = data.hurtExpReward.ToString();
            }
        }    
        else if(type == EType.DUNGEON)
        {
            BossFailureData data = parm as BossFailureData;
            if (data != null)
            {
                GUIHelper.ShowActive(m_accessor.m_DownRoot, true);
                GUIHelper.ShowActive(m_accessor.m_BossRoot, true);
                // Dungeon reuses the boss root but hides the reward part and the hit node, leaving
                // only rank and a table message.
                GUIHelper.ShowActive(m_accessor.m_rewardsRoot, false);
                GUIHelper.ShowActive(m_accessor.m_hit, false);
                m_accessor.m_dungeonMsg.text = GUIHelper.ParseStringTable(1042001);//1042001失败
                m_accessor.m_rank.text = data.rank.ToString();
            }
        }	
        else if( type == EType.OneVOne )
        {
            OneVoneFailureData data = parm as OneVoneFailureData;
            GUIHelper.ShowActive(m_accessor.m_DownRoot, true);
            GUIHelper.ShowActive(m_accessor.m_OneVOneRoot, true);
            m_accessor.m_IntergralLabel.text = data.integral.ToString();
        }
        else if (type == EType.PET)
        {
            if(m_blackSprite != null)
            {
                m_blackSprite.enabled = false;
            }
        }
        else
        {
            // PVP and Qualify land here. The title is hidden, and the power request below is what
            // leads to InitMiddleFailureQuick.
            GUIHelper.ShowActive(m_accessor.m_FailureTitle, false);
            GUIGlobalEventHandler.Instance().AllSystemPowerReq();//上级复活菜单会view这个api, 所以不怕没有调用这个api
        }
        // Every type reaches this line, so each SetInfo call starts its own one-second timer.
        StartCoroutine(Waiting());
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(1f);
        canClick = true;
    }

    /// <summary>
    /// Given to the quick menu's buttons. Clicks before the delay ends do nothing.
    /// </summary>
    void OnModalClick()
    {
        if (canClick)
        {
            GUIGlobalEventHandler.Instance().BossFairlureCallBack();
        }
    }

    /// <summary>
    /// Handles the power-percent response by attaching the quick menu under m_NormalRoot, but only
    /// the first time, so later responses are ignored. If the attach returns null, the field stays
    /// null and the next response tries again.
    /// </summary>
    void InitMiddleFailureQuick(float[] powerPercents, int totalMaxPower)
    {
        if (m_FailureMiddleRoot == null)
        {
            m_FailureMiddleRoot = GUIHelper.AttachFailureQuickMenu(m_accessor.m_NormalRoot);
            if (m_FailureMiddleRoot != null)
            {
                m_FailureMiddleRoot.InitButtons(OnModalClick, powerPercents);
            }
        }
    }
}
