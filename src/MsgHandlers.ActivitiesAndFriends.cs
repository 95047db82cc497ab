/*
 * Decodes server messages about deaths, the golden hall, branch tasks, operation activities, red
 * envelopes, recharge, friends and escort. Each handler builds a fresh message object, fills it
 * from the receive buffer at the given offset and length, and only then reads its fields. It then
 * pushes the data into shared singletons such as GlobalEvent, GUIGlobalEvent, GameInfo,
 * MyPlayerInfo, GamePayManager or ActorManager. Most handlers only forward fields, but several
 * branch on a result code. Two handlers send a follow-up request whose answer comes back through
 * another handler in this class: a thunder use asks for thunder info, and an opened box asks for
 * box info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MsgHandlers
{
    private static void OnGCMobileMultiPlayerDie(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileMultiPlayerDie oMsg = new GCMobileMultiPlayerDie();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The loop is bounded by diePlayerNum rather than by the array length, so only the first
        // diePlayerNum IDs are read.
        for (int i = 0; i < oMsg.diePlayerNum; i++)
        {
            uint actorId = oMsg.diePlayerIDs[i];
            Actor actor = ActorManager.Instance().FindActor(actorId);

            // The truthiness check on actor guards the ActorType read. Logging does not skip the
            // entry, so a monster that is still alive is killed below like any player.
            if (actor && actor.ActorType == EActorType.Monster)
            {
                Logger.LogError("GCMobileMultiPlayerDie actor is monster.", null);
            }

            // The IsAlive check makes the kill run at most once per actor. An actor that is
            // already dead, or an ID listed twice, gets no second HP subtraction or Die state
            // change.
            if (actor != null && actor.IsAlive)
            {
                // Subtracting the full MaxHP drains any remaining HP before the flag and state are
                // changed, so the health display agrees with the death.
                actor.SubtractHPSync(null, actor.ActorData.MaxHP, -1, ECriticalType.None);
                actor.IsAlive = false;
                actor.ChangeState(EActorState.Die, null);
            }
        }
    }

    private static void OnGCGoldenHall(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGoldenHallInfoRst oMsg = new GCGoldenHallInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The whole reply is cached before the flags and UI events below, so anything the castle
        // update reads already sees the new hall data.
        GameInfo.Instance().GoldenHallInfo = oMsg;
        // Zero is tested first, so an unguarded hall never counts as guarded by the player, even
        // if the local union ID is also 0. For example, guardUnionID 0 gives false, guardUnionID
        // equal to the player's union ID gives true, and any other ID gives false.
        if (oMsg.goldenHallInfo.guardUnionID == 0)
        {
            GameInfo.Instance().IsGoldenGuarder = false;
        }
        else if (oMsg.goldenHallInfo.guardUnionID == UnionManager.Instance().GetUnionID())
        {
            GameInfo.Instance().IsGoldenGuarder = true;
        }
        else
        {
            GameInfo.Instance().IsGoldenGuarder = false;
        }
        // The guard ID is stored in every branch, including 0, so it always mirrors the last
        // reply.
        GameInfo.Instance().CurrentGoldenGuarderID = oMsg.goldenHallInfo.guardUnionID;

        GUIGlobalEvent.Instance().GlobalCastleDateUpdate();
        // The city view is refreshed only when a city state instance exists. Outside the city,
        // only the cached data and the global castle event are updated.
        if (GameStateCity.Instance() != null)
        {
            GameStateCity.Instance().ShowGoldenCastleCity();
        }
    }

    private static void OnGcGoldenHallFightEnd(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGoldenHallFightEnd oMsg = new GCGoldenHallFightEnd();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole decoded message is handed on, so listeners read the fight-end fields
        // themselves.
        GlobalEvent.Instance().GoldenHallFightEnd(oMsg);
    }

    private static void OnGoldenHallUseThunderRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGoldenHallUseThunderRst oMsg = new GCGoldenHallUseThunderRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The fields of the use result are not read. Every reply triggers a new thunder info
        // request, and its answer arrives in OnGoldenHallThunderInfoRst, which sends the remaining
        // uses and damage info to listeners.
        NetworkProxy.SendGoldenHallThunderInfoReq();
    }

    private static void OnGoldenHallThunderInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGoldenHallThunderInfoRst oMsg = new GCGoldenHallThunderInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GoldenHallThunderInfoRst(oMsg.canUseThunderTimes, oMsg.thunderDmgInfo);
    }

   private static void OnGC_RefreshBalanceRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRefreshBalanceRst oMsg = new GCRefreshBalanceRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The balance callback runs only when the code equals 69600 and the SDK manager instance
        // passes its truthiness check. Any other code is dropped without feedback.
        if(oMsg.errorCode == 69600u&&SDKManager_Tw.instance)
        {
            SDKManager_Tw.instance.OnRefreshBalanceRst();
        }
    }
	
    private static void OnGC_GetBranchTaskRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetBranchTaskRst oMsg = new GCGetBranchTaskRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        GlobalEvent.Instance().GetBranchTaskRst(oMsg.branchTaskInfo);
    }

    private static void OnGC_PickBranchTaskRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPickBranchTaskRewardRst oMsg = new GCPickBranchTaskRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // Only the OK case raises the reward event with the task type. Every listed failure code
        // shows the operation message for the raw result. A code not listed here falls through the
        // switch with no event and no message.
        switch ((EBranchTaskRst)oMsg.rst)
        {
            case EBranchTaskRst.EBranchTask_OK:
                GlobalEvent.Instance().PickBranchTaskRewardRst(oMsg.btType);
                break;

            case EBranchTaskRst.EBranchTask_NO_ENOUGH_SPACE:
                Helper.showOpMsg(oMsg.rst);
                break;

            case EBranchTaskRst.EBranchTask_TASK_TYPE_INVALID:
            case EBranchTaskRst.EBranchTask_CANNOT_PICK:
            case EBranchTaskRst.EBranchTask_HAVE_PICKED:
            case EBranchTaskRst.EBranchTask_RESOURCE_OVERFLOW:
                Helper.showOpMsg(oMsg.rst);
                break;
        }
    }

    private static void OnGC_BranhTaskChangeNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBranchTaskChangeNtf oMsg = new GCBranchTaskChangeNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The task type and its new value are sent to listeners as they are, with no local state
        // kept here.
        GlobalEvent.Instance().BranhTaskChangeNtf(oMsg.btType, oMsg.newVal);
    }

	static void OnGCQueryRoleVipLvRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
		GCQueryRoleVipLvRst oMsg = new GCQueryRoleVipLvRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		
			GlobalEvent.Instance().OnRequestRoleVipInfo(oMsg.datas);
	}
	
	
    static void OnGCAccountServerNotiClient(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAccountServerNotiClient oMsg = new GCAccountServerNotiClient();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Trailing unused bytes from the fixed-size server string are stripped first, so the three
        // fields below all get the trimmed text.
        string account = GUIHelper.RemoveServerStringEndUnUseByte(oMsg.account);
        MyPlayerInfo.Instance().XiGuaUid = account;
        MyPlayerInfo.Instance().Account = account;
        // Replace removes every occurrence of the prefix, not just a leading one. For example,
        // "360__abc" becomes "abc", and an account without the prefix is stored unchanged.
        MyPlayerInfo.Instance().QihooUid = account.Replace("360__", string.Empty);

        // This assigns the trimmed value again, so Account keeps the trimmed text.
        MyPlayerInfo.Instance().Account = account;
    }

    private static void OnGetOperationActionTaskInfoRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOperationActionTaskInfoRes oMsg = new GCGetOperationActionTaskInfoRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetOperationActionTaskInfoRes(oMsg.allActionTask);
    }

    private static void OnGetOperationActionTaskInfoEndRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOperationActionTaskInfoEndRes oMsg = new GCGetOperationActionTaskInfoEndRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The end flag and the deposit fund type arrive together, so listeners can tell which
        // fund's task list finished.
        GlobalEvent.Instance().GetOperationActionTaskInfoEndRes(oMsg.end,oMsg.depositFundType);
    }

    private static void OnGetOperationActionTaskInfoInThePlayerRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOperationActionTaskInfoInThePlayerRes oMsg = new GCGetOperationActionTaskInfoInThePlayerRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetOperationActionTaskInfoInThePlayerRes(oMsg.allActionTask);
    }

    private static void OnGetOperationActionTaskInfoInConfigRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOperationActionTaskInfoInConfigRes oMsg = new GCGetOperationActionTaskInfoInConfigRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetOperationActionTaskInfoInConfigRes(oMsg.allActionTask);
    }

    private static void OnGetOperationActionTaskAwardRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOperationActionTaskAwardRes oMsg = new GCGetOperationActionTaskAwardRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the result code is forwarded; what to show for each code is decided by the
        // listener.
        GlobalEvent.Instance().GetOperationActionTaskAwardRes(oMsg.resCode);
    }

    private static void OnGetRechargePointExchangeInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetRechargePointExchangeInfoRst oMsg = new GCGetRechargePointExchangeInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetGetRechargePointExchangeInfoRst(oMsg.activityInfo,oMsg.playerInfo);
    }

    private static void OnGetRechargePointExchangeItemRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRechargePointExchangeItemRst oMsg = new GCRechargePointExchangeItemRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the player part of the exchange reply is forwarded; activity info comes through
        // OnGetRechargePointExchangeInfoRst above.
        GlobalEvent.Instance().SetGetRechargePointExchangeItemRstDelegate(oMsg.playerInfo);
    }

    private static void OnDepositFundRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCDepositFundRes oMsg = new GCDepositFundRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().DepositFundRes(oMsg.resCode);
    }

    private static void OnGCGiftActiveCodeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGiftActiveCodeRst oMsg = new GCGiftActiveCodeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The error code goes to the operation message helper whatever its value, so success and
        // failure both end in a message lookup.
        Helper.showOpMsg(oMsg.errorCode);
    }

    private static void OnMobileNormalRedEnvelopeRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileNormalRedEnvelopeRes oMsg = new GCMobileNormalRedEnvelopeRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetNormalRedEnvelopeRes(oMsg.baseInfo);
    }

    private static void OnMobileRedEnvelopeInfoInPlayerRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRedEnvelopeInfoInPlayerRes oMsg = new GCMobileRedEnvelopeInfoInPlayerRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetRedEnvelopeInfoInPlayerRes(oMsg.redEnvelopeInfo);
    }

    private static void OnSaveMobileRedEnvelopeRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCSaveMobileRedEnvelopeRes oMsg = new GCSaveMobileRedEnvelopeRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The tag ID lets listeners match this result to the envelope it belongs to, together with
        // its new status and result code.
        GlobalEvent.Instance().SaveRedEnvelopeRes(oMsg.tagID, oMsg.redEnvelopeStatusType, oMsg.result);
    }

    private static void OnGetMobileRedEnvelopeRewardRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetMobileRedEnvelopeRewardRes oMsg = new GCGetMobileRedEnvelopeRewardRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // This uses the same argument layout as the save result above, but a separate event for
        // claiming the reward.
        GlobalEvent.Instance().GetRedEnvelopeRewardRes(oMsg.tagID, oMsg.redEnvelopeStatusType, oMsg.result);
    }

    private static void OnGCCarnivalGetTaskListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCarnivalGetTaskListRst oMsg = new GCCarnivalGetTaskListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The carnival handlers hand over whole decoded messages, so their fields are read by the
        // listeners.
        GlobalEvent.Instance().CarnivalGetTaskListRst(oMsg);
    }

    private static void OnGCCarnivalGetRoleTaskInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCarnivalGetRoleTaskInfoRst oMsg = new GCCarnivalGetRoleTaskInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CarnivalGetTaskListInfoRst(oMsg);
    }

    private static void OnGCCarnivalRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCarnivalRewardRst oMsg = new GCCarnivalRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CarnivalRewardRst(oMsg);
    }

    // 获取限定购买道具信息
    private static void OnGCGetPurcharseLimitItem(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetPurcharseLimitItem oMsg = new GCGetPurcharseLimitItem();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetPurcharseLimiItem(oMsg.tagName, oMsg.item, oMsg.isFirstDay);
    }

    // 接受限定购买道具信息
    private static void OnGCRevPurcharseItem(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRevPurcharseItem oMsg = new GCRevPurcharseItem();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		GlobalEvent.Instance().BuyLimitUseBlueCrystalRst(oMsg.result);
    }

    // 购买月卡
    private static void OnGCBuyMonthCardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBuyMonthCardRst oMsg = new GCBuyMonthCardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
    }

    private static void OnGC_OpenValueableBoxInfoRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCOpenValueableBoxInfoRes oMsg = new GCOpenValueableBoxInfoRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().OpenValueableBoxInfoRes(oMsg.nextClickTime,oMsg.todayOpenTimes);
    }

    private static void OnGC_OpenValueableBoxRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCOpenValueableBoxRes oMsg = new GCOpenValueableBoxRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only a result of 81000 updates anything. Then the drawn items are forwarded first, and a
        // box info request is sent so that nextClickTime and todayOpenTimes refresh through
        // OnGC_OpenValueableBoxInfoRes. Any other result is ignored here.
        if(oMsg.result == 81000)
        {
            GlobalEvent.Instance().GetValueableBoxRes(oMsg.itemList);
            NetworkProxy.sendOnOpenValueableBoxInfoReq();
        }
    }

    //广播
    private static void OnGC_OpenValueableBoxBroadcast(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCOpenValueableBoxBroadcastRes oMsg = new GCOpenValueableBoxBroadcastRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The broadcast list is forwarded without filtering, so it may describe other players'
        // boxes as well as the player's own.
        GlobalEvent.Instance().OpenValueableBoxBroadcast(oMsg.broadcastList);
    }

    private static void SetTalkingData(int type, int value, E_StoreCurrency currency)
    {
        // The table holds 64 category labels, indexed by type from 0 to 63. Index 0 is the
        // fallback label.
        string[] types = new string[]
        {
            "其他",
            "装备强化 ok", 
            "占星 ok", 
            "世界BOSS祈福 ok",
            "排位赛祈福 ok",
            "骑士团捐献", 
            "商城",
            "无尽之塔祈福",
            "深渊", 
            "寄售",
            "恶魔广场",
            "翅膀升级",
            "扫荡",
            "怪物掉落",
            "副本结束",
            "邮件领取",
            "装备洗炼",
            "装备分解",
            "宝石合成",
            "引导完成",
            "排位赛每日奖励",
            "排位赛挑战胜利",
            "宠魂抽取",
            "物品强化奖励",
            "每日任务",
            "挖矿",
            "卖出物品",
            "任务",
            "血色城堡",
            "副本预分配",
            "使用物品",
            "战魂殿奖励",
            "装备合成",
            "黄金宝盒抽奖",
            "王城",
            "无尽之塔",
            "玛雅",
            "排位赛挑战至尊",
            "玩家复活", 
            "宠魂开启",
            "排位赛挑战cd重置",
            "排位赛挑战次数重置",
            "增加体力值",
            "增加副本挑战次数",
            "解锁技能",
            "解锁背包格子",
            "进副本消耗",
            "打孔",
            "镶嵌宝石",
            "卸下宝石",
            "宝石合成",
            "副本",
            "签到",
            "等级奖励",
            "全局事件奖励",
            "成就奖励",
            "在线奖励",
            "vip奖励",
            "放入战魂殿",
            "翅膀激活",
            "宠物激活",
			"宠物进化",
			"首充奖励",
			"至尊福利奖励"
        };

        string key = string.Empty;
        string currencyString = string.Empty;
        // A currency outside the three cases leaves currencyString empty, so the key then starts
        // with the separator space.
        switch (currency)
        {
            case E_StoreCurrency.Gold:
                currencyString = "金币 ";
                break;
            case E_StoreCurrency.RedCryStal:
                currencyString = "红钻 ";
                break;
            case E_StoreCurrency.BlueCryStal:
                currencyString = "蓝钻 ";
                break;
        }
        // A negative or too-large type falls back to label 0 instead of indexing out of range. For
        // example, type -1 or 64 both use types[0], while type 2 uses types[2].
        if (type < 0 || type >= types.Length)
        {
            // Each currency string already ends in a space and the format adds another. So Gold
            // with type 2 gives "金币", two spaces, then the label "占星 ok".
            key = string.Format("{0} {1}", currencyString, types[0]);
        }
        else
        {
            key = string.Format("{0} {1}", currencyString, types[type]);
        }
        // Only the sign of value is tested; zero matches neither branch.
        if (value > 0)
        {
        }
        else if (value < 0)
        {
        }
    }

    private static void SetCurrencyGold(int type, int value)
    {
        // This is the same 64-label table as in SetTalkingData, with the same index meaning.
        string[] types = new string[]
        {
            "其他",
            "装备强化 ok", 
            "占星 ok", 
            "世界BOSS祈福 ok",
            "排位赛祈福 ok",
            "骑士团捐献", 
            "商城",
            "无尽之塔祈福",
            "深渊", 
            "寄售",
            "恶魔广场",
            "翅膀升级",
            "扫荡",
            "怪物掉落",
            "副本结束",
            "邮件领取",
            "装备洗炼",
            "装备分解",
            "宝石合成",
            "引导完成",
            "排位赛每日奖励",
            "排位赛挑战胜利",
            "宠魂抽取",
            "物品强化奖励",
            "每日任务",
            "挖矿",
            "卖出物品",
            "任务",
            "血色城堡",
            "副本预分配",
            "使用物品",
            "战魂殿奖励",
            "装备合成",
            "黄金宝盒抽奖",
            "王城",
            "无尽之塔",
            "玛雅",
            "排位赛挑战至尊",
            "玩家复活", 
            "宠魂开启",
            "排位赛挑战cd重置",
            "排位赛挑战次数重置",
            "增加体力值",
            "增加副本挑战次数",
            "解锁技能",
            "解锁背包格子",
            "进副本消耗",
            "打孔",
            "镶嵌宝石",
            "卸下宝石",
            "宝石合成",
            "副本",
            "签到",
            "等级奖励",
            "全局事件奖励",
            "成就奖励",
            "在线奖励",
            "vip奖励",
            "放入战魂殿",
            "翅膀激活",
            "宠物激活",
			"宠物进化",
			"首充奖励",
			"至尊福利奖励"
        };
        string key = string.Empty;
        // Unlike the currency strings in SetTalkingData, this one has no trailing space, so the
        // key has exactly one space before the label.
        string currency = "金币";

        // As in SetTalkingData, a type outside 0 to 63 falls back to types[0].
        if (type < 0 || type >= types.Length)
        {
            key = string.Format("{0} {1}", currency, types[0]);
        }
        else
        {
            key = string.Format("{0} {1}", currency, types[type]);
        }

        Dictionary<string, object> param = new Dictionary<string, object>();
        // Add throws on a duplicate key, but this dictionary is new and gets a single entry, so
        // that cannot happen here.
        param.Add(key, value);
    }

    private static void OnGC_MobileCopyPlayerRagePoint(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCopyPlayerRagePoint oMsg = new GCMobileCopyPlayerRagePoint();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The rage update applies only to the locally controlled player; other actors in the copy
        // are not touched.
        Actor actor = ActorManager.Instance().GetLocalControlPlayer();

        if (actor)
        {
            // The server value replaces the local rage value outright instead of being added to
            // it.
            actor.ActorData.Rage = (int)oMsg.ragePoint;
            
            // The fill amount is given as the rage value against a fixed maximum of 100.
            GUIGlobalEvent.Instance().RefreshEXFillAmount(actor.ActorData.Rage, 100);
            
            // The EX button is active only at exactly 100. For example, rage 99 and rage 120 both
            // leave it inactive, and 100 enables it.
            if (actor.ActorData.Rage == 100)
            {
                GUIGlobalEvent.Instance().ActiveEXButton(true);
            }
            else
            {
                GUIGlobalEvent.Instance().ActiveEXButton(false);
            }
        }
    }

    private static void OnGCGetRechargeListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetRechargeListRst oMsg = new GCGetRechargeListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // Only the first validEleNum entries are valid; any later slots in rechargeList are not
        // read.
        for (int i = 0; i < oMsg.validEleNum; ++i)
        {
            GamePayManager.Instance().updatepaydata(oMsg.rechargeList[i]);
        }
        // The list event is raised once, after every entry has been passed to the pay manager, so
        // listeners see the complete updated list.
        GlobalEvent.Instance().OnRechargeListUpdate();
    }

    private static void OnGCGetRechargeSysInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetRechargeSysInfoRst oMsg = new GCGetRechargeSysInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // The recharge info and both pick flags are stored before the events fire, so every
        // listener below reads the updated state.
        GamePayManager.Instance().updateRechargeInfo(oMsg.rechargeInfo, oMsg.firstRechargePickFlags, oMsg.monthCardPickFlag);
        GlobalEvent.Instance().OnRechargeSysInfoRst();
        // These three UI events fire on every system info reply, not only after a purchase or
        // pick, so their handlers must tolerate running when nothing changed.
        GUIGlobalEvent.Instance().BuyMonthCardSuccess();
        GUIGlobalEvent.Instance().PickMonthCardRewardSuccess();
        GUIGlobalEvent.Instance().PickFristRechargeRewardSuccess();
    }

    private static void OnPickMonthCardRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPickMonthCardRewardRst oMsg = new GCPickMonthCardRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // Only error code 0 counts as success here. The recharge list is fetched again, so the
        // picked reward shows as taken, and then the success event is raised. A non-zero code does
        // nothing.
        if(oMsg.errorCode == 0)
        {
            GamePayManager.Instance().getRechargeList();
            GlobalEvent.Instance().PickRechargeRewardCuccessful();
        }
    }

    private static void OnGCPickFristRechargeRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPickFristRechargeRewardRst oMsg = new GCPickFristRechargeRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // This runs the same success path as the month card pick, sharing the success event, so
        // listeners cannot tell which reward was picked from the event alone.
        if (oMsg.errorCode == 0)
        {
            GamePayManager.Instance().getRechargeList();

            GlobalEvent.Instance().PickRechargeRewardCuccessful();
        }
    }

    private static void OnGC_RechargeProductInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRechargeProductInfoRst oMsg = new GCRechargeProductInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The pay manager gets the product list even when no regional SDK manager exists.
        GamePayManager.Instance().m_ProductInfoList = oMsg.productInfoList;
        // The SDK manager instance may be null, so the product list is handed to it only when it
        // exists.
        if (KoreaSdkManager.Instance != null)
        {
            KoreaSdkManager.Instance.GoogleProductInfo = oMsg.productInfoList;
        }
    }
    private static void OnGC_RechargeSuccessInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRechargeSuccessInfoNoti oMsg = new GCRechargeSuccessInfoNoti();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole notification is passed on; the pay manager decides how to apply the recharge.
        GamePayManager.Instance().HandleRechargeSuccessNoti(oMsg);
    }

    private static void OnGCQueryRankCenterTokenRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCQueryRankCenterTokenRst oMsg = new GCQueryRankCenterTokenRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // The error code, player UID, token and URL are forwarded together, so the listener checks
        // the code before using the token.
        GlobalEvent.Instance().SetTencentQueryToken(oMsg.errorCode, oMsg.playerUID, oMsg.token, oMsg.url);
    }

    private static void OnGCRankCenterSendHeartRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCRankCenterSendHeartRst oMsg = new GCRankCenterSendHeartRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // The open ID and player UID identify who the heart was sent to, alongside the error code.
        GlobalEvent.Instance().SetTencentSendApRst(oMsg.errorCode, oMsg.openID, oMsg.playerUID);
    }

    private static void OnGCRankCenterRecvHeartRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCRankCenterRecvHeartRst oMsg = new GCRankCenterRecvHeartRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        GlobalEvent.Instance().SetTencentRcvApRst(oMsg);
    }

    private static void OnGCGetFriendRecvAPInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetFriendRecvAPInfoRst oMsg = new GCGetFriendRecvAPInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetGetFriendRecvAPInfo(oMsg.recvInfo);
    }

    private static void OnGCFriendSendAPRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCFriendSendAPRst oMsg = new GCFriendSendAPRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Send replies carry no received amount, so 0 is passed. The single and batch send
        // handlers and both receive handlers all report through the same callback.
        GlobalEvent.Instance().SetOnGCFriendAPRst(oMsg.errorCode, 0);
    }

    private static void OnGCFriendRecvAPRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCFriendRecvAPRst oMsg = new GCFriendRecvAPRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Receive replies pass recvAPNum, so the shared callback can show how much AP was gained.
        GlobalEvent.Instance().SetOnGCFriendAPRst(oMsg.errorCode, oMsg.recvAPNum);
    }

    private static void OnGCFriendBatchSendAPRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCFriendBatchSendAPRst oMsg = new GCFriendBatchSendAPRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetOnGCFriendAPRst(oMsg.errorCode, 0);
    }

    private static void OnGCFriendBatchRecvAPRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCFriendBatchRecvAPRst oMsg = new GCFriendBatchRecvAPRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // This is the batch counterpart of the single receive handler above, using the same
        // callback and argument layout.
        GlobalEvent.Instance().SetOnGCFriendAPRst(oMsg.errorCode, oMsg.recvAPNum);
    }

    private static void OnGCQueryRecvHeartInfoRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCQueryRecvHeartInfoRst oMsg = new GCQueryRecvHeartInfoRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // Used and total times are passed separately, so the listener can work out how many
        // receives remain.
        GlobalEvent.Instance().SetRcvHeartTimes(oMsg.usedTimes, oMsg.totalTimes);
    }

    private static void OnGCGetFriendListRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCGetFriendListRst oMsg = new GCGetFriendListRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // The friend handlers forward whole decoded messages; the listeners read the result codes
        // and lists.
        GlobalEvent.Instance().SetGCGetFriendListRst(oMsg);
    }

    private static void OnGCGetFriendInviteListRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCGetFriendInviteListRst oMsg = new GCGetFriendInviteListRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        GlobalEvent.Instance().SetGCGetFriendInviteListRst(oMsg);
    }

    private static void OnGCAddFriendRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCAddFriendRst oMsg = new GCAddFriendRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        GlobalEvent.Instance().SetGCAddFriendRst(oMsg);
    }

    private static void OnGCAgreeFriendRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCAgreeFriendRst oMsg = new GCAgreeFriendRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        GlobalEvent.Instance().SetGCAgreeFriendRst(oMsg);
    }

    private static void OnGCDelFriendRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCDelFriendRst oMsg = new GCDelFriendRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        GlobalEvent.Instance().SetGCDelFriendRst(oMsg);
    }

    private static void OnGCGetFriendDetailInfoRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCGetFriendDetailInfoRst oMsg = new GCGetFriendDetailInfoRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // Only the remote info and signet list are forwarded from the detail reply.
        GlobalEvent.Instance().SetGCGetFriendDetailInfoRst(oMsg.remoteInfo,oMsg.signetList);
    }

    private static void OnGCTssClientReportRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCTssClientReportRst oMsg = new GCTssClientReportRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // The data buffer is forwarded with its length, since only the first len bytes are
        // meaningful.
        GlobalEvent.Instance().TssClientReportRst(oMsg.data,oMsg.len);
    }

    private static void OnGCTssClientReportEndRst(MComm inMComm, byte[] rcvBuf, int buffOffset, ushort msgLen)
    {
        GCTssClientReportEndRst oMsg = new GCTssClientReportEndRst();
        oMsg.FromByteArray(rcvBuf, buffOffset, msgLen);
        // This end message carries no payload and only signals that the report sequence finished.
        GlobalEvent.Instance().TssClientReportEndRst();
    }

	private static void OnGCMobileDrawGoldenHallBoxRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
		GCMobileDrawGoldenHallBoxRst oMsg = new GCMobileDrawGoldenHallBoxRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		GlobalEvent.Instance().SetGoldenHallBoxRst(oMsg);
	}

    private static void OnGCMobileGoldenHallBoxBaseInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
		GCMobileGoldenHallBoxBaseInfoRst oMsg = new GCMobileGoldenHallBoxBaseInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		// The whole base info message goes to the left-times setter.
		GlobalEvent.Instance().SetGoldHallLeftTimes(oMsg);
	}

    private static void OnGC_MOBILE_RandPickEvent(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRandPickEvent oMsg = new GCMobileRandPickEvent();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // This message goes to GamePlayEvent instead of GlobalEvent.
        GamePlayEvent.Instance().ClearingDrawACardRst(oMsg);
    }

    /// <summary>
    /// The escort handlers are public, take msgLen as int and return a bool, unlike the other
    /// handlers here. Both always return true after handling.
    /// </summary>
    public static bool OnGetSelfEscortInfoRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetSelfEscortInfoRst oMsg = new GCGetSelfEscortInfoRst();
        oMsg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().GetSelfEscortInfoRst(oMsg.selfEscortData);
        return true;
    }

    public static bool OnSelectEscortRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCSelectEscortRst oMsg = new GCSelectEscortRst();
        oMsg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Only a result of 82000 forwards the crystal flag and escort ID. Any other result logs a
        // warning and shows the operation message for that code.
        if (oMsg.rst == 82000)
        {
            GlobalEvent.Instance().SelectEscortRst(oMsg.isCrystalEscort, oMsg.escortId);
        }
        else
        {
            // The logging flag is checked before string.Format, so the message is only formatted
            // when logging is enabled.
            if (Logger.ms_bEnabled)
                Logger.LogWarning(string.Format("GCSelectEscortRst : rst = {0}",oMsg.rst));
            Helper.showOpMsg(oMsg.rst);
        }
        return true;
    }
}
