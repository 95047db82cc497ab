/*
 * Drives a four-chest store menu, where indices 1 to 4 map to the wood, silver, mix and gold
 * chests. Global events deliver the costs, the remaining and maximum counts, the selection refresh
 * and the cast end time. Each of these updates fields or labels. SetIndex combines the stored cost
 * and remaining count into the single and repeat draw texts. The draw buttons send the selected
 * index and count through GUIGlobalEventHandler.
 */
using UnityEngine;

public class GoldStoreUI : UILogicBase<GoldStoreUI>
{
    private GoldStoreAccessor _accessor;

    /// <summary>
    /// Draw count used by the repeat button. It is at most 10, and at most the selected chest's
    /// remaining count when that is nonzero.
    /// </summary>
    private uint CurMaxTimes;

    /// <summary>
    /// -1 means no chest is selected, and the draw buttons ignore clicks while it stays outside 1
    /// to 4.
    /// </summary>
    private int CurIndex = -1;

    private static System.Action bns;

    private uint cost1;
    private uint cost2;
    private uint cost3;
    private uint cost4;

    /// <summary>
    /// Set on the first selection refresh, so the first refresh picks chest 1 and later ones keep
    /// the current choice.
    /// </summary>
    private bool Init = false;

    private uint nowTime1;
    private uint maxTime1;
    private uint nowTime2;
    private uint maxTime2;
    private uint nowTime3;
    private uint maxTime3;
    private uint nowTime4;
    private uint maxTime4;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuGoldStore;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<GoldStoreAccessor>();;

        }
        GUIGlobalEvent.Instance().OnSetGoldStoreBasicDataDelegate += GoldStoreUI_OnSetGoldStoreCostDelegate;
        GUIGlobalEvent.Instance().OnSetGoldStoreLeftTimesDelegate += GoldStoreUI_OnSetGoldStoreLeftTimesDelegate;
        GUIGlobalEvent.Instance().OnEquipCastEndTimeDelegate += EquipCastUI_OnEquipCastEndTimeDelegate;
        GUIGlobalEvent.Instance().OnGoldStoreSetIndexDelegate += GoldStoreUI_OnGoldStoreSetIndexDelegate;
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnSetGoldStoreBasicDataDelegate -= GoldStoreUI_OnSetGoldStoreCostDelegate;
        GUIGlobalEvent.Instance().OnSetGoldStoreLeftTimesDelegate -= GoldStoreUI_OnSetGoldStoreLeftTimesDelegate;
        GUIGlobalEvent.Instance().OnEquipCastEndTimeDelegate -= EquipCastUI_OnEquipCastEndTimeDelegate;
        GUIGlobalEvent.Instance().OnGoldStoreSetIndexDelegate -= GoldStoreUI_OnGoldStoreSetIndexDelegate;

        // Resets the selection state so reopening the menu starts again at chest 1.
        CurIndex = -1;
        CurMaxTimes = 0;
        Init = false;
    }

    void GoldStoreUI_OnSetGoldStoreCostDelegate(bool canbe, uint u1, uint u2, uint u3, uint u4)
    {
        _accessor.woodIconSprite.spriteName = "宝箱木质关";
        _accessor.silverIconSprite.spriteName = "宝箱银质关";
        _accessor.goldIconSprite.spriteName = "蓝宝箱银质关";
        _accessor.mixIconSprite.spriteName = "混合宝箱关";
        var goldenHallInfo = GameInfo.Instance().GoldenHallInfo;
        // The guard label changes only when the whole info chain is non-null. Otherwise it keeps
        // its previous text.
        if ((goldenHallInfo != null) && (goldenHallInfo.goldenHallInfo != null) && (goldenHallInfo.goldenHallInfo.guardUnionName != null))
        {
            _accessor.guideLabel.text = goldenHallInfo.goldenHallInfo.guardUnionName;
        }
        _accessor.woodIconSprite.MakePixelPerfect();
        _accessor.silverIconSprite.MakePixelPerfect();
        _accessor.goldIconSprite.MakePixelPerfect();
        _accessor.mixIconSprite.MakePixelPerfect();
        
        // Costs are only stored here. They show up in the texts at the next SetIndex call.
        cost1 = u1;
        cost2 = u2;
        cost3 = u3;
        cost4 = u4;
    }

    /// <summary>
    /// The arguments come as current/max pairs in chest order: wood, silver, mix, gold.
    /// </summary>
    void GoldStoreUI_OnSetGoldStoreLeftTimesDelegate(uint u1, uint u2, uint u3, uint u4, uint u5, uint u6, uint u7, uint u8)
    {
        nowTime1 = u1;
        maxTime1 = u2;
        nowTime2 = u3;
        maxTime2 = u4;
        nowTime3 = u5;
        maxTime3 = u6;
        nowTime4 = u7;
        maxTime4 = u8;

        // NGUI closing tag that ends the color opened by GetPrefix.
        string grayHex = "[-]";

        _accessor.woodTimesLabel.text = string.Format("{0}{1}/{2}{3}", GetPrefix(u1), u1,u2, grayHex);
        _accessor.silverTimesLabel.text = string.Format("{0}{1}/{2}{3}", GetPrefix(u3), u3, u4, grayHex);
        _accessor.mixTimesLabel.text = string.Format("{0}{1}/{2}{3}", GetPrefix(u5), u5, u6, grayHex);
        _accessor.goldTimesLabel.text = string.Format("{0}{1}/{2}{3}", GetPrefix(u7), u7, u8, grayHex);

        RefreshRessource();
    }

    void RefreshRessource()
    {
        _accessor.blueGemLabel.text = Helper.ConventNum((uint) Helper.GetResNumber(E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL));
        _accessor.redGemLabel.text = Helper.ConventNum((uint) Helper.GetResNumber(E_ITEM_RES_SUBTYPE.RED_CRYSTAL));
        _accessor.goldLabel.text = Helper.ConventNum((uint) Helper.GetResNumber(E_ITEM_RES_SUBTYPE.GOLD));
    }


    /// <summary>
    /// A count above zero is shown green and a count of zero red.
    /// </summary>
    string GetPrefix(uint value)
    {
        if (value > 0) { return "[00ff00]"; }
        else { return "[ff0000]"; }
    }

    void WoodOnClick()
    {
        SetIndex(1);
    }

    void SilverOnClick()
    {
        SetIndex(2);
    }

    void mixOnClick()
    {
        SetIndex(3);
    }

    void GoldOnClick()
    {
        SetIndex(4);
    }

    public void SetIndex(int index)
    {
        CurIndex = index;

        string cura = string.Empty;
        uint istr = 0;
        // Example: if chest 2 has 3 draws left, CurMaxTimes becomes 3 and the repeat text shows 3
        // times cost2. With 12 left it stays at 10.
        CurMaxTimes = 10;
        if (index ==1)
        {
            cura = "\\ue996";
            istr = cost1;
            if (nowTime1 < 10){CurMaxTimes = nowTime1;}
        }
        if (index == 2)
        {
            cura = "\\ue997";
            istr = cost2;
            if (nowTime2 < 10) { CurMaxTimes = nowTime2; }
        }
        if (index == 3)
        {
            cura = "\\ue997";
            istr = cost3;
            if (nowTime3 < 10) { CurMaxTimes = nowTime3; }
        }
        if (index == 4)
        {
            cura = "\\ue999";
            istr = cost4;
            if (nowTime4 < 10) { CurMaxTimes = nowTime4; }
        }
        
        // Both buttons are disabled when the selected chest has no draws left.
        _accessor.OnceClick.isEnabled = (CurMaxTimes != 0);
        _accessor.RepeactClick.isEnabled = (CurMaxTimes != 0);
        // With zero left, the value goes back to 10 only for the text. The disabled buttons keep
        // it from being sent.
        if (CurMaxTimes <= 0) { CurMaxTimes = 10; } //为了显示准确
        _accessor.OnceDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050401), cura, istr.ToString());
        _accessor.RepeatDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050402), CurMaxTimes, cura, GUIHelper.FormatNumStr(CurMaxTimes * istr));
        // Highlight sprite i belongs to chest i + 1. Any index outside 1 to 4 leaves every
        // highlight off and every icon scaled to 0.9.
        int tmpindex = index-1;
        for(int i = 0;i < _accessor.SelectSpriteS.Length;i ++)
        {
            _accessor.SelectSpriteS[i].enabled = (tmpindex == i);
        }

        _accessor.woodIconSprite.transform.localScale = (index == 1) ? Vector3.one : Vector3.one * 0.9f;
        _accessor.silverIconSprite.transform.localScale = (index == 2) ? Vector3.one : Vector3.one * 0.9f;
        _accessor.mixIconSprite.transform.localScale = (index == 3) ? Vector3.one : Vector3.one * 0.9f;
        _accessor.goldIconSprite.transform.localScale = (index == 4) ? Vector3.one : Vector3.one * 0.9f;

    }

    void OnceOnClick()
    {
        if (CurIndex >= 1 && CurIndex <= 4)
        {
            GUIGlobalEventHandler.Instance().SetGoldStoreLottery(CurIndex, 1);
        }
    }

    void RepeatOnClick()
    {
        if (CurIndex >= 1 && CurIndex <= 4)
        {
            // Sends the capped count computed by the latest SetIndex.
            GUIGlobalEventHandler.Instance().SetGoldStoreLottery(CurIndex, (int)CurMaxTimes);
        }
    }

    void CloseOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGoldStoreClose();
    }

    void GoldStoreUI_OnGoldStoreSetIndexDelegate()
    {
        if (!Init)
        {
            Init = true;
            SetIndex(1);
        }
        else
        {
            // Re-applies the current chest so updated costs and counts show in the texts.
            SetIndex(CurIndex);
        }
    }

    private void EquipCastUI_OnEquipCastEndTimeDelegate(uint castEndTime)
    {
        // Cleared first so a golden guarder or a zero end time leaves no countdown text.
        _accessor.castCountDownLabel.text = string.Empty;
        bool isGolden = GameInfo.Instance().IsGoldenGuarder;
        if(isGolden)
        {
            _accessor.castCountDownLabel.text = string.Empty;
        }
        else if(castEndTime > 0)
        {
            TimeCoolDown tc = TimeCoolDown.Begin(_accessor.castCountDownLabel, castEndTime);
            tc.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            tc.coolTimePrefix = GUIHelper.ParseStringTable(1050403);
            // When the countdown ends, the box base info is requested again from the server.
            tc.OnFinish = () =>
            {
                NetworkProxy.SendCGMobileGoldenHallBoxBaseInfoReq();
            };
        }
    }
}
