/*
 * Shows a pop-up that announces a player milestone with scrolling text and a background sprite, or
 * shows a rating prompt instead. Each milestone method picks a ShareType and reads that type's
 * text template and sprite from the share-info config through GetDesInfo and GetSpriteName. It
 * fills the template with string.Format and passes both to ShareAcheivement, which calls
 * ShowShareInfo. Several methods share only at set thresholds, and GetMixDiamond uses PlayerPrefs
 * to remember that it has already shared. The share view and the evaluation view live in the same
 * window: ShowShareInfo and Evaluation each switch one on and the other off, and the click
 * handlers hide the window.
 */
using UnityEngine;

public class ShareInfoUI : UILogicBase<ShareInfoUI> {
    /// <summary>
    /// The integer values are the keys passed to the config lookup. The first nine are set
    /// explicitly and the rest follow on from them, so GetASuitEquip is 10 and Evaluation is 16.
    /// Inserting a member before them would shift their keys.
    /// </summary>
    public enum ShareType
    {
        ChapterStar = 1,                    //章节星级
        WingUpgrade = 2,                    //翅膀升级
        EquipStrengthen9 = 3,              //装备强化到9级
        EquipStrengthen11 = 4,             //装备强化到11级
        EquipSuit = 5,                     //装备填满同一等级
        GetAPet = 6,                        //获得宠物
        MixADiamond = 7,                   //合成6级宝石
        MayaOrange = 8,                     //玛雅橙卡全满
        MayaPurple = 9                     //玛雅紫卡全满
        ,GetASuitEquip,                    //获得一套装备
        GetAOrangeEquip,                    //获得橙装
        GetSuperRare,                    //获得稀有卡
        ShareRank,                      //分享排名
        LocalPVP,                       //Local PVP 10次
        Archeivement,                       //成就
        Evaluation,                       //评价
    }
    private URLType urlType;
    public ShareInfoAccessor m_UIAccessor;
    public  static bool CanShareInfo = false;


    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuShareInfo; }
    }
    protected override bool NeedInUIList
    {
        get
        {
            return false;
        }
    }
    //ini, get ui relative info
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null) { m_UIAccessor = uiCtrlObj.GetComponent<ShareInfoAccessor>(); }
        // This reads the accessor's UIPanel, so it has to run after the accessor is fetched on the
        // line above.
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_UIAccessor.GetComponent<UIPanel>(), 5);  
        if(Logger.ms_bEnabled)
            Logger.Log("OpenShareInfoUI!");  
    }

    public void ShowShareInfo(string shareInfo, string spriteName)
    {
        Show();

        // The scrolling-text panel is placed one depth above the window's panel so the text draws
        // over it. With a window depth of 10, the text panel gets 11.
        int iDepth = m_UIAccessor.GetComponent<UIPanel>().depth;
        m_UIAccessor.TextRunPanel.depth = iDepth + 1;
        if (Logger.ms_bEnabled)
            Logger.Log(iDepth + 1);

        if (m_UIAccessor.m_ShareInfo != null)
        {
           m_UIAccessor.m_ShareInfo.text = shareInfo;
        }

        if (m_UIAccessor.m_ShareInfo != null)
        {
            // SetText restarts the scroll from its start position, so a new message never picks up
            // an old scroll offset.
            TextLooRunning tls = m_UIAccessor.m_ShareInfo.GetComponent<TextLooRunning>();
            if (tls != null)
            {
                tls.SetText(shareInfo);
            }
        }

        if (m_UIAccessor.BGShow != null)
        {
            m_UIAccessor.BGShow.spriteName = spriteName;
        }

        // Switching the evaluation view off and the share view on lets one window serve both
        // purposes.
        if (m_UIAccessor.m_EvaluationTrans != null)
        {
            m_UIAccessor.m_EvaluationTrans.SetActive(false);
        }

        if (m_UIAccessor.m_ShareInfoTrans != null)
        {
            m_UIAccessor.m_ShareInfoTrans.SetActive(true);
        }

        if (Logger.ms_bEnabled)
            Logger.Log("ShowShareInfo:" + shareInfo);  
    }

    //hide the share UI
    public void HideShow( bool isShow)
    {
        Hide(true);
    }
    public void Evaluation()
    {
        Show();

        // Turns on the main UI's settings tip and starts its parent's scale tween when each of
        // them exists. ShareInfoOnClick turns both back off.
        if (MainUI.Ins != null && MainUI.Ins.m_accessor != null && MainUI.Ins.m_accessor.m_SettingTips != null)
        {
            MainUI.Ins.m_accessor.m_SettingTips.enabled = true;
            TweenScale tws = MainUI.Ins.m_accessor.m_SettingTips.parent.GetComponent<TweenScale>();
            if (tws != null && !tws.enabled)
            {
                tws.enabled = true;
            }
        }
        
        if (m_UIAccessor.m_EvaluationInfo != null)
        {
            // The rating text comes from the config row keyed by ShareType.Evaluation, which is
            // 16.
            m_UIAccessor.m_EvaluationInfo.text = GetDesInfo((int)ShareInfoUI.ShareType.Evaluation);
        }

        if (m_UIAccessor.m_EvaluationTrans != null)
        {
            m_UIAccessor.m_EvaluationTrans.SetActive(true);
        }
        if (m_UIAccessor.m_ShareInfoTrans != null)
        {
            m_UIAccessor.m_ShareInfoTrans.SetActive(false);
        }
    }

    //Share info OnClick detail info
    void ShareInfoOnClick()
    {
        // Hides the window first, then switches off the main UI tip and tween that Evaluation
        // enabled. It then stops the scrolling text so the coroutine does not keep running while
        // the window is hidden.
        HideShow(false);

        if (MainUI.Ins != null && MainUI.Ins.m_accessor != null && MainUI.Ins.m_accessor.m_SettingTips != null)
        {
            MainUI.Ins.m_accessor.m_SettingTips.enabled = false;
            TweenScale tws =  MainUI.Ins.m_accessor.m_SettingTips.parent.GetComponent<TweenScale>();
            if (tws != null && tws.enabled )
            {
                tws.enabled = false;
            }
        }  
        
        if (m_UIAccessor.m_ShareInfo != null)
        {
            TextLooRunning tls = m_UIAccessor.m_ShareInfo.GetComponent<TextLooRunning>();
            if (tls != null)
            {
                tls.StopRun();
            }
        }
    }

    void CancelOnClick()
    {
        if (m_UIAccessor.m_ShareInfo != null)
        {
            TextLooRunning tls = m_UIAccessor.m_ShareInfo.GetComponent<TextLooRunning>();
            if (tls != null)
            {
                tls.StopRun();
            }
        }

        HideShow(false);
    }

    void EvaluationOnClick()
    {
        HideShow(false);
        // Sets IsEvaluation on the player info. The settings tip is switched off only while the
        // main UI is shown, and the rating request is sent in every case.
        MyPlayerInfo.Instance().IsEvaluation = true;
        if (MainUI.Ins.IsShow && MainUI.Ins.m_accessor != null && MainUI.Ins.m_accessor.m_SettingTips != null)
        {
            MainUI.Ins.m_accessor.m_SettingTips.enabled = false;
        }

        NetworkProxy.Send5StarReq();
    }

    public void ChapterStarsShare(string chapetrName, int stars)
    {
        string shareInfo = GetDesInfo((int)ShareType.ChapterStar);
        // The chapter name fills {0} of the template and the star count fills {1}.
        shareInfo = string.Format(shareInfo, chapetrName, stars.ToString());
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.ChapterStar));
    }

    public void EquipStrengthLevel(int level)
    {
        // Levels above 10 use the higher-tier template, and from 5 to 10 only odd levels share.
        // Level 11 gives the EquipStrengthen11 text and level 7 gives the EquipStrengthen9 text.
        // Levels 6, 8, 10 and anything below 5 share nothing.
        if (level > 10 )
        {
            string shareInfo = GetDesInfo((int)ShareType.EquipStrengthen11);
            shareInfo = string.Format(shareInfo, level.ToString());
            ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.EquipStrengthen11));
        }
        else if (level >= 5 && level % 2 == 1)
        {
            string shareInfo = GetDesInfo((int)ShareType.EquipStrengthen9);
            shareInfo = string.Format(shareInfo, level.ToString());
            ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.EquipStrengthen9));
        }
    }

    public void EquipAllLevel(int level)
    {
        // Shares only on multiples of 10 above 10: levels 20 and 30 share, while 10 and 25 do not.
        // The template is shown as is, without the level.
        if (level > 10 && level % 10 == 0)
        {
            string shareInfo = GetDesInfo((int)ShareType.EquipSuit);
            ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.EquipSuit));
        }
    }

    public void MayaAllOrange()
    {
        string shareInfo = GetDesInfo((int)ShareType.MayaOrange);
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.MayaOrange));
    }

    public void MayaAllPurple()
    {
        string shareInfo = GetDesInfo((int)ShareType.MayaPurple);
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.MayaPurple));
    }
    public void ShowASuitEquip(int level)
    {
        string shareInfo = GetDesInfo((int)ShareType.GetASuitEquip);
        shareInfo = string.Format(shareInfo, level.ToString());
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.GetASuitEquip));
    }
    public void ShowAOrangeEquip(UIItem item)
    {
        string shareInfo = GetDesInfo((int)ShareType.GetAOrangeEquip);
        // {0} is filled with the item's configured name.
        shareInfo = string.Format(shareInfo, item.Cfg.name);
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.GetAOrangeEquip));
    }

    public void GetPet(UIItem item)
    {
        string shareInfo = GetDesInfo((int)ShareType.GetAPet);
        // The pet's configured name fills {0} and its level fills {1}.
        shareInfo = string.Format(shareInfo, item.Cfg.name, item.Cfg.level.ToString());
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.GetAPet));
    }
    /// <summary>
    /// Works like the UIItem overload but takes DragonData, and it returns after logging when the
    /// data is null.
    /// </summary>
    public void GetPet(DragonData item)
    {
        if (item == null)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("宠物信息为null！");
            return;
        }
        string shareInfo = GetDesInfo((int)ShareType.GetAPet);
        shareInfo = string.Format(shareInfo, item.cfg.name , item.cfg.level.ToString() );
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.GetAPet));
    }

    public void GetMixDiamond(UIItem dianmond)
    {
        if (dianmond.Cfg == null)
        {
            if (Logger.ms_bEnabled )
                Logger.Log("dianmond.Cfg is null !");
            return;
        }
        if (dianmond.Cfg.level >= 6 )
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never stored, so the first gem of
            // level 6 or above shares and then stores its level. Every later call finds a stored
            // value of at least 6 and skips the share.
            if (PlayerPrefs.GetInt("MixDiamondLevel") < 6) //只在第一次分享
            {
                string shareInfo = GetDesInfo((int)ShareType.MixADiamond);
                shareInfo = string.Format(shareInfo, dianmond.Cfg.level.ToString());
                ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.MixADiamond));

                PlayerPrefs.SetInt("MixDiamondLevel", dianmond.Cfg.level);
            }
            if (Logger.ms_bEnabled )
                Logger.Log("baoshidengji:  " + PlayerPrefs.GetInt("MixDiamondLevel"));
        }
    }

    public void MayaStrengthLevel(MayaQuality quality)
    {
        if (quality == MayaQuality.Maya_Quality_Orange)
        {
            // These two messages are read straight from the string table rather than from the
            // share config, while their sprites still come from the config.
            string shareInfo = GUIHelper.ParseStringTable(1051003, new object[0]);
            ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.MayaOrange));
        }
           
        else if (quality == MayaQuality.Maya_Quality_Purple)
        {
            string shareInfo = GUIHelper.ParseStringTable(1051004, new object[0]);
            ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.MayaPurple)); 
        }
           
    }

    public void GetSuperRareBox(OpenValueableboxConfig box)
    {
        string shareInfo = GetDesInfo((int)ShareType.GetSuperRare);
        shareInfo = string.Format(shareInfo, box.itemName);
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.GetSuperRare));
    }

    public void CompletedLimitAchieve(int count)
    {
        string shareInfo = GetDesInfo((int)ShareType.Archeivement);
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.Archeivement));
    }
    public void CompletedLocalPVP(int times)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("CompletedLocalPVP:" + times);

        // Only the tenth completion shares. Any other count is logged and nothing else happens.
        if (times != 10) return;
        string shareInfo = GetDesInfo((int)ShareType.LocalPVP);
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.LocalPVP));
    }

    public void CurrentRank(int beforeRank, int currentRank)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("检测排名" + currentRank);
        // A beforeRank of 0 bypasses this check. Otherwise a rank that got worse, meaning a larger
        // number, never shares. Ranks above 3000 never share.
        if (beforeRank != 0 && beforeRank < currentRank) return;
        if (currentRank > 3000) return;

        // Ranks are grouped into steps of 500, or steps of 20 once the current rank is 200 or
        // better. The same step size is applied to both ranks.
        int v = 500;
        if (currentRank <= 200)
        {
            v = 20;
        }
        int beforeScale = beforeRank / v;
        int curretScale = currentRank / v;
        // Shares when the rank moves into a better step, or lands exactly on a step boundary it
        // was not already on. Before 520 and current 480 give steps 1 and 0, so it shares. Before
        // 1010 and current 1000 are both step 2, but 1000 equals 500 × 2, so it shares. Before 210
        // and current 190 use step 20, giving 10 and 9, so it shares. Before 0 and current 150
        // give steps 0 and 7, and 150 is not 140, so nothing is shared.
        if (beforeScale > curretScale || (currentRank == (v * curretScale) && currentRank != beforeRank))
        {
            string shareInfo = GetDesInfo((int)ShareType.ShareRank);
            shareInfo = string.Format(shareInfo, currentRank.ToString());
            ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.ShareRank));
        }
    }
    public void UpgradeWingLevel(int level)
    {
        string shareInfo = GetDesInfo((int)ShareType.WingUpgrade);
        shareInfo = string.Format(shareInfo, level.ToString());
        ShareAcheivement(shareInfo, GetSpriteName((int)ShareType.WingUpgrade));
    }

    //获取分享信息
    public string GetDesInfo(int shareType)
    {
        // Returns an empty string when no config row exists for the key, and string.Format on that
        // empty template then yields an empty message.
        ShareInfoConfig temp = ShareInfoConfigManager.Instance().GetSharenInfoConfigFromCSV(shareType);
        return temp == null ? string.Empty : temp.ShareInfo;
    }
    public string GetSpriteName(int shareType)
    {
        ShareInfoConfig temp = ShareInfoConfigManager.Instance().GetSharenInfoConfigFromCSV(shareType);
        return temp == null ? string.Empty : temp.BGSprite;
    }

    /// <summary>
    /// Every milestone method funnels through here, so this is the single place where a share gets
    /// displayed.
    /// </summary>
    public void ShareAcheivement(string Des, string spriteName)
    {
         ShowShareInfo(Des, spriteName);
    }
}
