/*
 * Connects the city state's dungeon boss, golden castle, local PVP, lottery box and mining screens
 * to GUI requests and server results. Each feature has an OnEnter_/OnExit_ pair that adds and then
 * removes the same handlers, so the pair must stay in step: a handler added twice without a
 * matching removal runs twice per event. GUI requests go out through NetworkProxy, and replies
 * arrive through GlobalEvent or GamePlayEvent, where they are turned into view data and passed to
 * GUIGlobalEvent or to the ComponentSingleton UIs. GameInfo.BeforeBattlePage, together with
 * isIntoGoldenCastleWar, records which page to reopen when the state is entered again after a
 * battle. m_canUseThunderTimes caches the server's thunder count, and m_inBagRewar is created on
 * mine entry and cleared on exit.
 */
using System.Collections.Generic;

using UnityEngine;



/// <summary>
/// 用户主城状态，主城部分用IGSCity接口控制界面显示，该类管理主城部分的逻辑流程
/// </summary>
public partial class GameStateCity : GameStateBase
{
    /// <summary>
    /// Detaches the dungeon boss request handlers and the boss info result handler. Removing a
    /// delegate that was never added does nothing in C#, so calling this twice is harmless.
    /// </summary>
    private void OnExit_DungeonBoss()
    {
        GUIGlobalEventHandler.Instance().OnRequestDungeonBossInfo -= HandlerRequestDungeonBossInfo;
        GUIGlobalEventHandler.Instance().OnRequestEnterDungeonBossFight -= HandlerRequestEnterDungeonBossFight;
        GlobalEvent.Instance().OnKindomBossInfoRst -= HandlerKindomBossInfoRst;
    }

	/// <summary>
	/// Sends an empty boss info request. The answer comes back through
	/// GlobalEvent.OnKindomBossInfoRst and is handled by HandlerKindomBossInfoRst.
	/// </summary>
	private void HandlerRequestDungeonBossInfo()
	{
		CGMobileKindomBossInfoReq req = new CGMobileKindomBossInfoReq();

        NetworkProxy.SendMsg(req);
	}

	private void HandlerRequestEnterDungeonBossFight(int bossID, int cost)
	{
        // Both ints are cast to uint for the request, so a negative value would wrap around to a
        // very large number.
        NetworkProxy.SendUnionBossFightingReq((uint)bossID, (uint)cost);
        // The boss ID is stored as soon as the request is sent, whether or not the server later
        // accepts the fight.
        GameInfo.Instance().DungeonBossID = bossID;
	}

    /// <summary>
    /// Builds one DungeonBossData per non-null entry of DungeonBossList, in list order. Each entry
    /// is classified against the server's current boss index, and the dungeon UI opens with the
    /// result.
    /// </summary>
    private void HandlerKindomBossInfoRst(GCMobileKindomBossInfoRst bossInfo)
    {
        List<UnionBossConfig> bossCfgList = UnionBossConfigManager.Instance().DungeonBossList;
        
        List<DungeonBossData> dataList = new List<DungeonBossData>();

        // True only when a fight index is set and it is the current boss. Fighting 3 with current
        // 3 gives true; fighting 0 gives false whatever the current index is.
        bool isFighting = (bossInfo.kindomBossInfo.currentFightingBossIndex > 0
            && bossInfo.kindomBossInfo.currentFightingBossIndex == bossInfo.kindomBossInfo.currentBossIndex);

        // Looked up by the fighting index, not the current index. This can return null when
        // nothing is being fought, and the IsUnionBoss argument below then falls back to false.
        UnionBossConfig cfg = UnionBossConfigManager.Instance().GetUnionBossCfg((int)bossInfo.kindomBossInfo.currentFightingBossIndex);

        for (int i = 0; i < bossCfgList.Count; i++)
        {
            if (bossCfgList[i] == null) continue;

            DungeonBossData data = new DungeonBossData();
            data.Cfg = bossCfgList[i];
            data.Icon = bossCfgList[i].BossPrefab;
            data.BossName = bossCfgList[i].Name;

            // Config IDs below currentBossIndex count as already beaten, and a currentBossIndex of
            // 0 marks every boss COMBATED. With current 3, IDs 1 and 2 are COMBATED, ID 3 takes
            // the next branch and IDs 4 and up are NOT_OPEN.
            if (bossCfgList[i].ID < bossInfo.kindomBossInfo.currentBossIndex
                || bossInfo.kindomBossInfo.currentBossIndex == 0)
            {
                data.DungeonType = DUNGEON_TYPE.COMBATED;
            }
            else if (bossCfgList[i].ID == bossInfo.kindomBossInfo.currentBossIndex)
            {
                // Milliseconds become whole seconds by integer division, so 90500 gives 90.
                data.LeftFightingSeconds = bossInfo.kindomBossInfo.currentBossFightingLeftTime / 1000;
                // The value is divided by 100 twice, so it is read as hundredths of a percent and
                // becomes a 0..1 fraction. For example, 7500 gives 0.75.
                data.BloodPercent = (float)bossInfo.kindomBossInfo.leftHpPercent * 1F / 100 / 100;                               
                // Only the current boss gets time, blood and cost values; the other entries keep
                // whatever defaults DungeonBossData has.
                data.GoldCost = (int)bossInfo.kindomBossInfo.fightConsum;

                // The current boss shows COMBATING only when it is being fought and the player's
                // own union owns it. Every other case lets the player challenge it.
                if (isFighting)
                {
                    if (bossInfo.selfUnionID == bossInfo.kindomBossInfo.ownerUnionID)
                    {
                        data.DungeonType = DUNGEON_TYPE.COMBATING;
                    }
                    else
                    {
                        data.DungeonType = DUNGEON_TYPE.CAN_COMBAT;
                    }
                }
                else
                {
                    data.DungeonType = DUNGEON_TYPE.CAN_COMBAT;
                }
            }
            else
            {
                data.DungeonType = DUNGEON_TYPE.NOT_OPEN;
            }

            dataList.Add(data);
        }

        // If every config entry was null, the list is empty and no UI opens at all.
        if (dataList.Count > 0)
        {
            GUIGlobalEvent.Instance().OpenDungeonUI(
                bossInfo.isUnionOwner,
                (int)bossInfo.selfUnionID,
                (int)bossInfo.kindomBossInfo.ownerUnionID,
                bossInfo.kindomBossInfo.ownerUnionName,
                isFighting,
                dataList,
                cfg == null ? false : cfg.IsUnionBoss,
                (int)bossInfo.selfUnionMoney
                );
        }
    }



