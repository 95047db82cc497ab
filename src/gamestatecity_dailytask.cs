/*
 * Runs the city state's daily-task board game and its Devil Square and dungeon-boss entry points.
 * Daily-task requests all go through HandleDailyTaskRequest with a six-second timeout. Their
 * replies come back here: a dice or random-grid reply walks the player along the board,
 * HandleOnCustomEvent resolves the landing grid, and MoveEnd makes the dice usable again. The
 * canDice, cachePoint, cacheGetItem and radomAwardCount fields carry state between a request, its
 * reply and the deferred UI callbacks. Devil Square handlers keep the left-times, extra-buy-times
 * and best-wave counters from the latest info reply, and the buy, fight and wipe-out paths check
 * those counters.
 */
using System;
using UnityEngine;

public partial class GameStateCity : GameStateBase
{
    #region questions

    /// <summary>
    /// On success the current task is marked complete and the random-grid config is looked up by
    /// rewardConfigID. A deferred action is built for the config's result type and handed to
    /// SetDailyTaskRadomAward, which receives it as a callback. Any other result code goes to
    /// AnalysisErrorRes.
    /// </summary>
    private void HandleOnGetRandGridAwardRes(GCGetRandGridAwardRes res)
    {
        if (res.result == (int) E_DailyTasks_ReqRstType.get_daily_task_award_success)
        {
            SetDailyTask_TaskState(TaskStatusForDailyTask.CompleteTask_DailyTask);

            RandGridForDailyTaskConfig randGridCfg =
                DailyTasksConfigManager.Instance().GetRandGridForDailyTaskConfig((int) res.rewardConfigID);

            // Stays null when the config is missing, which is why the callback below checks it
            // before calling.
            Action queueFullAction = null;

            if (randGridCfg != null)
            {
                if (randGridCfg.resultType == (int) E_DailyTasks_ResultType.UseDice)
                {
                    // The dice case passes 0 as the extra argument and caches an item with count 1
                    // for the get-item queue.
                    radomAwardCount = GUIHelper.CalcuteRadomGridAward(randGridCfg, 0);
                    SetCacheGetItem(1, E_UI_ITEMS_QUALITY.White, E_ITEM_TYPE.MISC,
                        "MULevelMapRef", randGridCfg.icon);

                    // Runs later, when the random-award UI calls back. It adds the config's
                    // resultParameter to changeUseCountByAward and only then refreshes the
                    // remaining-count display, so the display includes the extra uses.
                    queueFullAction = () =>
                    {
                        MyDailyTaskData.changeUseCountByAward += (int) randGridCfg.resultParameter;
                        ComponentSingleton<GetItemUI>.Ins.AddGetItemQueue(cacheGetItem);
                        GUIGlobalEvent.Instance().SetDailyTaskRemainCount(MyDailyTaskData.GetCanUseCount(),
                            MyDailyTaskData.maxUseCount);
                    };
                }

                else if (randGridCfg.resultType == (int) E_DailyTasks_ResultType.Move)
                {
                    int point;
                    // The out value is the number of grids to move. It becomes the displayed item
                    // count, is passed to the award calculation, and is stored in cachePoint.
                    SetCurGridID(res.curGridID, out point);
                    // Stored in a field because HandleOnEndDiceEndCallBack reads cachePoint when
                    // the deferred action runs, not this local.
                    cachePoint = point;
                    radomAwardCount = GUIHelper.CalcuteRadomGridAward(randGridCfg, point);
                    SetCacheGetItem(point, E_UI_ITEMS_QUALITY.White, E_ITEM_TYPE.MISC,
                        "MULevelMapRef", randGridCfg.icon);

                    queueFullAction = () =>
                    {
                        ComponentSingleton<GetItemUI>.Ins.AddGetItemQueue(cacheGetItem);
                        // With zero steps the walk is skipped, so nothing calls
                        // HandleOnEndDiceEndCallBack from here.
                        if (cachePoint > 0)
                        {
                            HandleOnEndDiceEndCallBack();
                        }
                    };
                }
                else
                {
                    // Stays 0 for any result type not listed in the switch.
                    uint assetId = 0;

                    switch ((E_DailyTasks_ResultType) randGridCfg.resultType)
                    {
                        case E_DailyTasks_ResultType.Coin:
                            assetId = (uint) E_ASSET_ID.COIN;
                            break;
                        case E_DailyTasks_ResultType.EXP:
                            assetId = (uint) E_ASSET_ID.EXP;
                            break;
                        case E_DailyTasks_ResultType.RedCystal:
                            assetId = (uint) E_ASSET_ID.REDCRYSTAL;
                            break;
                        case E_DailyTasks_ResultType.Seeing: // look round
                            assetId = (uint) E_ASSET_ID.WORLDSIGHT;
                            break;
                    }

                    radomAwardCount = GUIHelper.CalcuteRadomGridAward(randGridCfg, 0);

                    queueFullAction = () =>
                    {
                        // The lambda captures assetId, but it reads the radomAwardCount field when
                        // it runs, not when it is created.
                        Helper.ShowGetAnim(assetId, radomAwardCount, Color.white);
                    };

                    // For asset rewards the remaining count is refreshed at once. The dice branch
                    // refreshes it only inside its deferred action.
                    GUIGlobalEvent.Instance().SetDailyTaskRemainCount(MyDailyTaskData.GetCanUseCount(),
                        MyDailyTaskData.maxUseCount);
                }
            }

            // get the fixed award
            RewardForDailyTaskRandGrid rewardConfig =
                DailyTasksConfigManager.Instance().GetRewardForDailyTaskRandGridCfg(MyDailyTaskData.levelYesterday);
            // The fixed award is keyed by levelYesterday. When no config matches, the fixed-award
            // display is left unchanged.
            if (rewardConfig != null)
            {
                GUIGlobalEvent.Instance().RefreshDailyTasksFixedAward(rewardConfig.coin, rewardConfig.exp);
            }

            // randGridCfg is passed as is, even when the lookup returned null.
            GUIGlobalEvent.Instance().SetDailyTaskRadomAward(randGridCfg, radomAwardCount, () =>
            {
                if (queueFullAction != null)
                {
                    queueFullAction();
                }
            });
        }
        else
        {
            AnalysisErrorRes(res.result);
        }
    }

