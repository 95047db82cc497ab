/*
 * Static shortcuts that screens call instead of reaching into singletons themselves. Message and
 * hint calls turn an operation-feedback id into text through GetStringFromCSV, then pass it to the
 * shared MSGBoxUI, HintBoxUI or HyperlinkBoxUI instance and store any callbacks on that instance.
 * Time helpers measure server timestamps against GameInfo's current time and clamp past end times
 * to zero. Player, red-dot and jump helpers read or reset state kept by other managers and
 * GameInfo; the only mutable state held here is three static fields.
 */
using System;
using UnityEngine;

/// <summary>
/// Shortcuts the screens and managers share: message boxes and hints for the operation feedback
/// strings, server times, the player's resources and VIP values, red-dot checks and a few
/// PlayerPrefs keys.
/// </summary>
public static class Helper
{
    /// <summary>
    /// The tower's highest layer count, 50, shared as a constant.
    /// </summary>
    public const int TOWER_MAX_LAYER = 50;

    // PlayerPrefs keys
    public const string PopupClickStr = "PopupClick";
    /// <summary>
    /// PlayerPrefs key names; they must stay unchanged, or values saved under the old names stop
    /// being found.
    /// </summary>
    public const string LoginCountStr = "LoginCount";
    public const string GetGuardenID = "GuardenTip";

    // An equipped item a gem can go into; NotificationManager sets it with the inlay tip.
    public static UIItem EquipItemCanInlay;

    // Whether the quick-equip popup may show while the newbie level runs.
    public static bool ShowRapieEquipInNewbie = false;

    /// <summary>
    /// Zero until SetAbyssDontFightInLevelOnce runs; reading it does not reset it.
    /// </summary>
    private static int ms_abyssDontFightInLevel;

    #region message boxes and hints

    /// <summary>
    /// A missing string falls back to the id as text, so id 5 shows "5". With no args, the raw text
    /// is returned unformatted, so its braces need no escaping. With args, string.Format fills {0},
    /// {1} and so on, and it throws if the text refers to more placeholders than were given.
    /// </summary>
    public static string GetStringFromCSV(int id, params object[] args)
    {
        string str = StringTable.GetString(EStrCategory.OperationFeedback, id);
        if (str == null)
        {
            return id.ToString();
        }
        return args != null && args.Length > 0 ? string.Format(str, args) : str;
    }

    public static void showOpMsg(int id)
    {
        ShowOpMsg(id);
    }

    /// <summary>
    /// The uint id is cast to int, so a value above int.MaxValue becomes negative before the
    /// lookup.
    /// </summary>
    public static void showOpMsg(uint id)
    {
        ShowOpMsg((int)id);
    }

    public static void ShowOpMsg(int id, params object[] args)
    {
        ShowMsgBoxDirectly(GetStringFromCSV(id, args), null);
    }

    public static void ShowOpMsg(E_OpFeedBack id, params object[] args)
    {
        ShowOpMsg((int)id, args);
    }

    public static void showOpMsgWithOK(int id, Action onOK)
    {
        ShowMsgBoxDirectly(GetStringFromCSV(id), onOK);
    }

    public static void ShowOpMsgWithOK(int id, Action onOK, params object[] args)
    {
        ShowMsgBoxDirectly(GetStringFromCSV(id, args), onOK);
    }

