/*
 * Drives the recharge screen. It fills the month card entry and the pay bag entries from
 * GamePayManager's recharge list, shows VIP progress toward the next level, and sends a pay
 * request for the tapped entry. InitMenuProc subscribes three GlobalEvent handlers that redraw the
 * list or the VIP display, and DestroyMenuProc removes the same three. Each entry's
 * UIVisitor.Index carries its card ID from setRechargeList to PayBtnOnClick.
 */
using System;
using UnityEngine;


public class GamePayUI : UILogicBase<GamePayUI>
{
	public GamePayAccessor m_accessor;
	private float btnclicktime = 0f; //上次按钮点击时间

	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
		get{ return GUIMenuConfig.E_UINameType.MenuGamePayUI; }
	}

    protected override bool NeedInUIList { get { return false; } }


	protected override void InitMenuProc() {
		base.InitMenuProc();

	    if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<GamePayAccessor>();
        }
        GlobalEvent.Instance().OnRechargeListUpdateDelegate += updateRechargeList;
		GlobalEvent.Instance().OnRechargeSysInfoRstDelegate += RechargeSysInfoRst;
		GlobalEvent.Instance().OnVipTotalChargeChangeDelegate += setVipInfo;
		// From here on m_accessor is used without a null check, so uiCtrlObj must carry a
		// GamePayAccessor.
		UIPanel panel = m_accessor.GetComponent<UIPanel>();

        GUIHelper.SetRenderQueue(panel, GUIMenuConfig.E_RenderQueueStartAt.NewBie);
        GUIHelper.SetSepicelDepth(GetWinObj().transform, panel, (int)GUIDepth.GUIAlert); 

        //月卡
		UIEventListener.Get(m_accessor.m_yuekaVisitor.buttons[0].gameObject).onClick =  PayBtnOnClick;
		
		//元宝包	
		foreach(UIVisitor v in m_accessor.m_PayBaglist)
		{
			 UIEventListener.Get(v.buttons[0].gameObject).onClick  = PayBtnOnClick;
		}

		// Requests system info, then immediately draws from the list already cached.
		// RechargeSysInfoRst and updateRechargeList redraw it when their events fire.
		GamePayManager.Instance().GetRechargeSysInfo();
		setRechargeList();
		setVipInfo(0);

        GUIHelper.ShowAndHideTransform(m_accessor.MOLPay, false);
    }
    /// <summary>
    /// 根据配置和网络状态显示或隐藏MOL支付
    /// </summary>
    public void ShowOthersPay()
    {
        WorldParConfig pConfig = WorldParConfigManager.Instance().getParConfig(357);
        // MOL is shown only when parameter 357 exists with a value of at least 1 and the device is
        // on carrier data. Wi-Fi and unknown networks hide it.
        if (pConfig ==null || pConfig.parValue<1)
        {
            GUIHelper.ShowAndHideTransform(m_accessor.MOLPay, false);
            if (Logger.ms_bEnabled)
                Logger.Log("关闭MOL支付");
            return;
        }


        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            GUIHelper.ShowAndHideTransform(m_accessor.MOLPay, true);
            if (Logger.ms_bEnabled)
                Logger.Log("网络：2G/3G/4G");
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            GUIHelper.ShowAndHideTransform(m_accessor.MOLPay, false);
            if (Logger.ms_bEnabled)
                Logger.Log("网络：WIFI");
        }
        else
        {
            GUIHelper.ShowAndHideTransform(m_accessor.MOLPay, false);
            if (Logger.ms_bEnabled)
                Logger.Log("未知网络");
        }
    }

    protected override void DestroyMenuProc()
	{
		GlobalEvent.Instance().OnRechargeListUpdateDelegate -= updateRechargeList;
		GlobalEvent.Instance().OnRechargeSysInfoRstDelegate -= RechargeSysInfoRst;
		GlobalEvent.Instance().OnVipTotalChargeChangeDelegate -= setVipInfo;
	}

	private bool isBtnClick()
	{
		// Three-second throttle on real time: a click at 10 s is accepted and stored, one at 12 s
		// is refused, and one at 13.5 s passes.
		if(Time.realtimeSinceStartup - btnclicktime < 3)
			return false;
		else
		{
			btnclicktime = Time.realtimeSinceStartup;
			return true;
		}
	}
	

	private void PayBtnOnClick(GameObject go)
	{
		if(!isBtnClick()) return; 


		// The clicked button's parent UIVisitor holds the card ID that setRechargeList or
		// setMonthCardInfo wrote into Index.
		UIVisitor v = go.transform.parent.GetComponent<UIVisitor>();
		if(v != null)
		{
			if (Logger.ms_bEnabled)
				Logger.Log(v.Index.ToString());
                GamePayManager.Instance().GetPayPackage((uint)v.Index);
		}
	}



	private void updateRechargeList(){
		setRechargeList();
	}

    private void RechargeSysInfoRst()
    {
        setRechargeList();
    }

	/// <summary>
	/// The argument is ignored; all values come from VipManager.
	/// </summary>
	private void setVipInfo(uint value){
		uint currVipLevel = VipManager.Instance().VipLevel ;

		// The next level is the current level plus one, capped at 12: level 3 targets 4, and level
		// 12 stays at 12.
		uint nextVipLevel = (currVipLevel+1)>12?12:(currVipLevel+1);
        int nextVipValue = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.Experience, (int)nextVipLevel);

        m_accessor.progressLabel.text = string.Format("{0}/{1}",VipManager.Instance().TotalRecharge ,nextVipValue);
        // Example: 150 recharged against a target of 500 sets the slider to 0.3, and the text
        // shows 350 remaining. At or above the target the slider is full.
        if (VipManager.Instance().TotalRecharge < nextVipValue)
        {
            m_accessor.vipSlider.value = (float)VipManager.Instance().TotalRecharge / nextVipValue;
            m_accessor.UpgradeDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050147), currVipLevel,  nextVipValue - VipManager.Instance().TotalRecharge, nextVipLevel);
        }
        else 
        {
            m_accessor.vipSlider.value = 1;
            m_accessor.UpgradeDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050146), currVipLevel);
        }


	}

	private void setMonthCardInfo(RechargeListItem item){
		UIVisitor v = m_accessor.m_yuekaVisitor;
		// Zero crystals blanks the count and hides its sprite.
		if(item.getCrystal != 0)
		{
			v.labels[0].text = item.getCrystal.ToString();
			
		}
		else
		{
			v.labels[0].text = string.Empty;
			GUIHelper.ShowActive(v.sprites[0].transform, false);

		}
		v.Index = (int)item.cardID;
		GUIHelper.SetButtonActive(true, v.buttons[0]);
		if(item.cardType != 0){
            bool vipCardOpen = true;
            WorldParConfig pConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.IS_OPEN_ZHIZUNFULI);
            // A missing parameter leaves the card open; when the parameter is present, only a
            // value of exactly 1 opens it.
            if (pConfig != null)
                vipCardOpen = (pConfig.parValue==1);

			v.labels[3].text = GUIHelper.ParseStringTable(1050449);
            if (vipCardOpen)
            {
                if (GamePayManager.Instance().haveMonthCard)
                {
                    // Whole days left, by integer division: 259200 s gives 3 days, which shows the
                    // day count and disables the buy button. Two days or fewer shows the price and
                    // leaves the button enabled.
                    int days = (int)Helper.EndTimeToTimeSpanSeconds(GamePayManager.Instance().monthCardEndTime) / 3600 / 24;
                    if (days > 2)
                    {
                        v.labels[2].text = string.Format(GUIHelper.ParseStringTable(1050450), days.ToString());
                        GUIHelper.SetButtonActive(false, v.buttons[0]);
                    }
                    else
                        v.labels[2].text = FormatPriceStr(item);
                }
                else
                    v.labels[2].text = FormatPriceStr(item);
            }
            else
                 v.labels[2].text ="";

			ActivityConfig activeConfig = OpenActivityConfigManager.Instance().GetActiviConfigByActiviID((int)E_ACTIVE_ID.GRADE_GIFT_ACT);
            string str2Change = GUIHelper.ParseStringTable(84307);
            // The reward line needs the activity config and a positive first reward ID; the icon
            // markup depends on that ID.
            if (activeConfig != null && activeConfig.rewardItemIDs[0] > 0)
				v.labels[1].text = string.Format(str2Change, activeConfig.rewardItemNums[0], GetCrystalIcon(activeConfig.rewardItemIDs[0]));
			else
				v.labels[1].text = string.Empty;
		}
		else{
			v.labels[1].text = string.Empty;
			v.labels[3].text = string.Empty;
			v.labels[2].text = FormatPriceStr(item);
		}
	}

    private string GetCrystalIcon(int crystalID)
    {
        // Chooses between two icon markup strings by item ID.
        if (crystalID == 65534)
        {
            return "\\ue999";//绑钻
        }
        else
        {
            return "\\ue998";//钻石
        }
    }

    private void setRechargeList()
    {
        int paybaglistindex = 0;
        foreach (var item in GamePayManager.Instance().m_RechargeList.Values)
        {
            //下发了7个且没有月卡（最后一个是月卡）
            if (item.cardID> 7)
            {
                continue;
            }

            // cardType 1 goes to the month card entry; other types fill the pay bag slots in the
            // order Values yields them.
            if (item.cardType == 1)
                setMonthCardInfo(item);
            else
            {
                ++paybaglistindex;
                // Once the slots run out, further entries fall through to setMonthCardInfo, which
                // overwrites the month card entry, so the last one processed wins. Slots are only
                // activated here, never deactivated.
                if (paybaglistindex <= m_accessor.m_PayBaglist.Length)
                {
                    m_accessor.m_PayBaglist[paybaglistindex - 1].gameObject.SetActive(true);
                    UIVisitor v = m_accessor.m_PayBaglist[paybaglistindex - 1];
                    v.Index = (int)item.cardID;
                    if (item.getCrystal != 0)
                            v.labels[0].text = item.getCrystal.ToString();
                    else
                    {
                        v.labels[0].text = string.Empty;
                        GUIHelper.ShowActive(v.sprites[0].transform, false);
                    }

                    // The bonus group is reactivated first, so a slot hidden earlier for a zero
                    // bonus can reappear.
                    GUIHelper.ShowActive(v.labels[1].transform.parent, true);
                    if (item.getExtCrystal > 0)
                    {
                        v.labels[1].text = item.getExtCrystal.ToString();
                        // The bonus icon's atlas and sprite come from the item config named by
                        // extCrystalType.
                        ItemConfig icfg =   ItemConfigManager.Instance().GetItemConfigFromCSV(item.extCrystalType);
                        v.sprites[1].atlas = UIAtlasManager.Ins.GetAtlas(icfg.icon_atlas);
                        v.sprites[1].spriteName = icfg.icon;
                    }
                    else
                    {
                        GUIHelper.ShowActive(v.labels[1].transform.parent, false);
                    }

                    v.labels[2].text = FormatPriceStr(item);
                }
                else
                    setMonthCardInfo(item);
            }
        }
   
    }


    string FormatPriceStr(RechargeListItem item)
    {
        return LocalizationHelper.FormatPayPriceToString(item);
    }


    #region 按钮回调

    private void exitGamePayUIOnClick()
    {
        // Refreshes the open-activity data and the carnival data before hiding.
        GUIGlobalEvent.Instance().RefreshOpenAcitivityUIDataFromPayUI();
        GUIGlobalEvent.Instance().RefreshCarnivalDataFromPayUI();

        Hide();
    }

    private void VipinfoButtonOnClick()
    {
        // Hides this screen before entering the VIP screen.
        Hide();
        VipManager.Instance().OnEnter();
    }


    /// <summary>
    /// MOL支付
    /// </summary>
    void MOLPayOnClick()
    {
        Logger.LogError("MOL支付");
        ComponentSingleton<MOLPayUI>.Ins.Show();
    }

    #endregion
}