    #region 黄金泰坦城

    /// <summary>
    /// Subscribes the golden castle handlers. It then reopens the castle UI if this entry is the
    /// return from a castle war started by StartGoldenCastleWar.
    /// </summary>
    void OnEnter_GoldenCastle() {
       
        //打开页面
        GUIGlobalEventHandler.Instance().OnintoCastleUI += openGoldenCastleUI;
        //点击开始争霸进入准备阶段
        GUIGlobalEventHandler.Instance().OnStartGoldenCastleWar += StartGoldenCastleWar;
        //黄金宝箱
        GUIGlobalEventHandler.Instance().OnopenGoldenTreasureUI += openGoldenTreasure;
        //打开神装铸造按钮
        GUIGlobalEventHandler.Instance().OnopenCastleFeteUI += openCastleFete;
        //获取黄金城界面信息
        GUIGlobalEventHandler.Instance().OnGetGoldenCastleInfo += getCastleInfo;

        //vip使用雷击
        GUIGlobalEventHandler.Instance().OnUseOneBomb += useBomb;
        //获取雷击次数和信息
        GUIGlobalEventHandler.Instance().OnGetGoldenHallThunderInfo += GetGoldenHallThunderInfo;
        //返回雷击信息
        GlobalEvent.Instance().OnGoldenHallThunderInfoRst += setGoldenHallThunderInfoRst;


        
        // Both conditions are set together in StartGoldenCastleWar. Checking both means the UI
        // reopens only after a war that began from this screen, not after some other battle.
        if (isIntoGoldenCastleWar == true && GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuGoldenCastle)
        {
            // The main UI and the castle cooldown start time are refreshed before the castle page
            // is shown again.
            GUIHelper.OpenAndRefreshMainUI(false);
            ComponentSingleton<GoldenCastleUI>.Ins.upDateCDStartTime();

            // The flag is cleared before reopening so that a later plain entry does not reopen the
            // page a second time. Index 1 is passed as the page's CurrUIindex.
            isIntoGoldenCastleWar = false;
            openGoldenCastleUI(1);
        }
    }
    /// <summary>
    /// Removes exactly the handlers added in OnEnter_GoldenCastle, in the same order.
    /// </summary>
    void OnExit_GoldenCastle()
    {
        //打开页面
        GUIGlobalEventHandler.Instance().OnintoCastleUI -= openGoldenCastleUI;
        //点击开始争霸进入准备阶段
        GUIGlobalEventHandler.Instance().OnStartGoldenCastleWar -= StartGoldenCastleWar;
        //黄金宝箱
        GUIGlobalEventHandler.Instance().OnopenGoldenTreasureUI -= openGoldenTreasure;
        //打开神装铸造按钮
        GUIGlobalEventHandler.Instance().OnopenCastleFeteUI -= openCastleFete;
        //获取黄金城界面信息
        GUIGlobalEventHandler.Instance().OnGetGoldenCastleInfo -= getCastleInfo;

        //vip使用雷击
        GUIGlobalEventHandler.Instance().OnUseOneBomb -= useBomb;
        //获取雷击次数和信息
        GUIGlobalEventHandler.Instance().OnGetGoldenHallThunderInfo -= GetGoldenHallThunderInfo;
        //返回雷击信息
        GlobalEvent.Instance().OnGoldenHallThunderInfoRst -= setGoldenHallThunderInfoRst;

    }