    /// <summary>
    /// The shared box holds a single OK callback, so this assignment replaces any earlier one, and
    /// a null onOK clears it.
    /// </summary>
    public static void ShowMsgBoxDirectly(string msg, Action onOK)
    {
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, msg);
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = onOK;
    }

    public static void ShowOpMsgWithOkAndCancel(int id, Action onOK = null, Action onCancel = null, params object[] args)
    {
        ShowMsgWithOkAndCancelDirect(GetStringFromCSV(id, args), onOK, onCancel);
    }

    public static void ShowOpMsgWithOkAndCancel(E_OpFeedBack id, Action onOK = null, Action onCancel = null, params object[] args)
    {
        ShowOpMsgWithOkAndCancel((int)id, onOK, onCancel, args);
    }

    // ignoreKey names the box the player may tick to skip; once ignored, OK runs at once.
    public static void ShowOpMsgWithOkAndCancelIgnore(int id, Action onOK, Action onCancel, string ignoreKey, params object[] args)
    {
        // With an empty key the box always shows. When the key is ignored, nothing is shown and
        // onCancel is never called.
        if (!string.IsNullOrEmpty(ignoreKey) && MSGBoxUI.IsIgnore(ignoreKey))
        {
            if (onOK != null)
            {
                onOK();
            }
            return;
        }
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, GetStringFromCSV(id, args), ignoreKey);
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = onOK;
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = onCancel;
    }

    /// <summary>
    /// Both callbacks are assigned every time, so passing null for one clears whatever an earlier
    /// box left there.
    /// </summary>
    public static void ShowMsgWithOkAndCancelDirect(string msg, Action onOK, Action onCancel)
    {
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, msg);
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = onOK;
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = onCancel;
    }

    public static void ShowOpHint(int id, params object[] args)
    {
        ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(GetStringFromCSV(id, args));
    }

    public static void ShowOpHint(uint id, params object[] args)
    {
        ShowOpHint((int)id, args);
    }

    // A server result code: its feedback string shows as a fading hint.
    public static void ShowOpFeedback(int rst)
    {
        ShowOpHint(rst);
    }

    public static void ShowOpHintFeedback(int rst)
    {
        ShowOpHint(rst);
    }

    /// <summary>
    /// Table string 1000001 is formatted with vipLevel as {0}. OK runs onGotoVip, and cancel has no
    /// action.
    /// </summary>
    public static void ShowVipLimitsMsgBox(int vipLevel, Action onGotoVip)
    {
        ShowMsgWithOkAndCancelDirect(string.Format(GUIHelper.ParseStringTable(1000001), vipLevel), onGotoVip, null);
    }

    // Where an asset runs short: a box ("How to get") with a link to the place that gives it.
    public static void ShowAssetHyperlink(E_HyperlinkCheckAsset_Type type)
    {
        // Coin builds its own box and returns early. Every other type sets a link action and a
        // link label here, and falls through to the one shared box below. Unlisted types link to
        // the main menu.
        Action link;
        int linkStr;
        switch (type)
        {
            case E_HyperlinkCheckAsset_Type.Coin:
                CreateHyperlinkBox_Coin();
                return;
            case E_HyperlinkCheckAsset_Type.PetSoul:
                link = delegate { QuickOpenMenu(E_COMMON_UI.PET); };
                linkStr = 1050175;
                break;
            case E_HyperlinkCheckAsset_Type.AstrologyChip:
                link = delegate { QuickOpenMenu(E_COMMON_UI.ASTROLOGY); };
                linkStr = 1050992;
                break;
            default:
                link = delegate { GUIGlobalEventHandler.Instance().OpenMainMenu(); };
                linkStr = 1050993;
                break;
        }
        // Exactly one link is built, carrying the chosen label id and action. Its title is string
        // 1050991, the same title the coin box uses.
        HyperlinkParm[] parms = new HyperlinkParm[] { new HyperlinkParm(0, GUIHelper.ParseStringTable(linkStr), 0, 0, link) };
        ComponentSingleton<HyperlinkBoxUI>.Ins.CreateMsgBox(parms, GUIHelper.ParseStringTable(1050991));
    }

    public static void CreateHyperlinkBox_Coin()
    {
        HyperlinkParm[] parms = new HyperlinkParm[]
        {
            new HyperlinkParm(0, GUIHelper.ParseStringTable(1050093), 0, 0, delegate { GoldenHandManager.Instance.OnEnter(); })
        };
        ComponentSingleton<HyperlinkBoxUI>.Ins.CreateMsgBox(parms, GUIHelper.ParseStringTable(1050991));
    }

    // "name +count" over the screen for an item or asset the player just got.
    public static void ShowGetAnim(uint itemID, int count, Color color)
    {
        // Without an item config, the hint shows the raw item id. For example, count 3 reads "Name
        // +3".
        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(itemID);
        string name = cfg != null ? GUIHelper.GetItemName(cfg) : itemID.ToString();
        ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(name + " +" + count);
    }

    public static void QuickOpenMenu(E_COMMON_UI type)
    {
        CommonUIManager.Instance().OnEnter(type);
    }

    #endregion

    #region times

    // Server seconds since the epoch, in the server's time zone.
    public static DateTime StandardTimeToDateTime(ulong serverTime)
    {
        return GUIHelper.ConvertClientTime_GMT(serverTime);
    }

    public static TimeSpan EndTimeToTimeSpan(ulong endTime)
    {
        // An end time already passed gives a negative span, which is clamped to TimeSpan.Zero, so
        // countdowns stop at zero rather than going below it.
        TimeSpan span = StandardTimeToDateTime(endTime) - GameInfo.Instance().CurrentTime;
        return span.Ticks > 0 ? span : TimeSpan.Zero;
    }

    public static uint EndTimeToTimeSpanSeconds(ulong endTime)
    {
        // Fractions are truncated, so 59.9 seconds left reads as 59.
        return (uint)EndTimeToTimeSpan(endTime).TotalSeconds;
    }

    public static uint GetRemainSecondsToZero()
    {
        DateTime now = GameInfo.Instance().CurrentTime;
        // The remaining time is the next midnight minus now. At 23:59:30 this gives 30, and at
        // exactly midnight it gives 86400.
        return (uint)(now.Date.AddDays(1) - now).TotalSeconds;
    }

    // The daily window of the local arena.
    public static DateTime LocalPvpStartTime
    {
        // Both properties are recomputed from the current game date on every read, giving 12:00
        // and 22:00 of that day.
        get { return GameInfo.Instance().CurrentTime.Date.AddHours(12); }
    }

    public static DateTime LocalPvpEndTime
    {
        get { return GameInfo.Instance().CurrentTime.Date.AddHours(22); }
    }

    #endregion

    #region player

    public static long GetResNumber(E_ITEM_RES_SUBTYPE type)
    {
        AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
        // With no asset data yet, and for any type other than the three listed, the result is 0.
        if (asset == null)
        {
            return 0;
        }
        switch (type)
        {
            case E_ITEM_RES_SUBTYPE.GOLD:
                return asset.gold;
            case E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL:
                return asset.blue_crystal;
            case E_ITEM_RES_SUBTYPE.RED_CRYSTAL:
                return asset.red_crystal;
        }
        return 0;
    }

    // 12345 -> "12345", 123456 -> "12.3W" style short form for big numbers.
    public static string ConventNum(uint num)
    {
        // Numbers from 100000 up use integer division by 10000. For example, 123456 becomes "12W"
        // and 100000 becomes "10W", while 99999 is shown in full.
        if (num < 100000)
        {
            return num.ToString();
        }
        return (num / 10000) + "W";
    }

    public static int GetMyVipValue(VipPlusConfig.Type type)
    {
        // The player's current VIP level is used as the column to read from the privilege table.
        return VipPlusConfigManager.Instance().GetIntData(type, (int)VipManager.Instance().VipLevel);
    }

    // The lowest VIP level at which the privilege is given.
    public static int GetVipCondition(VipPlusConfig.Type type)
    {
        // Levels are tried from 0 upward. If no level grants a value above 0, the max level is
        // returned, the same result as when only the max level grants it.
        for (int lv = 0; lv <= VipPlusConfigManager.Const_vipMaxLevel; lv++)
        {
            if (VipPlusConfigManager.Instance().GetIntData(type, lv) > 0)
            {
                return lv;
            }
        }
        return VipPlusConfigManager.Const_vipMaxLevel;
    }

    public static bool IsInNewbie
    {
        get { return GameInfo.Instance().LevelType == ELevelType.Newbie; }
    }

    public static bool IsBuyLimitOpen
    {
        get { return BuyLimitManager.Instance().IsOpen; }
    }

    public static bool IsMyPet(uint petInstID)
    {
        // Id 0 never counts as the player's pet, even when PetInstID is itself 0.
        return petInstID != 0 && petInstID == MyPlayerInfo.Instance().PetInstID;
    }

    public static bool IsEnoughEmptySlot()
    {
        // Only a negative result counts as a full bag; in that case, hint 1006006 is shown.
        if (BagManager.Instance().getEmptySlot() < 0)
        {
            ShowOpHint(1006006);
            return false;
        }
        return true;
    }

    public static void SetLocalPlayerMpHp(uint playerID, uint hp, uint mp)
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        // Calls for any player other than the local one are ignored.
        if (player == null || player.ID != playerID)
        {
            return;
        }
        // An hp of 0 leaves HP unchanged, while mp is always written, including 0. Both values are
        // cast to int.
        if (hp > 0)
        {
            player.ActorData.HP = (int)hp;
        }
        player.ActorData.MP = (int)mp;
    }

    // 1..30 group 1, 31..40 group 2, ... by tens of levels.
    public static int LocalGroup(int level)
    {
        // This follows the code: level 30 gives 1, level 35 gives (35-21)/10 = 1, level 41 gives
        // 2, and level 51 gives 3.
        return level <= 30 ? 1 : (level - 21) / 10;
    }

    public static int CalculateLevelDiffValue(int difficulty)
    {
        return difficulty;
    }

    public static void SetAbyssDontFightInLevelOnce(int level)
    {
        ms_abyssDontFightInLevel = level;
    }

    public static int GetAbyssDontFightInLevel()
    {
        return ms_abyssDontFightInLevel;
    }

    #endregion

    #region red dots

    public static bool IsExitGemCanInlay()
    {
        // These red-dot checks only read flags that NotificationManager keeps; nothing is computed
        // here.
        return NotificationManager.Instance().GetEtypeTip(NotificationManager.EType.DiamondInlay);
    }

    public static bool IsExitEquipCanPutInTemple()
    {
        return NotificationManager.Instance().GetEtypeTip(NotificationManager.EType.EquipTemple);
    }

    public static bool IsSkillPointRemain()
    {
        return NotificationManager.Instance().GetEtypeTip(NotificationManager.EType.SkillPoint);
    }

    public static bool IsMayaCanUpdate()
    {
        return NotificationManager.Instance().GetEtypeTip(NotificationManager.EType.Maya);
    }

    // Any equipped item strengthened below level 7.
    public static bool IsExitEquipLessThan7()
    {
        // A null equipment array gives false. Empty (null) slots are skipped, so only a real item
        // below level 7 makes this true.
        UIItem[] equips = BagManager.Instance().equipCells;
        if (equips == null)
        {
            return false;
        }
        foreach (UIItem item in equips)
        {
            if (item != null && item.Level < 7)
            {
                return true;
            }
        }
        return false;
    }

    // Set to 1 at login, to 0 once the player has opened it.
    public static bool IsGuardenNotOpen()
    {
        // A missing key reads as 0, so a player who never had the key set counts as having opened
        // it.
        return PlayerPrefs.GetInt(GetGuardenID, 0) == 1;
    }

    #endregion

    #region jumps between screens

    public static void ClearDailyTaskMarks()
    {
        // All four daily-task jump flags are reset together, so no later screen acts on a stale
        // one.
        GameInfo info = GameInfo.Instance();
        info.DailyTaskJumpMark = false;
        info.DailyTaskJumpStore = false;
        info.DailyTaskJumpGoldenHander = false;
        info.OpenRoutineTasksUIMark = false;
    }

    // Back to the open-activity screen the player jumped from.
    public static void OpenActivityJumpMark()
    {
        // The flag is cleared before OnEnter runs, so the activity screen opens with it already
        // false.
        GameInfo.Instance().OpenActivityJumpMark = false;
        OpenActivityManager.Instance().OnEnter();
    }

    // The fight against another player's mirror (pet-soul plunder, solo arena): the local
    // player fights alone against actors built on this side.
    public static void PetSoulFight()
    {
        // Both fight setups set the same two flags: solo play and AI control.
        GameInfo.Instance().IsSolo = true;
        GameInfo.Instance().AIController = true;
    }

    public static void FightMirror()
    {
        GameInfo.Instance().IsSolo = true;
        GameInfo.Instance().AIController = true;
    }

    #endregion

    #region engine

    public static T MUGetComponent<T>(GameObject go) where T : Component
    {
        // The existing component is reused when present, so repeated calls never stack a second
        // component.
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    public static CustomFontMesh CreateUIText(Font font, int fontSize, string msg)
    {
        // This overload uses the default depth and sets the text immediately through
        // TextImmediately.
        CustomFontMesh text = CreateUIText(font, fontSize, CustomFontDrawCall.DepthType.Default);
        text.TextImmediately = msg;
        return text;
    }

    public static CustomFontMesh CreateUIText(Font font, int fontSize, CustomFontDrawCall.DepthType depthType)
    {
        // Each call makes a new unparented GameObject named "UIText"; the caller must place it and
        // destroy it.
        GameObject go = new GameObject("UIText");
        CustomFontMesh text = go.AddComponent<CustomFontMesh>();
        text.Font = font;
        text.Size = fontSize;
        text.depthType = depthType;
        return text;
    }

    // Day/night switch: the light maps and probes only colour the drawn scene; the fog colour
    // is what the scene settings keep.
    public static void ChangeLightMap(object lightmaps, object probes, Color fogColor)
    {
        RenderSettings.fogColor = fogColor;
    }

    #endregion
}
