/*
 * Keeps the local player's wing and guardian state in step with the server, the bag UI and a
 * preview model. The singleton subscribes in its constructor to server result events and to player
 * creation. OnEnter and OnExit add and remove the GUI request handlers, and RegistGetDatasEvent
 * adds the two info handlers that ClearInstance later removes. GUI actions become network
 * requests, and the matching result handlers update MyPlayerInfo's wingData and guardianData,
 * write bonuses into the player Property and fire GUIGlobalEvent refreshes. Wing upgrade presses
 * are counted in FakeTimes and sent as one request, and a guardian countdown in CountDownManager
 * zeroes the guardian bonus when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WingDevilManager
{
    #region 初始化
    /// <summary>
    /// Built on first use and reset to null by ClearInstance, so the next Instance() call builds a
    /// fresh manager with fresh subscriptions.
    /// </summary>
    private static WingDevilManager mInstance = null;
    /// <summary>
    /// The first call runs the constructor, so the server and player-created subscriptions are made
    /// once for each instance created.
    /// </summary>
    public static WingDevilManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new WingDevilManager();
        }

        return mInstance;
    }

    /// <summary>
    /// Removes every handler that the constructor and RegistGetDatasEvent add. The GUI handlers
    /// added by OnEnter are not touched here, so OnExit must be called for those. Nulling the field
    /// happens even when no instance exists.
    /// </summary>
    public static void ClearInstance()
    {
        if (mInstance != null)
        {
            GlobalEvent.Instance().OnActiveWingRst -= mInstance.HandleOnActiveWingRst;
            GlobalEvent.Instance().OnWingLevelUpRst -= mInstance.HandleOnWingLevelUpRst;
            GlobalEvent.Instance().OnShowOffWingRst -= mInstance.HandleOnShowOffWingRst;
            GlobalEvent.Instance().OnGuardianeGuardianAutoResumeOnOffRst -= mInstance.HandleOnGuardianeGuardianAutoResumeOnOffRst;
            GlobalEvent.Instance().OnGuardianSelectRst -= mInstance.HandleOnGuardianSelectRst;
            GlobalEvent.Instance().OnGuardianResumeRst -= mInstance.HandleOnGuardianResumeRst;
            GlobalEvent.Instance().OnGetMobileGuardianInfo -= mInstance.HandleOnGetMobileGuardianInfo;
            GlobalEvent.Instance().OnGetMobileWingInfo -= mInstance.HandleOnGetMobileWingInfo;
            GamePlayEvent.Instance().OnPlayerCreated -= mInstance.OnPlayerInited;
        }

        mInstance = null;
    }

    public WingDevilManager()
    {
        // Runs before any handler is attached, so the feather id and renewal book ids are set
        // before any result callback can read them.
        SetIDs();

        GlobalEvent.Instance().OnActiveWingRst += HandleOnActiveWingRst;
        GlobalEvent.Instance().OnWingLevelUpRst += HandleOnWingLevelUpRst;

        GlobalEvent.Instance().OnShowOffWingRst += HandleOnShowOffWingRst;

        GlobalEvent.Instance().OnGuardianeGuardianAutoResumeOnOffRst += HandleOnGuardianeGuardianAutoResumeOnOffRst;
        GlobalEvent.Instance().OnGuardianSelectRst += HandleOnGuardianSelectRst;
        GlobalEvent.Instance().OnGuardianResumeRst += HandleOnGuardianResumeRst;

        GamePlayEvent.Instance().OnPlayerCreated += OnPlayerInited;
    }

    /// <summary>
    /// Must be paired with OnExit. Delegates are multicast, so a second OnEnter without an OnExit
    /// between them adds each handler twice, and each GUI action then runs twice.
    /// </summary>
    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().OnRequestWingData += HandleOnRequestWingData;
        GUIGlobalEventHandler.Instance().OnRequestDevilData += HandleOnRequestDevilData;

        GUIGlobalEventHandler.Instance().OnActiveWing += HandleOnActiveWing;
        GUIGlobalEventHandler.Instance().OnShowWing += HandleOnShowWing;
        GUIGlobalEventHandler.Instance().OnAddWingSoulOnPressing += HandleOnWingUpgrade;

        GUIGlobalEventHandler.Instance().OnSelectGuardian += HandleOnSelectGuardian;
        GUIGlobalEventHandler.Instance().OnGuardianResume += HandleOnGuardianResume;

        GUIGlobalEventHandler.Instance().OnCancelWingUpgrade += CloseAutoWingUpgrade;
        GUIGlobalEventHandler.Instance().OnSetGuardianAutoResrume += HandleOnSetGuardianAutoResrume;
        GUIGlobalEventHandler.Instance().OnRequestWingDataFromServer += HandleRequestWingDataFromServer;

        // A new session always starts in manual upgrade mode, whatever state the last session
        // left.
        wing_auto = false;
    }

    /// <summary>
    /// Kept apart from the constructor so these two info handlers are attached only when the caller
    /// asks. ClearInstance removes them.
    /// </summary>
    public void RegistGetDatasEvent()
    {
        GlobalEvent.Instance().OnGetMobileGuardianInfo += HandleOnGetMobileGuardianInfo;
        GlobalEvent.Instance().OnGetMobileWingInfo += HandleOnGetMobileWingInfo;
    }
    #endregion

    #region 骑宠初始化相关

    private const int GUARDIANBTNCOUNT = 3;

    /// <summary>
    /// Stays 0 unless SetIDs finds a config entry that matches. In that case GetWingSoulCount asks
    /// the bag about id 0.
    /// </summary>
    private uint m_WingSoulID = 0;
    /// <summary>
    /// SetIDs requires an exact id match on top of type and sub_type, so m_WingSoulID ends up as
    /// either this value or 0.
    /// </summary>
    private const uint itemWingSoulId = 12008;
    /// <summary>
    /// Stays null when no config has the renewal-book type. HandleOnGuardianResume then does
    /// nothing.
    /// </summary>
    private uint[] m_RenewBookIDs = null;
    private uint m_defaultRenewBookID = 0;

    /// <summary>
    /// Scans the item config table once, at construction. If GetCSVConfigs returns null, both ids
    /// stay 0 and the book array stays null.
    /// </summary>
    private void SetIDs()
    {
        Dictionary<uint, ItemConfig> cfgs = ItemConfigManager.Instance().GetCSVConfigs();

        if (cfgs != null)
        {
            List<ItemConfig> l = new List<ItemConfig>();
            foreach (KeyValuePair<uint, ItemConfig> pair in cfgs)
            {
                //有翅膀的羽毛
                if (pair.Value.type == 7 && pair.Value.sub_type == 11 && pair.Value.id == itemWingSoulId)
                {
                    m_WingSoulID = pair.Value.id;
                }

                //复活书
                if (pair.Value.type == 7 && pair.Value.sub_type == 9)
                {
                    l.Add(pair.Value);
                }
            }

            if (l.Count > 0)
            {
                m_RenewBookIDs = new uint[l.Count];

                for (int i = 0; i < l.Count; ++i)
                {
                    m_RenewBookIDs[i] = l[i].id;
                }

                // The fallback book for auto-buy is set only when at least one renewal book was
                // found.
                m_defaultRenewBookID = 12003;
            }
        }
    }

    //复活书排序
    private int RenewBookSort(ItemConfig left, ItemConfig right)
    {
        if (left == null)
        {
            if (right == null)
            {
                return 0;
            }

            return -1;
        }

        if (right == null)
        {
            return 1;
        }

        if (left.effect_value > right.effect_value)
        {
            return 1;
        }

        if (left.effect_value < right.effect_value)
        {
            return -1;
        }

        return 0;
    }

    private int GetWingSoulCount()
    {
        return GetCountInBag(m_WingSoulID);
    }

    /// <summary>
    /// Total quantity of this id across the bag, as reported by BagManager.
    /// </summary>
    private int GetCountInBag(uint id)
    {
        return BagManager.Instance().getItemTotalNum(id);
    }
    #endregion

    #region 消息回调

    /// <summary>
    /// Applies a full wing snapshot from the server. wingData is created when missing, and then its
    /// refWingData is replaced. cfg is assigned before addToWingProperty, which reads it. If
    /// GetWingCFG returns null, no bonus is written. The wing UI refresh at the end needs the
    /// snapshot that was just stored.
    /// </summary>
    void HandleOnGetMobileWingInfo(WingData data, int wingCountDown)
    {
        if (data == null) { return; }
        if (MyPlayerInfo.Instance().wingData == null)
        {
            MyPlayerInfo.Instance().wingData = new WingClientData();
        }

        MyPlayerInfo.Instance().wingData.refWingData = data;
        MyPlayerInfo.Instance().wingData.cfg = GuardianConfigManager.Instance().GetWingCFG(data.wingType);
        addToWingProperty(MyPlayerInfo.Instance().Property, MyPlayerInfo.Instance().wingData.cfg, true);
        GlobalEvent.Instance().NotifyWingInfo();
        MyPlayerInfo.Instance().SetWingLeftTime(data, wingCountDown);
        GUIGlobalEvent.Instance().SetWingOpenTimeChange();
        RefreshWingUIData();
    }

    /// <summary>
    /// guardianData is replaced on every call, so any cfg from before is dropped. Guardian type 0
    /// means none: cfg stays null and no notify is sent. The countdown and bonus start only when
    /// endAbsoluteTime is above 0.
    /// </summary>
    void HandleOnGetMobileGuardianInfo(GuardianData data, uint specialGuardians)
    {
        if (data == null) { return; }
        MyPlayerInfo.Instance().guardianData = new GuardianClientData();
        MyPlayerInfo.Instance().guardianData.refData = data;
        MyPlayerInfo.Instance().guardianData.specialGuardians = specialGuardians;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnGetMobileGuardianInfo :  data.guardianType : " + data.guardianType + "  data.endAbsoluteTime : " + data.endAbsoluteTime);
        }

        if (data.guardianType != 0)
        {
            MyPlayerInfo.Instance().guardianData.cfg = GuardianConfigManager.Instance().GetGuardianCfg(data.guardianType);

            if (data.endAbsoluteTime > 0)
            {
                //处理守护倒计时
                SetGuardianAutoCD(data.endAbsoluteTime);
                addToGuardianProperty(MyPlayerInfo.Instance().Property, MyPlayerInfo.Instance().guardianData.cfg, true);
            }

            GlobalEvent.Instance().NotifyGuardianInfo();
        }
    }

    /// <summary>
    /// Reuses the first Guardian-type action in CountDownManager and restarts its timer, or creates
    /// a new CountDown when the list is null or empty. Either way the finish callback and type are
    /// set again before AddAction.
    /// </summary>
    void SetGuardianAutoCD(uint time)
    {

        List<ActionBase> lab = ComponentSingleton<CountDownManager>.Ins.GetActions(ActionBase.Type.Guardian);
        CountDown cd = null;
        if (lab == null)
        {
            cd = new CountDown((int)time);
        }
        else
        {
            if (lab.Count > 0)
            {
                cd = (CountDown)lab[0];
                cd.SetTimer((int)time);
            }
            if (cd == null)
            {
                cd = new CountDown((int)time);
            }
        }

        cd.OnFinishCallBack = GuardianEndResumeEvent;
        cd.type = ActionBase.Type.Guardian;
        ComponentSingleton<CountDownManager>.Ins.AddAction(cd);
    }

    /// <summary>
    /// Countdown finish callback. It zeroes all guardian bonuses and sets endAbsoluteTime to 0, so
    /// GetLeftTime's fallback reads 0. The UI refresh and the renewal prompt run only while the bag
    /// UI is showing.
    /// </summary>
    void GuardianEndResumeEvent(ActionBase ab)
    {
        if (MyPlayerInfo.Instance().guardianData == null)
        {
            return;
        }

        cleanGuardianProperty();
        MyPlayerInfo.Instance().guardianData.refData.endAbsoluteTime = 0;

        if (ComponentSingleton<BagUI>.Ins.IsShowAndActive())
        {
            GUIGlobalEvent.Instance().RefreshGuardianInfo(false, MyPlayerInfo.Instance().guardianData.refData.guardianType);
            CheckGuardianResumeHint(0);
        }
    }

    /// <summary>
    /// On success the refData fields are overwritten first, because the cfg lookup uses the new
    /// guardianType. The countdown then restarts from newleftTime and the new bonus is written. On
    /// failure only the feedback message is shown.
    /// </summary>
    void HandleOnGuardianResumeRst(int rst, uint newleftTime, ushort type, bool isAuto, uint specialGuardians)
    {
        if (rst == (int)OperationFeedback.OF_GUARDIAN_SUCCESS)
        {
            GuardianClientData client = MyPlayerInfo.Instance().guardianData;
            // Returns without any UI feedback when no guardian info has arrived yet.
            if (client == null) { return; }

            client.specialGuardians = specialGuardians;
            client.refData.endAbsoluteTime = newleftTime;
            client.refData.guardianType = type;
            client.refData.isAutoResume = isAuto;


            client.cfg = GuardianConfigManager.Instance().GetGuardianCfg(client.refData.guardianType);

            if (Logger.ms_bEnabled)
            {
                Logger.Log("HandleOnGuardianResumeRst newleftTime : " + newleftTime);
            }

            SetGuardianAutoCD(newleftTime);
            addToGuardianProperty(MyPlayerInfo.Instance().Property, MyPlayerInfo.Instance().guardianData.cfg, true);

            HandleOnRequestDevilData();
            ComponentSingleton<GuardianChangeAnimUI>.Ins.Play();
            GUIGlobalEvent.Instance().RefreshGuardianLeftTime(newleftTime, false);
            // The guardian shows as active whenever newleftTime is not 0.
            GUIGlobalEvent.Instance().RefreshGuardianInfo(newleftTime == 0 ? false : true, type);
            GUISFXHelper.PlaySFX(E_SfxType.xuyue);
        }
        else
        {
            AnalysisGuardianError(rst);
        }

    }

    /// <summary>
    /// Order matters here. The bonus is removed using the old cfg before guardianType and cfg
    /// change, so the old property slot is the one zeroed. For example, going from effectType 1 to
    /// 2 zeroes HP_PERCENT, then sets ATK_ADD_PERCENT.
    /// </summary>
    void HandleOnGuardianSelectRst(int rst, ushort selectType)
    {
        if (rst == (int)OperationFeedback.OF_GUARDIAN_SUCCESS)
        {
            addToGuardianProperty(MyPlayerInfo.Instance().Property, MyPlayerInfo.Instance().guardianData.cfg, false);

            MyPlayerInfo.Instance().guardianData.refData.guardianType = selectType;

            MyPlayerInfo.Instance().guardianData.cfg = GuardianConfigManager.Instance().GetGuardianCfg(selectType);

            //动画
            ComponentSingleton<GuardianChangeAnimUI>.Ins.Play();
            GUIGlobalEvent.Instance().RefreshGuardianInfo(GetLeftTime() == 0 ? false : true, selectType);
            GUIGlobalEvent.Instance().RefreshGuardianLeftTime(GetLeftTime(), false);
            
            HandleOnRequestDevilData();
            addToGuardianProperty(MyPlayerInfo.Instance().Property, MyPlayerInfo.Instance().guardianData.cfg, true);

            // Each of types 1, 2 and 3 plays its own sound. Any other type plays none.
            if (1 == selectType)
            {
                GUISFXHelper.PlaySFX(E_SfxType.tianshi_shouhushou);
            }
            else if (2 == selectType)
            {
                GUISFXHelper.PlaySFX(E_SfxType.emo_shouhushou);
            }
            else if (3 == selectType)
            {
                GUISFXHelper.PlaySFX("xiaweixian");
            }
        }
        else
        {
            AnalysisGuardianError(rst);
        }
    }

    /// <summary>
    /// On success the new setting is stored both in refData and in guardianAuto, and the UI is
    /// refreshed. A failure changes nothing.
    /// </summary>
    void HandleOnGuardianeGuardianAutoResumeOnOffRst(int rst, bool isON)
    {
        if (rst == (int)OperationFeedback.OF_GUARDIAN_SUCCESS)
        {
            MyPlayerInfo.Instance().guardianData.refData.isAutoResume = isON;
            GUIGlobalEvent.Instance().RefreshGuardianAutoResume(isON);
            guardianAuto = isON;
        }
        else
        {
            AnalysisGuardianError(rst);
        }
    }

    /// <summary>
    /// Every guardian failure code goes to Helper.ShowOpFeedback without filtering.
    /// </summary>
    void AnalysisGuardianError(int rst)
    {
        Helper.ShowOpFeedback(rst);
    }

    /// <summary>
    /// isShow is updated before ChangeDisplayWing, which returns early when isShow is false.
    /// Binding happens only if the preview has no wing, and unbinding only if it has one, so a
    /// repeated result does nothing to the model.
    /// </summary>
    void HandleOnShowOffWingRst(int rst, bool isOn)
    {
        if (rst == (int)OperationFeedback.OF_WING_SUCCESS)
        {
            MyPlayerInfo.Instance().wingData.refWingData.isShow = isOn;
            GUIGlobalEvent.Instance().RefreshActivedWingInfo(MyPlayerInfo.Instance().wingData.cfg, MyPlayerInfo.Instance().wingData.refWingData.isShow, false);

            if (LP != null)
            {
                if (isOn && LP.Wing == null)
                {
                    ChangeDisplayWing(LP, MyPlayerInfo.Instance().wingData.cfg);
                }
                if (!isOn && LP.Wing != null)
                {
                    ActorHelper.UnbindWing(LP);
                }
            }
        }
        else
        {
            AnalysisWingError(rst);
        }
    }

    /// <summary>
    /// Runs for both success and failure codes. rst is checked only in the manual branch and in
    /// AnalysisWingError. The type, cfg and progress fields are always taken from the message.
    /// </summary>
    void HandleOnWingLevelUpRst(int rst, ushort wingType, uint bless, uint currentLevelFailReturnSoul, uint currentLevelFailCount)
    {
        WingClientData client = MyPlayerInfo.Instance().wingData;

        client.refWingData.wingType = wingType;
        client.cfg = GuardianConfigManager.Instance().GetWingCFG(client.refWingData.wingType);

        // The narrowing casts keep only the low bits of the values: 16 bits for the return count
        // and 8 bits for the fail count.
        client.refWingData.currentLevelFailReturnSoul = (ushort)currentLevelFailReturnSoul;
        client.refWingData.costSoul = bless;
        client.refWingData.currentLevelFailCount = (byte)currentLevelFailCount;

        // Uses the fail count that was just stored, so the rate shown reflects this result.
        int successRate = GetWingUpgareSuccessRate(client.cfg, client.refWingData.currentLevelFailCount);
        // Subtracting FakeTimes shows the feathers that are still unspent, because simulated
        // presses are not yet taken from the bag. The two level flags compare the new level with
        // lastWingLevel.
        GUIGlobalEvent.Instance().RefreshWingUpgradeInfo(client.refWingData.currentLevelFailReturnSoul, (int)client.refWingData.costSoul, client.cfg.cost_wing_soul, 1, GetWingSoulCount() - FakeTimes, lastWingLevel != client.cfg.level, lastWingLevel != client.cfg.level, successRate);

        GUISFXHelper.PlaySFX(E_SfxType.chibang_peiyang);

        // Sets wingIsChange only when the model name differs from the last one recorded.
        if (client.cfg.model != wingName)
        {
            wingName = client.cfg.model;
            wingIsChange = true;
        }


        // Auto mode has three outcomes: stop for lack of feathers, simulate another press, or stop
        // because the step is complete.
        if (wing_auto)
        {
            // Checks whether one more simulated press would use the last feather while the step is
            // still incomplete. For example, with 5 feathers and FakeTimes 4, 5 - 5 = 0, so the
            // batch is sent and auto mode stops.
            if (GetWingSoulCount() - (FakeTimes + 1) <= 0 && CheckAddOrUpgrade())
            {
                CloseAutoWingUpgrade();
                // Warns only when even one more feather would not finish the step. With cost 10,
                // costSoul 6 and a return of 2, 6 + 2 + 1 = 9 < 10, so the warning shows.
                if (MyPlayerInfo.Instance().wingData.refWingData.costSoul + MyPlayerInfo.Instance().wingData.refWingData.currentLevelFailReturnSoul + 1 < MyPlayerInfo.Instance().wingData.cfg.cost_wing_soul)
                {
                    Helper.showOpMsg((int)OperationFeedback.OF_WING_SOUL_NOT_ENOUGH);
                }
            }
            else if (client.refWingData.currentLevelFailReturnSoul + client.refWingData.costSoul < client.cfg.cost_wing_soul)
            {
                ComponentSingleton<BagUI>.Ins.StartFakeServer(wing_auto);
                FakeTimes++;
            }
            else
            {
                ComponentSingleton<BagUI>.Ins.PlayupgradeVfx();
                GUISFXHelper.PlaySFX(E_SfxType.chibang_peiyangjieshu);
                CloseAutoWingUpgrade();
                return;
            }
        }
        else
        {
            if (!CheckAddOrUpgrade() && rst == (int)OperationFeedback.OF_WING_SUCCESS)
            {
                ComponentSingleton<BagUI>.Ins.PlayupgradeVfx();
                GUISFXHelper.PlaySFX(E_SfxType.chibang_peiyangjieshu);
            }

            // canLevelup was set at press time when the step was already full. A level change then
            // counts as success and an unchanged level as failure. Either way the flag is cleared
            // so one result is not handled twice.
            if (canLevelup && rst == (int)OperationFeedback.OF_WING_SUCCESS)
            {
                if (lastWingLevel != client.cfg.level)
                {
                    lastWingLevel = client.cfg.level;
                    RefreshWingUIData(client, false);
                    HandleWingLevelUpSuccess(client.cfg);
                    canLevelup = false;
                }
                else
                {
                    HandleWingLevelUpFail(client.cfg);
                    canLevelup = false;
                }
            }
        }

        // Recomputed from the new progress. SendUpgradeMsg sends its negation as isFirstStep.
        if (!CheckAddOrUpgrade())
        {
            canLevelup = true;
        }
        else
        {
            canLevelup = false;
        }
        // Writes the bonuses of the new cfg. setProperty replaces the WING slot values rather than
        // adding to them.
        addToWingProperty(MyPlayerInfo.Instance().Property, client.cfg, true);

        AnalysisWingError(rst);
    }

    /// <summary>
    /// Plays the level-up sound and hint, then rebinds the preview wing to the new cfg, still
    /// subject to the isShow check in ChangeDisplayWing.
    /// </summary>
    void HandleWingLevelUpSuccess(WingConfig cfg)
    {
        GUISFXHelper.PlaySFX(E_SfxType.chibang_shengji);
        ComponentSingleton<LevelUpHintUI>.Ins.PlayLevelUp(LevelUpHintUI.E_LevelUpType.WingLevel);


        //change wing
        ChangeDisplayWing(LP, cfg);
    }

    void HandleWingLevelUpFail(WingConfig cfg)
    {
        GUISFXHelper.PlaySFX(E_SfxType.chibang_shibai);

        // The soul amount shown in the fail hint comes from world parameter 133, not from cfg.
        int nextLevelSoul = (int)WorldParConfigManager.Instance().getParConfig(133).parValue;
        ComponentSingleton<LevelFailHintUI>.Ins.PlayLevelFail(cfg.success_prab, nextLevelSoul);

    }

    /// <summary>
    /// With addOrRemove false, every wing slot is written as 0 whatever the cfg holds. The new cfg
    /// is then stored and its bonus added. wingData must already exist here. An OF_WING_ACTIVATED
    /// reply still updates the remaining wing time before the feedback message.
    /// </summary>
    void HandleOnActiveWingRst(int rst, WingData data, int wingCountdown)
    {
        if (rst == (int)OperationFeedback.OF_WING_SUCCESS)
        {
            GUISFXHelper.PlaySFX(E_SfxType.chibang_shengji);

            //receive data
            MyPlayerInfo.Instance().wingData.refWingData = data;
            WingConfig cfg = GuardianConfigManager.Instance().GetWingCFG(data.wingType);

            //refresh my property
            addToWingProperty(MyPlayerInfo.Instance().Property, cfg, false);
            MyPlayerInfo.Instance().wingData.cfg = cfg;
            addToWingProperty(MyPlayerInfo.Instance().Property, cfg, true);

            // This class is not a MonoBehaviour, so the coroutine runs on GameDirector. The UI
            // refresh waits until the effect has finished.
            GameDirector.Instance().StartCoroutine(HandlePlayWingActiveVFX(delegate
            {
                RefreshWingUIData();
                RefreshWingBtninfo();
            }));

            wingIsChange = true;

            MyPlayerInfo.Instance().SetWingLeftTime(data, wingCountdown);
            GUIGlobalEvent.Instance().SetWingOpenTimeChange();

        }
        else
        {
            if (rst == (int)OperationFeedback.OF_WING_ACTIVATED)
            {
                MyPlayerInfo.Instance().SetWingLeftTime(data, wingCountdown);
                GUIGlobalEvent.Instance().SetWingOpenTimeChange();
            }

            AnalysisWingError(rst);
        }
    }

    public void RefreshWingBtninfo()
    {
        // A missing wingData is reported as not activated.
        bool isActivated = MyPlayerInfo.Instance().wingData == null ? false : MyPlayerInfo.Instance().wingData.refWingData.isActivate;
        GUIGlobalEvent.Instance().RefreshWingBtnInfo(isActivated);
    }

    /// <summary>
    /// Waits 4 seconds for the flash effect only while the bag UI is showing, then one more frame,
    /// then runs the action. Otherwise the action runs after one frame.
    /// </summary>
    System.Collections.IEnumerator HandlePlayWingActiveVFX(System.Action action)
    {
        float _dur = 4;
        if (ComponentSingleton<BagUI>.Ins.IsShowAndActive())
        {
            GUIHelper.PlayVFXByName("ui_flash_12", ComponentSingleton<BagUI>.Ins.m_accessor.transform, new Vector3(400, 400, 1), new Vector3(67, 50), _dur);
            yield return new WaitForSeconds(_dur);
        }
        yield return null;

        if (action != null)
        {
            action();
        }
    }
    #endregion



    #region 创建羽翼模型

    /// <summary>
    /// Model name last shown. The level-up handler compares against it to decide whether to set
    /// wingIsChange.
    /// </summary>
    private string wingName;
    /// <summary>
    /// Set to true when the level-up changes the model, on activation, and when a show or hide
    /// request is sent.
    /// </summary>
    public bool wingIsChange = false;
    /// <summary>
    /// GameObject of the preview actor. It is destroyed before being replaced, so at most one
    /// preview is held.
    /// </summary>
    GameObject m_Modle = null;
    /// <summary>
    /// Host object for TimeCoolDown. It is created once and reused by later calls.
    /// </summary>
    GameObject m_tcdGo = null;
    /// <summary>
    /// Preview's LocalPlayerUI. It stays null until OnPlayerInited sees the preview actor, and
    /// other methods check it before rebinding.
    /// </summary>
    LocalPlayerUI LP;

    /// <summary>
    /// Runs only while the bag UI shows and its wing menu is open. It requests a preview spawn,
    /// destroys the model currently held, then starts a 0.15 second TimeCoolDown whose finish
    /// requests a spawn again.
    /// </summary>
    void CreateDisplayModle()
    {
        if (!ComponentSingleton<BagUI>.Ins.IsShowAndActive())
        {
            return;
        }

        if (!ComponentSingleton<BagUI>.Ins.WingMenuIsOpened)
        {
            return;
        }

        WaitCreateDisplay();

        if (m_Modle != null)
        {
            GameObject.Destroy(m_Modle);
            m_Modle = null;
        }

        if (m_tcdGo == null)
        {
            m_tcdGo = new GameObject("tcdGo");
        }

        TimeCoolDown tc = TimeCoolDown.Begin(m_tcdGo, 0.15f);
        tc.OnFinish = WaitCreateDisplay;
    }

    /// <summary>
    /// Coroutine that waits 0.1 seconds, then requests a preview spawn.
    /// </summary>
    System.Collections.IEnumerator DelayWaitCreateDisplay()
    {
        yield return new WaitForSeconds(0.1f);
        WaitCreateDisplay();
    }

    /// <summary>
    /// Uses the job's default wing when wingData has no cfg, and spawns nothing if that is also
    /// null. The spawn id 1234321 is the one OnPlayerInited filters on, so the two values must stay
    /// equal.
    /// </summary>
    void WaitCreateDisplay()
    {
        WingConfig cfg = MyPlayerInfo.Instance().wingData.cfg;
        if (cfg == null)
        {
            cfg = GetDefaultWingCFG();
        }
        if (cfg == null)
        {
            return;
        }

        wingName = cfg.model;

        ActorHelper.CreateLocalPlayerUI(1234321u, 1234321ul, new Vector3(0.0f, -10.0f, 0.0f), Quaternion.AngleAxis(180, Vector3.up));
    }

    /// <summary>
    /// Receives every player creation and keeps only the preview actor. The cast to
    /// UnityEngine.Object uses Unity's overloaded null test, so a destroyed actor counts as null.
    /// </summary>
    void OnPlayerInited(Actor actor, bool isLocalPlayer)
    {
        if ((UnityEngine.Object)actor == (UnityEngine.Object)null) { return; }
        if (actor.ID != 1234321u) { return; }

        WingConfig cfg = MyPlayerInfo.Instance().wingData.cfg;
        if (cfg == null)
        {
            cfg = GetDefaultWingCFG();
        }
        if (cfg == null)
        {
            return;
        }

        wingName = cfg.model;

        GameObject go = actor.gameObject;
        if (go != null)
        {
            if (m_Modle != null)
            {
                GameObject.Destroy(m_Modle);
                m_Modle = null;
            }

            m_Modle = go;

            NGUITools.SetLayer(go, 8);

            // NavMeshAgent and CharacterController are disabled, so navigation and the controller
            // do not move the preview actor.
            UnityEngine.NavMeshAgent agent = go.GetComponent<UnityEngine.NavMeshAgent>();
            if (agent != null) { agent.enabled = false; }

            CharacterController cc = go.GetComponent<CharacterController>();
            if (cc != null) { cc.enabled = false; }

            // When LocalPlayerUI is added here, ActorCfg is copied from the real local player.
            // ActorManager's LocalPlayer must exist at that point.
            LP = go.GetComponent<LocalPlayerUI>();
            if (null == LP)
            {
                LP = go.AddComponent<LocalPlayerUI>();
                LP.ActorCfg = ActorManager.Instance().LocalPlayer.ActorCfg;
            }

            ChangeDisplayWing(LP, cfg);
            GUIGlobalEvent.Instance().AddWingDisplayModle(go);
        }
    }

    /// <summary>
    /// Does nothing while the wing is hidden. The layer is set again after binding so that any
    /// newly bound wing objects share the preview's layer.
    /// </summary>
    void ChangeDisplayWing(LocalPlayerUI LP, WingConfig cfg)
    {
        if (MyPlayerInfo.Instance().wingData.refWingData.isShow == false)
        {
            return;
        }
        ActorHelper.BindWing(LP, cfg);

        NGUITools.SetLayer(LP.gameObject, 8);
    }

    /// <summary>
    /// Maps the job to a starting wing type: job 0 to 1, ARCHER to 121, MAGICIAN to 61 and CIKE to
    /// 1001. Any other job returns null, and no preview is created.
    /// </summary>
    WingConfig GetDefaultWingCFG()
    {
        int wingType = 0;
        E_JOB_TYPE jobType = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;
        if (jobType == 0)
        {
            wingType = 1;
        }
        else if (jobType == E_JOB_TYPE.ARCHER)
        {
            wingType = 121;
        }
        else if (jobType == E_JOB_TYPE.MAGICIAN)
        {
            wingType = 61;
        }
        else if (jobType == E_JOB_TYPE.CIKE)
        {
            wingType = 1001;
        }
        else
        {
            return null;
        }
        return GuardianConfigManager.Instance().GetWingCFG(wingType);
    }
    #endregion

    #region 通用

    /// <summary>
    /// Success codes are ignored, and so is any code while a hyperlink box is open. A coin shortage
    /// opens the asset hyperlink. Code 26010 with no string table entry gets a message box, and
    /// every other code gets the generic feedback.
    /// </summary>
    void AnalysisWingError(int rst)
    {
        if (rst == (int)OperationFeedback.OF_WING_SUCCESS)
        {
            return;
        }

        // 防止弹出框未关闭前打开此提示框.
        if (ComponentSingleton<HyperlinkBoxUI>.Ins.IsShowAndActive())
        {
            return;
        }

        if (rst == (int)OperationFeedback.OF_WING_NOT_ENOUGH_COIN)
        {
            Helper.ShowAssetHyperlink(E_HyperlinkCheckAsset_Type.Coin);
            return;
        }

        //弹出未解锁式灵提示
        string str = StringTable.GetString(EStrCategory.OperationFeedback, rst);
        if (null == str && rst == 26010)
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050131));
        }
        else
        {
            Helper.ShowOpFeedback(rst);
        }
    }

    #endregion

    #region 升阶

    /// <summary>
    /// Starts at -1 so that a level-up result arriving before any UI refresh counts as a level
    /// change.
    /// </summary>
    int lastWingLevel = -1;
    /// <summary>
    /// True while an auto upgrade batch is being counted. CloseAutoWingUpgrade clears it.
    /// </summary>
    bool wing_auto = false;
    bool guardianAuto = false;

    /// <summary>
    /// True while the current step is incomplete, meaning spent souls plus returned souls are below
    /// the cost. For example, costSoul 7, return 2 and cost 10 give 9 &lt; 10, so true. wingData
    /// and cfg must be non-null.
    /// </summary>
    public bool CheckAddOrUpgrade()
    {
        return MyPlayerInfo.Instance().wingData.refWingData.costSoul + MyPlayerInfo.Instance().wingData.refWingData.currentLevelFailReturnSoul < MyPlayerInfo.Instance().wingData.cfg.cost_wing_soul;

    }

    /// <summary>
    /// Press handler. While a message box is open, only the requested mode is recorded. After that
    /// come the max-level check, then the feather check, which applies only when the step is
    /// incomplete. Repeated auto presses are ignored.
    /// </summary>
    void HandleOnWingUpgrade(bool auto)
    {
        if (ComponentSingleton<MSGBoxUI>.Ins.IsShowAndActive())
        {
            if (wing_auto != auto)
            {
                wing_auto = auto;
            }
            return;
        }

        WingConfig cfg = MyPlayerInfo.Instance().wingData.cfg;
        if (cfg.next_id == 0)
        {
            AnalysisWingError((int)OperationFeedback.OF_WING_ALREADY_HIGHEST_LEVEL);
            return;
        }

        //羽毛不够时返回
        if (CheckAddOrUpgrade() && GetWingSoulCount() <= 0)
        {
            AnalysisWingError((int)OperationFeedback.OF_WING_SOUL_NOT_ENOUGH);
            return;
        }

        //在自动升级重复操作时返回
        if (wing_auto && auto)
        {
            return;
        }

        //特殊处理，只有点击一次自动时就自动升级一次
        if (wing_auto != auto)
        {
            wing_auto = auto;
        }

        //一阶完成
        if (!CheckAddOrUpgrade())
        {
            canLevelup = true;
        }
        else
        {
            canLevelup = false;
        }

        // StartFakeServer runs in both modes. Manual mode then sends at once, while auto mode only
        // counts the press and sends later through CloseAutoWingUpgrade.
        ComponentSingleton<BagUI>.Ins.StartFakeServer(wing_auto);

        if (wing_auto == false)
        {
            UnityEngine.Debug.Log("模拟点击次数：" + FakeTimes);
            SendUpgradeMsg();
        }
        else
        {
            FakeTimes += 1;
        }
    }

    /// <summary>
    /// Number of simulated presses not yet sent. SendUpgradeMsg uses it and resets it to 0.
    /// </summary>
    int FakeTimes = 0;
    /// <summary>
    /// Sends 1 when the bag holds exactly one feather, otherwise FakeTimes + 1. For example,
    /// FakeTimes 3 with 10 feathers sends 4. isFirstStep is sent as the negation of canLevelup.
    /// </summary>
    void SendUpgradeMsg()
    {
        CGMobileWingLevelUpReq req = new CGMobileWingLevelUpReq();
        if (GetWingSoulCount() == 1)
        {
            req.costWingSoulNum = 1;
        }
        else
        {
            req.costWingSoulNum = (uint)(FakeTimes + 1);
        }
        FakeTimes = 0;
        req.isFirstStep = !canLevelup;
        NetworkProxy.SendMsg(req);
    }

    /// <summary>
    /// Sends the batch before leaving auto mode. With FakeTimes 0 the request still goes out with
    /// costWingSoulNum 1.
    /// </summary>
    void CloseAutoWingUpgrade()
    {
        UnityEngine.Debug.Log("模拟点击次数：" + FakeTimes);
        SendUpgradeMsg();

        wing_auto = false;
        GUIGlobalEvent.Instance().WingAutoUpgrade(false);
    }

    /// <summary>
    /// True when the last check found the current step complete. It is sent negated as isFirstStep
    /// and cleared after a manual result is handled.
    /// </summary>
    bool canLevelup = false;
    void HandleOnShowWing(bool show)
    {
        CGMobileWingShowOnOffReq req = new CGMobileWingShowOnOffReq();
        req.isOn = show;
        // wingIsChange is set when the request is sent, before the server replies.
        wingIsChange = true;
        NetworkProxy.SendMsg(req);
    }

    void HandleRequestWingDataFromServer()
    {
        CGGetWingInfoReq req = new CGGetWingInfoReq();
        NetworkProxy.SendMsg(req);
    }

    /// <summary>
    /// The required feather count comes from wing type 1. When the bag is short, the difference is
    /// auto-bought and the request is sent from the purchase callback. For example, needing 10 with
    /// 3 held buys 7. Otherwise the request is sent at once.
    /// </summary>
    void HandleOnActiveWing()
    {
        WingConfig cfg = GuardianConfigManager.Instance().GetWingCFG(1);
        int count = GetCountInBag(m_WingSoulID);

        CGMobileWingActivateReq req = null;

        if (cfg.active_wing_soul > GetCountInBag(m_WingSoulID))
        {
            int needed = cfg.active_wing_soul - count;

            AutoBuyManager.Instance().autoBuyOne(1018004, needed, (int)m_WingSoulID, delegate
            {
                req = new CGMobileWingActivateReq();
                NetworkProxy.SendMsg(req);
            }, 1018006);
        }
        else
        {
            req = new CGMobileWingActivateReq();
            NetworkProxy.SendMsg(req);
        }
    }

    /// <summary>
    /// Refreshes the panels first, then rebuilds the preview model.
    /// </summary>
    void HandleOnRequestWingData()
    {
        RefreshWingUIData();
        CreateDisplayModle();
    }

    /// <summary>
    /// For an activated wing, it returns before any rebind if cfg is null, and it syncs
    /// lastWingLevel. A wing that is not activated shows the wing type 1 cfg instead. wingData must
    /// be non-null.
    /// </summary>
    void RefreshWingUIData()
    {
        WingClientData data = MyPlayerInfo.Instance().wingData;
        WingConfig cfg = null;
        if (data.refWingData.isActivate)
        {
            if (data.cfg == null) { return; }
            cfg = data.cfg;

            lastWingLevel = data.cfg.level;

            int successRate = GetWingUpgareSuccessRate(data.cfg, data.refWingData.currentLevelFailCount);

            GUIGlobalEvent.Instance().RefreshWingUpgradeInfo(data.refWingData.currentLevelFailReturnSoul, (int)data.refWingData.costSoul, data.cfg.cost_wing_soul, 1, GetWingSoulCount(), true, false, successRate);

            RefreshWingUIData(data, true);
        }
        else
        {
            cfg = GuardianConfigManager.Instance().GetWingCFG(1);
            GUIGlobalEvent.Instance().RefreshDisactivewingInfo(cfg.active_wing_soul, GetWingSoulCount(), cfg.name, cfg.rank, cfg.level);

            RefreshWingProperty(cfg);
        }

        if ((UnityEngine.Object)null != (UnityEngine.Object)LP)
        {
            ChangeDisplayWing(LP, cfg);
        }
    }

    /// <summary>
    /// The rate is the base plus the per-failure bonus times the failure count, clamped to 0–100.
    /// For example, base 30 with 5 per failure gives 50 after 4 failures, and 130 after 20 failures
    /// becomes 100.
    /// </summary>
    int GetWingUpgareSuccessRate(WingConfig cfg, int levelFailCount)
    {
        int success_prab = cfg.base_success_prab + cfg.success_prab * levelFailCount;
        success_prab = Mathf.Clamp(success_prab, 0, 100);
        return success_prab;
    }

    void RefreshWingUIData(WingClientData data, bool init)
    {
        // cost_item
        GUIGlobalEvent.Instance().RefreshActivedWingInfo(data.cfg, data.refWingData.isShow, init);

        RefreshWingProperty(data.cfg);
    }

    /// <summary>
    /// Lets callers show another cfg's stats without changing any stored wing data.
    /// </summary>
    public void RefreshWingPreview(WingConfig cfg)
    {
        RefreshWingProperty(cfg);
    }

    /// <summary>
    /// Index i of the names is displayed with propValueList[i], scaled by propTypeList[i].
    /// Reordering one list alone would put values under the wrong labels.
    /// </summary>
    void RefreshWingProperty(WingConfig cfg)
    {
        string[] propNames = new string[]{
            GUIHelper.ConvertProperty(E_PROPERTY.MAX_HP)
            ,GUIHelper.ConvertProperty(E_PROPERTY.MAX_MP)
            ,GUIHelper.ConvertProperty(E_PROPERTY.ATK)
            ,GUIHelper.ConvertProperty(E_PROPERTY.DEF)
            ,GUIHelper.ConvertProperty(E_PROPERTY.CRI)//"暴击",
            ,GUIHelper.ConvertProperty(E_PROPERTY.DODGE)//"闪避",
            ,GUIHelper.ConvertProperty(E_PROPERTY.CRI_ADD)//"暴击伤害",
            ,GUIHelper.ConvertProperty(E_PROPERTY.POISON)//"中毒",
            ,GUIHelper.ConvertProperty(E_PROPERTY.BURN)//"燃烧",
            ,GUIHelper.ConvertProperty(E_PROPERTY.FREEZE)//"冰冻",
            ,GUIHelper.ConvertProperty(E_PROPERTY.SILENCE)//"静默",
            ,GUIHelper.ConvertProperty(E_PROPERTY.DAZZLE)//"眩晕",
            ,GUIHelper.ConvertProperty(E_PROPERTY.SLOW)//"减速",
        };

        float[] curVals = new float[propNames.Length];
        for (int i = 0; i < propNames.Length; i++)
        {
            // 缩放之前有显示值时， 加载缩放后显示值
            float fTempProp = PropertyForShow.scaleProperty(cfg.propValueList[i], E_PropertyScaleType.WING, (uint)WingConfig.propTypeList[i]);
            // A non-zero scaled value wins. Otherwise the raw value is rounded, so a raw value of
            // 12.4 shows as 12.
            if (fTempProp != 0.0f)
            {
                curVals[i] = Mathf.RoundToInt(fTempProp);
            }
            else
            {
                curVals[i] = Mathf.RoundToInt(cfg.propValueList[i]);
            }
        }

        // A null next cfg marks the top level, so the next-level columns are sent as null.
        WingConfig cfgNext = GuardianConfigManager.Instance().GetWingCFG(cfg.next_id);

        if (cfgNext == null)
        {
            GUIGlobalEvent.Instance().RefreshWingProperty(propNames, curVals, null, null);
        }
        else
        {
            float[] nextVals = new float[propNames.Length];
            for (int i = 0; i < propNames.Length; i++)
            {
                float fTempProp = PropertyForShow.scaleProperty(cfgNext.propValueList[i], E_PropertyScaleType.WING, (uint)WingConfig.propTypeList[i]);
                if (fTempProp != 0.0f)
                {
                    nextVals[i] = Mathf.RoundToInt(fTempProp);
                }
                else
                {
                    nextVals[i] = Mathf.RoundToInt(cfgNext.propValueList[i]);
                }
            }

            GUIGlobalEvent.Instance().RefreshWingProperty(propNames, curVals, propNames, nextVals);
        }

    }


    #endregion

    #region 守护相关

    /// <summary>
    /// The guardian types and active state are shown only when a guardian is set and time remains.
    /// Every other case refreshes the menu as inactive with type 0.
    /// </summary>
    void HandleOnRequestDevilData()
    {
        if (MyPlayerInfo.Instance().guardianData != null && MyPlayerInfo.Instance().guardianData.refData.guardianType != 0)
        {
            GuardianData data = MyPlayerInfo.Instance().guardianData.refData;
            GUIGlobalEvent.Instance().RefreshGuardianAutoResume(data.isAutoResume);

            if (data.endAbsoluteTime > 0)
            {
                RefreshGuadianTypes();
                GUIGlobalEvent.Instance().RefreshGuardianMenuInfo(data.endAbsoluteTime == 0 ? false : true, data.guardianType);
            }
            else
            {
                GUIGlobalEvent.Instance().RefreshGuardianMenuInfo(false, 0);
            }

        }
        else
        {
            GUIGlobalEvent.Instance().RefreshGuardianMenuInfo(false, 0);
        }
    }

    /// <summary>
    /// Visits ids 1 through the config count and skips any id with no config. An id above that
    /// count is never shown.
    /// </summary>
    void RefreshGuadianTypes()
    {
        for (int i = 1; i <= GuardianConfigManager.Instance().GuardianConfigs.Count; ++i)
        {
            GuardianConfig cfg = GuardianConfigManager.Instance().GetGuardianCfg(i);
            if (cfg != null)
            {
                GUIGlobalEvent.Instance().SetGuardianBtnInfo(cfg.id, cfg.name, cfg.effect_intro, cfg.effectValue);
            }
        }
    }

    public void RefreshGuardianBtnInfo()
    {
        if (MyPlayerInfo.Instance().guardianData == null) { return; }
        GuardianData data = MyPlayerInfo.Instance().guardianData.refData;
        uint leftTime = GetLeftTime();
        GUIGlobalEvent.Instance().RefreshGuardianInfo(leftTime == 0 ? false : true, data.guardianType);
    }

    /// <summary>
    /// Prefers the running countdown's remaining seconds, with the fraction dropped. With no
    /// countdown it falls back to the stored endAbsoluteTime. Returns 0 when no guardian data
    /// exists.
    /// </summary>
    uint GetLeftTime()
    {
        if (MyPlayerInfo.Instance().guardianData == null) { return 0; }
        GuardianData data = MyPlayerInfo.Instance().guardianData.refData;
        uint leftTime = 0;

        CountDown cd = GetGuardianCD();
        if (cd != null)
        {
            leftTime = (uint)cd.GetRemaining().TotalSeconds;
        }
        else
        {
            leftTime = data.endAbsoluteTime;
        }

        if (Logger.ms_bEnabled)
        {
            Logger.Log("RefreshGuardianBtnInfo leftTime : " + leftTime);
        }

        return leftTime;
    }

    /// <summary>
    /// Static, so it survives ClearInstance. The renewal prompt shows at most once while the
    /// process runs.
    /// </summary>
    static bool hasShowDialog = false;
    /// <summary>
    /// Returns true only when the prompt is shown. That requires that it has not been shown yet,
    /// that no guide is active, that a guardian type is set and that leftTime is 0. Every other
    /// case refreshes the left time without the prompt.
    /// </summary>
    bool CheckGuardianResumeHint(uint leftTime)
    {
        // Logs guardian details only when guardianData exists.
        if (MyPlayerInfo.Instance().guardianData != null)
        {
            Logger.Log("CheckGuardianResumeHint : Guardian ---guardianType : " + MyPlayerInfo.Instance().guardianData.refData.guardianType + "****endAbsoluteTime :" + MyPlayerInfo.Instance().guardianData.refData.endAbsoluteTime + "****leftTime : " + leftTime);
        }

        // 新手期间不弹出守护续期提示.
        if (!hasShowDialog && !TSingleton<GuideHandler>.Instance(true, false).InGuide &&
            MyPlayerInfo.Instance().guardianData != null && MyPlayerInfo.Instance().guardianData.refData.guardianType != 0 && leftTime == 0)
        {
            hasShowDialog = true;
            GUIGlobalEvent.Instance().RefreshGuardianLeftTime(leftTime, true);
            return true;
        }
        else
        {
            GUIGlobalEvent.Instance().RefreshGuardianLeftTime(leftTime, false);
            return false;
        }
    }

    public bool CheckDueGuardian()
    {
        uint leftTime = GetLeftTime();
        return CheckGuardianResumeHint(leftTime);
    }

    /// <summary>
    /// Returns the first Guardian-type action, cast to CountDown. Null means no countdown is
    /// running.
    /// </summary>
    CountDown GetGuardianCD()
    {
        List<ActionBase> lab = ComponentSingleton<CountDownManager>.Ins.GetActions(ActionBase.Type.Guardian);
        if (lab == null || lab.Count == 0)
        {
            return null;
        }
        else
        {
            return (CountDown)lab[0];
        }
    }

    private void HandleOnSelectGuardian(int id)
    {
        CGMobileGuardianSelectReq sg = new CGMobileGuardianSelectReq();
        // The id is truncated to 16 bits by the ushort cast.
        sg.selectGuardianType = (ushort)id;
        NetworkProxy.SendMsg(sg);
    }

    /// <summary>
    /// Uses the first bag item that matches any renewal book id, checked in m_RenewBookIDs order.
    /// When none is found, one default book is auto-bought and then looked up in the bag. Nothing
    /// happens when no book type was configured.
    /// </summary>
    void HandleOnGuardianResume()
    {
        if (m_RenewBookIDs == null) { return; }

        UIItem ui = null;
        for (int i = 0; i < m_RenewBookIDs.Length; ++i)
        {
            ui = GetItemFromBag(m_RenewBookIDs[i]);
            if (ui != null) { break; }
        }

        if (ui != null)
        {
            HandleBuyOneResume(ui);
        }
        else
        {
            AutoBuyManager.Instance().autoBuyOne(1018002, 1, (int)m_defaultRenewBookID, delegate
            {
                ui = GetItemFromBag(m_defaultRenewBookID);
                HandleBuyOneResume(ui);

            });
        }
    }

    /// <summary>
    /// Linear scan over bag cells that skips empty ones. It returns the first cell with the id, or
    /// null.
    /// </summary>
    UIItem GetItemFromBag(uint id)
    {
        UIItem[] bag = BagManager.Instance().bagCells;
        foreach (UIItem ui in bag)
        {
            if (ui == null) { continue; }
            if (ui.Cfg.id == id)
            {
                return ui;
            }
        }

        return null;
    }

    void HandleBuyOneResume(UIItem item)
    {
        BagManager.Instance().HandleOnUsePros(item, false);
    }

    /// <summary>
    /// Turning auto resume on sends the request only after the player confirms, and cancelling does
    /// nothing. Turning it off sends the request directly.
    /// </summary>
    void HandleOnSetGuardianAutoResrume(bool active)
    {
        if (active)
        {
            Helper.ShowOpMsgWithOkAndCancel(1018009,
            delegate
            {
                CGMobileGuardianAutoResumeOnOffReq req = new CGMobileGuardianAutoResumeOnOffReq();
                req.isOn = active;
                NetworkProxy.SendMsg(req);
            },
            null);
        }
        else
        {
            CGMobileGuardianAutoResumeOnOffReq req = new CGMobileGuardianAutoResumeOnOffReq();
            req.isOn = active;
            NetworkProxy.SendMsg(req);
        }
    }
    #endregion

    /// <summary>
    /// Mirror of OnEnter. It removes the same ten GUI handlers so a later OnEnter does not double
    /// them.
    /// </summary>
    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().OnRequestWingData -= HandleOnRequestWingData;
        GUIGlobalEventHandler.Instance().OnRequestDevilData -= HandleOnRequestDevilData;

        GUIGlobalEventHandler.Instance().OnActiveWing -= HandleOnActiveWing;
        GUIGlobalEventHandler.Instance().OnShowWing -= HandleOnShowWing;
        GUIGlobalEventHandler.Instance().OnAddWingSoulOnPressing -= HandleOnWingUpgrade;

        GUIGlobalEventHandler.Instance().OnSelectGuardian -= HandleOnSelectGuardian;
        GUIGlobalEventHandler.Instance().OnGuardianResume -= HandleOnGuardianResume;

        GUIGlobalEventHandler.Instance().OnCancelWingUpgrade -= CloseAutoWingUpgrade;
        GUIGlobalEventHandler.Instance().OnSetGuardianAutoResrume -= HandleOnSetGuardianAutoResrume;

        GUIGlobalEventHandler.Instance().OnRequestWingDataFromServer -= HandleRequestWingDataFromServer;
    }

    /// <summary>
    /// For each of the 13 slots, the tuned value goes into WING and the scaled value into
    /// SCALE_WING. With addOrRemove false both are written as 0, but wc must still be non-null.
    /// propValueList and propTypeList need at least 13 entries.
    /// </summary>
    public void addToWingProperty(PlayerProperty pp, WingConfig wc, bool addOrRemove)
    {
        if (pp == null || wc == null)
        {
            return;
        }

        int LENGTH = 13;
        float fv = 0f;
        for (int i = 0; i < LENGTH; ++i)
        {
            float fValue = wc.propValueList[i];
            E_PROPERTY ePropType = WingConfig.propTypeList[i];
            fv = PropertyForShow.tuneProperty(fValue, E_PropertyScaleType.WING, (uint)ePropType);
            pp.setProperty(E_PROPERTY_ITEM_TYPE.WING, ePropType, addOrRemove ? fv : 0);

            fv = PropertyForShow.scaleProperty(fValue, E_PropertyScaleType.WING, (uint)ePropType);
            pp.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_WING, ePropType, addOrRemove ? fv : 0);
        }
    }


    /// <summary>
    /// effectValue is treated as a percentage: 15 becomes 0.15. Only the slot for effectType 1, 2
    /// or 3 is written, and any other type changes nothing. With addOrRemove false that one slot is
    /// set to 0.
    /// </summary>
    public void addToGuardianProperty(PlayerProperty pp, GuardianConfig gc, bool addOrRemove)
    {
        if (pp == null || gc == null)
        {
            return;
        }

        if (gc.effectType == 1)
        {
            pp.setProperty(E_PROPERTY_ITEM_TYPE.GUARDIAN, E_PROPERTY.HP_PERCENT, addOrRemove ? gc.effectValue / 100f : 0);
        }
        else if (gc.effectType == 2)
        {
            pp.setProperty(E_PROPERTY_ITEM_TYPE.GUARDIAN, E_PROPERTY.ATK_ADD_PERCENT, addOrRemove ? gc.effectValue / 100f : 0);
        }
        else if (gc.effectType == 3)
        {
            pp.setProperty(E_PROPERTY_ITEM_TYPE.GUARDIAN, E_PROPERTY.ATK_ADD_CRT, addOrRemove ? gc.effectValue / 100f : 0);
        }
    }

    /// <summary>
    /// HP_PERCENT, ATK_ADD_PERCENT and ATK_ADD_CRT are zeroed here, so no guardian bonus stays
    /// set after the timer ends.
    /// </summary>
    public void cleanGuardianProperty()
    {
        // Unlike addToGuardianProperty with false, this needs no cfg and zeroes all three slots
        // whatever guardian was active.
        PlayerProperty pp = MyPlayerInfo.Instance().Property;
        pp.setProperty(E_PROPERTY_ITEM_TYPE.GUARDIAN, E_PROPERTY.HP_PERCENT, 0);
        pp.setProperty(E_PROPERTY_ITEM_TYPE.GUARDIAN, E_PROPERTY.ATK_ADD_PERCENT, 0);
        pp.setProperty(E_PROPERTY_ITEM_TYPE.GUARDIAN, E_PROPERTY.ATK_ADD_CRT, 0);
    }
}
