using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's VIP level, recharge total and taken VIP rewards, as GCMobileVipInfo hands them,
/// and the VIP levels of other roles asked for by CGQueryRoleVipLvReq.
/// </summary>
public class VipManager
{
    private const int QUERY_SLOTS = 10;
    // GCMobileVipPickRewardRst's rst: 1 taken, 2 no such gift, 3 VIP level too low, 4 not due; the
    // message each shows (string ids).
    private const int PICK_TAKEN = 1;
    private static readonly int[] PICK_MESSAGES = { 0, 1082001, 1082002, 1082003, 1082004 };

    private static VipManager m_instance;

    public static VipManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new VipManager();
        }
        return m_instance;
    }

    private VipData m_vipData;
    // the VIP level the screen shows, and whether its detail panel shows the daily gift
    private int m_showLevel;
    private bool m_showDaily;

    VipManager()
    {
        GlobalEvent.Instance().OnMobileVipInfoDelegate += OnMobileVipInfo;
        GlobalEvent.Instance().OnMobileVipPickRewardRstDelegate += OnPickRewardRst;
        GUIGlobalEventHandler.Instance().OnNextVipShowDelegate += () => ShowLevel(m_showLevel + 1);
        GUIGlobalEventHandler.Instance().OnPreviousVipShowDelegate += () => ShowLevel(m_showLevel - 1);
        GUIGlobalEventHandler.Instance().OnCloseVipUIDelegate += OnExit;
        GUIGlobalEventHandler.Instance().OnRechargeVipDelegate += () => GamePayManager.Instance().ShowPayUI();
        GUIGlobalEventHandler.Instance().OnOpenVipSencondViewDelegate += OpenSecondView;
        GUIGlobalEventHandler.Instance().OnGetVipRewardDelegate += GetReward;
    }

    // Until the first GCMobileVipInfo arrives the role's detail info tells the level.
    public uint VipLevel
    {
        get
        {
            if (m_vipData != null)
            {
                return m_vipData.vipLevel;
            }
            AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
            return asset != null ? asset.vip_lvl : 0;
        }
    }

    public uint TotalRecharge
    {
        get
        {
            if (m_vipData != null)
            {
                return m_vipData.totalRecharge;
            }
            AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
            return asset != null ? asset.vip_charged : 0;
        }
    }

    void OnMobileVipInfo(VipData data)
    {
        m_vipData = data;
        AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
        if (asset != null)
        {
            asset.vip_lvl = data.vipLevel;
            asset.vip_charged = data.totalRecharge;
        }
        if (ComponentSingleton<VipUI>.Ins.IsShow)
        {
            RefreshVipUI();
        }
    }

    // rewardFlags: bit n set once the reward of VIP level n has been taken.
    public bool IsGet(int level, uint rewardFlags)
    {
        return level >= 0 && level < 32 && (rewardFlags & (1u << level)) != 0;
    }

    // Whether a player of vipLevel may take the (daily) reward of level.
    public bool CanbeGet(uint vipLevel, int level, bool daily, int startVipLevelOfDailyRewards)
    {
        if (vipLevel < level)
        {
            return false;
        }
        return !daily || level >= startVipLevelOfDailyRewards;
    }

    public void OnEnter()
    {
        m_showLevel = (int)VipLevel;
        ComponentSingleton<VipUI>.Ins.Show();
        RefreshVipUI();
    }

    void ShowLevel(int level)
    {
        m_showLevel = Mathf.Clamp(level, 0, VipPlusConfigManager.Const_vipMaxLevel);
        RefreshVipUI();
    }

    // The detail panel of the shown level's one-time or daily gift; its button is on while the
    // gift may be taken.
    void OpenSecondView(bool isDaily)
    {
        m_showDaily = isDaily;
        int giftId = VipPlusConfigManager.Instance().GetIntData(isDaily ? VipPlusConfig.Type.EverydayGift : VipPlusConfig.Type.DisposableGift, m_showLevel);
        uint got = m_vipData == null ? 0 : (isDaily ? m_vipData.getDailyRewards : m_vipData.getRewards);
        int dailyStart = m_vipData != null ? m_vipData.startVipLevelOfDailyRewards : 0;
        bool state = CanbeGet(VipLevel, m_showLevel, isDaily, dailyStart) && !IsGet(m_showLevel, got);
        string title = VipPlusConfigManager.Instance().GetStringData(VipPlusConfig.Type.VipDes, m_showLevel);
        GUIGlobalEvent.Instance().SetSecondVipInfo(title, giftId, state);
    }

    void GetReward()
    {
        CGMobileVipPickRewardReq req = new CGMobileVipPickRewardReq();
        req.vipLevel = (byte)m_showLevel;
        req.isDailyReward = m_showDaily;
        NetworkProxy.SendMsg(req, true, false);
    }

    // A gift taken is marked taken at once (the VIP info that follows says the same); taken or
    // refused, the answer is shown.
    void OnPickRewardRst(byte vipLevel, int rst, bool isDaily)
    {
        if (rst == PICK_TAKEN && m_vipData != null && vipLevel < 32)
        {
            if (isDaily)
            {
                m_vipData.getDailyRewards |= 1u << vipLevel;
            }
            else
            {
                m_vipData.getRewards |= 1u << vipLevel;
            }
            if (ComponentSingleton<VipUI>.Ins.IsShow)
            {
                RefreshVipUI();
            }
        }
        if (rst > 0 && rst < PICK_MESSAGES.Length)
        {
            Helper.showOpMsg(PICK_MESSAGES[rst]);
        }
    }

    public void OnExit()
    {
        ComponentSingleton<VipUI>.Ins.Hide(true);
    }

    void RefreshVipUI()
    {
        uint level = VipLevel;
        bool isMax = level >= VipPlusConfigManager.Const_vipMaxLevel;
        uint nextLevel = isMax ? level : level + 1;
        uint nextValue = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.Experience, (int)nextLevel);
        string des = VipPlusConfigManager.Instance().GetStringData(VipPlusConfig.Type.VipDes, (int)nextLevel);
        GUIGlobalEvent.Instance().RefreshVipBasicInfo(TotalRecharge, nextValue, des, isMax, level, nextLevel);
        uint got = m_vipData != null ? m_vipData.getRewards : 0;
        uint gotDaily = m_vipData != null ? m_vipData.getDailyRewards : 0;
        int dailyStart = m_vipData != null ? m_vipData.startVipLevelOfDailyRewards : 0;
        GUIGlobalEvent.Instance().RefreshVipDetail(m_showLevel, got, gotDaily, dailyStart);
    }

    // Asks the server for the VIP levels of these roles, ten to a request; the replies come back
    // through GUIGlobalEvent's role VIP info event.
    public void RequestPlayerVipInfo(ulong[] roleUIDs)
    {
        if (roleUIDs == null)
        {
            return;
        }
        for (int start = 0; start < roleUIDs.Length; start += QUERY_SLOTS)
        {
            CGQueryRoleVipLvReq req = new CGQueryRoleVipLvReq();
            for (int i = 0; i < QUERY_SLOTS && start + i < roleUIDs.Length; i++)
            {
                req.roleUIDs[i] = roleUIDs[start + i];
            }
            NetworkProxy.SendMsg(req, true, false);
        }
    }

    public VipImage CreateVipImage(GameObject parent, uint level, UIWidget.Pivot pivot, int depth = 10, VipImage.Type type = VipImage.Type.v)
    {
        return VipImage.CreateVipImage(parent, level, pivot, depth, type);
    }
}