    /// <summary>
    /// Replaces cacheGetItem with a new UIItem on every call. The dice and move actions enqueue
    /// whatever the field holds at the moment they run.
    /// </summary>
    private void SetCacheGetItem(int count, E_UI_ITEMS_QUALITY quality, E_ITEM_TYPE type, string iconAtls,
        string icon)
    {
        cacheGetItem = new UIItem();
        cacheGetItem.Count = count;
        cacheGetItem.Cfg = new ItemConfig();
        cacheGetItem.Cfg.quality = (uint) quality;
        cacheGetItem.Cfg.type = (uint) type;
        cacheGetItem.Cfg.icon_atlas = iconAtls;
        cacheGetItem.Cfg.icon = icon;
    }

    private void AnalysisErrorRes(int ifeedbackID)
    {
        // Turns off queue skipping, which RequestGetChest turns on before its request.
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;

        // The out-of-dice code shows no feedback here, though the OK delegate below is still set.
        if (ifeedbackID != (int) E_DailyTasks_ReqRstType.error_no_dice_count_left)
        {
            Helper.ShowOpFeedback(ifeedbackID);
        }

        // Sets the shared message box's OK delegate so that confirming any later box refreshes the
        // remaining dice count.
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = () =>
        {
            GUIGlobalEvent.Instance().SetDailyTaskRemainCount(MyDailyTaskData.GetCanUseCount(),
                MyDailyTaskData.maxUseCount);
        };
    }

    /// <summary>
    /// Every daily-task request is sent with its expected reply id and a 6-second timeout. On
    /// timeout, Dailytask_RequestOverTimeCallBack receives the reply id.
    /// </summary>
    private void HandleDailyTaskRequest(MsgBase mb, uint uiRstMsg)
    {
        NetworkProxy.SafeSendMsg(mb, true, uiRstMsg, 6.0f, Dailytask_RequestOverTimeCallBack);
    }

    private void RequstDice()
    {
        // canDice blocks repeat rolls until MoveEnd or HandleOnOpenDailyTasksMenu sets it back to
        // true.
        if (!canDice)
        {
            return;
        }

        // When no uses are left, the method returns before canDice is cleared, so a later roll is
        // still accepted.
        if (MyDailyTaskData.GetCanUseCount() <= 0)
        {
            Helper.showOpMsg((int) E_StringTable_OperationFeedback.error_no_dice_count_left);
            return;
        }

        // Cleared before sending, so a second tap during the request and the walk does nothing.
        canDice = false;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("*******/*/RequstDice/*/*/*************");
        }