    /// <summary>
    /// 发送获取黄金城界面信息
    /// </summary>
    void getCastleInfo() { 
        // Sends the same request that openGoldenCastleUI sends when it opens the page.
        NetworkProxy.SendCGGoldenHallInfoReq();
    }


    /// <summary>
    /// Sends a thunder use request only when every local check passes; otherwise it returns without
    /// any message.
    /// </summary>
    void useBomb() {
        //守卫者个人赛 不允许使用炸弹
        if (GameInfo.Instance().IsGoldenGuarder) {
            return;
        }


        int num = BagManager.Instance().getItemNum(BOMB_ITEMID);
        

        // Needs both a bomb item in the bag and a positive remaining count. m_canUseThunderTimes
        // changes only in setGoldenHallThunderInfoRst, so it reflects the last thunder info result
        // received.
        if (num > 0 && m_canUseThunderTimes > 0)//道具充足  且 剩余次数大于0
        {
            NetworkProxy.SendGoldenHallUseThunderReq();
        }

    }

    /// <summary>
    /// Caches the server's remaining count for useBomb's check, then forwards the count and the
    /// damage list to the GUI.
    /// </summary>
    void setGoldenHallThunderInfoRst(uint canUseThunderTimes, GoldenHallThunderDmgInfo[] thunderDmgInfo)
    {
        m_canUseThunderTimes = canUseThunderTimes;
        GUIGlobalEvent.Instance().setGoldenHallThunderInfo(m_canUseThunderTimes, thunderDmgInfo);
    }

    void GetGoldenHallThunderInfo() { 
        NetworkProxy.SendGoldenHallThunderInfoReq();
    }


    /// <summary>
    /// Asks for fresh castle info, shows the page, and then sets which sub-page is current. Calls
    /// from the GUI event use the default index 0.
    /// </summary>
    void openGoldenCastleUI(int index=0) {
        NetworkProxy.SendCGGoldenHallInfoReq();

        ComponentSingleton<GoldenCastleUI>.Ins.Show();
        ComponentSingleton<GoldenCastleUI>.Ins.CurrUIindex = index;
    }

    void StartGoldenCastleWar()
    {
       // Requests entry to copy type 2. The two lines after it prepare OnEnter_GoldenCastle to
       // reopen this page once the state is entered again.
       NetworkProxy.SendEnterCopyRequest(2, false, false, 0, false, false, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);
       GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuGoldenCastle;
       isIntoGoldenCastleWar = true;
    }

    /// <summary>
    /// 打开黄金宝箱
    /// </summary>
    void openGoldenTreasure() {
        // Hands control to GoldStoreManager; nothing is sent from here.
        GoldStoreManager.Instance().OnEnter();
    }
    /// <summary>
    /// 打开神装铸造 
    /// </summary>
    void openCastleFete()
    {
        // Hands control to EquipCastManager; nothing is sent from here.
        EquipCastManager.Instance().OnEnter();
    }
    #endregion
    
    #region 内服跨服PVP

    /// <summary>
    /// 进入状态
    /// </summary>
    private void OnEnter_LocalPvp()
    {
        // Subscribes the local PVP network, gameplay and GUI handlers. Every result handler below
        // ignores events while LocalPvpUI is not shown and active.
        GlobalEvent.Instance().OnCopyTeamInfoChg += HandleOnLocalPvpCopyTeamInfoChg;
        GlobalEvent.Instance().OnIngroupPvpCurStatusRst += HandleIngroupPvpCurStatusRst;
        GlobalEvent.Instance().OnInGroupPvpInfoRcved += HandleInGroupPvpInfoRcved;
        GlobalEvent.Instance().OnCopyTeamRst += HandleOnLocalPvpPVPCopyTeamRst;
        GamePlayEvent.Instance().OnPlayerAppear += HandleOnLocalPvpPlayerAppear;
        GamePlayEvent.Instance().OnPlayerDisappear += HandleOnLocalPvpPlayerDisappear;

        GUIGlobalEventHandler.Instance().OnOpenLocalPvp += OpenLocalPvpHandler;
        GUIGlobalEventHandler.Instance().OnCloseLocalPvp += CloseLocalPvpHandler;
        GUIGlobalEventHandler.Instance().OnStartLocalPvpMatch += StartLocalPvpMatchHandler;
        GUIGlobalEventHandler.Instance().OnCancelStartLocalPvpMatch += CancelStartLocalPvpMatchHandler;
        GUIGlobalEventHandler.Instance().OnOpenLocalPvpRank += OpenLocalPvpRankHandler;
        GUIGlobalEventHandler.Instance().OnAddLocalPvpChallengesNumber += AddLocalPvpChallengesNumberHandler;

        // BeforeBattlePage is set to MenuLocalPvp when a match countdown finishes, so returning
        // from that battle reopens the PVP panel.
        if (GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuLocalPvp)
        {
            OpenLocalPvpHandler();
        }
    }

