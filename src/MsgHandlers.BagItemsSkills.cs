public partial class MsgHandlers
{
    /// <summary>
    /// Every handler here follows one pattern. It builds a fresh message object and lets its
    /// FromByteArray parse msgLen bytes of msgBuf, starting at msgBufOffset. It then passes the
    /// parsed fields to an event singleton (GlobalEvent, GamePlayEvent or GUIGlobalEvent) that
    /// other parts of the client listen on. The bool handlers always return true, whatever the
    /// payload holds. Result codes are mostly passed on for listeners to judge rather than checked
    /// here. The inMComm argument is never read anywhere in this file.
    /// </summary>
    public static bool OnReceiveBagMark(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCReceiveBagMark receiveBagMark = new GCReceiveBagMark();
        receiveBagMark.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // Bag type, list length, mark and the last unlocked grid of the normal bag go to
        // ReceiveBagMark exactly as parsed; nothing is validated or defaulted here.
        GlobalEvent.Instance().ReceiveBagMark(receiveBagMark.bagType, receiveBagMark.listLen, receiveBagMark.mark, receiveBagMark.unlockEndGrid_Normal);
        return true;
    }

    public static bool OnReceiveBagItemList(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCReceiveBagItemList receiveBagItemList = new GCReceiveBagItemList();
        receiveBagItemList.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The two literal zeros fill the third and fourth parameters of ReceiveBagItemList. The
        // list number and mark come after them, so keep that argument order if the signature
        // changes.
        GlobalEvent.Instance().ReceiveBagItemList(receiveBagItemList.bagType, receiveBagItemList.itemList, 0,0,receiveBagItemList.ListNumber, receiveBagItemList.mark);
        return true;
    }

    public static bool OnMoveItemRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        // One message serves two flows, split by source region. Region 3 goes to
        // GamePlayEvent.PickItem plus removal of a PVP indicator; every other region goes to
        // GlobalEvent.MoveItemRes. A pickup tip may then be queued, which is decided separately
        // from that split.
        GCMoveItemResponse moveItemRes = new GCMoveItemResponse();
        moveItemRes.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The auto-buy flag is copied into a local before any event fires. The tip check below
        // therefore uses the value it had when the message arrived, even if a PickItem or
        // MoveItemRes listener changes it.
        bool bWaitingBuyGoods = AutoBuyManager.Instance().IsWaitingGoods;

        if (3 == moveItemRes.rgnSrc)
        {
            // PickItem receives only a bool built from response == 37000, not the raw code, while
            // MoveItemRes below gets the raw response. The bag type is cast to BagType for this
            // call only.
            GamePlayEvent.Instance().PickItem(moveItemRes.response == 37000, moveItemRes.rgnSrc, moveItemRes.rgnTgt, (BagType)moveItemRes.bagType, moveItemRes.slotTgt, moveItemRes.itemSrc, moveItemRes.itemTgt);
            // The item UID is narrowed to uint to match RemovePVPIndicator. This runs for every
            // region-3 message, whatever the response code was.
            ComponentSingleton<BattleHUDUI>.Ins.RemovePVPIndicator((uint)moveItemRes.itemSrc.itemUID);
        }
        else
        {
            // For the other regions, both source and target items, regions and slots pass through,
            // so listeners can update both ends of the move.
            GlobalEvent.Instance().MoveItemRes(moveItemRes.response, moveItemRes.bagType, moveItemRes.itemSrc,
                                             moveItemRes.itemTgt, moveItemRes.rgnSrc, moveItemRes.rgnTgt, moveItemRes.slotSrc, moveItemRes.slotTgt);
        }

        // A tip is considered only when the response is exactly 37000, and then only for source
        // regions 3 or 5. Any other region shows nothing here, even with the same code.
        if (37000 == moveItemRes.response)
        {
            if (3 == moveItemRes.rgnSrc || 5 == moveItemRes.rgnSrc)
            {
                //显示拾取物品飘字
                UIItem uicfg = new UIItem();
                // The item config is looked up by the source item's type. The count shown comes
                // from itemDurableOrNum cast to int, so a value of 5 makes the tip show 5.
                uicfg.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(moveItemRes.itemSrc.itemType);
                uicfg.Count = (int)moveItemRes.itemSrc.itemDurableOrNum;

                //梦饭经验翻倍这个活动不要这个提示
                bool bDevilSquareNotActivity = (GameInfo.Instance().LevelType != ELevelType.DevilSquare && RoutineActivityRewardManager.Instance().isShowTips);

                //不显示技能页面类型的提示
                if(8 != uicfg.Cfg.type && false == uicfg.Cfg.is_pick_use && !bWaitingBuyGoods && bDevilSquareNotActivity)
                {
                    // The tip is queued only when every condition of the check above holds. The
                    // config type must not be 8 and the item must not be pick-use. No auto-buy
                    // must have been waiting when the message arrived. The level type must not be
                    // DevilSquare, and the activity reward manager must allow tips. Failing any
                    // one of them silently drops the tip; the move or pickup itself was already
                    // reported above.
                    ComponentSingleton<GetItemUI>.Ins.AddGetItemQueue(uicfg);
                }
               
            }
        }


        return true;
    }

    public static bool OnBagRemoveItem(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCBagRemoveItemRes bagRemoveItemRes = new GCBagRemoveItemRes();
        bagRemoveItemRes.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The error code, removed item, bag type and grid number are passed on unchanged.
        // Listeners must check nErrorCode themselves, because this handler raises the event
        // whatever the code is.
        GlobalEvent.Instance().BagRemoveItem(bagRemoveItemRes.nErrorCode, bagRemoveItemRes.equipItem, bagRemoveItemRes.bagType, bagRemoveItemRes.gridNum);
        return true;
    }

    public static bool OnUnlockBagGrid(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCUnlockBagGrid unlockBagGrid = new GCUnlockBagGrid();
        unlockBagGrid.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // Only the unlock result is passed on. The message carries no grid index here, so
        // listeners have to rely on their own state to know which grid was asked for.
        GlobalEvent.Instance().UnlockBagGrid(unlockBagGrid.result);
        return true;
    }

    public static bool OnSendBagCleanMark(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        return true;
    }

    public static bool OnCleanBag(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        // Three clean-bag messages are handled in this file: this one, the new-result variant and
        // the end-of-clean result. Each passes only its result to its own GlobalEvent method, so
        // listeners can tell the phases apart by which event fired.
        GCCleanBag cleanBag = new GCCleanBag();
        cleanBag.FromByteArray(msgBuf, msgBufOffset, msgLen);

        GlobalEvent.Instance().CleanBag(cleanBag.result);
        return true;
    }

    public static bool OnCleanBagNewRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCCleanBagNewRes cleanBag = new GCCleanBagNewRes();
        cleanBag.FromByteArray(msgBuf, msgBufOffset, msgLen);

        GlobalEvent.Instance().CleanBagNewRes(cleanBag.result);
        return true;
    }

    public static bool OnGCEndCleanBagRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    { 
        GCEndCleanBagRes endCleanBag = new GCEndCleanBagRes();
        endCleanBag.FromByteArray(msgBuf, msgBufOffset, msgLen);

        GlobalEvent.Instance().EndCleanBagRes(endCleanBag.result);
        return true;
    }

    public static bool OnGetPlayerEnergy(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetPlayerEnergy playerEnergyNum = new GCGetPlayerEnergy();
        playerEnergyNum.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The current energy and the time of the next energy refresh are passed together, so
        // listeners can start a countdown from the same message.
        GlobalEvent.Instance().GetPlayerEnergy(playerEnergyNum.energyNum, playerEnergyNum.nextUpdateEnergyTime);
        return true;
    }

    public static bool OnSwitchMap(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileSwitchMap switchMap = new GCMobileSwitchMap();
        switchMap.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The log string is built only when logging is enabled, which avoids the concatenation
        // cost on every map switch otherwise.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnSwitchMap rst:" + EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED.ToString());
        }

        // Only a result equal to E_SWITCHMAP_SUCCEED raises SwitchLevel. Any other result is
        // consumed here without an event or any feedback to the player.
        if (switchMap.switchRst == (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED)
        {
            GlobalEvent.Instance().SwitchLevel((int)switchMap.tgtMapID);//直接传地图ID过去，不变了，方便
        }
        return true;
    }

    public static bool OnCopyTimeAndStarNotify(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileCopyTimeAndStarNtf copyTimeAndStar = new GCMobileCopyTimeAndStarNtf();
        copyTimeAndStar.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // Elapsed time and star count arrive together and are passed on without conversion.
        GlobalEvent.Instance().TimeAndStarNotify(copyTimeAndStar.passTime, copyTimeAndStar.stars);
        return true;
    }

    public static bool OnCopyObjectRebirthResult(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileCopyRebirthRst rebirthRst = new GCMobileCopyRebirthRst();
        rebirthRst.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // A false rst ends the handler with no event at all. For a true rst, the second argument
        // to RebirthResult is false only when rebirthType equals
        // E_MOBILE_FULFIL_REBIRTHTYPE_PARTNER, and true for every other type.
        if (rebirthRst.rst == true)
        {
            bool bRebirthGetUpdateData = rebirthRst.rebirthType != (byte)EMobileRebirthType.E_MOBILE_FULFIL_REBIRTHTYPE_PARTNER;
            GlobalEvent.Instance().RebirthResult(rebirthRst.playerID, bRebirthGetUpdateData);
        }
        return true;
    }

    public static bool OnCopyScore(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileCopyScore score = new GCMobileCopyScore();
        score.FromByteArray(msgBuf, msgBufOffset, msgLen);

        if(Logger.ms_bEnabled)
        {
            // Logs the level ID held by GameInfo, not a value from the message, which helps match
            // a score to the level the client believes it is in.
            Logger.Log("### Receive GCMobileCopyScore level ID:" + GameInfo.Instance().LevelID);
        }
        
        //--------------通关奖励--------------------
        GlobalEvent.stLevelPrizeParam prizeParam;

        // The prize struct is filled field by field, each numeric field cast to int. Values too
        // large for int would wrap during the cast rather than fail.
        prizeParam = new GlobalEvent.stLevelPrizeParam();
        prizeParam.iMoney = (int)(score.moneyNum);
        prizeParam.iExp = (int)(score.expNum);
        prizeParam.iReputation = (int)(score.honourVal);
        prizeParam.iStar = (int)(score.starNum);
        prizeParam.iMaxHit = (int)(score.maxHitVal);
        prizeParam.iMaxHitPrize = (int)(score.hitPrize);
        prizeParam.iMaxDamage = (int)(score.maxDmgVal);
        prizeParam.iMaxDamagePrize = (int)(score.dmgPrize);
        prizeParam.iKillCount = (int)(score.monsterKilled);
        prizeParam.iKillPrize = (int)(score.monsterKillPrize);
        prizeParam.timeUsed = score.timeUsed;
        prizeParam.bIsFastest = score.isFastest;
        // bossQTETime is converted to a float scaled by 0.001; for example, 2500 becomes 2.5.
        prizeParam.fQteDuration = ((float)(score.bossQTETime) * 0.001f);

        // The struct is passed by ref, so MobileCopyScore reads the copy built here rather than
        // one it has to allocate.
        GlobalEvent.Instance().MobileCopyScore(ref prizeParam);

        return true;
    }

    public static bool OnGCMobilePickableItems(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobilePickableItems pickItem = new GCMobilePickableItems();
        pickItem.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The drop position arrives as integers and each axis is scaled by 0.01. For example,
        // (1250, 0, -300) becomes (12.5, 0, -3).
        UnityEngine.Vector3 dropPos = new UnityEngine.Vector3(pickItem.dropPos.intX * 0.01f, pickItem.dropPos.intY * 0.01f, pickItem.dropPos.intZ * 0.01f);
        // The drop event fires before the bag-full check. Items are therefore still announced when
        // isPkgFull is set, and the tip is only added on top.
        GamePlayEvent.Instance().DropPickableItems(pickItem.monsterID, pickItem.pickableItems, dropPos);

        if (pickItem.isPkgFull)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("Bag is full.");
            }
            PickableItem.ShowBagFullTip();
        }

        return true;
    }

    public static bool OnGCObjEventMobile(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCObjEventMobile ObjEventMobile = new GCObjEventMobile();
        ObjEventMobile.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Every change in this handler is applied to the local player's ID, read once here and
        // reused by each branch.
        uint playerId = MyPlayerInfo.Instance().ID;

        // Computed once so that each branch can suppress its get-animation while inside a
        // DevilSquare level.
        bool bInDevilSquare = GameInfo.Instance().LevelType == ELevelType.DevilSquare;
        // Exactly one branch runs per eventType, and a type matching no branch is ignored. Most
        // branches report the new total as originVal plus chgVal; for example, an origin of 100
        // and a change of -30 gives 70. Experience and guild contribution share the AddExp path.
        if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_EXP 
            || ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_GUILD_CONTRIBUTION)
        {
            GamePlayEvent.Instance().AddExp(playerId, ObjEventMobile.chgVal, (uint)(ObjEventMobile.chgVal + ObjEventMobile.originVal));
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_Hp)
        {
            // Only this branch clamps the total. For example, an origin of 30 and a change of -50
            // gives -20, which becomes 0, so the uint casts below never see a negative value.
            int target = ObjEventMobile.chgVal + (int)ObjEventMobile.originVal;
            if (target < 0)
            {
                target = 0;
            }
            // The clamped value is stored on the local player before SyncMPChange is raised, so
            // the stored value is already updated when listeners are notified.
            Helper.SetLocalPlayerMpHp(MyPlayerInfo.Instance().ID, 0, (uint)target);
            GamePlayEvent.Instance().SyncMPChange(ObjEventMobile.chgVal, (uint)target);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_GOLD)
        {
            GamePlayEvent.Instance().AddMoney(playerId, ObjEventMobile.chgVal, (uint)(ObjEventMobile.chgVal + ObjEventMobile.originVal));

            // A get-animation plays only for a positive change outside DevilSquare. A loss or a
            // zero change still updates the data, but without an animation.
            if (0 < ObjEventMobile.chgVal && bInDevilSquare == false)
                Helper.ShowGetAnim(0xFFFF, ObjEventMobile.chgVal, UnityEngine.Color.white);

            // SetCurrencyGold receives the reason code and the signed change, not the new total.
            SetCurrencyGold(ObjEventMobile.reason, ObjEventMobile.chgVal);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_REDCRYSTAL)
        {
            // Red crystal, unlike gold, passes only the change to its event, with no computed
            // total.
            GamePlayEvent.Instance().AddRedCrystal(playerId, ObjEventMobile.chgVal);
            if (0 < ObjEventMobile.chgVal && bInDevilSquare == false)
                Helper.ShowGetAnim(0xFFF9, ObjEventMobile.chgVal, UnityEngine.Color.white);

            // The reason, signed change and currency tag are recorded, so losses are reported as
            // negative amounts.
            SetTalkingData(ObjEventMobile.reason, ObjEventMobile.chgVal, E_StoreCurrency.RedCryStal);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_BLUECRYSTAL)
        {
            // Blue crystal mirrors the red branch: the change only, a conditional animation, then
            // recording with its own currency tag.
            GamePlayEvent.Instance().AddBlueCrystal(playerId, ObjEventMobile.chgVal);
            if (0 < ObjEventMobile.chgVal && bInDevilSquare == false)
                Helper.ShowGetAnim(0xFFFE, ObjEventMobile.chgVal, UnityEngine.Color.white);

            SetTalkingData(ObjEventMobile.reason, ObjEventMobile.chgVal, E_StoreCurrency.BlueCryStal);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_ACTIVEHOOD)
        {
            // Both action-point event types end in the same ChangeActionPoint call with identical
            // arguments, so listeners cannot tell them apart.
            GlobalEvent.Instance().ChangeActionPoint(playerId, ObjEventMobile.chgVal, (uint)(ObjEventMobile.chgVal + ObjEventMobile.originVal));
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_WKTACTIVEHOOD)
        {
            GlobalEvent.Instance().ChangeActionPoint(playerId, ObjEventMobile.chgVal, (uint)(ObjEventMobile.chgVal + ObjEventMobile.originVal));
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_REBIRTH)
        {
            // RefreshReviveCoin receives only the change, and no total is computed for revive
            // coins.
            GamePlayEvent.Instance().RefreshReviveCoin(playerId, ObjEventMobile.chgVal);
            if (0 < ObjEventMobile.chgVal && bInDevilSquare == false)
                Helper.ShowGetAnim(134, ObjEventMobile.chgVal, UnityEngine.Color.white);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_SKILLPOINT)
        {
            // Skill points report a new total and animate on gain, following the same pattern as
            // gold.
            GamePlayEvent.Instance().AddKnowledge(playerId, ObjEventMobile.chgVal, (uint)(ObjEventMobile.chgVal + ObjEventMobile.originVal));
            if (0 < ObjEventMobile.chgVal && bInDevilSquare == false)
                Helper.ShowGetAnim(0xFFFD, ObjEventMobile.chgVal, UnityEngine.Color.white);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_HONOR)
        {
            // Honor points report a new total but never play a get-animation.
            GlobalEvent.Instance().ChangeHonorPoint(playerId, ObjEventMobile.chgVal, (uint)(ObjEventMobile.chgVal + ObjEventMobile.originVal));
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_ASTROLOGY)
        {
            //星翎是一次性的值，不是所有值 
            GlobalEvent.Instance().AddAstrologyFragment((uint)ObjEventMobile.chgVal);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_PVPCOUNT)
        {
            // LeftPVPTimes is overwritten with the new total, and then a success code is raised
            // whatever the sign of the change.
            MyPlayerInfo.Instance().LeftPVPTimes = ObjEventMobile.chgVal + (int)ObjEventMobile.originVal;
            GlobalEvent.Instance().PvpAddChallengeNum(EAddPvpChallengeNumReturnCode.AddPvpChallenge_SUCCESS);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_PVPMEDAL)
        {
            // This animation has neither the positive-change check nor the DevilSquare check, so
            // any medal change animates.
            Helper.ShowGetAnim(65527, ObjEventMobile.chgVal, UnityEngine.Color.white);

            // The total is computed in uint. Adding (uint)-3 to 10 wraps to 7 under the default
            // unchecked arithmetic, so decreases still give the right total.
            MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum = ObjEventMobile.originVal + (uint)ObjEventMobile.chgVal;
            GUIGlobalEvent.Instance().RefreshPVPMedal(MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_GROUPPVPTIMES)
        {
            // The new total is truncated to ushort before it is stored, and the whole local PVP
            // info object is then raised, not just this count.
            GameInfo.Instance().localPvpInfo.ingroupPvpLeftTimes = (ushort)(ObjEventMobile.originVal + (uint)ObjEventMobile.chgVal);

            GlobalEvent.Instance().InGroupPvpInfoRcved(GameInfo.Instance().localPvpInfo);
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_CrystalGatherCount)
        {
            // Stored directly on the player with no event, so UI shows the new value only the next
            // time it reads the field.
            MyPlayerInfo.Instance().CrystalGatherLeftTimes = ObjEventMobile.originVal + (uint)ObjEventMobile.chgVal;
        }
        else if (ObjEventMobile.eventType == (byte)EDataEvent.DataEvent_SacredSeal)
        {
            MyPlayerInfo.Instance().MyAssetProperty.sacredSeal = ObjEventMobile.originVal + (uint)ObjEventMobile.chgVal;
            // The same total is computed twice, once to store and once to send to
            // RefreshSacredSeal, so the two values always match.
            GUIGlobalEvent.Instance().RefreshSacredSeal(ObjEventMobile.originVal + (uint)ObjEventMobile.chgVal);
        }
        return true;
    }

    public static bool OnPlayerLevelUp(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCPlayerLevelUp levelUp = new GCPlayerLevelUp();
        levelUp.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The level-up event fires first. The tracking calls and the evaluation prompt follow and
        // cannot delay it.
        GamePlayEvent.Instance().LevelUp(levelUp.playerID, levelUp.curLevel);

        // Each tracking hook is checked for null, so a build or session without that tool skips
        // the call instead of throwing.
        if(KoreaTrackingTool.Instance != null)
        {
            KoreaTrackingTool.Instance.UpgradeLevelAdbrix(levelUp.curLevel);
        }

        if(TnkSdkManager.instance != null)
        {
            TnkSdkManager.instance.ApplicationLevelCompleted();
        }

        // The evaluation prompt needs three things: setting A exists and is positive, setting B
        // exists and is positive, and the new level equals B exactly. For example, with A=1 and
        // B=20 it fires only on the level-up that lands on 20. A message reporting 21 after a
        // skipped 20 never fires it.
        WorldParConfig parConfigA = WorldParConfigManager.Instance().getParConfig((uint)EWorldPar.EWP_GOOD_COMMENT_CONDITION_A);
        if(parConfigA != null)
        {
            if(parConfigA.parValue > 0)
            {
                WorldParConfig parConfigB = WorldParConfigManager.Instance().getParConfig((uint)EWorldPar.EWP_GOOD_COMMENT_CONDITION_B);
       
                if(parConfigB != null)
                {
                    if(parConfigB.parValue > 0)
                    {
                        if(levelUp.curLevel == parConfigB.parValue)
                        {
                            ComponentSingleton<ShareInfoUI>.Ins.Evaluation();
                        }
                        
                    }
                    
                }
            }
        }

        return true;
    }

    public static bool OnTimeOutPickableItems(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileTimeOutPickableItems PickableItem = new GCMobileTimeOutPickableItems();
        PickableItem.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The whole list of timed-out pickable items is passed on in one event.
        GamePlayEvent.Instance().TimeOutPickableItems(PickableItem.timeoutPickableItems);

        return true;
    }

    public static bool OnGCGetPlayerLevelState(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetPlayerLevelState levelState = new GCGetPlayerLevelState();
        levelState.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The level state table and its pack number are passed together, so listeners can tell
        // which pack of a multi-part state this message is.
        GlobalEvent.Instance().InitLevelInfs(levelState.playerLevelState, levelState.packNo);

        return true;
    }

    public static bool OnCG_MOBILE_CopySweepRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileCopySweepRst wipeOutRst = new GCMobileCopySweepRst();
        wipeOutRst.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The whole parsed message is passed, not single fields, so its listeners depend on the
        // message class layout.
        GlobalEvent.Instance().RefreshWipOutData(wipeOutRst);

        return true;
    }

    public static bool OnGCGETWORLDMAPAWARDRES(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetWorldMapAwardRes worldMapAward = new GCGetWorldMapAwardRes();
        worldMapAward.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // World map ID, award level and result are passed on; the result is not checked here.
        GlobalEvent.Instance().GetWorldMapAward(worldMapAward.worldMapId, worldMapAward.awardLevel, worldMapAward.result);

        return true;
    }

    /// <summary>
    /// This handler returns void and takes msgLen as ushort, unlike the bool handlers, but parses
    /// the same way.
    /// </summary>
    public static void OnGCMobileGetPlayerLevelRewardRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetPlayerLevelRewardRes RewardRes = new GCGetPlayerLevelRewardRes();
        RewardRes.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetPlayerLevelRewardRst(RewardRes.wroldMapRewardRecord, RewardRes.worldMapLevelStarNum);
    }

    public static void OnCGMobileResetSweepNumRes(MComm inMComm, byte[] rcvBuff, int buffOffset, ushort msgLen)
    {
        GCResetSweepNumRes resetSweepRst = new GCResetSweepNumRes();
        resetSweepRst.FromByteArray(rcvBuff, buffOffset, msgLen);
        // As with the sweep result, the whole message object is passed to ResetRaidCount.
        GlobalEvent.Instance().ResetRaidCount(resetSweepRst);        
    }

    public static bool OnItemUpRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemUpRst itemupRst = new GCItemUpRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The argument orders of these item event methods differ. ItemUpRst takes the result
        // first, while ItemRefineRst below takes it last; keep each call matched to its own
        // signature.
        GlobalEvent.Instance().ItemUpRst(itemupRst.itemUpRst, itemupRst.item, itemupRst.slot, itemupRst.region);
        return true;
    }

    public static bool OnItemRefineRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemRefineRst itemupRst = new GCItemRefineRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Refine passes item, region, slot and then the result code, the reverse of the upgrade
        // call above.
        GlobalEvent.Instance().ItemRefineRst(itemupRst.item, itemupRst.region, itemupRst.slot, itemupRst.itemUpRst);
        return true;
    }

    public static bool OnItemRefineSaveRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemRefineSaveRst itemupRst = new GCItemRefineSaveRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
            // The save message carries no result field here, so only the item and its location are
            // passed.
            GlobalEvent.Instance().ItemRefineSaveRst(itemupRst.item, itemupRst.region, itemupRst.slot);
        return true;
    }

    public static bool OnItemBaptizeRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemBaptizeRst itemupRst = new GCItemBaptizeRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Baptize passes its result second, between the item and its location.
        GlobalEvent.Instance().ItemBaptizeRst(itemupRst.item, itemupRst.itemRst, itemupRst.region, itemupRst.slot);
        return true;
    }
    
    public static bool OnItemBaptizeSaveRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemBaptizeSaveRst itemupRst = new GCItemBaptizeSaveRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().ItemBaptizeSaveRst(itemupRst.item, itemupRst.region, itemupRst.slot);
        return true;
    }

    public static bool OnItemDecomposeRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemDecomposeRst itemupRst = new GCItemDecomposeRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Decompose passes no item, only the result and the region and slot it came from.
        GlobalEvent.Instance().ItemDecomposeRst(itemupRst.rst, itemupRst.region, itemupRst.slot);
        return true;
    }

    public static bool OnItemStoneOperateRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemStoneOperateRst stoneRst = new GCItemStoneOperateRst();
        stoneRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Stone operation follows the same item, result, region and slot order as baptize.
        GlobalEvent.Instance().ItemStoneOperateRst(stoneRst.item, stoneRst.itemRst, stoneRst.region, stoneRst.slot);
        return true;
    }

    public static bool OnItemInheritRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemInheritRst itemupRst = new GCItemInheritRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Inherit reports the destination region and slot, the piece that receives the transferred
        // state.
        GlobalEvent.Instance().ItemInheritRst(itemupRst.item, itemupRst.itemRst, itemupRst.destRegion, itemupRst.destSlot);
        return true;
    }

    public static bool OnItemCastRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemCastRst itemupRst = new GCItemCastRst();
        itemupRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Cast adds the detached stone type as a fifth argument after the location.
        GlobalEvent.Instance().ItemCastRst(itemupRst.item, itemupRst.itemRst, itemupRst.region, itemupRst.slot, itemupRst.detachedStoneType);
        return true;
    }

    public static bool OnItemStoneCompositeRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCItemStoneCompositeRst stoneRst = new GCItemStoneCompositeRst();
        stoneRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Composite passes its result last, like refine.
        GlobalEvent.Instance().ItemStoneCompositeRst(stoneRst.item, stoneRst.region, stoneRst.slot, stoneRst.itemRst);
        return true;
    }

    public static void OnNewItemDecomposed(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileNewItemDecomposed newItemDecomposed = new GCMobileNewItemDecomposed();
        newItemDecomposed.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The new item type and count are passed so listeners can show what decomposition
        // produced.
        GlobalEvent.Instance().NewItemDecomposed(newItemDecomposed.newItemType, newItemDecomposed.newItemNum);
    }

    public static bool OnGetPlayerAllSkillInfo(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetPlayerAllSkillInfo playerAllSkillInfo = new GCGetPlayerAllSkillInfo();
        playerAllSkillInfo.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // All six skill fields go in one call, with the result last, so listeners can refresh the
        // whole skill page at once.
        GlobalEvent.Instance().GetPlayerAllSkillInfo(playerAllSkillInfo.skillPage, playerAllSkillInfo.curEquipSkills, 
            playerAllSkillInfo.initiativeSkills, playerAllSkillInfo.passiveSkills, playerAllSkillInfo.remainPoint, playerAllSkillInfo.result);
        return true;
    }

    public static bool OnPlayerCurSkillPageInfo(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCPlayerCurSkillPageInfo playerCurSkillPageInfo = new GCPlayerCurSkillPageInfo();
        playerCurSkillPageInfo.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The current page and whether page 2 is open arrive together.
        GlobalEvent.Instance().GetPlayerCurSkillPageInfo(playerCurSkillPageInfo.curSkillPage, playerCurSkillPageInfo.isSkillPage2Open);
        return true;
    }

    public static bool OnActiveSkillPageRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCActiveSkillPageRst activateSkillPageRst = new GCActiveSkillPageRst();
        activateSkillPageRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Only the activation result is passed on; listeners must already know which page was
        // asked for.
        GlobalEvent.Instance().ActiveSkillPageRst(activateSkillPageRst.result);
        return true;
    }

    public static bool OnSwitchSkillPageRst(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCSwitchSkillPageRst switchSkillPageRst = new GCSwitchSkillPageRst();
        switchSkillPageRst.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The switch result is passed on with no page index.
        GlobalEvent.Instance().SwitchSkillPageRst(switchSkillPageRst.result);
        return true;
    }

    public static bool OnSkillUpgrade(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCSkillUpgrade skillUpgrade = new GCSkillUpgrade();
        skillUpgrade.FromByteArray(msgBuf, msgBufOffset, msgLen);
        GlobalEvent.Instance().SkillUpgrade(skillUpgrade.result);

        // The guide system gets the same result after GlobalEvent listeners have run, so guide
        // steps see the state those listeners already updated.
        TSingleton<GuideHandler>.Instance(true, false).GuideHandler_OnSkillUpgrade(skillUpgrade.result);
        
        return true;
    }

    public static bool OnEquipSkill(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCEquipSkill equipSkill = new GCEquipSkill();
        equipSkill.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The equip result carries position, skill ID and page, so a listener can update a
        // specific slot on a specific page.
        GlobalEvent.Instance().EquipSkill(equipSkill.result, equipSkill.equipSkillPos, equipSkill.equipSkillID, equipSkill.skillPage);
        return true;
    }

    public static bool OnClearSkillPoint(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCClearSkillPoint clearSkillPoint = new GCClearSkillPoint();
        clearSkillPoint.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The remaining points and the page come with the result, so the reset can be shown
        // without a follow-up request.
        GlobalEvent.Instance().ClearSkillPoint(clearSkillPoint.result, clearSkillPoint.remainPoint, clearSkillPoint.skillPage);
        return true;
    }

    public static bool OnUnlockSkill(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCUnlockSkill unlockSkill = new GCUnlockSkill();
        unlockSkill.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Only the unlock result is passed on.
        GlobalEvent.Instance().UnlockSkill(unlockSkill.result);
        return true;
    }

    public static bool OnUnequipSkillRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCUnequipSkillRes unequipRsp = new GCUnequipSkillRes();
        unequipRsp.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The unequip result goes to a GlobalEvent method called UnequipSkillReq; only the result
        // is passed.
        GlobalEvent.Instance().UnequipSkillReq(unequipRsp.result);
        return true;
    }

    public static bool OnSwapSkillRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCSwapSkillRes swapRsp = new GCSwapSkillRes();
        swapRsp.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // A swap carries both positions, both skill IDs and the page, so both slots can be redrawn
        // from this one message.
        GlobalEvent.Instance().SwapSkillRes(swapRsp.result,swapRsp.position_from,swapRsp.skillID_from,swapRsp.position_to,swapRsp.skillID_to,swapRsp.skillPage);
        return true;
    }

    public static bool OnGCGetTowerInfoRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetTowerInfoRes towerInfoRes = new GCGetTowerInfoRes();
        towerInfoRes.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Occupant info and result are passed together, and the result is left to listeners.
        GlobalEvent.Instance().TowerInfoRes(towerInfoRes.occupantInfo, towerInfoRes.result);
        return true;
    }

    public static bool OnGCGetSelfTowerInfoRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCGetSelfTowerInfoRes localTowerInfoRes = new GCGetSelfTowerInfoRes();
        localTowerInfoRes.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The response is copied field by field into a LocalTowerInfo and passed by ref. The PVE
        // floor is cast to uint, and nextChallengeTime is cast to int for iAvaiableChallengeTimes.
        LocalTowerInfo localTowerInfo = new LocalTowerInfo();
        localTowerInfo.uiPVEFloor = (uint)(localTowerInfoRes.selfChallengePVETowerNum);
        localTowerInfo.uiLastPVEFloor = localTowerInfoRes.selfChallengePVELastTowerNum;
        localTowerInfo.uiPVERewardUpdateTime = localTowerInfoRes.oneButtonRewardUpdateTime;
        localTowerInfo.uiPVEOneButtonRewardTowerFloor = localTowerInfoRes.oneButton_TowerNum;
        localTowerInfo.uiPVPOccupyFloor = localTowerInfoRes.selfOccupantPVPTowerNum;
        localTowerInfo.uiPVPOccupantRemainTime = localTowerInfoRes.selfOccupantRemainTime;
        localTowerInfo.uiPVPAlreadyGetRes = localTowerInfoRes.selfAlreadyGetRes;
        localTowerInfo.uiPVPProtectedTime = localTowerInfoRes.protectionTimeOfFloor;
        localTowerInfo.iAvaiableChallengeTimes = (int)localTowerInfoRes.nextChallengeTime;
        GlobalEvent.Instance().LocalTowerInfoRes(ref localTowerInfo);
        return true;
    }

    public static bool OnGCOneButtonGetTowerReward(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCOneButtonGetTowerReward localTowerInfoRes = new GCOneButtonGetTowerReward();
        localTowerInfoRes.FromByteArray(msgBuf, msgBufOffset, msgLen);

        return true;
    }

    public static bool OnGCOccupyTowerRewardRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        return true;
    }

    public static bool OnGCAddFullTowerEnergyRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileAddFullTowerEnergyRes addTowerEnergyRes = new GCMobileAddFullTowerEnergyRes();
        addTowerEnergyRes.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // Any result other than 38000 is shown through ShowOpFeedback with its own code. Only
        // 38000 raises AddFullTowerEnergyRes, so its listeners never see other codes.
        if(addTowerEnergyRes.result != 38000)
        {
            Helper.ShowOpFeedback(addTowerEnergyRes.result);
        }
        else
        {
            GlobalEvent.Instance().AddFullTowerEnergyRes();
        }        
        return true;
    }

    public static bool OnGCChallengeTowerRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCChallengeTowerRes challengeTowerRes = new GCChallengeTowerRes();
        challengeTowerRes.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // The opponent factor is (100 - opponentReduceEnergyNum) * 0.01; for example, a reduction
        // of 30 gives 0.7. It is passed along with the result, floor, opponent info and winner.
        GlobalEvent.Instance().ChallengeTowerRes(challengeTowerRes.result, challengeTowerRes.floor, challengeTowerRes.remotePlayerInfo, ((float)(100u - challengeTowerRes.opponentReduceEnergyNum) * 0.01f), challengeTowerRes.winnerID);
        return true;
    }

    public static bool OnGCCompleteFloorRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCCompleteFloorRes completeFloorRes = new GCCompleteFloorRes();
        completeFloorRes.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The whole completion message is passed to GamePlayEvent rather than single fields.
        GamePlayEvent.Instance().TowerCompleteFloor(completeFloorRes);

        return true;
    }

    public static bool OnGCTowerBuffRes(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileTowerBufRes towerBufRes = new GCMobileTowerBufRes();
        towerBufRes.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The buff result and buff ID go to GamePlayEvent so gameplay, not only UI, can react.
        GamePlayEvent.Instance().TowerBuffRes(towerBufRes.result, towerBufRes.bufID);
        return true;
    }
    #region mail

    public static void OnGC_MOBILE_GET_MAIL_LIST_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetMailListRst mailListRst = new GCMobileGetMailListRst();
        mailListRst.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Mails arrive in pages. isLastPage is passed so the listener knows when to stop asking
        // for more.
        GlobalEvent.Instance().RefreshMailDatas(mailListRst.mails, mailListRst.isLastPage);
    }

    public static void OnGC_MOBILE_READ_MAIL_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileReadMailRst readMailRst = new GCMobileReadMailRst();
        readMailRst.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The mail ID comes with the mail body and result, so a listener can match the reply to
        // the mail it opened.
        GlobalEvent.Instance().ReadMail(readMailRst.mailId, readMailRst.mail, readMailRst.rst);
    }

    public static void OnGC_MOBILE_PICK_MAIL_ATTACHMENT_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePickMailAttachmentRst pickMailRst = new GCMobilePickMailAttachmentRst();
        pickMailRst.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the mail ID and result are passed; items received from the attachment are not in
        // this call.
        GlobalEvent.Instance().PickAttachmentRst(pickMailRst.mailId, pickMailRst.rst);
    }

    public static void OnGC_MOBILE_DELETE_MAIL_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileDeleteMailRst deleteMailRst = new GCMobileDeleteMailRst();
        deleteMailRst.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The delete result is keyed by mail ID so the listener can remove the right entry.
        GlobalEvent.Instance().DeleteMailRst(deleteMailRst.mailId, deleteMailRst.deleteRst);

    }

    public static void OnGC_MOBILE_NEW_MAIL_NTF(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileNewMailNtf newMailNtf = new GCMobileNewMailNtf();
        newMailNtf.FromByteArray(rcvBuf, bufOffset, msgLen);
        // A newly arrived mail is pushed on its own, outside the paged list flow.
        GlobalEvent.Instance().ReceiveNewMail(newMailNtf.newMail);
    }

    #endregion

    #region 寄售

    public static bool OnGC_MOBILE_OPEN_CONSIGNMENT_RST(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileOpenConsignmentRst msg = new GCMobileOpenConsignmentRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // Only the result of opening the consignment feature is passed on.
        GlobalEvent.Instance().OpenConsignment(msg.rst);
        return true;
    }

    public static bool OnGC_MOBILE_GET_SHOP_DETAIL_INFO_RST(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileGetShopDetailInfoRst msg = new GCMobileGetShopDetailInfoRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);

        // Shop ID, name, detail, single-shop data and the isEnd flag are passed together, in the
        // same order as the GetShopDetailInfo signature.
        GlobalEvent.Instance().GetShopDetailInfo(msg.nShopId, msg.shopName,msg.detailInfo, msg.singleShop, msg.isEnd);

        return true;
    }

    public static bool OnGC_MOBILE_MODIFY_SHOP_NAME_RST(MComm inMComm, byte[] msgBuf, int msgBufOffset, int msgLen)
    {
        GCMobileModifyShopNameRst msg = new GCMobileModifyShopNameRst();
        msg.FromByteArray(msgBuf, msgBufOffset, msgLen);
        // The new name is passed with the result, so a listener can apply it when the result
        // allows.
        GlobalEvent.Instance().ModifyShopName(msg.rst, msg.newName);
        return true;
    }
    #endregion
}
