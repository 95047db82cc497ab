/*
 * Routes every received network message to its handler. HandleMsg switches on the ushort command
 * number and calls one static handler of this partial class with the connection, the receive
 * buffer, the offset where the body starts and the length. Custom messages go to CustomMsgHandler
 * instead. After the switch, HandleMsg may hide the loading screen, and it always reports the
 * command to NetworkProxy. The handlers share nothing through this method, so any state they keep,
 * and any order between related messages, lives in them.
 */
using System;
using UnityEngine;



/// <summary>
/// 封包处理器id原来是int，改为ushort,注意GreenChannelManager里的用法
/// </summary>
public partial class MsgHandlers
{
    /// <summary>
    /// Entry point for one received message. The steps always run in this order: optional trace
    /// log, dispatch to exactly one handler chosen by msgCmd, swallow any exception from that
    /// handler, hide the loading screen unless msgCmd is in the exclusion list below, then notify
    /// NetworkProxy. The method returns true on every path that returns at all. A command with no
    /// case, a ping, a handler that threw and a handler that succeeded all look the same to the
    /// caller. Only an exception from the loading-screen hide or from NetworkProxy.OnReceiveMsg
    /// leaves this method, because both calls sit outside the try block. The parameter order here
    /// is (comm, cmd, length, buffer, offset). Every handler below takes (comm, buffer, offset,
    /// length), with the length last, so adding a case means reordering the arguments rather than
    /// copying this signature.
    /// </summary>
    public static bool HandleMsg(MComm inMComm, ushort msgCmd, ushort msgLen, byte[] rcvBuf, int bufOffset)
    {
        // Only the trace log and the dispatch are inside this try. Catching System.Exception means
        // a handler that fails partway, for example by reading past the end of rcvBuf, cannot stop
        // the loading-screen step or the NetworkProxy notification for the same message. Whatever
        // that handler changed before it threw stays changed; nothing is rolled back.
        try
        {
            // The check comes before the string concatenation, so no string is built for each
            // message when logging is off. This matters because this path runs for every incoming
            // message, including the frequent ones that skip the loading-screen step.
            if (Logger.ms_bEnabled)
            {
                // This logs the raw numeric command, not the CMD member name. Matching a log line
                // to a case means looking up that number in CMD.
                Logger.Log("HandleMsg:" + msgCmd);
            }
            //开始处理
            switch (msgCmd)
            {
                // Each case label casts a CMD constant to ushort, because msgCmd is ushort. These
                // are constant conversions, which the compiler checks by default. A CMD member
                // whose value lies outside 0 to 65535 therefore fails to compile here. Two members
                // that end up with the same ushort value fail too, as a duplicate case label. Both
                // this TSS report result and the report-over message below are in the list that
                // leaves the loading screen alone.
                case (ushort)CMD.CG_Send_TSS_Client_Report_MSG:
                    // The length is passed last. If a handler takes both the offset and the length
                    // as int, swapping bufOffset and msgLen still compiles, because ushort
                    // converts to int implicitly. A mistake in the order shows up only at run
                    // time.
                    OnGCTssClientReportRst(inMComm, rcvBuf, bufOffset, msgLen);
                    // Every case ends in break because C# forbids running from one non-empty case
                    // into the next. A case without it fails to compile rather than calling two
                    // handlers.
                    break;
                // This report-over message is excluded from hiding the loading screen, like the
                // TSS report above it. Arriving in the middle of a load does not end the load.
                case (ushort)CMD.CG_Send_Client_Report_Over_MSG:
                    OnGCTssClientReportEndRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Version-error and RSA results come before login, yet they take the same path as
                // gameplay messages. The trace line, the catch and the later Hide call all apply
                // to them, since nothing here checks what stage the connection is in.
                case (ushort)CMD.CG_MOBILE_ERROR_VERSION:
                    // rcvBuf is the caller's array, not a copy. A handler that needs the bytes
                    // after it returns must copy them, and it reads from bufOffset, not from index
                    // 0.
                    OnGCMobileErrorVersion(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_INITCOMM_RSA:
                    OnGCInitCommRsa(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Both test messages are routed like any other command. Nothing in this method
                // checks a build setting or flag before dispatching them.
                case (ushort)CMD.TE_MSG_001:
                    OnTestMsg1(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.TE_MSG_002:
                    OnTestMsg2(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This is one of the login-stage results. Like every command not in the exclusion
                // list, it closes the loading screen as soon as its handler returns, whether the
                // handler succeeded or threw.
                case (ushort)CMD.CG_REDUPLICATE_LOGIN_RST:
                    OnGCOnlineRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Server-group, role-list, create, delete and select results are separate
                // commands, dispatched in arrival order. This method does not check that a role
                // was listed before it is selected or deleted, so any such rule belongs to the
                // handlers.
                case (ushort)CMD.CG_SERVER_GROUP_INFO:
                    OnGCServerGroupInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ROLE_LIST:
                    OnGCRoleList(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CREATE_ROLE_RST:
                    OnGCCreateRoleRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEL_ROLE_RST:
                    OnGCDelRoleRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SELECT_ROLE_RST:
                    OnGCSelectRoleRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ROLE_SELECT_EQUIPS:
                    OnGCRoleSelectEquips(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The handler runs first and the loading-screen step afterwards. So whatever the
                // handler sets up for the new map is in place before the loading screen is told to
                // hide.
                case (ushort)CMD.CG_ENTER_MAP:
                    OnGCEnterMap(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // As in every case, the handler finishes before NetworkProxy.OnReceiveMsg is
                // called. Whatever NetworkProxy does on receipt sees the values the handler has
                // already applied.
                case (ushort)CMD.CG_ROLE_DETAIL_INFO:
                    OnGCRoleDetailInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_TIME_ADJUST:
                    OnGCTimeAdjust(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Login, activation-code, registration and account-change results all run the Hide
                // call right after their handler returns, whether the operation succeeded or not.
                // The result code is never inspected here.
                case (ushort)CMD.CG_MOBILE_LOGIN_RST:
                    OnGCMobileLoginRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACQUIRE_ACTIVECODE_CMD:
                    OnAcquireActiveCode_CMD(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CHECK_ACTIVECODE_RST:
                    OnVerifyActiveCodeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_QUICK_REGISTER_ACCOUNT_RST:
                    OnGCRegisterAccountRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ALTER_ACCOUNT_RST:
                    OnGCAlterAccountRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Player info, leave and fight-number updates share no state in this method. A
                // leave that arrives before the matching info is passed on as it comes.
                case (ushort)CMD.CG_MOBILE_PLAYER_INFO:
                    OnGCMobilePlayerInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PLAYER_LEAVE:
                    OnGCMobilePlayerLeave(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_UPDATE_PLAYER_FIGHT_NUM:
                    OnGCUpdatePlayerFightNum(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_ACTIONPOINT_UPDATE_TIME:
                    OnGCMobileGetActionPointUpdateTime(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Copy-team changes, the fight time limit and the time-out are independent
                // commands. A time-out is handled even if no time-limit message came first.
                case (ushort)CMD.CG_MOBILE_RSP_COPY_TEAM:
                    OnGCMobileCopyTeamRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_TEAM_INFO_CHG:
                    OnCopyTeamInfoChg(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_FIGHT_TIME_LIMIT:
                    OnCopyFightTimeLimit(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_TIME_OUT:
                    OnCopyFightTimeOut(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Appear and disappear are handled one per call, so for the same player they take
                // effect in the order they arrive.
                case (ushort)CMD.CG_PLAYER_APPEAR:
                    OnPlayerAppear(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PLAYER_DISAPPEAR:
                    OnPlayerDisappear(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Move, move-check, attack and skill results can come often in combat. Each still
                // pays for the flag check and for the Hide call, since none is excluded, so any of
                // them received during a load ends it.
                case (ushort)CMD.CG_MOBILE_MOVEINFO_RST:
                    OnGCMobileMoveInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_COPY_MOVE_INFO_CHECK:
                    OnGCMobileCopyMoveInfoCheck(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ATTACKINFO_RST:
                    OnGCMobileAttackInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_USESKILL_RESP:
                    OnGCMobileUseSkill(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The single hurt-info message is one of the few that do not hide the loading
                // screen. The array form in the next case is not in that list and does hide it.
                // Moving traffic from one form to the other changes how loads end.
                case (ushort)CMD.CG_MOBILE_HURTINFO_RST:
                    OnGCMobileHurtInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Unlike CG_MOBILE_HURTINFO_RST, this command is not excluded below. Its arrival
                // closes the loading screen.
                case (ushort)CMD.CG_MOBILE_HURTINFO_ARRAY_RST:
                    OnGCMobileHurtInfoArray(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_AICTRLER:
                    OnGCMobileAICtrler(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.GC_MOBILE_CUSTOM_MESSAGE:
                    // Custom messages go on to a second dispatcher, which reads its own
                    // sub-command from the buffer. Exceptions thrown inside it are caught by the
                    // catch in this method, just like those from the direct handlers. After it
                    // returns, the loading-screen step and the NetworkProxy call see only the
                    // outer command number.
                    CustomMsgHandler.HandleMsg(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NOTIFY_EVENT_RST:
                    OnCliNotifyEventRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UDP_CONNECT_RST:
                    OnGCUdpInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // There is no handler and no work for a ping inside the switch. It still falls
                // through to the code after it. A ping is not in the exclusion list, so a ping
                // received during a load hides the loading screen, and every ping is reported to
                // NetworkProxy as a received message.
                case (ushort)CMD.CG_PING:
                    break;

                case (ushort)CMD.CG_MOBILE_GET_WORLD_MAP_MARK:
                    OnReceiveBagMark(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_BAG_ITEM_LIST:
                    OnReceiveBagItemList(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ITEM_MOVE_CHG_RST:
                    OnMoveItemRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BAG_REMOVE_ITEM:
                    OnBagRemoveItem(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNLOCK_BAG_GRID_RST:
                    OnUnlockBagGrid(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Bag cleaning has four commands: the clean mark, two clean results and the end
                // result. Each has its own handler, and this switch does not check that an end
                // result follows a clean result.
                case (ushort)CMD.CG_MOBILE_GETBAGCLEANMARK_RES:
                    OnSendBagCleanMark(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_CLEANBAG_RSP:
                    OnCleanBag(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_CLEANBAG_NEW_RSP:
                    OnCleanBagNewRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ENDCLEANBAG_RSP:
                    OnGCEndCleanBagRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_PLAYER_ENERGY:
                    OnGetPlayerEnergy(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // As with entering a map, the handler completes before the loading screen is
                // hidden. A handler that starts work which finishes later does not delay the hide.
                case (ushort)CMD.CG_MOBILE_SWITCH_MAP_RST:
                    OnSwitchMap(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Time-and-star, rebirth and score messages for a copy are each handled as they
                // come. A score is processed even for a copy whose time-and-star notice never
                // arrived.
                case (ushort)CMD.CG_MOBILE_COPYTIMEANDSTAR_NOTIFY:
                    OnCopyTimeAndStarNotify(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_OBJECT_REBIRTH_RESULT:
                    OnCopyObjectRebirthResult(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_SCORE:
                    OnCopyScore(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_WORDMAP_AWARD_RST:
                    OnGCGETWORLDMAPAWARDRES(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_PLAYER_LEVEL_STATE:
                    OnGCGetPlayerLevelState(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Pickable-item lists and their time-out notice further down are unrelated cases
                // here. Case position has no effect on dispatch, because a switch runs the label
                // equal to msgCmd.
                case (ushort)CMD.CG_MOBILE_PICKABLE_ITEMS:
                    OnGCMobilePickableItems(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Object-event results are in the exclusion list below, so they never end a load
                // by themselves.
                case (ushort)CMD.CG_MOBILE_OBJEVENT_RES:
                    OnGCObjEventMobile(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PLAYER_LEVELUP:
                    OnPlayerLevelUp(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_PLAYER_LEVEL_REWARD_RSP:
                    OnGCMobileGetPlayerLevelRewardRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RESET_SWEEP_NUM_RES:
                    OnCGMobileResetSweepNumRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Each equipment operation result maps to one handler. A refine or baptize and its
                // save are two messages, and this method keeps nothing between them.
                case (ushort)CMD.CG_ITEM_UP_RST:
                    OnItemUpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_REFINE_RST:
                    OnItemRefineRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_REFINE_SAVE_RST:
                    OnItemRefineSaveRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_BAPTIZE_RST:
                    OnItemBaptizeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_BAPTIZE_SAVE_RST:
                    OnItemBaptizeSaveRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_DECOMPOSE_RST:
                    OnItemDecomposeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_STONE_OPERATE_RST:
                    OnItemStoneOperateRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_INHERIT_RST:
                    OnItemInheritRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_CAST_RST:
                    OnItemCastRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_STONE_COMPOSITE_RST:
                    OnItemStoneCompositeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NEW_ITEM_DECOMPOSED:
                    OnNewItemDecomposed(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The skill cases cover the full skill list, the current page and per-operation
                // results. None is excluded, so a skill change received during a load hides the
                // loading screen.
                case (ushort)CMD.CG_MOBILE_GET_PLAYER_ALL_SKILL_INFO:
                    OnGetPlayerAllSkillInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PLAYER_CURSKILLSLOT_INFO:
                    OnPlayerCurSkillPageInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ACTIVESKILLPAGE_RES:
                    OnActiveSkillPageRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SWITCHSKILLPAGE_RES:
                    OnSwitchSkillPageRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SKILL_UPGRADE_RES:
                    OnSkillUpgrade(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SKILL_EQUIP_RES:
                    OnEquipSkill(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SKILL_CLEARPOINT_RES:
                    OnClearSkillPoint(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SKILL_UNLOCK_RES:
                    OnUnlockSkill(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_TIMEOUT_PICKABLE_ITEMS:
                    OnTimeOutPickableItems(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNEQUIP_SKILL_CHG_RST:
                    OnUnequipSkillRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SWAP_SKILL_CHG_RST:
                    OnSwapSkillRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_SWEEP_RST:
                    OnCG_MOBILE_CopySweepRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Tower info, challenge, floor completion and buff results are separate cases, so
                // the handlers, not this switch, must cope with any one of them arriving alone.
                case (ushort)CMD.CG_GET_TOWER_SANDBOX_INFO_RES:
                    OnGCGetTowerInfoRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_SELF_TOWER_SANDBOX_RES:
                    OnGCGetSelfTowerInfoRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ONE_BUTTON_GET_REWARD:
                    OnGCOneButtonGetTowerReward(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_OCCUPY_TOWER_REWARD_RES:
                    OnGCOccupyTowerRewardRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_FULL_TOWER_ENERGY_RES:
                    OnGCAddFullTowerEnergyRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CHALLENGE_TOWER_RES:
                    OnGCChallengeTowerRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COMPLETE_FLOOR_RES:
                    OnGCCompleteFloorRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_TOWER_BUFF_RES:
                    OnGCTowerBuffRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The five mail commands each call their own handler. A new-mail notice can arrive
                // between list replies, and this method passes them on in exactly the order
                // received.
                case (ushort)CMD.CG_MOBILE_GET_MAIL_LIST_RST:
                    OnGC_MOBILE_GET_MAIL_LIST_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_READ_MAIL_RST:
                    OnGC_MOBILE_READ_MAIL_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PICK_MAIL_ATTACHMENT_RST:
                    OnGC_MOBILE_PICK_MAIL_ATTACHMENT_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_DELETE_MAIL_RST:
                    OnGC_MOBILE_DELETE_MAIL_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_NEW_MAIL_NTF:
                    OnGC_MOBILE_NEW_MAIL_NTF(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Consignment shop results are not matched to any earlier request here. A buy
                // result reaches its handler whether or not this client asked for anything.
                case (ushort)CMD.CG_MOBILE_OPEN_CONSIGNMENT_RST:
                    OnGC_MOBILE_OPEN_CONSIGNMENT_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_SHOP_DETAIL_INFO_RST:
                    OnGC_MOBILE_GET_SHOP_DETAIL_INFO_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_MODIFY_SHOP_NAME_RST:
                    OnGC_MOBILE_MODIFY_SHOP_NAME_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_OTHER_SHOP_LIST_RST:
                    OnGC_MOBILE_GET_OTHER_SHOP_LIST_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SHOP_ITEM_ONOFF_RST:
                    OnGC_MOBILE_SHOP_ITEM_ONOFF_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SHOP_ITEM_RESTART_RST:
                    OnGC_MOBILE_SHOP_ITEM_RESTART_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SHOP_BUY_ITEM_RST:
                    OnGC_MOBILE_SHOP_BUY_ITEM_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Astrology has thirteen cases. Adding a floor comes as both a plain result and a
                // VIP result, which go to different handlers.
                case (ushort)CMD.CG_GET_EQUIP_ASTROLOGY:
                    OnGCGetEquipAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ENTER_ASTROLOGY_SYS:
                    OnGCEnterAstrologySys(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ENTER_MY_GUARD_ASTROLOGY:
                    OnGCEnterMyGuardAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_ASTROLOGY_FLOOR:
                    OnGCAddAstrologyFloor(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_ASTROLOGY_CURFLOOR:
                    OnGCGetAstrologyCurFloor(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EQUIP_MYASTROLOGY:
                    OnGCEquipMyAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEC_MYASTROLOGY:
                    OnGCDecMyAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_UPGRADE_MYASTROLOGY:
                    OnGCUpgradeMyAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_EQUIPGRIDNUM_INASTROLOGY:
                    OnGCAddEquipGridNumInAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FROM_CACHETOBAG_INASTROLOGY:
                    OnGCFromCacheToBagInAstrology(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_ASTROLOGY_FLOOR_VIP_RES:
                    OnGCAddAstrologyFloorVIPRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_ASTROLOGY_FRAGMENT:
                    OnGCAddAstrologyFragment(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CLEAR_ASTROLOGY_BAG_RES:
                    OnGCClearAstrologyBagRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Player info and its end marker are two separate commands. This switch does not
                // check that the end marker follows any info message.
                case (ushort)CMD.CG_GET_OTHER_PLAYER_INFO_IN_MC:
                    OnGCGetOtherPlayerInfoInMC(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_OTHER_PLAYER_INFO_IN_MC_END:
                    OnGCGetOtherPlayerInfoInMCEnd(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FIND_UNIONNAME_BY_UNIONID_RES:
                    OnGCFindUnionNameByUnionIDRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_CUR_TASK_INFO:
                    OnGCMobileCurrentTaskInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_TASK_RST:
                    OnGCMobileTaskRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Pet soul plunder has separate match, plunder, start and quick results, each
                // dispatched alone, so a plunder result does not need an earlier match result
                // here.
                case (ushort)CMD.CG_MOBIL_PET_INFOR_LIST_RST:
                    OnGCMobilePetInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_NEW_FIGHING_NTF:
                    OnGCMobilePetNewFightingNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_BASE_INFOR_RST:
                    OnGCMobilePetBaseRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_LEVEL_UP_RST:
                    OnGCMobilePetLevelUpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_CHANGE_NTF:
                    OnGCMobilePetSoulChangeNTF(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_COMPOSITE_RST:
                    OnGCMobilePetSoulCompositeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_DRAW_RST:
                    OnGCMobilePetSoulDrawRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_PLUNDER_MATCH_TARGET_RST:
                    OnGCMobilePetSoulPlunderMatchRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_PLUNDER_RST:
                    OnGCMobilePetSoulPlunderRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_START_RST:
                    OnGCMobilePetSoulStartRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_PET_SOUL_QUICK_RST:
                    OnGCMobilePetSoulQuickPlunderRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_WING_ACTIVATE_TRST:
                    OnGCMobileWingActiveateRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_WING_SHOWONOFF_TRST:
                    OnGCMobileWingShowOnOffRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_WING_LEVELUP_TRST:
                    OnGCMobileWingLevelUpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_WING_INFORMATION_TRST:
                    OnGCMobileWingInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The guardian info case sits further down, at CG_MOBIL_GUARDIAN_INFO. Its
                // position has no bearing on which handler runs.
                case (ushort)CMD.CG_MOBIL_GUARDIAN_AUTO_RESUME_ONOFF_RST:
                    OnGC_MOBILE_GUARDIAN_AUTO_RESUME_ONOFF_RST(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_GUARDIAN_SELECT_RST:
                    OnGCMobileGuardianSelectRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_GUARDIAN_RESUME_RST:
                    OnGCMobileGuardianResumeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_CREATE_UNION_RST:
                    OnGCMobileCreateUnionRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SELF_UNION_INFO_RST:
                    OnGCMobileSelfUnionInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_MEMBER_LIST_RST:
                    OnGCMobileUnionMemberList(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The member list and its extra-info message are two commands. The extra info is
                // handled even when no member list was handled first, and both hide the loading
                // screen.
                case (ushort)CMD.CG_MOBILE_UNION_MEMBER_LIST_RST_EXTINFO:
                    OnGCMobielUnionMemberListExtinfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_APPLY_LIST_RST:
                    OnMobileUnionApplyListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_APPLY_RST:
                    OnGCMobileUnionApplyRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_SEARCH_RST:
                    OnGCMobileUnionSearchRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_GETUNIONLIST_RST:
                    OnGCMobileUnionGetUnionListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_OP_RST:
                    OnGCMobileUnionOpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_DONATE_RST:
                    OnGCMobileUnionDonateRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_SHOP_INFO_RST:
                    OnGCMobileUnionShopInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_SHOP_BUY_RST:
                    OnGCMobileUnionShopBuyRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_BOSS_FASTEST_KILL_INFO_RST:
                    OnGCMobileUnionBossFastestKillInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BUY_INTERVAL_LIMIT_MEET:
                    OnBuyIntervalLimitMeet(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_GUARDIAN_INFO:
                    OnGCMobileGuardianInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_USE_ITEM:
                    OnGCMobileUseItemRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Abyss results are separate cases. An enter result closes the loading screen as
                // soon as its handler returns, as the map messages do.
                case (ushort)CMD.CG_MOBILE_GET_ABYSS_LEVEL_RST:
                    OnGCMobileGetAbyssLevelRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PASS_ABYSS_LEVEL_RST:
                    OnGCMobilePassAbyssLevelRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_REFRESH_ABYSS_LEVEL_RST:
                    OnGCMobileRefreshAbyssLevelRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ENTER_ABYSS_LEVEL_RST:
                    OnGCMobileEnterAbyssLevelRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_ABYSS_LEVEL_REWARD_RST:
                    OnGCMobileGetAbyssLevelRewardRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Twelve qualifying results share this block. The new-record notice is not a
                // reply, yet it reaches its handler the same way, since this method tracks no
                // requests.
                case (ushort)CMD.CG_MOBILE_QUALIFYING_PRAY_RST:
                    OnGCMobileQualifyingPrayRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_RANKLIST_RST:
                    OnGCMobileQualifyingRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_RECORD_RST:
                    OnGCMobileQualifyingChallengeRecordRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_MATCHCHALLENGETARGET_RST:
                    OnGCMobileQualifyingMatchChallengeTargetRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_CHALLENGE_RST:
                    OnGCMobileQualifyingChallengeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_RESETCHALLENGECD_RST:
                    OnGCMobileQualifyingResetChallengeCDRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_RESETLEFTCOUNT_RST:
                    OnGCMobileQualifyingResetLeftCountRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_BASEINFOR_RST:
                    OnGCMobileQualifyingBaseInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_PICKREWARD_RST:
                    OnGCMobileQualifyingPickRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_NEWRECORD_NTF:
                    OnGCMobileQualifyingNewChallengeRecordNTF(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_RANKLISTROLEINFO_RST:
                    OnGCMobileQualifyingRankListRoleInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_QUALIFYING_WORSHIP_RST:
                    OnGCMobileQualifyingWorshipRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The four Maya results map one to one. An attribute update and its save are
                // independent here.
                case (ushort)CMD.CG_MOBILE_GET_MAYA_DATA_RST:
                    OnGCMOBILEGetMayaDataRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UPDATE_QUALITY_RST:
                    OnGCMOBILEUpdateQualityRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UPDATE_MAYA_ATT_RST:
                    OnGCMOBILEUpdateMayaAttRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SAVE_MAYA_ADDATT_RST:
                    OnGCMOBILESaveMayaAddAttRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONBOSSINFO_RST:
                    OnGCMobileUnionBossInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONBOSSFIGHTEND_RST:
                    OnGCMobileUnionBossFightingRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONBOSSBUFF_RST:
                    OnGCMobileUnionBossFightingBuffBuyRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONBOSSNEWMONSTER_NTF:
                    OnGCMobileUnionBossFightingNewMonster(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONBOSSFIGHTINFO_NTF:
                    OnGCMobileUnionBossFightingEnd(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This copy-object death result sits among the union boss cases, which does not
                // matter because case order does not affect dispatch.
                case (ushort)CMD.CG_COPY_OBJECT_DIE_RESULT:
                    OnCopyObjectDieResult(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONBOSSUNIONRANK_NTF:
                    OnGCMobileUnionBossFightingNewRank(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBIL_UNIONBOSSINFO_EX_RST:
                    OnGCMobileKindomBossInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_USE_BLOODCONDITION_RST:
                    OnGCMobileUseBloodConditionRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_USE_BLOODBOTTLE_RST:
                    OnGCMobileUseBloodBottleRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // A mall purchase result hides the loading screen and reaches NetworkProxy whether
                // its handler succeeds or throws. A purchase the handler fails to apply still
                // counts as received there.
                case (ushort)CMD.CG_MOBILE_BUYMALLGOODS_RST:
                    OnGCMobileBuyMallGoodsRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Excluded from the loading-screen step, together with CG_CHAT_RST. Chat traffic
                // received during a load leaves the loading screen up.
                case (ushort)CMD.CG_MOBILE_CHAT_MSG_RST:
                    OnGCMobilChat(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EQUIPGATHER_BASEINFO_RST:
                    OnGCEquipGatherBaseInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EQUIPGATHER_SELECTSKILL_RST:
                    OnGCEquipGatherSelectSkillRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EQUIPGATHER_EXERCISE_RST:
                    OnGCEquipGatherExerciseRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The data-change notice is dispatched exactly like the replies around it.
                case (ushort)CMD.CG_EQUIPGATHER_DATA_CHANGE_NTF:
                    OnGCEquipGatherDataChangeNTF(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EQUIPGATHER_EQUIPINFO_RST:
                    OnGCEquipGatherEquipInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EQUIPGATHER_PICKREWARD_RST:
                    OnGCEquipGatherPickRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // World boss messages, from the list and joining through to the end, are each
                // separate. Messages that arrive after the end message are still dispatched to
                // their handlers.
                case (ushort)CMD.CG_GET_WORLDBOSS_LIST_RST:
                    OnGetWorldBossListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_JOIN_WORLDBOSS_FIGHT_RST:
                    OnJoinWorldBossFightRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BOSS_BUY_BUFF_RST:
                    OnBossBuyBuffRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BUFF_LIST_IN_WORLDBOSS_NTF:
                    OnBuffListInWorldBoss(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ASK_WORLDBOSS_QUESTION_RST:
                    OnAskWorldBossQuestion(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLDBOSS_ISSUE_SKILL_RST:
                    OnWorldBossIssueSkill(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLDBOSS_WHIRL_RST:
                    OnWorldBossWhirl(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NTCE_WORLD_BOSS_POS_INFO_NEW:
                    OnNoticeWorldBossPosInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BOSS_FIGHT_SELF_INFO:
                    OnBossFightSelfInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WorldBOSS_END:
                    OnWorldBossFightingEnd(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CLIENT_SPACE_RST:
                    OnClientSpaceRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The lock-account notice goes only to its handler. This method does nothing to
                // the connection itself and still reports the command to NetworkProxy afterwards.
                case (ushort)CMD.CG_NTCE_LOCK_ACCOUNT:
                    OnNoticeLockLogin(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BROADCAST_WORLD_BOSS_STATUS_NTF:
                    OnBroadcastWorldBossStatus(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SEND_FEEDBACK_RST_CMD:
                    OnSendFeedBackRst_CMD(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // After OnPlayerKicked returns, the Hide call and NetworkProxy.OnReceiveMsg still
                // run for this command, in that order.
                case (ushort)CMD.CG_PLAYER_KICKED:
                    OnPlayerKicked(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SYS_BROADCAST:
                    OnGeneralRewardNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GLOBAL_EVENT_NTF:
                    OnGlobalEventNTF(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PICK_REWARD_RST:
                    OnPickGlobalRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Excluded from the loading-screen step, together with CG_MOBILE_CHAT_MSG_RST.
                case (ushort)CMD.CG_CHAT_RST:
                    OnSystemBroadcast(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_USE_GOLDENHAND_RST://点金手
                    OnUseGoldenHandRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Rank lists have separate list, self-rank and target-info commands.
                // CG_FIGHTINGSELFRANK_RST is placed after the level and union lists, which does
                // not change dispatch.
                case (ushort)CMD.CG_FIGHTINGRANKLIST_RST:
                    OnFightingRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FIGHTINGTARGETINFO_RST:
                    OnFightingTargetInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_LEVEL_RANKLIST_RST:
                    OnGCMobileLevelRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNION_RANKLIST_RST:
                    OnGCMobileUnionRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_NEWRANK_LIST_RST:
                    OnGCMobileNewRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_NEWRANK_SELF_LIST_RST:
                    OnGCMobileNewRankSelfRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_LEVERANKLIST_TARGET_INFO_RST:
                    OnGCMobileLevelRankListTargetInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FIGHTINGSELFRANK_RST:
                    OnFightingSelfRankRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_SIGN_DAILYSYS_INFO_RES:
                    OnGetSignDailySysInfoRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_SIGN_GIFT_RES:
                    OnGetSignGiftRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This command has a CC prefix rather than CG. The switch accepts any CMD value
                // that fits a ushort, whatever its prefix, and CC_PLAYER_SCENE_LOADED_ACK below is
                // the same.
                case (ushort)CMD.CC_REGION_END_RST:
                    OnRegionEndRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // New-logic monster, skill and buff messages are not excluded, so each one
                // received during a load hides the loading screen.
                case (ushort)CMD.CG_NEWLOGIC_COPY_MONSTERS:
                    OnNewLogicCopyMonsters(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NEWLOGIC_SKILL_RST:
                    OnNewLogicSkillRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NEWLOGIC_BUFF_START:
                    OnNewLogicBuffStart(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NEWLOGIC_OBJ_BUFFS:
                    OnNewLogicObjBuffs(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COPY_PROC_DROP_MONEY_EXP:
                    OnCopyProcDropMoneyExp(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SERVER_NOTIFY:
                    OnSrvNotfy(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This acknowledgement is not in the exclusion list. Like the map messages, it
                // hides the loading screen after its handler returns.
                case (ushort)CMD.CC_PLAYER_SCENE_LOADED_ACK:
                    OnPlayerSceneLoadedAck(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PLAYER_QTE_REWARD_LIST:
                    OnPlayerQteRewardList(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Action point messages are spread over several cases here and near the top. Their
                // position has no effect, and each is handled in whatever order it arrives.
                case (ushort)CMD.CG_ADD_ACTIONPOINT_BY_CRYSTAL_RES:
                    OnAddActionPointByCrystal(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_ADD_ACTIONPOINT_STATUS_RES:
                    OnGetAddActionPointStatusRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PROPERTY_INFO:
                    OnPropertyInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_REWARD_TO_REACH_LEVEL_INFO_RES:
                    OnGetRewardToReachLevelInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RECEIVE_REACHLEVEL_GIFT_RES:
                    OnReceiveReachLevelGiftRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ITEM_UP_REWARD_INFO:
                    OnItemUpRewardInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PICK_ITEM_UP_REWARD_RST:
                    OnPickItemUpRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_REFRESH_COPY_LEVEL_STATUS_RES:
                    OnRefreshCopyLevelStatus(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_COPY_LEVEL_CHALLENGE_RES:
                    OnAddCopyLevelChallengeRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // There is no ordering between daily task list, completion, gift and abandon
                // results in this method. A completion notice for a task not yet listed is still
                // passed to its handler.
                case (ushort)CMD.CG_GET_DAILY_TASK_LIST_RES:
                    OnGetDailyTaskListRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_NOTICE_CLIENT_DAILYTASK_COMPLETE_RES:
                    OnGCNoticeCliDailyTaskCompleteRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_ACTIONPOINT_TIMING:
                    OnAddActionPointTiming(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_ADD_SIXTY_ACTIONPOINT_TIME:
                    OnGetAddSixtyActionPointTime(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Dice, grid award, daily box and dice-count results are separate cases. A dice
                // result does not need an earlier dice-count result here.
                case (ushort)CMD.CG_DICE_RES:
                    OnDiceRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_TASK_GIFT_FOR_DAILYTASK_RES:
                    OnGetTaskGiftForDailyTaskRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ABANDON_TASK_RES:
                    OnAbandonTaskRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_COMPLETE_TASKRN_RES:
                    OnCompleteTaskRNRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RAND_GRID_AWARD_RES:
                    OnRandGridAwardRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_VALUABLE_BOX_IN_DAILYBOX_RES:
                    OnGetValuableBoxInDailyBoxRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_DICE_COUNT_RES:
                    OnAddDiceCountRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FIGHTINGDEFEATRATE_RST:
                    OnFightingDefeatRateRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The two lock-chat timers go to different handlers. Unlike the chat messages
                // themselves, they are not excluded and hide the loading screen.
                case (ushort)CMD.CG_LOCK_CHAT_LEFT_TIME_CHANGE_RST:
                    OnLockChatLeftTimeChangeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_LOCK_CHAT_LEFT_TIME_RST:
                    OnLockChatLeftTimeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // A PVP fight-end notice runs its handler and then the Hide call. The info, prize,
                // rank, double-prize and challenge-count results follow the same path.
                case (ushort)CMD.CG_PVP_FIGHT_END_NTF:
                    OnPvpFightEnd(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PVP_INFO_RST:
                    OnPvpInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PVP_GET_PRIZE_RST:
                    OnPvpGetPrizeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PVP_RANKLIST_RST:
                    OnPvpRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PVP_DOUBLEPRIZE_TIME_INFO:
                    OnPvpDoublePrizeTimeInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PVP_ADD_CHALLENGE_NUM_RES:
                    OnPVPAddChallengeNum(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Restore notices are not excluded, so an HP or MP restore received during a load
                // ends it.
                case (ushort)CMD.CG_OBJ_HPMP_RESTORE:
                    OnObjHpMpRestore(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The begin, data and end pages arrive as separate commands and are routed one at
                // a time. This method keeps no state between calls. Any check that a data page
                // follows a begin page, or that an end page closes the set, can only live in the
                // handlers. Each page also runs the loading-screen step and the NetworkProxy
                // notification on its own.
                case (ushort)CMD.CG_ACHIEVEMENT_LIST_PAGE_BEGIN:
                    OnGCAchievementListPageBeginRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACHIEVEMENT_LIST_PAGE_DATA:
                    OnGCAchievementListPageDataRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACHIEVEMENT_LIST_PAGE_END:
                    OnGCAchievementListPageEndRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Unlike the parameter-change message below it, this one is not excluded and does
                // hide the loading screen.
                case (ushort)CMD.CG_ACHIEVEMENT_CHANGE:
                    OnGCAchievementChangeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACHIEVEMENT_GET_REWARD:
                    OnGCAchievementGetRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The parameter list is paged the same way as the achievement list above: three
                // independent commands with no pairing enforced here. Only the separate change
                // message, CG_ACHIEVEMENT_PARAM_CHANGE, is excluded from the loading-screen step.
                // These page messages are not.
                case (ushort)CMD.CG_ACHIEVEMENT_PARAM_LIST_PAGE_BEGIN:
                    OnGCAchievementParamListPageBeginRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACHIEVEMENT_PARAM_LIST_PAGE_DATA:
                    OnGCAchievementParamListPageDataRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACHIEVEMENT_PARAM_LIST_PAGE_END:
                    OnGCAchievementParamListPageEndRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This parameter-change message is excluded from hiding the loading screen.
                // CG_ACHIEVEMENT_CHANGE, three cases above, is not.
                case (ushort)CMD.CG_ACHIEVEMENT_PARAM_CHANGE:
                    OnGCAchievementParamChangeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_QUERY_ONLINE_REWARD_RST:
                    OnGCQueryOnlineReward(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_ONLINE_REWARD_RST:
                    OnGCGetOnlineRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_VIP_INFO_RST:
                    OnGCMobileVipInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_VIP_PICKREWARD_RST:
                    OnGCMobileVipPickRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_QUERY_ROLE_VIPLV_RST:
                    OnGCQueryRoleVipLvRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The plain and in-bag gain-item notices go to separate handlers, and neither is
                // excluded.
                case (ushort)CMD.CG_GAIN_ITEM_DISP_NOTI:
                    OnGCGainItemDispNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GAIN_ITEM_DISP_NOTI_IN_BAG:
                    OnGCGainItemDispNotiInBag(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_START_SCOOP_MINE_RES:
                    OnGCStartScoopMineRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SCOOP_MINE_SYS_RES:
                    OnGCScoopMineSysRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_MINE_REWARD_RES:
                    OnGCGetMineRewarRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_USE_SCOOP_MINE_BUFF_RES:
                    OnGCUseScoopMineBuffRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEVIL_SQUARE_INFO_RST:
                    OnGCDevilSquareInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEVIL_SQUARE_FIGHT_RST:
                    OnGCDevilSquareFightRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEVIL_SQUARE_FIGHT_REWARD_RST:
                    OnGCDevilSquareFightRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEVIL_SQUARE_BUT_TIMES_RST:
                    OnGCDevilSquareButTimesRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The add-time notice is dispatched like the fight results. Nothing here checks
                // that a fight is in progress.
                case (ushort)CMD.CG_DEVIL_SQUARE_ADD_TIME_NIT:
                    OnGCDevilSquareAddTimeNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_OPERATE_OTHER_ACTION_RES:
                    OnOperateOtherActionRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_OPERATE_OTHER_ACTION_GIFT_RES:
                    OnGetOperateOtherActionGiftRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_LOGIN_SEVEN_GIFT_STATUS_RES:
                    OnGCGetLoginSevenGiftStatusRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_LOGIN_SEVEN_GIFT_RES:
                    OnGCGetLoginSevenGiftRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_BLOODY_CASTLE_INFO_RST:
                    OnGetBloodyCastleInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Start, match and cancel results are independent commands, so a match result that
                // arrives after a cancel still reaches its handler. Any rule between them belongs
                // there.
                case (ushort)CMD.CG_BLOODY_CASTLE_START_MATCH_RST:
                    OnBloodyCastleStartMatchRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_MATCH_RESULT_RST:
                    OnBloodyCastleMatchResultRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_CANCEL_MATCH_RST:
                    OnBloodyCastleCancelMatchRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_ACQUARED_EXP_RST:
                    OnBloodyCastleAcquaredExpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_COFFIN_HURT_INFO_RST:
                    OnBloodyCastleCoffinHurtInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_COFFIN_REWARD_RST:
                    OnBloodyCastleCoffinRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_REWARD_RST:
                    OnBloodyCastleRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_CASTLE_TIME_OUT_NOTI:
                    OnBloodyCastleTimeOutNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLOODY_ADD_TEAM_BY_INVITE_RST:
                    OnBloodyAddTeamByInviteRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_QUERY_RANKCENTER_TOKEN_RST:
                    OnGCQueryRankCenterTokenRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RANKCENTER_SEND_HEART_RST:
                    OnGCRankCenterSendHeartRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RANKCENTER_RECV_HEART_RST:
                    OnGCRankCenterRecvHeartRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_FRIEND_RECV_AP_INFO_RST:
                    OnGCGetFriendRecvAPInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Single and batch sending and receiving of action points are four commands with
                // four handlers. A batch result is not split into single results here.
                case (ushort)CMD.CG_FRIEND_SEND_AP_RST:
                    OnGCFriendSendAPRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FRIEND_RECV_AP_RST:
                    OnGCFriendRecvAPRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FRIEND_BATCH_SEND_AP_RST:
                    OnGCFriendBatchSendAPRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FRIEND_BATCH_RECV_AP_RST:
                    OnGCFriendBatchRecvAPRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_QUERY_RECV_HEART_INFO_RST:
                    OnGCQueryRecvHeartInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_FRIEND_LIST_RST:
                    OnGCGetFriendListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_FRIEND_INVITELIST_RST:
                    OnGCGetFriendInviteListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ADD_FRIEND_RST:
                    OnGCAddFriendRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_AGREE_FRIEND_RST:
                    OnGCAgreeFriendRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DEL_FRIEND_RST:
                    OnGCDelFriendRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_FRIEND_DETAILINFO_RST:
                    OnGCGetFriendDetailInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_DRAW_GOLDENHALLBOX_RST:
                    OnGCMobileDrawGoldenHallBoxRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GOLDENHALLBOX_BASEINFOR_RST:
                    OnGCMobileGoldenHallBoxBaseInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GETMANORINFO_RST:
                    OnGCMobileUnionGetManorInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_MANORBID_RST:
                    OnGCMobileUnionBidRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GETMANORBIDLIST_RST:
                    OnGCMobileUnionGetBidListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_MANORINFO_RST:
                    OnGCMobileUnionGetFightInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_MANORINFO_NTF:
                    OnGCMobileUnionFightEndNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONFIGHT_RST:
                    OnGCMobileUnionJoinFightRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONFIGHT_END_NTF:
                    OnGCMobileUnionFightJoinedInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MONANORINFOREWARD_RST:
                    OnGCMobileUnionFightPickRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The death notice and the fight-end notices are independent here, so either kind
                // can be handled without the other.
                case (ushort)CMD.CG_MOBILE_UNIONFIGHT_USER_DIE_NTF:
                    OnGCMobileUnionFightDieDataNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_UNIONFIGHTQUICKENTRY_RST:
                    OnGCMobileUnionFightQuickEntryRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This report comes under a REQ-named command but is dispatched exactly like the
                // results around it.
                case (ushort)CMD.CG_MOBILE_SOLO_COPY_FIGHT_REPORT_REQ:
                    OnGCMobileSoloCopyFightReportReq(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GOLDENHALL_RST:
                    OnGCGoldenHall(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GOLDENHALL_FIGHT_END_NTF:
                    OnGcGoldenHallFightEnd(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GOLDENHALL_USE_THUNDER_RST:
                    OnGoldenHallUseThunderRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GOLDENHALL_THUNDER_INFO_RST:
                    OnGoldenHallThunderInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PET_REVEGE_LIST:
                    OnGCMobilePetRevegeList(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_PET_REVEGE_RET:
                    OnGCMobilePetRevegeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SECURITY_INFO:
                    OnGCSecurityInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_MULTIPLAYER_DIE:
                    OnGCMobileMultiPlayerDie(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_RECHARGE_LIST_RST:
                    OnGCGetRechargeListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_RECHARGE_SYSINFO_RST:
                    OnGCGetRechargeSysInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PICK_MONTHCARD_REWARD_RST:
                    OnPickMonthCardRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_FIRSTRECHARGE_PICK_REWARD_RST:
                    OnGCPickFristRechargeRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_REFRESH_BALANCE_RST:
                    OnGC_RefreshBalanceRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RECHARGE_PRODUCT_INFO_RST:
                    OnGC_RechargeProductInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The success notice is not tied here to any earlier order result.
                // CG_MOBILE_RECHARGE_ORDER_RST is a separate case further down.
                case (ushort)CMD.CG_RECHARGE_SUCCESS_NOTI:
                    OnGC_RechargeSuccessInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The task info and its end marker are routed independently. Nothing here ties one
                // to the other, and each one hides the loading screen on its own.
                case (ushort)CMD.CG_GET_OPERATION_ACTION_TASK_INFO_RES:
                    OnGetOperationActionTaskInfoRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_OPERATION_ACTION_TASK_INFO_END_RES:
                    OnGetOperationActionTaskInfoEndRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The in-player and in-config task info replies are separate commands with
                // separate handlers, and this method does not merge them.
                case (ushort)CMD.CG_REQ_IN_THE_PLAYER_OPERATION_ACTION_TASK_INFO_RES:
                    OnGetOperationActionTaskInfoInThePlayerRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_REQ_IN_THE_CONFIG_OPERATION_ACTION_TASK_INFO_RES:
                    OnGetOperationActionTaskInfoInConfigRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_OPERATION_ACTION_TASK_AWARD_RES:
                    OnGetOperationActionTaskAwardRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_RECHARGE_POINT_EXCHANGE_INFO_RST:
                    OnGetRechargePointExchangeInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_RECHARGE_POINT_EXCHANGE_ITEM_RST:
                    OnGetRechargePointExchangeItemRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DINGGJIN_RES:
                    OnDepositFundRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GIFT_ACTIVECODE_RST:
                    OnGCGiftActiveCodeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PAY_RMB_RST:
                    OnMobileNormalRedEnvelopeRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_QUERY_RMB_RED_ENVELOPE_RST:
                    OnMobileRedEnvelopeInfoInPlayerRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SAVE_RMB_RED_ENVELOPE_RST:
                    OnSaveMobileRedEnvelopeRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PICK_RMB_RED_ENVELOPE_RST:
                    OnGetMobileRedEnvelopeRewardRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CARNIVAL_GET_TASK_LIST_RST:
                    OnGCCarnivalGetTaskListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CARNIVAL_GET_ROLE_TASK_INFO_RST:
                    OnGCCarnivalGetRoleTaskInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CARNIVAL_REWARD_RST:
                    OnGCCarnivalRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_PURCHAR_LIMIT_ITEM_RST:
                    OnGCGetPurcharseLimitItem(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_REV_PURCHARSE_ITEM_RST:
                    OnGCRevPurcharseItem(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BUY_MONTH_CARD_RST:
                    OnGCBuyMonthCardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BRANCH_TASK_INFO:
                    OnGC_GetBranchTaskRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DAILY_TASK_ACTIVENESS_INFO:
                    OnGC_DailyTaskActivenessInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_DAILY_TASK_ACTIVENESS_REWARD_RSP:
                    OnGC_DailyTaskActivenessRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_PICK_BRANCH_TASK_REWARD_RST:
                    OnGC_PickBranchTaskRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Branch task info, reward pick and change notice are independent cases. A change
                // notice is handled even before any info message.
                case (ushort)CMD.CG_BRANCH_TASK_NTF:
                    OnGC_BranhTaskChangeNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_SERVER_NOTIFY_CLIENT:
                    OnGCAccountServerNotiClient(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_OPEN_VALUEABLEBOX_INFO_RSP:
                    OnGC_OpenValueableBoxInfoRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_OPEN_VALUEABLE_BOX_RES:
                    OnGC_OpenValueableBoxRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The broadcast is dispatched like the player's own open result. Nothing here
                // tells whether it concerns the local player.
                case (ushort)CMD.CG_OPEN_VALUEABLE_BOX_BROADCAST:
                    OnGC_OpenValueableBoxBroadcast(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_RAGE_POINTS:
                    OnGC_MobileCopyPlayerRagePoint(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_RAND_PICK_EVENT:
                    OnGC_MOBILE_RandPickEvent(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_SELF_INFO_RST:
                    OnGetSelfEscortInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_SELECT_ESCORT_RST:
                    OnSelectEscortRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_CANCEL_SELECT_ESCORT_RST:
                    OnCancelSelectEscortRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_GET_CAN_PLUNDER_LIST_RST:
                    OnGetCanBePlunderListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_GET_PLUNDER_INFO_RST:
                    OnGetPlunderEscortInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Escort changes and results are routed one by one. A result notice reaches its
                // handler without any start result having been handled first.
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_OBJ_CHANGE_NTF:
                    OnEscortObjChangeNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_RESULT_NTF:
                    OnEscortResultNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_PICK_PROGRESS_REWARD_RST:
                    OnPickEscortProgressRewardRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_START_OR_PLUNDER_RST:
                    OnStartEscortOrPlunderRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_WORLD_BOSS_ESCORT_USE_INVINCIBLE_RST:
                    OnEscortUseInvincibleRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_EXCHANGE_ITEM_GM_RES:
                    OnGCMobileExchangeItemRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_EXCHANGE_ITEM_RES:
                    OnGCMobileExchangeItemGMRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_EXCHANGE_INFO_IN_PLAYER_RES:
                    OnGCMobileExchangeInfoInPlayerRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_EXE_MOBILE_EXCHANGE_ITEM_RES:
                    OnGCExeMobileExchangeItemRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_GOLDTREE_INFO_RST:
                    OnGCMobileGetGoldTreeInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GOLDTREE_BUY_RST:
                    OnGCMobileGoldTreeBuyRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_SUPPLICATION_RST:
                    OnMobileGetSupplicationRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_SUPPLICATE_RST:
                    OnMobileSupplicateRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_REOPEN_SUPPLICATION_BOX_RST:
                    OnMobileReopenSupplicationBoxRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The title list comes as a begin message, any number of list messages and an end
                // message. Each is dispatched independently, so collecting them into one list
                // depends entirely on the three handlers.
                case (ushort)CMD.CG_MOBILE_ROLE_TITLE_LIST_RST_BEGIN:
                    OnGCMobileRoleTitleListRstBegin(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ROLE_TITLE_LIST_RST:
                    OnGCMobileRoleTitleListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ROLE_TITLE_LIST_RST_END:
                    OnGCMobileRoleTitleListRstEnd(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Title activation, new-title and invalid-title messages are separate from the
                // paged title list above. Since this method keeps no state, they can be handled
                // while a list is still arriving.
                case (ushort)CMD.CG_MOBILE_ROLE_ACTIVE_TITLE_RST:
                    OnGCMobileRoleActiveTitleRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_ROLE_NEW_TITLE_NOTI:
                    OnGCMobileRoleNewTitleNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_TITLE_INVALID_NOTI:
                    OnGCTitleInvalidNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLUE_BUY_RED_CRYSTAL_INFO_RST:
                    OnGCGetBlueBuyRedCrystalInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BLUE_BUY_RED_CRYSTAL_RST:
                    OnGCBlueBuyRedCrystalRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_GOLDBOXTIME_RST:
                    OnGCMobileGetGoldenBoxTimeRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_GET_ARTIFACT_INFO_RST:
                    OnMobileGetArtifactInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBLIE_ELEMEN_BAG_RST:
                    OnMobileElemenBagRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBLIE_ARTIFACT_UP_RST:
                    OnMobileArtifactUpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBLIE_ARTIFACT_RANKUP_P3_RST:
                    OnMobileArtifactRankUpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBLIE_ARTIFACT_SIGNET_EQUIPELEMENT_RST:
                    OnMobileArtifactSignetEquipElementRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBLIE_ARTIFACT_SIGNET_ADDEXP_RST:
                    OnMobileArtifactSignetAddExpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBLIE_ARTIFACT_SIGNET_COMPOUND_RST:
                    OnMobileArtifactSignetCompoundRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CRYSTALGATHER_PLAYER_INFO_RST2CLIENT:
                    OnGCCrystalGatherPlayerInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CRYSTALGATHER_OPERATE_RST:
                    OnGCCrystalGatherOpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CRYSTALGATHER_CRYSTAL_INFO_RST:
                    OnGCCrystalGatherCrystalInfo(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BUFF_INFO_OF_UNION_RES:
                    OnGCBuffInfoOfUnionRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_BUFF_INFO_OF_UNION_IN_PLAYER_RES:
                    OnGCBuffInfoOfUnionInPlayerRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_ACTIVITY_BUFF_OF_UNION_RES:
                    OnGCActivityBuffOfUnionRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_INVENT_BUFF_OF_UNION_RES:
                    OnGCInventBuffOfUnionRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_LEVELUP_BUFF_OF_UNION_RES:
                    OnGCLevelUpBuffOfUnionRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_GET_BUFF_OF_UNION_ACTIVITY_RECORD_RES:
                    OnGCBuffOfUnionActivityRecordRes(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_INGROUPPVP_CUR_STATUS_RST:
                    OnGCIngroupPvpCurStatusRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_INGROUPPVP_RANKLIST_RST:
                    OnGCInGroupPVPRankListRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_OPT_DRESSON_CHG_RST:
                    OnGCItemDressOnOff(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // The dress change notice is dispatched the same way whether or not a dress
                // request was sent.
                case (ushort)CMD.CG_MOBILE_DRESS_CHG_NTF:
                    OnGCMobileDressChangeNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Like the other recharge messages, the order result closes the loading screen
                // after its handler.
                case (ushort)CMD.CG_MOBILE_RECHARGE_ORDER_RST:
                    OnGCRechargeOrderRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_MALL_NOTSELL_GOODS_RST:
                    OnGCMobileShopTotalSaleNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_TRANS_TO_ILLUSION_RST:
                    OnGCTransToIllusion(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_TRANS_INFO_RST:
                    OnGCTransInfoRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOBILE_TRANS_OP_RST:
                    OnGCTransOpRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // GCAccountBindPlatformIDRst has no On prefix, unlike most handlers, so a search
                // for On-prefixed names misses it. GCMolRechargeInfoRstNoti in the last case is
                // the same.
                case (ushort)CMD.CG_REGISTER_PYW_WITH_ID_RST:
                    GCAccountBindPlatformIDRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_USER_DATA_COPY_NTF:
                    OnGCBindPlatformAccountNtf(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CHG_ROLE_NAME_RST:
                    OnModifyRoleNameRst(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // Nine cross battle notices are each dispatched alone. The end notice and the end
                // players' info are separate, so their handlers must cope with either arriving
                // first.
                case (ushort)CMD.CG_CROSS_BATTLE_PLAYER_INFO_NOTI:
                    OnGCCrossBattlePlayerInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_HALIDOM_NOTI:
                    OnGCCrossBattleHalidomNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_PLACE_ITEM_INFO_NOTI:
                    OnGCCrossBattlePlaceItemInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_END_NOTI:
                    OnGCCrossBattleEndNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_END_PLAYERS_INFO_NOTI:
                    OnGCCrossBattleEndPlayerInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_KILL_INFO_NOTI:
                    OnGCCrossBattleKillInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_STATUS_NOTI:
                    OnGCCrossBattleStatusNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_GROUP_INFO_NOTI:
                    OnGCCrossBattleGroupInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_CROSS_BATTLE_PLAYER_KILL_INFO_NOTI:
                    OnGCCrossBattlePlayerKillInfoNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                case (ushort)CMD.CG_MOL_PAY_NOTI:
                    OnGCMOLPayNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
                // This is the last case, and there is no default. A command number with no case
                // does nothing inside the switch, is not logged beyond the trace line above, and
                // still hides the loading screen and notifies NetworkProxy. A new server message
                // therefore needs a case here, in addition to its CMD member, or it is ignored.
                case (ushort)CMD.CG_MOL_RECHARGE_INFO_RST:
                    GCMolRechargeInfoRstNoti(inMComm, rcvBuf, bufOffset, msgLen);
                    break;
            }
        }
        catch (System.Exception e)
        {
            // With logging turned off, a handler exception is dropped with no trace at all, and
            // the method still returns true. A failing handler is then indistinguishable from a
            // working one by anything this method produces.
            if (Logger.ms_bEnabled)
            {
                // Only the exception itself is logged. msgCmd is not part of this call, so pairing
                // a logged exception with its message relies on the trace line written before the
                // dispatch, which appears only when the same logging flag is on.
                Logger.LogException(e);
            }
        }
        //这些消息不影响Loading界面的隐藏
        if(msgCmd != (ushort)CMD.CG_MOBILE_HURTINFO_RST
            && msgCmd != (ushort)CMD.CG_Send_TSS_Client_Report_MSG
            && msgCmd != (ushort)CMD.CG_Send_Client_Report_Over_MSG
            && msgCmd != (ushort)CMD.CG_MOBILE_CHAT_MSG_RST
            && msgCmd != (ushort)CMD.CG_CHAT_RST
            && msgCmd != (ushort)CMD.CG_ACHIEVEMENT_PARAM_CHANGE
            && msgCmd != (ushort)CMD.CG_MOBILE_OBJEVENT_RES
            )
        {
            // Reached even when the handler threw or msgCmd matched no case. Only the seven
            // commands listed in the condition skip it. Near relatives do not:
            // CG_MOBILE_HURTINFO_ARRAY_RST, CG_ACHIEVEMENT_CHANGE and CG_PING all close the
            // loading screen. A message type that can arrive while a load is in progress, and must
            // not end it, has to be added to that condition. Otherwise its first arrival hides the
            // screen. An exception thrown here is not caught and leaves HandleMsg before
            // NetworkProxy is notified.
            ComponentSingleton<UILoadingUI>.Ins.Hide(false);
        }

        // Runs for every message, with no exception list: excluded commands, CG_PING, commands
        // with no case and messages whose handler threw all reach this call. It comes after both
        // the handler and the loading-screen step, so NetworkProxy sees the state the handler left
        // behind. If the Hide call above throws, this line is skipped for that message, since
        // nothing here catches it.
        NetworkProxy.OnReceiveMsg(msgCmd);
        // The result is fixed, so it cannot tell the caller whether the command was known or
        // whether its handler failed. Anything that needs that distinction has to come from the
        // handlers themselves.
        return true;
    }
}