    /// <summary>
    /// 打开内服跨服主面板
    /// </summary>
    private void OpenLocalPvpHandler()
    {
        ComponentSingleton<LocalPvpUI>.Ins.Show();
        // Re-raises the info event with the cached localPvpInfo. HandleInGroupPvpInfoRcved, which
        // is subscribed on entry, then refreshes the self panel without a network round trip.
        GlobalEvent.Instance().InGroupPvpInfoRcved(GameInfo.Instance().localPvpInfo);
    }
    /// <summary>
    /// 返回
    /// </summary>
    private void CloseLocalPvpHandler()
    {
        // The panel is hidden only inside the callback, after the daily task check has run.
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(() =>
        {
            ComponentSingleton<LocalPvpUI>.Ins.Hide();
        });
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    private void StartLocalPvpMatchHandler()
    {
        // 清理掉之前的位置信息
        PlayerInfoManager.Instance().Clear();
        // 发送战斗请求
        NetworkProxy.SendEnterCopyRequest(6016, false, false, 0, false, false, 
            false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);
    }

    /// <summary>
    /// 取消匹配
    /// </summary>
    private void CancelStartLocalPvpMatchHandler()
    {
        // Cancels using the same copy type, 6016, that StartLocalPvpMatchHandler used to start
        // matching.
        NetworkProxy.SendCancelTeamRequest(6016, false);
    }

    /// <summary>
    /// 积分信息接受
    /// </summary>
    /// <param name="info"></param>
    private void HandleInGroupPvpInfoRcved(RoleInGroupPvpInfo info)
    {
        // Passes only the win count and the remaining challenge count to the panel.
        GUIGlobalEvent.Instance().RefreshLocalPvpSelfInfo(info.ingroupPvpWinTimes, info.ingroupPvpLeftTimes);
    }

    /// <summary>
    /// 匹配成功
    /// </summary>
    /// <param name="iLevelID">关卡Id</param>
    private void LocalPvpTeamMatchSucceed(int iLevelID)
    {
        // 创建匹配成功4秒倒计时
        UnityEngine.GameObject gameObject = TimeCoolDown.CreateTCDGameObjec("LocalPvpTimeCoolDown");
        // Starts a 4-second countdown. Loading begins only when it finishes, so the player sees
        // the match result first.
        TimeCoolDown script = TimeCoolDown.Begin(gameObject, 4);
        script.OnFinish = () =>
        {
            // Set just before the state change so that OnEnter_LocalPvp reopens the PVP panel
            // after the battle.
            GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuLocalPvp;
            GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
        };
    }

    /// <summary>
    ///  组队信息变化
    /// </summary>
    /// <param name="copyTypeID"></param>
    /// <param name="copyTeamID"></param>
    /// <param name="infoChg"></param>
    private void HandleOnLocalPvpCopyTeamInfoChg(uint copyTypeID, uint copyTeamID, CopyTeamInfoChg infoChg)
    {
        if (!ComponentSingleton<LocalPvpUI>.Ins.IsShowAndActive())
            return;
        //玩家进入或退出
        if (infoChg.infoType == (byte)CopyTeamInfoType.COPYTEAM_INFO_TYPE_ENTER_TEAM
            || infoChg.infoType == (byte)CopyTeamInfoType.COPYTEAM_INFO_TYPE_LEAVE_TEAM)
        {
            GUIGlobalEvent.Instance().LocalPvpMatchEnd(true);
            GUIGlobalEvent.Instance().RefreshLocalPvpRivalHeroInfo((E_JOB_TYPE)infoChg.roleJob, infoChg.roleName, infoChg.roleLevel, (int)infoChg.scoreMatchInfoOfRole.fightNum, infoChg.scoreMatchInfoOfRole.winNum, infoChg.scoreMatchInfoOfRole.lostNum, infoChg.scoreMatchInfoOfRole.curScore);
        }
    }

    /// <summary>
    /// 组队通用评判返回
    /// </summary>
    /// <param name="rst"></param>
    /// <param name="uiLevelCfgID"></param>
    /// <param name="uiCopyTeamID"></param>
    /// <param name="bIsInvite"></param>
    /// <param name="bIsAcceptInvite"></param>
    /// <param name="countdownOfCopyStart"></param>
    private void HandleOnLocalPvpPVPCopyTeamRst(ECopyTeamRstType rst, uint uiLevelCfgID, uint uiCopyTeamID,
        bool bIsInvite, bool bIsAcceptInvite, uint countdownOfCopyStart)
    {
        // Queuing, interrupted and quit results leave the panel as it is. Any other result ends
        // matching with false and shows the operation message for that result code.
        if (!ComponentSingleton<LocalPvpUI>.Ins.IsShowAndActive())
            return;

        // 组队中
        if (rst == ECopyTeamRstType.ECopyTeamTeamQueuing)
        {

        }
        // 中断组队
        else if ((rst == ECopyTeamRstType.ECopyTeamTeamInterrupted)
            || (rst == ECopyTeamRstType.ECopyTeamTeamQuitSuc))
        {


        }
        else
        {
            GUIGlobalEvent.Instance().LocalPvpMatchEnd(false);
            Helper.showOpMsg((int)rst);
        }
    }

    /// <summary>
    /// 玩家进入
    /// </summary>
    /// <param name="info"></param>
    /// <param name="petData"></param>
    /// <param name="uiPetInstID"></param>
    private void HandleOnLocalPvpPlayerAppear(RemotePlayerInfo info, PetData petData, uint uiPetInstID)
    {
        if (!ComponentSingleton<LocalPvpUI>.Ins.IsShowAndActive())
            return;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("Player Appear: " + info.playerID);
        }

        // Registers the remote player, then sets its pet instance. The most recent player to
        // appear becomes GameInfo's PVP opponent.
        PlayerInfo playerInfo = PlayerInfoManager.Instance().AddRemotePlayerInfo(info, 1.0f, petData);
        playerInfo.PetInstID = uiPetInstID;
        GameInfo.Instance().PVPOpponentID = info.playerID;
        
    }

