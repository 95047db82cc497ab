// MsgHandlers.cs

using UnityEngine;
using UnityEngine.SocialPlatforms;

public partial class MsgHandlers
{
	/// <summary>
	/// Decodes server replies and notices for escort and plunder, item exchange, supplication, gold
	/// tree, titles, union buffs, transformation, cross battle, MOL payment and daily activeness.
	/// Each handler creates a fresh message object and fills it with FromByteArray from the buffer
	/// slice at the given offset and length. It then passes the whole message, or some of its
	/// fields, to a GlobalEvent or GamePlayEvent singleton, a UI singleton or player state. inMComm
	/// is never read. Where a result code is checked, only the success value reaches the listener,
	/// and other codes go to Helper.showOpMsg; the bool handlers return true on every path.
	/// </summary>
	public static bool OnCancelSelectEscortRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCCancelSelectEscortRst msg = new GCCancelSelectEscortRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().CancelSelectEscortRst(msg.escortId);
		return true;
	}


	/// <summary>
	/// Only canBePlunderList reaches the listener, and no result code is checked, so the list is
	/// forwarded exactly as decoded.
	/// </summary>
	public static bool OnGetCanBePlunderListRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCGetCanBePlunderListRst msg = new GCGetCanBePlunderListRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().GetCanBePlunderListRst(msg.canBePlunderList);
		return true;
	}


	/// <summary>
	/// Unlike the neighbouring escort handlers, this one passes the whole decoded message object
	/// on, so the listener reads the fields itself.
	/// </summary>
	public static bool OnGetPlunderEscortInfoRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCGetPlunderEscortInfoRst msg = new GCGetPlunderEscortInfoRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().GetPlunderEscortInfoRst(msg);
		return true;
	}


	/// <summary>
	/// Four fields are forwarded in this order: gateSrvTick, escortDurationTime, goblingsTotalHurt,
	/// carrierTotalHurt; the listener's parameters have to line up with that order.
	/// </summary>
	public static bool OnEscortObjChangeNtf(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCEscortObjChangeNtf msg = new GCEscortObjChangeNtf();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().EscortObjChangeNtf(msg.gateSrvTick, msg.escortDurationTime, msg.goblingsTotalHurt, msg.carrierTotalHurt);
		return true;
	}


	/// <summary>
	/// result, exp and gold are passed straight through, and no result value is interpreted here.
	/// </summary>
	public static bool OnEscortResultNtf(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCEscortResultNtf msg = new GCEscortResultNtf();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().EscortResultNtf(msg.result, msg.exp, msg.gold);
		return true;
	}


	public static bool OnPickEscortProgressRewardRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCPickEscortProgressRewardRst msg = new GCPickEscortProgressRewardRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Only the success code forwards progressId; every other code logs a warning and shows the
        // operation message for that code, and the listener is not called.
        if (msg.rst == (int)EPickEscortProgressRewardRst.EPickEscortProgressRewardRst_SUCCESS)
        {
            GlobalEvent.Instance().PickEscortProgressRewardRst(msg.progressId);
        }
        else
        {
            // A RELEASED result also sends a new request for the plunder list through
            // NetworkProxy, before the warning and the message.
            if (msg.rst == (int)EPickEscortProgressRewardRst.EPickEscortProgressRewardRst_RELEASED)
            {
                NetworkProxy.SendGetCanBePlunderListReq();
            }
			// The ms_bEnabled check means string.Format only runs when logging is on.
			if (Logger.ms_bEnabled)
			{
				Logger.LogWarning(string.Format("GCPickEscortProgressRewardRst : rst = {0}", msg.rst));
			}
            Helper.showOpMsg(msg.rst);
        }
		return true;
	}


	public static bool OnStartEscortOrPlunderRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCStartEscortOrPlunderRst msg = new GCStartEscortOrPlunderRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // On success only isEscort reaches the listener; any other rst is shown with
        // Helper.showOpMsg instead.
        if (msg.rst == (int)EStartEscortOrPlunderRst.EStartEscortOrPlunderRst_SUCCESS)
        {
            GlobalEvent.Instance().StartEscortOrPlunderRst(msg.isEscort);
        }
        else
        {
            Helper.showOpMsg(msg.rst);
        }
		return true;
	}


	/// <summary>
	/// The listener gets no data from the message; the arrival of this reply alone raises
	/// EscortUseInvincibleRst.
	/// </summary>
	public static bool OnEscortUseInvincibleRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
	{
        GCEscortUseInvincibleRst msg = new GCEscortUseInvincibleRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().EscortUseInvincibleRst();
		return true;
	}

    /// <summary>
    /// From here on the handlers return void and take msgLen as a ushort, while the bool handlers
    /// above take an int.
    /// </summary>
    private static void OnGCMobileExchangeItemRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileExchangeItemRes retMsg = new GCMobileExchangeItemRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetExchangeFromLocal(retMsg, true);
        // The same bytes are decoded a second time into a separate object, so the true call and
        // the false call to SetExchangeFromLocal each receive a distinct message instance.
        GCMobileExchangeItemRes retMsg2 = new GCMobileExchangeItemRes();
        retMsg2.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetExchangeFromLocal(retMsg2, false);
    }

    /// <summary>
    /// Uses the same double decode as the local exchange reply: SetExchangeFromGM is called with
    /// true and then with false, each time with its own freshly decoded object.
    /// </summary>
    private static void OnGCMobileExchangeItemGMRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileExchangeItemGMRes retMsg = new GCMobileExchangeItemGMRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetExchangeFromGM(retMsg, true);
        GCMobileExchangeItemGMRes retMsg2 = new GCMobileExchangeItemGMRes();
        retMsg2.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetExchangeFromGM(retMsg2, false);
    }

    private static void OnGCMobileExchangeInfoInPlayerRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileExchangeInfoInPlayerRes retMsg = new GCMobileExchangeInfoInPlayerRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetExchangeProgressData(retMsg);
    }

    private static void OnGCExeMobileExchangeItemRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCExeMobileExchangeItemRes retMsg  = new GCExeMobileExchangeItemRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The int result is cast to OperationActionSysRst without a range check; a C# enum cast
        // keeps any value, so unknown codes pass through unchanged alongside activityID and
        // alreadyRevNum.
        GlobalEvent.Instance().SetGetExchangeItemRst((OperationActionSysRst)retMsg.result, retMsg.activityID, retMsg.alreadyRevNum);
    }

    private static void OnGCMobileGetGoldenBoxTimeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetGoldenBoxTimeRst retMsg = new GCMobileGetGoldenBoxTimeRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetGoldenBoxTimeRst(retMsg);
    }

    private static void OnMobileGetSupplicationRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetSupplicationRst retMsg = new GCMobileGetSupplicationRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only supplicateInfo is forwarded, with no result check.
        GlobalEvent.Instance().MobileGetSupplication(retMsg.supplicateInfo);
    }

    private static void OnMobileSupplicateRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileSupplicateRst retMsg = new GCMobileSupplicateRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // Success forwards the whole reply; any other rst only shows the operation message.
        if (retMsg.rst == (int)EMobileSupplicateRst.EMobileSupplicateRst_Success)
        {
            GlobalEvent.Instance().MobileSupplicateResult(retMsg);
        }
        else
        {
            Helper.showOpMsg(retMsg.rst);
        }
    }

    private static void OnMobileReopenSupplicationBoxRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileReopenSupplicationRst retMsg = new GCMobileReopenSupplicationRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // A successful reopen forwards nothing itself. It sends a new get-supplication request, so
        // the updated supplication data comes back in a later reply.
        if (retMsg.rst == (int)EMobileReopenSupplicationRst.EMobileReopenSupplicationRst_Success)
        {
            NetworkProxy.SendMobileGetSupplicationReq();
        }
        else
        {
            Helper.showOpMsg(retMsg.rst);
        }
        
    }


    private static void OnGCMobileGetGoldTreeInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetGoldTreeInfoRst retMsg = new GCMobileGetGoldTreeInfoRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetGoldTreeBasicInfo(retMsg);
    }

    private static void OnGCMobileGoldTreeBuyRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGoldTreeBuyRst retMsg = new GCMobileGoldTreeBuyRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetGoldTreeBuyRst(retMsg);
    }


    public static void OnGCGetBlueBuyRedCrystalInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetBlueBuyRedCrystalInfoRst retMsg = new GCGetBlueBuyRedCrystalInfoRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetCrystalConvertBasicInfo(retMsg);
    }


    /// <summary>
    /// There is no result check here, so any failure code inside the buy reply reaches
    /// SetCrstalConvertBuyRst unfiltered.
    /// </summary>
    public static void OnGCBlueBuyRedCrystalRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBlueBuyRedCrystalRst retMsg = new GCBlueBuyRedCrystalRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        GlobalEvent.Instance().SetCrstalConvertBuyRst(retMsg);
    }



    /// <summary>
    /// The title list comes as a run of messages: this Begin reply carries nothing the handler uses
    /// and only signals the start, each list reply feeds SetRoleTitleListIng, and the End reply
    /// supplies curTitleID. The three calls reach the listener in the order the server sends them.
    /// </summary>
    private static void OnGCMobileRoleTitleListRstBegin(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRoleTitleListRstBegin retMsg = new GCMobileRoleTitleListRstBegin();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetRoleTileListStart();
    }

    private static void OnGCMobileRoleTitleListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRoleTitleListRst retMsg = new GCMobileRoleTitleListRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetRoleTitleListIng(retMsg);
    }

    private static void OnGCMobileRoleTitleListRstEnd(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRoleTitleListRstEnd retMsg = new GCMobileRoleTitleListRstEnd();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetRoleTitleListEnd(retMsg.curTitleID);
    }

    /// <summary>
    /// Both curTitleID and errorCode are forwarded; this handler does not decide whether activation
    /// succeeded.
    /// </summary>
    private static void OnGCMobileRoleActiveTitleRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRoleActiveTitleRst retMsg = new GCMobileRoleActiveTitleRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetRoleTitleActiveRst(retMsg.curTitleID, retMsg.errorCode);
    }

    /// <summary>
    /// New and invalidated titles arrive as single titleID notices, separate from the
    /// Begin/list/End run above.
    /// </summary>
    private static void OnGCMobileRoleNewTitleNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRoleNewTitleNoti retMsg = new GCMobileRoleNewTitleNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetRoleTitleNewNoti(retMsg.titleID);
    }

    private static void OnGCTitleInvalidNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCTitleInvalidNoti retMsg = new GCTitleInvalidNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetRoleTitleInvalidNoti(retMsg.titleID);
    }


    /// <summary>
    /// The crystal gathering messages go to GamePlayEvent rather than GlobalEvent, as do the cross
    /// battle player, halidom and place-item notices further down.
    /// </summary>
    private static void OnGCCrystalGatherPlayerInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrystalGatherPlayerInfo retMsg = new GCCrystalGatherPlayerInfo();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CrystalGatherPlayerInfo(retMsg);
    }


    private static void OnGCCrystalGatherOpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrystalGatherOpRst retMsg = new GCCrystalGatherOpRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CrystalGatherOpRst(retMsg);
    }


    private static void OnGCCrystalGatherCrystalInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrystalGatherCrystalInfo retMsg = new GCCrystalGatherCrystalInfo();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CrystalGatherCrystalInfo(retMsg);
    }


    /// <summary>
    /// This handler and the next five union buff handlers each forward their whole decoded message
    /// to GlobalEvent without checking any result code.
    /// </summary>
    private static void OnGCBuffInfoOfUnionRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBuffInfoOfUnionRes retMsg = new GCBuffInfoOfUnionRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().BuffInfoUnionRes(retMsg);
    }


    private static void OnGCBuffInfoOfUnionInPlayerRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBuffInfoOfUnionInPlayerRes retMsg = new GCBuffInfoOfUnionInPlayerRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().BuffInfoOfUnionInPlayerRes(retMsg);
    }



    private static void OnGCActivityBuffOfUnionRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCActivityBuffOfUnionRes retMsg = new GCActivityBuffOfUnionRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().ActivityBuffOfUnionRes(retMsg);
    }


    private static void OnGCInventBuffOfUnionRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCInventBuffOfUnionRes retMsg = new GCInventBuffOfUnionRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().InventBuffOfUnionRes(retMsg);
    }


    private static void OnGCLevelUpBuffOfUnionRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCLevelUpBuffOfUnionRes retMsg = new GCLevelUpBuffOfUnionRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().LevelUpBuffOfUnionRes(retMsg);
    }


    private static void OnGCBuffOfUnionActivityRecordRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBuffOfUnionActivityRecordRes retMsg = new GCBuffOfUnionActivityRecordRes();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().BuffOfUnionActivityRecordRes(retMsg);
    }

	/// <summary>
	/// The handler decodes the reply as GCMobileDressOnoffRst, the dress on/off result type.
	/// </summary>
	private static void OnGCItemDressOnOff(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
		GCMobileDressOnoffRst retMsg = new GCMobileDressOnoffRst();
		retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		GlobalEvent.Instance().GCItemDressOnOffRst(retMsg);
	}

	private static void OnGCMobileDressChangeNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
		GCMobileDressChangeNtf retMsg = new GCMobileDressChangeNtf();
		retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		GlobalEvent.Instance().GCMobileDressChangeNtfrst(retMsg);
	}

	private static void OnGCIngroupPvpCurStatusRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
        GCIngroupPvpCurStatusRst retMsg = new GCIngroupPvpCurStatusRst();
		retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
		GlobalEvent.Instance().IngroupPvpCurStatusRst(retMsg);
	}
  
	private static void OnGCInGroupPVPRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
	{
	}

    private static void OnGCRechargeOrderRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRechargeOrderRst retMsg = new GCRechargeOrderRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetGCRechargeOrderRst(retMsg);
    }

    private static void OnGCMobileShopTotalSaleNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileShopTotalSaleNtf msg = new GCMobileShopTotalSaleNtf();
        msg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Instead of raising an event, the total sale is written straight into
        // MyPlayerInfo.m_CurrSale, so no listener is called for this change here.
        MyPlayerInfo.Instance().m_CurrSale = msg.currentTotalSale;
    }

    private static void OnGCTransToIllusion(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCTransToIllusion msg = new GCTransToIllusion();
        msg.FromByteArray(rcvBuf, bufOffset,msgLen);
        // TRANSLEVELNOTMATCH removes the variant for playerInsID. TRANSSUCC syncs the variant with
        // transLastTime and tgtMonsterInfo. TMPTRANSUSED does none of these, and any other code
        // shows the operation message.
        if (msg.opRst == (int)ETransOpRst.ETransOpRst_TRANSLEVELNOTMATCH)
        {
            VariantManager.Instance().RemoveVariant(msg.playerInsID, true);
        }
        else
        {
            if (msg.opRst == (int)ETransOpRst.ETransOpRst_TRANSSUCC)
            {
                GamePlayEvent.Instance().SyncVariant(msg.playerInsID,msg.transLastTime,msg.tgtMonsterInfo);
            }
            else
            {
                if (msg.opRst == (int)ETransOpRst.ETransOpRst_TMPTRANSUSED)
                {
                    
                }
                else
                {
                    Helper.showOpMsg(msg.opRst);
                }

            }
        }
    }

    private static void OnGCTransInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        
        GCTransInfoRst msg = new GCTransInfoRst();
        msg.FromByteArray(rcvBuf,bufOffset,msgLen);
        // Only playerTransInfo is forwarded, with no result check.
        GlobalEvent.Instance().SetPlayerTransInfo(msg.playerTransInfo);
    }


    static void OnGCTransOpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCTransOpRst msg = new GCTransOpRst();
        msg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Four codes count as success and pass the whole message to SerTransOpRst: TRANSSUCC,
        // ADDTMPTRANS, GETTMPTRANS and GETAWARD. Any other code only shows the operation message.
        if (msg.opRst == (int)ETransOpRst.ETransOpRst_TRANSSUCC ||
            msg.opRst == (int)ETransOpRst.ETransOpRst_ADDTMPTRANS ||
            msg.opRst == (int)ETransOpRst.ETransOpRst_GETTMPTRANS ||
            msg.opRst == (int)ETransOpRst.ETransOpRst_GETAWARD
            )
        {
            GlobalEvent.Instance().SerTransOpRst(msg);
            return;
        }
        else
        {
            Helper.showOpMsg(msg.opRst);
        }
    }

    private static void GCAccountBindPlatformIDRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAccountBindPlatformIDRst retMsg = new GCAccountBindPlatformIDRst();
		retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        if (retMsg.errorCode != 0)
        {
        }

    }

    private static void OnGCBindPlatformAccountNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileBindPlatformAccountNtf retMsg = new GCMobileBindPlatformAccountNtf();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().BindPlatformAccountNtf(retMsg.rst);
    }

    private static void OnModifyRoleNameRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileModifyRoleNameRst retMsg = new GCMobileModifyRoleNameRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // newName is forwarded together with rst whatever rst holds, so deciding from rst whether
        // the new name applies is left to the listener.
        GlobalEvent.Instance().ModifyRoleNameRst(retMsg.rst, retMsg.newName);
    }
    private static void OnGCCrossBattlePlayerInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattlePlayerInfoNoti retMsg = new GCCrossBattlePlayerInfoNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CrossBattlePlayerInfoNoti(retMsg.playerInfo);
    }
    private static void OnGCCrossBattleHalidomNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattleHalidomNoti retMsg = new GCCrossBattleHalidomNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CrossBattleHalidomNoti(retMsg.halidomInfo);
    }
    private static void OnGCCrossBattlePlaceItemInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattlePlaceItemInfoNoti retMsg = new GCCrossBattlePlaceItemInfoNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CrossBattlePlaceItemInfoNoti(retMsg.placeItemList);
    }
    private static void OnGCCrossBattleEndNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattleEndNoti retMsg = new GCCrossBattleEndNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Both reward lists go out with selfGroupResult, and choosing between the win and lose
        // rewards is left to the listener.
        GlobalEvent.Instance().CrossBattleEndNoti(retMsg.selfGroupResult, retMsg.winRewards, retMsg.loseRewards);
    }
    private static void OnGCCrossBattleEndPlayerInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattleEndPlayerInfoNoti retMsg = new GCCrossBattleEndPlayerInfoNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // eleNum and the players array both come from the same decoded message and are passed
        // together.
        GlobalEvent.Instance().CrossBattleEndPlayerInfoNoti(retMsg.eleNum, retMsg.players);
    }
    private static void OnGCCrossBattleKillInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattleKillInfoNoti retMsg = new GCCrossBattleKillInfoNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Two role names and an infoID are passed in the order roleName, infoID, roleName2.
        GlobalEvent.Instance().CrossBattleKillInfoNoti(retMsg.roleName, retMsg.infoID, retMsg.roleName2);
    }
    private static void OnGCCrossBattleStatusNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattleStatusRst retMsg = new GCCrossBattleStatusRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The status notice is decoded as GCCrossBattleStatusRst, and its statusType is cast to
        // ECrossBattleStatusType without a range check before being passed with seconds.
        GlobalEvent.Instance().CrossBattleStatusNoti((ECrossBattleStatusType)retMsg.statusType, retMsg.seconds);
    }
    private static void OnGCCrossBattleGroupInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattleGroupInfoNoti retMsg = new GCCrossBattleGroupInfoNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CrossBattleGroupInfoNoti(retMsg.chgInfoList);
    }
    private static void OnGCCrossBattlePlayerKillInfoNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCrossBattlePlayerKillInfoNoti retMsg = new GCCrossBattlePlayerKillInfoNoti();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CrossBattlePlayerKillInfoNoti(retMsg.roleUID, retMsg.killNum);
    }

    private static void OnGCMOLPayNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMolRechargeRst msg = new GCMolRechargeRst();
        msg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The MOL payment result is delivered only while MOLPayUI is shown and active; otherwise
        // the decoded result is dropped and not kept for later.
        if (ComponentSingleton<MOLPayUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<MOLPayUI>.Ins.MOLPayResult(msg);
        }
    }

    private static void GCMolRechargeInfoRstNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMolRechargeInfoRst msg = new GCMolRechargeInfoRst();
        msg.FromByteArray(rcvBuf, bufOffset, msgLen);

        // molFlag is stored only when a city state instance exists. The UI refresh below does not
        // depend on this check and runs whenever MOLPayUI is shown and active.
        if (GameStateCity.Instance() != null)
        {
            GameStateCity.Instance().m_MOLChargeTag = msg.molFlag;
        }

        if (ComponentSingleton<MOLPayUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<MOLPayUI>.Ins.UpdateMiltiTag();
        }
    }

    //日常活跃度信息数据
    private static void OnGC_DailyTaskActivenessInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        // One reply sets two pieces of state: the current activeness, cast to int, goes into
        // GameStateCity, then the whole box list goes to RoutineActivityRewardManager.
        GCDailyTaskActivenessInfoRst msg = new GCDailyTaskActivenessInfoRst();
        msg.FromByteArray(rcvBuf, bufOffset, msgLen);
        //自身当前活跃度
        GameStateCity.Instance().CurrentTaskActivity =(int) msg.curActiveness;
        //自身当前活跃度宝箱领取情况
        int boxState=msg.curActivenessBoxList.Length;
        RoutineActivityRewardManager.Instance().UpadateRewardBoxState(msg.curActivenessBoxList);

    }
    //领取物品反馈
    private static void OnGC_DailyTaskActivenessRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        // isShowTips is set before decoding and whatever the result, so it is already true on both
        // the error path and the success path.
        RoutineActivityRewardManager.Instance().isShowTips = true;
        GCDailyTaskActivenessRewardRst retMsg = new GCDailyTaskActivenessRewardRst();
        retMsg.FromByteArray(rcvBuf, bufOffset, msgLen);

        EDailyTaskActivenesBoxRewardRst errorCode=(EDailyTaskActivenesBoxRewardRst)retMsg.errorCode;
        
   
        // Any non-success code is logged as an error and shown to the player. On success the
        // reward for boxID is applied only if RoutineTasksUI is shown and active; otherwise
        // nothing further happens here.
        if (errorCode!= EDailyTaskActivenesBoxRewardRst.EDailyTaskActivenesBoxRewardRst_SUCCESS)
        {
            Logger.LogError("后端数据出现错误请检查！"+retMsg.errorCode);
            Helper.showOpMsg((int)errorCode);
        }
        else
        {
            if (ComponentSingleton<RoutineTasksUI>.Ins.IsShowAndActive())
            {
                ComponentSingleton<RoutineTasksUI>.Ins.GetRoutineReward(retMsg.boxID);
            }  
        }
    }
	
}