        CGDiceReq req = new CGDiceReq();
        HandleDailyTaskRequest(req, MSGID.MSG_GCDiceRes);
    }

    private void RequestGetTaskGiftForDailyTask()
    {
        // Queue skipping is turned off for the task gift, while RequestGetChest turns it on.
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
        CGGetTaskGiftForDailytaskReq req = new CGGetTaskGiftForDailytaskReq();
        HandleDailyTaskRequest(req, MSGID.MSG_GCGetTaskGiftForDailytaskRes);
    }

    private void RequestAbandonTask()
    {
        // The abandon request is sent only if the player confirms the dialog.
        Helper.ShowOpMsgWithOkAndCancel((int) E_StringTable_OperationFeedback.error_sure_to_abondon_curr_task, () =>
        {
            CGAbandonTaskReq req = new CGAbandonTaskReq();

            HandleDailyTaskRequest(req, MSGID.MSG_GCAbandonTaskRes);
        });
    }

    private void RequestCompleteTaskRN()
    {
        // The price depends on the current VIP level.
        int cost = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.DailyCompleteTaskPrice,
            (int) VipManager.Instance().VipLevel);

        // When the crystal total is below the cost, the player is sent to charging and no dialog
        // is shown.
        if (cost > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            AutoBuyManager.Instance().gotoCharge();
            return;
        }

        Helper.ShowOpMsgWithOkAndCancel((int) E_StringTable_OperationFeedback.error_sure_to_complete_curr_task, () =>
        {
            CGCompleteTaskRNReq req = new CGCompleteTaskRNReq();

            HandleDailyTaskRequest(req, MSGID.MSG_GCCompleteTaskRNRes);
        });

        // Runs right after the confirm dialog is opened, whether or not the player later confirms.
        AutoBuyManager.Instance().ChargeCostTipByTotalCrystal((uint) cost, false);
    }

    private void RequestRondamEventResult()
    {
        CGGetRandGridAwardReq req = new CGGetRandGridAwardReq();

        HandleDailyTaskRequest(req, MSGID.MSG_GCGetRandGridAwardRes);
    }

    /// <summary>
    /// Negative positions are ignored. The position is kept in cacheGetAwardPosition and sent as
    /// the request's round.
    /// </summary>
    public void RequestGetChest(int position)
    {
        if (position < 0)
        {
            return;
        }

        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
        cacheGetAwardPosition = position;
        CGGetValuableBoxInDailyBoxReq req = new CGGetValuableBoxInDailyBoxReq();
        req.round = (uint) cacheGetAwardPosition;
        HandleDailyTaskRequest(req, MSGID.MSG_GCGetValuableBoxInDailyBoxRes);

        if (Logger.ms_bEnabled)
        {
            Logger.Log("RequestGetChest + " + position);
        }
    }

    private void RequestAddDiceCount()
    {
        CGAddDiceCountReq req = new CGAddDiceCountReq();
        HandleDailyTaskRequest(req, MSGID.MSG_GCAddDiceCountRes);
    }

    /// <summary>
    /// Only a timed-out all-info request is handled; timeouts of other daily-task replies do
    /// nothing here. After a jump to another menu the pending all-info handler is dropped;
    /// otherwise the animation block is turned off.
    /// </summary>
    private void Dailytask_RequestOverTimeCallBack(uint uiMsgID)
    {
        if (uiMsgID == MSGID.MSG_GCDailyTaskAllInfoRes)
        {
            if (GameInfo.Instance().DailyTaskJumpMark)
            {
                OnGetCityDailyTasksRst = null;
            }
            else
            {
                MenuPlatform.Ins.ActiveAnimationBlock(false);
            }
        }
    }

    private void HandleOnCloseDailyTasksMenu()
    {
        // Closing is refused while CheckCanExit reports false.
        if (!DailyTasksManager.Instance().CheckCanExit())
        {
            return;
        }

        CloseDailyTasksMenu();
        GUIHelper.OpenAndRefreshMainUI(false);
        FightEvaluationManager.Instance().ResetMainUIPercent();
    }

    /// <summary>
    /// forcedRemind is true when dice are left and the accepted-task check passes, or when the box
    /// mode is Open.
    /// </summary>
    public void RefreshDailyTasksTips()
    {
        // 刷新骰子触发提示
        bool forcedRemind = MyDailyTaskData.CheckHasDiceCountAndComplete(MyDailyTaskData.GetCanUseCount(),
                                MyDailyTaskData.alreadyAcceptTask) || (MyDailyTaskData.CheckBoxModleState() ==
                                                                       DailyTaskInfo.E_BoxModleState.Open);
        NotificationManager.Instance().NotificateDailyTasksTip(forcedRemind, MyDailyTaskData.GetCanUseCount(),
            MyDailyTaskData.maxUseCount);
    }

    /// <summary>
    /// bTeleport defaults to true. Callers that close from a callback while another menu opens pass
    /// false.
    /// </summary>
    private void CloseDailyTasksMenu(bool bTeleport = true)
    {
        DailyTasksManager.Instance().UnRefPlayerAndResume(bTeleport);
        ComponentSingleton<DailyTasksUI>.Ins.Hide();
    }

    /// <summary>
    /// Switches the camera from god look to follow look and marks a path of cachePoint steps. When
    /// the path is walked, HandleWalkingAfterRoll receives the current grid and DAILYTASKS_EVENTID,
    /// the same id that HandleOnCustomEvent accepts.
    /// </summary>
    private void HandleOnEndDiceEndCallBack()
    {
        DailyTasksManager.Instance().OutFromGodLook();
        DailyTasksManager.Instance().EnterToFollowLook();

        DailyTasksManager.Instance().MarkWalkingPath(cachePoint,
            () =>
            {
                DailyTasksManager.Instance()
                    .HandleWalkingAfterRoll(MyDailyTaskData.curGirdID, DAILYTASKS_EVENTID);
            });
    }

    private void HandleOnOpenDailyTasksMenu()
    {
        if (CheckDailyTaskCanOpen())
        {
            // Re-enables the dice before the full data request, so a roll locked on an earlier
            // visit can be made again.
            canDice = true;
            needOpenUI = true;
            RequestDailyTaskAllData(needOpenUI);
        }
        else
        {
            //@desc：%1级以后开启
            Helper.ShowOpMsg((int) E_StringTable_OperationFeedback.error_DailyTask_OpenCondition,
                WorldParConfigManager.Instance().getParConfig((uint) E_WORLD_PAR.WORLD_PAR_DAILY_TASK_OPNE_LEVEL)
                    .parValue);
        }
    }

    /// <summary>
    /// Returns false when the open-level config is missing. The preload check uses one level lower:
    /// with an open level of 20, preloading starts at level 19 and opening at level 20.
    /// </summary>
    private bool CheckDailyTaskCanOpen(bool checkPreloadSceen = false)
    {
        WorldParConfig cfg =
            WorldParConfigManager.Instance().getParConfig((uint) E_WORLD_PAR.WORLD_PAR_DAILY_TASK_OPNE_LEVEL);

        if (checkPreloadSceen)
        {
            // when transfer to city scene, preload dailyTaskScene
            if (cfg != null && MyPlayerInfo.Instance().Level >= cfg.parValue - 1)
            {
                return true;
            }
        }
        else
        {
            if (cfg != null && MyPlayerInfo.Instance().Level >= cfg.parValue)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing without a current task config. For most task types the board menu is closed
    /// first and the target menu is opened. The excluded types close it later, in a callback or in
    /// their own case, or not at all here.
    /// </summary>
    private void HandleGoToCompleteTask()
    {
        TaskConfigForDailyTaskConfig cfg = MyDailyTaskData.GetCurTaskCfg();

        if (cfg != null)
        {
            TaskTypeForDailyTask repType = (TaskTypeForDailyTask) cfg.taskType;

            if (repType != TaskTypeForDailyTask.UnionBoss_DailyTask &&
                repType != TaskTypeForDailyTask.UnionDonate_DailyTask &&
                repType != TaskTypeForDailyTask.DefilSquare_DailyTask &&
                repType != TaskTypeForDailyTask.PassChapterLevel_DailyTask
                && repType != TaskTypeForDailyTask.PassLevel_DailyTask
                && repType != TaskTypeForDailyTask.KillMonster_DailyTask
                && repType != TaskTypeForDailyTask.ChallengeAnyCopy_DailyTask
                && repType != TaskTypeForDailyTask.ChallengeAbyss_DailyTask)
            {
                CloseDailyTasksMenu();
            }

            switch (repType)
            {
                case TaskTypeForDailyTask.ChallengeRanklist_DailyTask:
                    HandleOnOpenQualifyingMenu();
                    break;
                case TaskTypeForDailyTask.Astrology_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.ASTROLOGY);
                    break;
                case TaskTypeForDailyTask.ChallengeAbyss_DailyTask:
                    // Abyss closes the board without teleport only when the abyss level reply
                    // arrives.
                    Instance().OnHandleOnAbyssLevelRes = () =>
                    {
                        CloseDailyTasksMenu(false);
                    };
                    HandleOnOpenAbyssMenu();
                    break;
                case TaskTypeForDailyTask.BuyAddActionPoint_DailyTask:
                    GUIHelper.OpenAndRefreshMainUI();
                    HandleOnAddActionPoint();
                    break;
                case TaskTypeForDailyTask.ChallengeTower_DailyTask:
                    HandleOnOpenTowerMenu();
                    break;
                case TaskTypeForDailyTask.EquipmentBaptize_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
                    GUIGlobalEvent.Instance().FightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE.REFINED);
                    break;
                case TaskTypeForDailyTask.GlodHand_DailyTask:
                    GUIHelper.OpenAndRefreshMainUI();
                    GoldenHandManager.Instance.OnEnter();
                    GameInfo.Instance().DailyTaskJumpGoldenHander = true;
                    break;
                case TaskTypeForDailyTask.Mall_DailyTask:
                    GUIHelper.OpenAndRefreshMainUI();
                    ItemMallManager.Instance().SetStoreType(E_ItemMallType.RedCrystal, E_StoreSubType.All, 0);
                    GameInfo.Instance().DailyTaskJumpStore = true;
                    break;
                case TaskTypeForDailyTask.HonourMall_DailyTask:
                    GUIHelper.OpenAndRefreshMainUI();
                    ItemMallManager.Instance().SetStoreType(E_ItemMallType.Honor, E_StoreSubType.All, 0);
                    GameInfo.Instance().DailyTaskJumpStore = true;
                    break;
                case TaskTypeForDailyTask.MedalMall_DailyTask:
                    GUIHelper.OpenAndRefreshMainUI();
                    ItemMallManager.Instance().SetStoreType(E_ItemMallType.Medal, E_StoreSubType.All, 0);
                    GameInfo.Instance().DailyTaskJumpStore = true;
                    break;
                case TaskTypeForDailyTask.IncreasePetSkill_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.PET);
                    GUIGlobalEvent.Instance().ClickPetUIBtn(PetUI.EButtonType.Main);
                    break;
                case TaskTypeForDailyTask.PassLevel_DailyTask:
                case TaskTypeForDailyTask.PassChapterLevel_DailyTask:
                    // Level tasks pass the chapter to the world map and close the board without
                    // teleport just before the map UI shows.
                    WorldMapManager.Instance().dailyTaskBigID = cfg.LevelChapter;
                    WorldMapManager.Instance().OnBeforeShowUIAction = () =>
                    {
                        CloseDailyTasksMenu(false);
                    };

                    HandleOnOpenMapLevelMenu();
                    break;
                case TaskTypeForDailyTask.KillMonster_DailyTask:
                    WorldMapManager.Instance().dailyTaskBigID = cfg.LevelChapter;
                    WorldMapManager.Instance().OnBeforeShowUIAction = () =>
                    {
                        CloseDailyTasksMenu(false);
                    };
                    HandleOnOpenMapLevelMenu();
                    // The map is opened even when the level is still locked, and then a message
                    // tells the player the level is not complete.
                    if (!WorldMapManager.Instance().CheckLevelIsOpen(cfg.levelID))
                    {
                        Helper.showOpMsg((int) E_StringTable_OperationFeedback.error_daily_task_not_complete_level);
                    }
                    break;
                case TaskTypeForDailyTask.PetGrow_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.PET);
                    GUIGlobalEvent.Instance().ClickPetUIBtn(PetUI.EButtonType.Main);
                    break;
                case TaskTypeForDailyTask.UnionDonate_DailyTask:
                case TaskTypeForDailyTask.UnionBoss_DailyTask:
                    // When the player is in a union, the board is closed, the union menu opens and
                    // a tab is chosen: 2 for union boss, 1 for donate. With no union, the dialog's
                    // OK runs the lambda, which closes the board and opens the union menu without
                    // choosing a tab.
                    if (CheckHasUnion(() =>
                    {
                        CloseDailyTasksMenu();
                        Helper.QuickOpenMenu(E_COMMON_UI.UNION);
                    }))
                    {
                        CloseDailyTasksMenu();
                        Helper.QuickOpenMenu(E_COMMON_UI.UNION);

                        if (repType == TaskTypeForDailyTask.UnionBoss_DailyTask)
                        {
                            GUIGlobalEvent.Instance().ClickUnionMenu(2);
                        }
                        else
                        {
                            GUIGlobalEvent.Instance().ClickUnionMenu(1);
                        }
                    }
                    break;
                case TaskTypeForDailyTask.UpgradeWing_DailyTask:
                    MenuPlatform.Ins.LevelFailureQuickMark = (int) E_COMMON_UI.BAG;
                    Helper.QuickOpenMenu(E_COMMON_UI.BAG);
                    break;
                case TaskTypeForDailyTask.ChallengePVP_DailyTask:
                    GUIGlobalEventHandler.Instance().OpenPVPArenaMenu();
                    break;
                case TaskTypeForDailyTask.ChallengeAnyCopy_DailyTask:
                    WorldMapManager.Instance().OnBeforeShowUIAction = () =>
                    {
                        CloseDailyTasksMenu();
                    };
                    // This case closes the board with teleport, unlike the map-level cases.
                    WorldMapManager.Instance().OpenCopyTeamMatchMenu(true);
                    break;
                case TaskTypeForDailyTask.StoneComposite_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
                    ComponentSingleton<StrengthenUI>.Ins.OpenGemSynthesis();
                    break;
                case TaskTypeForDailyTask.SetEquipLevel_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
                    break;
                case TaskTypeForDailyTask.RefreshMayaAtt_DailyTask:
                    Helper.QuickOpenMenu(E_COMMON_UI.MAYA);
                    break;
                case TaskTypeForDailyTask.ScoopMine_DailyTask:
                    GUIGlobalEventHandler.Instance().OpenMineMenu();
                    break;
                case TaskTypeForDailyTask.DefilSquare_DailyTask:
                    GUIGlobalEventHandler.Instance().SetDevilSquareOpen();
                    break;
                default:
                    GUIHelper.OpenAndRefreshMainUI();
                    break;
            }

            // Every other type, default included, sets DailyTaskJumpMark, which the all-info
            // timeout handler reads.
            if (repType != TaskTypeForDailyTask.BuyAddActionPoint_DailyTask &&
                repType != TaskTypeForDailyTask.DefilSquare_DailyTask)
            {
                GameInfo.Instance().DailyTaskJumpMark = true;
            }
        }
    }

    private void HandleOnUseAddDiceItem()
    {
        // Item 12071 is used through the bag's use path only when at least one is held; otherwise
        // a not-enough message is shown.
        int num = BagManager.Instance().getItemAllNum(12071u);

        if (num > 0)
        {
            BagManager.Instance()
                .HandleOnUsePros(BagManager.Instance().getItem(12071u),
                    false);
        }
        else
        {
            Helper.showOpMsg((int) E_StringTable_OperationFeedback.error_dailyTaskItem_notEnough);
        }
    }

    /// <summary>
    /// Returns true when the union id is nonzero. Otherwise it shows a confirm dialog whose OK runs
    /// the action (skipped when null), sets custom OK and cancel texts after the dialog is shown,
    /// and returns false.
    /// </summary>
    private bool CheckHasUnion(Action action)
    {
        if (UnionManager.Instance().GetUnionID() == 0)
        {
            Helper.ShowOpMsgWithOkAndCancel((int) E_StringTable_OperationFeedback.error_dailyTaskTask_needUnion, () =>
            {
                 if(action != null)
                  {
                     action();
                  }
                
            });
            ComponentSingleton<MSGBoxUI>.Ins.SetOkText(StringTable.GetString(EStrCategory.OperationFeedback,
                (int) E_StringTable_OperationFeedback.error_dailyTaskTask_needUnion_OkTextJoin));

            ComponentSingleton<MSGBoxUI>.Ins.SetCancelText(StringTable.GetString(EStrCategory.OperationFeedback,
                (int) E_StringTable_OperationFeedback.error_dailyTaskTask_needUnion_CancelTextCreateUnion));

            return false;
        }

        return true;
    }

    /// <summary>
    /// Ignores every other event id. It clears the step text, reverts the mission scroll and
    /// refreshes the reward states with animation. It then points the camera at the next grid and
    /// resumes the path. Last, the landing grid's config decides how MoveEnd is reached.
    /// </summary>
    public void HandleOnCustomEvent(Actor actor, int iEventID)
    {
        if (iEventID != DAILYTASKS_EVENTID)
        {
            return;
        }

        GUIGlobalEvent.Instance().RefreshDailyTasksStep(string.Empty);

        DailyTasksManager.Instance().RevertMissionScroll();
        RefreshDailyTask_RewardStates(true);

        // when give up the chess , auto open box & give the round award
        #region auto play box animation

        if (DailyTaskInfo.Instance().CheckBoxModleState() == DailyTaskInfo.E_BoxModleState.Open &&
            DailyTasksManager.Instance().markGetRoundAwardTip)
        {
            // Cleared before the dialog is shown, so the prompt appears once per flag.
            DailyTasksManager.Instance().markGetRoundAwardTip = false;
            // round is read now and captured, and the dialog passes round - 1; for round 3, index
            // 2 is requested.
            int round = DailyTaskInfo.Instance().round;
            Helper.ShowOpMsgWithOkAndCancel(
                (int) E_StringTable_OperationFeedback.error_dailyTaskAutoOpenBoxWhenSurrenderTask_withRefreshTask,
                () =>
                {
                    GUIGlobalEventHandler.Instance().GetBoxAwardDailyTask(round - 1);
                }, null, round);
        }
        #endregion

        DailyTasksManager.Instance().LookAtNextGrid();
        DailyTasksManager.Instance().ResumeMarkWalkingPath();

        GridConfigForDailyTaskConfig config = DailyTasksConfigManager.Instance()
            .GetGridConfigForDailyTaskConfig(MyDailyTaskData.curGirdID);

        // With no config, MoveEnd is not reached, so canDice stays false.
        if (config == null)
        {
            return;
        }

        // Random grids and quality-0 grids call MoveEnd directly, the latter after the
        // treasure-box animation. Other grids fly the mission scroll and call MoveEnd when it
        // finishes.
        if (config.isRandGird)
        {
            MoveEnd();
        }
        else if (config.quality == 0)
        {
            DailyTasksManager.Instance().PlayTreasureBoxOpen();
            MoveEnd();
        }
        else
        {
            FlyMissioScroll();
        }
    }

    private void FlyMissioScroll()
    {
        // MoveEnd is passed as the completion callback.
        DailyTasksManager.Instance().FlyMissionScroll(MyDailyTaskData.curGirdID, MoveEnd);
    }

    /// <summary>
    /// Closes a roll: re-enables the dice and the begin button, handles the landing grid, and
    /// returns the camera to god look.
    /// </summary>
    private void MoveEnd()
    {
        canDice = true;
        GUIGlobalEvent.Instance().ActiveDailyTask_BeginBtn(true);
        HandleGridEvent();
        DailyTasksManager.Instance().EnterToGodLook();
    }

    /// <summary>
    /// firstInit keeps the accepted task from the server. Otherwise the accepted task is replaced
    /// by one holding only the taskID that taskList gives for curGirdID.
    /// </summary>
    private void HandleGridEvent(bool firstInit = false)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("curGirdID : " + MyDailyTaskData.curGirdID);
        }

        GridConfigForDailyTaskConfig config = DailyTasksConfigManager.Instance()
            .GetGridConfigForDailyTaskConfig(MyDailyTaskData.curGirdID);

        if (!firstInit)
        {
            MyDailyTaskData.alreadyAcceptTask = new DailyTaskStruct()
            {
                taskID = MyDailyTaskData.taskList[MyDailyTaskData.curGirdID]
            };
        }

        DailyTaskStruct task = MyDailyTaskData.GetCurTask_ServerRef();

        // A random grid whose task is not yet complete asks the server for its result, which comes
        // back through HandleOnGetRandGridAwardRes.
        if (config.isRandGird && task.curTaskStatus != (int) TaskStatusForDailyTask.CompleteTask_DailyTask)
        {
            RequestRondamEventResult();
        }
        else
        {
            // The reward panel is shown only for a nonzero task id, a nonzero reward count, and a
            // status of None or Being. Every other case just refreshes the remaining dice count.
            if (task.taskID != 0 && MyDailyTaskData.GetCurRewardCount() != 0 &&
                (task.curTaskStatus == (int) TaskStatusForDailyTask.None_DailyTask ||
                 task.curTaskStatus == (int) TaskStatusForDailyTask.BeingTask_DailyTask))
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("TaskID : " + task.taskID);
                }

                GUIGlobalEvent.Instance().RefreshDailyTask_GetReward(task, MyDailyTaskData.curGirdID);
            }
            else
            {
                GUIGlobalEvent.Instance().SetDailyTaskRemainCount(MyDailyTaskData.GetCanUseCount(),
                    MyDailyTaskData.maxUseCount);
            }
        }
    }

    /// <summary>
    /// Does nothing until taskList has been received.
    /// </summary>
    private void HandleOpenMenu()
    {
        if (MyDailyTaskData.taskList != null)
        {
            ComponentSingleton<DailyTasksUI>.Ins.Show();
            MyPlayerInfo player = MyPlayerInfo.Instance();
            int levelExp = ActorHelper.CalcLevelExp(player.Level);
            GUIGlobalEvent.Instance().RefreshExp(player.Exp, levelExp, false);
            // true keeps the server's accepted task instead of rebuilding it from taskList.
            HandleGridEvent(true);
            RefreshDailyTask_RewardStates(false);
        }
    }

    /// <summary>
    /// With animation, RefreshAwardState is handed over as the progress callback; without it, the
    /// box states are refreshed at once.
    /// </summary>
    private void RefreshDailyTask_RewardStates(bool playAnim)
    {
        if (playAnim)
        {
            GUIGlobalEvent.Instance().SetDailyTaskProgress(MyDailyTaskData.GetCurRewardCount(),
                MyDailyTaskData.maxRewardGridCount, RefreshAwardState);
        }
        else
        {
            GUIGlobalEvent.Instance().SetDailyTaskProgress(MyDailyTaskData.GetCurRewardCount(),
                MyDailyTaskData.maxRewardGridCount);
            RefreshAwardState();
        }
    }

    /// <summary>
    /// Passes each entry of roundValuableBoxStates to the UI by its index, so the number of boxes
    /// follows the array length.
    /// </summary>
    public void RefreshAwardState()
    {
        int i = 0;
        int length = MyDailyTaskData.roundValuableBoxStates.Length;

        for (; i < length; i++)
        {
            GUIGlobalEvent.Instance().SetRewardBoxState(i, MyDailyTaskData.roundValuableBoxStates[i]);
        }
    }

    private void HandleInitScence()
    {
        DailyTasksManager.Instance().InitGrid();
    }
    #endregion

    #region 恶魔广场

    /// <summary>
    /// Holds the left times from the last Devil Square info reply.
    /// </summary>
    public int AllDevelSquareLeftTimes
    {
        get { return m_iDevilSquareLeftTimes; }
    }

    /// <summary>
    /// Returns 0 when the times config is missing.
    /// </summary>
    public int AllDevelSquareMaxTimes
    {
        get
        {
            int all = 0;
            WorldParConfig worldConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.DEVIL_SQUARE_TIMES);
            if (worldConfig != null)
            {
                all += (int) worldConfig.parValue;
            }

            return all;
        }
    }

    /// <summary>
    /// Subscribes the Devil Square handlers. OnExit_DevilSquare removes the same set, and the two
    /// lists must be kept matched.
    /// </summary>
    private void OnEnter_DevilSquare()
    {
        GlobalEvent.Instance().OnDevilSquareInfoRst += GameStateCity_OnDevilSquareInfoRst;
        GlobalEvent.Instance().OnDevilSquareBuyTimesRst += GameStateCity_OnDevilSquareBuyTimesRst;
        GlobalEvent.Instance().OnDevilSquareFightRst += GameStateCity_OnDevilSquareFightRst;
        GUIGlobalEventHandler.Instance().OnDevilSquareOpenDelegate += GameStateCity_OnDevilSquareOpenDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareCloseDelegate += GameStateCity_OnDevilSquareCloseDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareStartBattleDelegate +=
            GameStateCity_OnDevilSquareStartBattleDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareAddTimesDelegate += GameStateCity_OnDevilSquareAddTimesDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareWipeoutDelegate += WipeOut;
        Init();
    }

    private void OnExit_DevilSquare()
    {
        GlobalEvent.Instance().OnDevilSquareInfoRst -= GameStateCity_OnDevilSquareInfoRst;
        GlobalEvent.Instance().OnDevilSquareBuyTimesRst -= GameStateCity_OnDevilSquareBuyTimesRst;
        GlobalEvent.Instance().OnDevilSquareFightRst -= GameStateCity_OnDevilSquareFightRst;
        GUIGlobalEventHandler.Instance().OnDevilSquareOpenDelegate -= GameStateCity_OnDevilSquareOpenDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareCloseDelegate -= GameStateCity_OnDevilSquareCloseDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareStartBattleDelegate -=
            GameStateCity_OnDevilSquareStartBattleDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareAddTimesDelegate -= GameStateCity_OnDevilSquareAddTimesDelegate;
        GUIGlobalEventHandler.Instance().OnDevilSquareWipeoutDelegate -= WipeOut;
    }

    private void Init()
    {
    }

    /// <summary>
    /// Asks for fresh counters, hides the activity UI and caches the open menus. The close handler
    /// reopens them.
    /// </summary>
    public void GameStateCity_OnDevilSquareOpenDelegate()
    {
        NetworkProxy.SendDevilSquareInfoReq();
        ComponentSingleton<ActivityUI>.Ins.Hide();
        MenuPlatform.Ins.CloseAndCacheMenus();
        ComponentSingleton<DevilSquareEntranceUI>.Ins.Show();
    }

    /// <summary>
    /// Runs three checks in order. With no extra buys left, a hint box offers recharge, which
    /// closes the entrance and opens the pay UI. With no AddTimePassport item, one is auto-bought
    /// with this method as the callback, so the check runs again after the purchase. Otherwise a
    /// confirm dialog shows the VIP level, remaining buys and crystal cost, and OK sends the buy
    /// request.
    /// </summary>
    void GameStateCity_OnDevilSquareAddTimesDelegate()
    {
        if (m_iDevilSquareExtraBuyTimes <= 0)
        {
            string strText = GUIHelper.ParseStringTable((int)E_StringTable_OperationFeedback.error_devilsquare_buyTimes_notEnouth);
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(strText, GUIHelper.ParseStringTable((int)E_StringTable_OperationFeedback.error_devilsquare_buy_msg),                
                () =>
            {
                GameStateCity_OnDevilSquareCloseDelegate();
                GamePayManager.Instance().ShowPayUI();
            },GUIHelper.ParseStringTable((int)E_StringTable_OperationFeedback.error_devilsquare_buy_operation_recharge) );
            return;
        }

        if (!this.IsEnoughItem(1, AddTimePassport))
        {
            AutoBuyManager.Instance().autoBuyOne(1028002, 1, (int) AddTimePassport, GameStateCity_OnDevilSquareAddTimesDelegate);
            return;
        }
        
        uint vipLevel = VipManager.Instance().VipLevel;
        int needCrystal = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.DevilSquareBuyTimes,(int)vipLevel);
        Helper.ShowOpMsgWithOkAndCancel(1028003, () =>
        {
            NetworkProxy.SendDevilSquareBuyTimesReq();
        },null,VipManager.Instance().VipLevel,m_iDevilSquareExtraBuyTimes,needCrystal);
    }

    /// <summary>
    /// True when the held count is at least times: 1 needed with 0 held returns false.
    /// </summary>
    bool IsEnoughItem(int times, uint itemId)
    {
        int itemCnt = BagManager.Instance().getItemTotalNum(itemId);
        if (times > itemCnt)
        {
            return false;
        }
        
        return true;
    }

    void GameStateCity_OnDevilSquareStartBattleDelegate()
    {
        // With no left times, an OK message is shown and no fight request is sent.
        if (m_iDevilSquareLeftTimes <= 0)
        {
            Helper.showOpMsgWithOK(1040025, null);
            return;
        }
        NetworkProxy.SendDevilSquareFightReq();
    }

    /// <summary>
    /// Stores the counters that the buy, fight and wipe-out checks read. The display's maximum
    /// comes from the times config.
    /// </summary>
    void GameStateCity_OnDevilSquareInfoRst(GCMobileGetDevilSquareInfoRst msg)
    {
        m_iDevilSquareLeftTimes = (int) msg.leftTimes;
        m_iDevilSquareExtraBuyTimes = (int) msg.leftExtraBuyTimes;
        m_iDefeatWave = (int) msg.maxWave;
        GUIGlobalEvent.Instance().SetDevilSquareChallengeTimes((int) msg.leftTimes, (int) WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.DEVIL_SQUARE_TIMES).parValue, m_iDefeatWave);
    }

    void GameStateCity_OnDevilSquareCloseDelegate()
    {
        ComponentSingleton<DevilSquareEntranceUI>.Ins.Hide();
        MenuPlatform.Ins.OpenAllCacheMenus();
    }

    void GameStateCity_OnDevilSquareBuyTimesRst(GCMobileDevilSquareBuyTimesRst msg)
    {
        // Any code other than the success code is shown as feedback.
        if (msg.errorCode != (int) E_StringTable_OperationFeedback.success_buy_devilsquare_create_times)
        {
            Helper.showOpMsg((int) msg.errorCode);
            return;
        }

        // A successful buy re-requests the info, so the counters refresh through
        // GameStateCity_OnDevilSquareInfoRst.
        NetworkProxy.SendDevilSquareInfoReq();
    }

    void GameStateCity_OnDevilSquareFightRst(GCMobileDevilSquareFightRst msg)
    {
        // Success needs no message here.
        if (msg.errCode != (int) E_StringTable_OperationFeedback.success_challenge_devilsquare)
        {
            Helper.showOpMsg((int) msg.errCode);
        }
    }

    /// <summary>
    /// Each check below ends the method when it fails. The VIP and best-wave checks return without
    /// a message, and the VIP check applies only when its config exists.
    /// </summary>
    private void WipeOut()
    {
        if (m_iDevilSquareLeftTimes <= 0)
        {
            Helper.showOpMsgWithOK(1040025, null);
            return;
        }

        WorldParConfig viplimitcfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.DEVILSQUARE_WIPE_VIPLEVEL);
        if (viplimitcfg != null)
        {
            uint vipLevel = VipManager.Instance().VipLevel;
            if (vipLevel < viplimitcfg.parValue)
            {
                return;
            }
        }

        if (m_iDefeatWave <= 0)
        {
            return;
        }

        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.DEVILSQUARE_WIPE_TICKET);
        // Missing tickets are auto-bought for the shortfall, with WipeOut as the callback so it
        // runs again after the purchase.
        if (!IsDevilEnoughRaidItem((int)cfg.parValue))
        {
            // Needing 3 tickets and holding 1 gives a leftCount of 2.
            int leftCount = (int)cfg.parValue - BagManager.Instance().getItemTotalNum(12080u);      
            AutoBuyManager.Instance().autoBuyOne(1028001, leftCount, 12080, WipeOut);
            return;
        }

        // Wipes out the Devil Square level once at normal difficulty.
        WorldMapManager.Instance().HandleWipeOutLevel(devilSquareLevelId, 1,
            WorldMapManager.ELevelType.DevilSquareLevel, EMobileCopyDiffcult.ECopyDiffcultNormal);
    }

    /// <summary>
    /// Same check as IsEnoughItem, fixed to item 12080.
    /// </summary>
    bool IsDevilEnoughRaidItem(int times)
    {
        int itemCnt = BagManager.Instance().getItemTotalNum(12080u);
        if (times > itemCnt)
        {
            return false;
        }

        return true;
    }
    #endregion


    #region 巨龙城
    /// <summary>
    /// Subscribes the dungeon-boss info and fight-entry requests and the kingdom-boss info reply.
    /// </summary>
    private void OnEnter_DungeonBoss()
    {
        GUIGlobalEventHandler.Instance().OnRequestDungeonBossInfo += this.HandlerRequestDungeonBossInfo;
        GUIGlobalEventHandler.Instance().OnRequestEnterDungeonBossFight += this.HandlerRequestEnterDungeonBossFight;
        GlobalEvent.Instance().OnKindomBossInfoRst += this.HandlerKindomBossInfoRst;
    }
    #endregion
}