    /// <summary>
    /// 玩家退出
    /// </summary>
    /// <param name="uiPlayerID"></param>
    /// <param name="bServer"></param>
    private void HandleOnLocalPvpPlayerDisappear(uint uiPlayerID, bool bServer)
    {
        if (!ComponentSingleton<LocalPvpUI>.Ins.IsShowAndActive())
            return;

        // A leaving player is only flagged, not removed; an unknown ID is ignored.
        PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(uiPlayerID);

        if (playerInfo != null)
        {
            playerInfo.IsLeaved = true;
        }
    }

    /// <summary>
    /// 打开排行榜
    /// </summary>
    private void OpenLocalPvpRankHandler()
    {
        // Asks for the current status with extraInfo 0. The reply is handled by
        // HandleIngroupPvpCurStatusRst, which opens the rank page.
        CGIngroupPvpCurStatusReq tmpReq = new CGIngroupPvpCurStatusReq();
        tmpReq.extraInfo = 0;
        NetworkProxy.SendMsg(tmpReq);

    }
    /// <summary>
    /// 排行榜数据
    /// </summary>
    /// <param name="rst"></param>
    private void HandleIngroupPvpCurStatusRst(GCIngroupPvpCurStatusRst rst)
    {
        // Works in two passes. First it sends a rank row for every entry, including empty ones.
        // Then it builds models and equipment only for entries whose roleUID is nonzero.
        ComponentSingleton<LocalPvpRankUI>.Ins.Show();
        List<LocalPvpRankDataST> rankInfoDataList = new List<LocalPvpRankDataST>();

        for (int index = 0; index < rst.firstPlayers.Length; index++)
        {
            // ROLE_ID_MASK plus the index is computed the same way in both loops. That way the
            // actorID of each row matches the model created for the same index.
            int actorId = (int)(ROLE_ID_MASK + index);
            var data = new LocalPvpRankDataST();
            data.actorID = actorId;
            data.force = (int)rst.firstPlayers[index].fightNum;
            data.winTimes = rst.firstPlayers[index].winTimes;
            data.name = rst.firstPlayers[index].playerInfo.playerRoleName;
            data.roleUID = rst.firstPlayers[index].playerInfo.roleUID;
            rankInfoDataList.Add(data);
        }

        GUIGlobalEvent.Instance().ShowLocalPvpRankData(rankInfoDataList);

        for (int i = 0; i < rst.firstPlayers.Length; i++)
        {
            // An entry with roleUID 0 gets a row but no model or equipment info; when logging is
            // on, its index is logged.
            if (rst.firstPlayers[i].playerInfo.roleUID == 0)
            {
                if (Logger.ms_bEnabled)
                    Logger.Log("HandleIngroupPvpCurStatusRst index:" + i + " roleUID:" + rst.firstPlayers[i].playerInfo.roleUID);
                continue;
            }
            int actorId = (int)(ROLE_ID_MASK + i);
            RoleDisplay roleShow = new RoleDisplay();

            // 角色的装备外观数据填充
            RoleDisplayConfig displayConfig = new RoleDisplayConfig();
            // playerEquip is indexed by IDPartDefine slot values. Weapon, head, armor, gloves and
            // boots each feed one ID and level pair of the display config.
            RemotePlayerEquipInfoForMC equipTemp = rst.firstPlayers[i].playerInfo.playerEquip[(int)IDPartDefine.WEAPON_PART];
            displayConfig.weaponID = equipTemp.itemType;
            displayConfig.weaponLevel = equipTemp.itemLev;
            equipTemp = rst.firstPlayers[i].playerInfo.playerEquip[(int)IDPartDefine.HEAD_PART];
            displayConfig.headID = equipTemp.itemType;
            displayConfig.headLevel = equipTemp.itemLev;

            equipTemp = rst.firstPlayers[i].playerInfo.playerEquip[(int)IDPartDefine.ARMOR_PART];
            displayConfig.clothID = equipTemp.itemType;
            displayConfig.clothLevel = equipTemp.itemLev;

            equipTemp = rst.firstPlayers[i].playerInfo.playerEquip[(int)IDPartDefine.GLOVES_PART];
            displayConfig.glovesID = equipTemp.itemType;
            displayConfig.glovesLevel = equipTemp.itemLev;

            equipTemp = rst.firstPlayers[i].playerInfo.playerEquip[(int)IDPartDefine.BOOTS_PART];
            displayConfig.shoesID = equipTemp.itemType;
            displayConfig.shoesLevel = equipTemp.itemLev;

            displayConfig.wingID = rst.firstPlayers[i].playerInfo.wingType;
           
            // 角色模型创建
            roleShow.CreateActor((int)rst.firstPlayers[i].playerInfo.playerRoleJob + 1, (ulong)actorId,
                displayConfig, RoleUI.DisplayType.LocalPvpRank);

            // 前8装备信息
            UIItem[] tmpEquipsInfo = new UIItem[8];
            // Copies the first eight playerEquip entries in array order, whatever slot each holds.
            // The array must have at least eight entries.
            for (int j = 0; j < 8; j++)
            {
                tmpEquipsInfo[j] = new UIItem();
                tmpEquipsInfo[j].Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(rst.firstPlayers[i].playerInfo.playerEquip[j].itemType);
                tmpEquipsInfo[j].Level = rst.firstPlayers[i].playerInfo.playerEquip[j].itemLev;
            }

            // Equipment is sent under the same rank index i used for the rows, along with the
            // guardian and wing types.
            GUIGlobalEvent.Instance().SetLocalPvpRankEquipInfo(i, tmpEquipsInfo,
                rst.firstPlayers[i].playerInfo.guardianType, rst.firstPlayers[i].playerInfo.wingType);
        }
    }


    /// <summary>
    /// 添加挑战次数
    /// </summary>
    private void AddLocalPvpChallengesNumberHandler()
    {
        CGAddPvpChallengeNum addPvpChallengeNum = new CGAddPvpChallengeNum();
        // The request always sets ingroupOrCross to true.
        addPvpChallengeNum.ingroupOrCross = true; 
        NetworkProxy.SendMsg(addPvpChallengeNum);
    }

    /// <summary>
    /// 退出调用
    /// </summary>
    void OnExit_LocalPvp()
    {
        // Removes every handler that OnEnter_LocalPvp added; the order of removal does not matter.
        GlobalEvent.Instance().OnCopyTeamInfoChg -= HandleOnLocalPvpCopyTeamInfoChg;
        GlobalEvent.Instance().OnIngroupPvpCurStatusRst -= HandleIngroupPvpCurStatusRst;
        GlobalEvent.Instance().OnInGroupPvpInfoRcved -= HandleInGroupPvpInfoRcved;
        GlobalEvent.Instance().OnCopyTeamRst -= HandleOnLocalPvpPVPCopyTeamRst;
        GamePlayEvent.Instance().OnPlayerAppear -= HandleOnLocalPvpPlayerAppear;
        GamePlayEvent.Instance().OnPlayerDisappear -= HandleOnLocalPvpPlayerDisappear;

        GUIGlobalEventHandler.Instance().OnOpenLocalPvp -= OpenLocalPvpHandler;
        GUIGlobalEventHandler.Instance().OnCloseLocalPvp -= CloseLocalPvpHandler;
        GUIGlobalEventHandler.Instance().OnCancelStartLocalPvpMatch -= CancelStartLocalPvpMatchHandler;
        GUIGlobalEventHandler.Instance().OnStartLocalPvpMatch -= StartLocalPvpMatchHandler;
        GUIGlobalEventHandler.Instance().OnOpenLocalPvpRank -= OpenLocalPvpRankHandler;
        GUIGlobalEventHandler.Instance().OnAddLocalPvpChallengesNumber -= AddLocalPvpChallengesNumberHandler;
    }
    #endregion

    #region 宝箱抽奖

    /// <summary>
    /// Subscribes the lottery box results from the network and the requests coming from the GUI.
    /// </summary>
    private void OnEnter_LotteryBox()
    {
        //打开抽奖宝箱
        GlobalEvent.Instance().OnOpenLotteryBoxUI += OpenLotteryBoxUI;
        //抽奖返回
        GlobalEvent.Instance().OnGetValueableBoxRes += OnOpenValueableBoxRes;
        //获取播报广播
        GlobalEvent.Instance().OnOpenValueableBoxBroadcast += OnOpenValueableBoxBroadcastRes;
        //获取免费倒计时
        GlobalEvent.Instance().OnCGOpenValueableBoxInfoRes += OpenValueableBoxInfoRes;

        //获取免费倒计时
        GUIGlobalEventHandler.Instance().OnGetLotteryBoxInfo += getFreeTime;
        //抽奖请求
        GUIGlobalEventHandler.Instance().OnbuyOpenValueableBoxReq += RequestOpenValueableBox;
        //刷新获奖列表
        GUIGlobalEventHandler.Instance().OnGetLotteryBroadcast += RequestLotterysList;
       
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnter_LotteryBox.
    /// </summary>
    private void OnExit_LotteryBox()
    {
        //打开抽奖宝箱
        GlobalEvent.Instance().OnOpenLotteryBoxUI -= OpenLotteryBoxUI;
        //抽奖返回
        GlobalEvent.Instance().OnGetValueableBoxRes -= OnOpenValueableBoxRes;
        //获取播报广播
        GlobalEvent.Instance().OnOpenValueableBoxBroadcast -= OnOpenValueableBoxBroadcastRes;
        //获取免费倒计时
        GlobalEvent.Instance().OnCGOpenValueableBoxInfoRes -= OpenValueableBoxInfoRes;

        //获取免费倒计时
        GUIGlobalEventHandler.Instance().OnGetLotteryBoxInfo -= getFreeTime;
        //抽奖请求
        GUIGlobalEventHandler.Instance().OnbuyOpenValueableBoxReq -= RequestOpenValueableBox;
        //刷新获奖列表
        GUIGlobalEventHandler.Instance().OnGetLotteryBroadcast -= RequestLotterysList;

    }
    private void OpenLotteryBoxUI() {
        // The main UI is hidden before the lottery UI is shown.
        ComponentSingleton<MainUI>.Ins.Hide();
        ComponentSingleton<LotteryBoxUI>.Ins.Show();
    }

    /// <summary>
    /// Runs its checks in order and stops at the first failure: the paper must exist, a paid draw
    /// must be affordable, and the bag must have enough empty slots. Only then is the request sent.
    /// </summary>
    private void RequestOpenValueableBox(int paper, bool OneTime, bool isFree,int needtype)
    {
        uint num = 0;
        LotteryPaper lotteryPaper = OpenValueableboxConfigManager.Instance().getLotteryPaper(paper);
        if (lotteryPaper == null)
        {
            Logger.LogError("GameStateCity_LotteryBox : RequestOpenValueableBox  请求抽奖宝箱页面序列不正确！");
            return;
        }


        // Free draws skip the currency check entirely.
        if (!isFree)
        {
            //获取消耗钻石
            num = lotteryPaper.useCrystalNum_1;
            // A single draw costs useCrystalNum_1 and a ten draw costs useCrystalNum_10.
            if (!OneTime)
            {
                num = lotteryPaper.useCrystalNum_10;
            }
            //判断钻石是否足够
            uint totalCrystal = MyPlayerInfo.Instance().MyAssetProperty.totalCrystal;
            string moneytype = string.Empty;
            // needtype 1 checks totalCrystal and needtype 2 checks blue_crystal; any other value
            // checks red_crystal. The matching currency name fills the dialog title.
            if (needtype == 1)
            {
                totalCrystal = totalCrystal = MyPlayerInfo.Instance().MyAssetProperty.totalCrystal;
                moneytype = GUIHelper.ParseStringTable(1050025);//钻石
            }else if (needtype == 2)
            {
                totalCrystal = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
                moneytype = GUIHelper.ParseStringTable(1050090);//蓝钻
            }
            else
            {
                totalCrystal = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                moneytype = GUIHelper.ParseStringTable(1050091);//红钻
            }
            // For example, a cost of 100 with 80 available opens the dialog. Its title and OK text
            // are set after the dialog is created, and OK runs BtnLackMoneyConfirmOnClick.
            if (num > totalCrystal)
            {
                Helper.ShowOpMsgWithOkAndCancel( 1010501, ()=>BtnLackMoneyConfirmOnClick(), null);   
                ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(string.Format(GUIHelper.ParseStringTable(1050092), moneytype));   
                ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050093));
                return;
            }
        }
        // Free and paid draws alike need the slot count from the world parameters. A single draw
        // uses OPENVALUEABLEBOX_1_NEED_SLOT and a ten draw uses OPENVALUEABLEBOX_10_NEED_SLOT.
        int empty = BagManager.Instance().getAllEmptySlot();
        int Slot = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPENVALUEABLEBOX_1_NEED_SLOT).parValue;
        if (!OneTime)
        {
            Slot = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPENVALUEABLEBOX_10_NEED_SLOT).parValue;
        }
        // If there are fewer empty slots than required, a bag cleaning hint is shown and nothing
        // is sent.
        if (Slot > empty)
        {
            GUIHelper.CreateForceCleanBagHint(Slot);
            return;
        }
        // Only the paper and the single or ten choice go to the server; isFree and needtype are
        // used just for the checks above.
        NetworkProxy.sendOnOpenValueableBoxReq(paper, OneTime);
    }
    /// <summary>
    /// 弹框 确认 钻石不够处理
    /// </summary>
    private void BtnLackMoneyConfirmOnClick()
    {
        // Closes the lottery page and restores the main UI before opening the payment UI.
        ComponentSingleton<LotteryBoxUI>.Ins.Hide();
        GUIHelper.OpenAndRefreshMainUI(false);
        GamePayManager.Instance().ShowPayUI();
    }
    /// <summary>
    /// 请求广播
    /// </summary>
    private void RequestLotterysList()
    { 
        // The reply arrives through OnOpenValueableBoxBroadcast and is forwarded by
        // OnOpenValueableBoxBroadcastRes.
        NetworkProxy.sendOnOpenValueableBoxBroadcastReq();
    }
    /// <summary>
    /// 获取免费倒计时
    /// </summary>
    private void getFreeTime()
    {
        NetworkProxy.sendOnOpenValueableBoxInfoReq();
    }

    /// <summary>
    /// 返回抽奖宝箱信息
    /// </summary>
    /// <param name="nextClickTime"></param>
    /// <param name="todayOpenTimes"></param>
    public void OpenValueableBoxInfoRes(uint[] nextClickTime, ushort[] todayOpenTimes)
    {
       // Passes both arrays to the GUI as they were received.
       GUIGlobalEvent.Instance().OpenValueableBoxInfoRes(nextClickTime,todayOpenTimes);
    }

    /// <summary>
    /// 返回开抽奖宝箱结果
    /// </summary>
    /// <param name="reward"></param>
    private  void  OnOpenValueableBoxRes(ItemInOpenValueableBoxReward[] reward)
    {
        // Drops reward entries whose configID is 0. For example, IDs [5, 0, 7] become [5, 7].
        List<ItemInOpenValueableBoxReward> list = new List<ItemInOpenValueableBoxReward>();
        for (int i = 0; i < reward.Length; i++)
        {
            if (reward[i].configID>0)
            {
                list.Add(reward[i]);
            }
        }
        GUIGlobalEvent.Instance().GetValueableBoxRes(list.ToArray());
    }
    /// <summary>
    /// 收到广播跑马灯返回
    /// </summary>
    /// <param name="broadcastList"></param>
    private void OnOpenValueableBoxBroadcastRes(BroadcastInOpenValueableBox[] broadcastList)
    {
        GUIGlobalEvent.Instance().OpenValueableBoxBroadcast(broadcastList);
    }
    #endregion
    #region 采集
    private void OnEnter_Mine()
    {
        // A new dictionary is made on each entry; OnExit_Mine clears it.
        m_inBagRewar = new Dictionary<int, int>();
        GlobalEvent.Instance().OnStartScoopMine += HandleOnStartMining;
        GlobalEvent.Instance().OnMineinfoUpdate += HandleOnScoopMineSysInfo;
        GlobalEvent.Instance().OnGetMineRewardRes += HandleOnGetMineReward;

        GUIGlobalEventHandler.Instance().OnStopScoopMine += stopScoopMine;
        GUIGlobalEventHandler.Instance().OnOpenMineMenu += ScoopMineOnOpenMineMenu;

        GUIGlobalEventHandler.Instance().OnStartScoopMine += StartScoopMineReq;
        GUIGlobalEventHandler.Instance().OnquitMineUI += exitScoopMineUI;
        GUIGlobalEventHandler.Instance().OnGetScoopMineInfo += GetScoopMineInfo;
        GUIGlobalEventHandler.Instance().OnUsePandaBuff += UsePandaBuff;

    }

    void OnExit_Mine()
    {
        // The dictionary is cleared before the handlers are removed.
        m_inBagRewar.Clear();
        GlobalEvent.Instance().OnStartScoopMine -= HandleOnStartMining;
        GlobalEvent.Instance().OnMineinfoUpdate -= HandleOnScoopMineSysInfo;
        GlobalEvent.Instance().OnGetMineRewardRes -= HandleOnGetMineReward;

        GUIGlobalEventHandler.Instance().OnStopScoopMine -= stopScoopMine;
        GUIGlobalEventHandler.Instance().OnOpenMineMenu -= ScoopMineOnOpenMineMenu;

        GUIGlobalEventHandler.Instance().OnStartScoopMine -= StartScoopMineReq;
        GUIGlobalEventHandler.Instance().OnquitMineUI -= exitScoopMineUI;
        GUIGlobalEventHandler.Instance().OnGetScoopMineInfo -= GetScoopMineInfo;
        GUIGlobalEventHandler.Instance().OnUsePandaBuff -= UsePandaBuff;
    }
    /// <summary>
    /// 请求采集矿场信息
    /// </summary>
    private void GetScoopMineInfo()
    {
        NetworkProxy.SendScoopMineSysReq();
    }
    /// <summary>
    /// 请求开始采集矿
    /// </summary>
    private void StartScoopMineReq()
    {
        NetworkProxy.SendStartScoopMineReq();
    }
    /// <summary>
    /// 请求停止采集
    /// </summary>
    private void stopScoopMine(bool consumeCrystal, int nums)
    {
        // The stop request is acted on only while the status is Scooping_Mine. In that case it
        // goes through GetMineRewar with the crystal flag and count; any other status ignores it.
        if (m_CurMineStatus == CurMineStatus.Scooping_Mine)
        {
            GetMineRewar(consumeCrystal, nums);
        }
    }

    private void exitScoopMineUI()
    {
        // The open flag is cleared and the page hidden only inside the callback, after the daily
        // task check.
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(() =>
        {
            ScoopMineUIisOpen = false;
            ComponentSingleton<ScoopMineUI>.Ins.Hide();
        });
    }
    #endregion
   
}
