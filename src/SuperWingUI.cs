/*
 * Drives a wings screen with two tabs: a paged shop of wing items and a bag of owned wings. Menu
 * setup subscribes to global events, builds a 20-slot bag and sends requests. Store data arrives
 * in HandlerInitStoreData, which lays out pages of six, and bag data arrives in UpdateWingBagList,
 * which fills the slots and records each wing's data by slot index in wingdatelist. Clicking a bag
 * slot or a shop icon changes the previewed model and the title. The info panel's button equips or
 * removes the selected wing, and a shop item click opens a purchase dialog whose confirm sends a
 * buy request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SuperWingUI : UILogicBase<SuperWingUI>
{
    /// <summary>
    /// Number of shop items laid out on each slider page, so 13 items need 3 pages.
    /// </summary>
    private const int NUMPERPAGE = 6;
	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
		get
		{
			return GUIMenuConfig.E_UINameType.MenuSuperWing;
		}
	}

    /// <summary>
    /// Creates the bag storage with one UI slot for each index from 0 to 19. It then blanks the
    /// info labels, hides the info button and clears the title until a wing is selected.
    /// </summary>
    private void initWingBag()
    {
        this.m_SuperWingBag = new GUIStorageHandler();
		this.m_SuperWingBag.Set(0, 20);
		for (int i = 0; i < 20; i++)
		{
			this.AddBagItemSlot(this.m_SuperWingBag, i);
		}
        wingdatelist = new Dictionary<int, SuperWingData>();
        this.m_accessor.m_WingInfoVisitor.labels[0].text = string.Empty;
        this.m_accessor.m_WingInfoVisitor.labels[1].text = string.Empty;
        this.m_accessor.m_WingInfoVisitor.buttons[0].gameObject.SetActive(false);
        this.m_accessor.m_TitleLabel.text = string.Empty; 
    }

    /// <summary>
    /// Appends num slots after the current last index and grows the storage with Add before binding
    /// each UI slot. With LastIndex 19 and num 8, it binds slots 20 to 27.
    /// </summary>
    private void AddBagItemSlot(int num)
    {
        int index = this.m_SuperWingBag.LastIndex + 1;
        while (num > 0)
        {
            this.m_SuperWingBag.Add();
            this.AddBagItemSlot(this.m_SuperWingBag, index);
            index++;
            num--;
        }
    }

    /// <summary>
    /// Creates a row in the bag table, names it and registers it as slot _slotID in the given
    /// storage. If the table returns no row, the slot is skipped.
    /// </summary>
    private void AddBagItemSlot(GUIStorageHandler _Bag, int _slotID)
    {
        Transform transform = null;
        string text = string.Empty;
        transform = this.m_accessor.m_BagTableEx.Add(string.Empty, true, false);
        if (transform != null)
        {
            // text is empty here, so the row name is the slot id padded to three digits; for
            // example, 7 becomes "007".
            transform.name = (string.IsNullOrEmpty(text) ? _slotID.ToString("000") : string.Format("{0}{1:D2}", text, _slotID));
            GUIBagItemSlot gUIBagItemSlot = this.RegistSlotEvent(transform.gameObject, _Bag);
            // Dragging is turned off, so bag slots respond only to clicks.
            gUIBagItemSlot.enableDrag = false;
            _Bag.AddItemSlot(_slotID, gUIBagItemSlot);
        }
    }

    /// <summary>
    /// Routes the slot's click to WingItemClickEvent. This expects the row to carry a
    /// GUIBagItemSlot component.
    /// </summary>
    private GUIBagItemSlot RegistSlotEvent(GameObject go, GUIStorageHandler _Bag)
    {
        GUIBagItemSlot component = go.GetComponent<GUIBagItemSlot>();
        component.OnClickItem = new Action<UIItem>(this.WingItemClickEvent);
        return component;
    }

    /// <summary>
    /// Selection handler for bag slots, also called with the current item after each bag refresh. A
    /// null item hides the highlight and stops here.
    /// </summary>
    public void WingItemClickEvent(UIItem item)
    {
        if (item == null)
        {
            GUIHelper.ShowAndHideTransform(m_accessor.m_SelectHeightlightRoot, false);
            return;
        }
        else
        {
            GUIHelper.ShowAndHideTransform(m_accessor.m_SelectHeightlightRoot, true);
        }
        this.m_accessor.m_TitleLabel.text = item.Cfg.name;
        // Reparenting and then zeroing localPosition places the highlight exactly on the clicked
        // slot.
        m_accessor.m_SelectHeightlightRoot.parent = this.m_SuperWingBag.GetSlot(item.Index).transform;
        m_accessor.m_SelectHeightlightRoot.localPosition = Vector3.zero;

        GUIGlobalEventHandler.Instance().ChangeSuperWingUIModle(item.Cfg.id);
        // Only slots with recorded wing data update CurrWingItemIndex and the info panel. The
        // remaining time in seconds is derived from the stored end time.
        if (wingdatelist.ContainsKey(item.Index))
        {
            CurrWingItemIndex = item.Index;
            SuperWingData swd = wingdatelist[item.Index];
            uint liftTime = Helper.EndTimeToTimeSpanSeconds(swd.EndLifeTime);
            showWingInfo(swd.itemID, liftTime, swd.isUsed, swd.isStarttimeing);
        }
       
            // The equip tip is shown only for the wing that is in use.
            if (wingdatelist[item.Index].isUsed)
            {
                m_accessor.m_lbEquipTip.text = GUIHelper.ParseStringTable(1050287);
            }
            else
            {
                m_accessor.m_lbEquipTip.text = string.Empty;
            } 

    }
    /// <summary>
    /// The accessor must be taken from uiCtrlObj before anything else runs. The events are
    /// subscribed before initWingBag and Initui, so the data produced by the requests those two
    /// methods send reaches handlers that are already attached.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (this.uiCtrlObj != null)
        {
            this.m_accessor = this.uiCtrlObj.GetComponent<SuperWingUIAccessor>();
        }
        GUIHelper.RegistButtonEvent(m_accessor.ExitButton, new UIEventListener.VoidDelegate(this.CloseSuperWingUIBtnOnClick));
        GUIGlobalEvent.Instance().OnInitStoreData += this.HandlerInitStoreData;
        GUIGlobalEvent.Instance().OnAddSuperWingModle += this.AddWingDisplay;

        GUIGlobalEvent.Instance().OnHandleUpdateWingBagList += this.UpdateWingBagList;
        initWingBag();
        Initui();

    }

    /// <summary>
    /// Removes the three handlers added in InitMenuProc and tears down this menu's model camera.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        this.DestroyUIData();
        GUIGlobalEvent.Instance().OnInitStoreData -= this.HandlerInitStoreData;
        GUIGlobalEvent.Instance().OnAddSuperWingModle -= this.AddWingDisplay;
        GUIGlobalEvent.Instance().OnHandleUpdateWingBagList -= this.UpdateWingBagList;
        UIModleCameraController.DestroyUIModleCamera((int)this.MyMenuType);
    }

    /// <summary>
    /// Empties the cached page tables kept for reuse by UpdateWingMall.
    /// </summary>
    private void DestroyUIData()
    {
        this.m_pageExList.Clear();
    }

    /// <summary>
    /// Rebuilds the bag from server data in array order, so slot i shows data[i].
    /// </summary>
    private void UpdateWingBagList(SuperWingData[] data)
    {
        // When there are more wings than slots, the bag grows by a multiple of 8 that is larger
        // than the excess. With 23 wings and 20 slots, num is 3 and 8 slots are added, for 28 in
        // total; an excess of 8 adds 16.
        if (data.Length > this.m_SuperWingBag.MaxSlotCount)
        {
            int num = data.Length - this.m_SuperWingBag.MaxSlotCount;
            this.AddBagItemSlot((num / 8 + 1) * 8);
        }
        // Every slot is emptied first, so slots beyond data.Length keep nothing from the previous
        // list. wingdatelist is rebuilt with the same slot indices.
        wingdatelist.Clear();
        for (int i = 0; i < this.m_SuperWingBag.MaxSlotCount; i++)
        {
            this.m_SuperWingBag.AddItemToStorage(i, null);
            if (i < data.Length)
            {
                ItemConfig itemConfigFromCSV = ItemConfigManager.Instance().GetItemConfigFromCSV(data[i].itemID);
                UIItem uIItem = GUIHelper.CreateUIItem(itemConfigFromCSV);
				// gridPos keeps the wing's own storage index, which AttachWing and UnsnatchWing
				// send back; Index is the bag slot.
				uIItem.gridPos = data[i].index;
                uIItem.Index = i;
                uIItem.itemMsgRef = data[i].itemMsgRef;
                this.m_SuperWingBag.AddItemToStorage(i, uIItem);
                wingdatelist.Add(i, data[i]);
                m_SuperWingBag.GetSlot(i).m_IsUser = data[i].isUsed;
                // CurrWingItemIndex ends on the last wing marked as used. If none is used, it
                // keeps its previous value.
                if (data[i].isUsed)
                {
                    CurrWingItemIndex = i;
                }
            }
        }

        // Reselects the current slot so the highlight, the model and the info panel match the new
        // data.
        WingItemClickEvent(m_SuperWingBag.GetItem(CurrWingItemIndex));
    }

    /// <summary>
    /// Wing data keyed by bag slot index, rebuilt on every bag update.
    /// </summary>
    public Dictionary<int, SuperWingData> wingdatelist;
    /// <summary>
    /// Bag slot whose wing is shown in the info panel and targeted by the equip and remove buttons.
    /// </summary>
    private int CurrWingItemIndex;
    /// <summary>
    /// Shop list index of the item clicked last, read when the purchase is confirmed.
    /// </summary>
    private int m_LastClickItemIndex;
    /// <summary>
    /// Countdown that drives the info panel's time label. It is stopped before the label is reused
    /// for fixed text.
    /// </summary>
    private TimeCoolDown tcd;
    private Actor wingModleActor;
    /// <summary>
    /// Opens the wing screen, requests the shop data and the bag list, binds both tabs to
    /// toggleOnclick and applies the selected tab once.
    /// </summary>
    private void Initui()
    {

        GUIGlobalEventHandler.Instance().SuperWingUIOpen();
        ItemMallManager.Instance().MallDataByTypeReq(E_ItemMallType.SuperWing);
        GUIGlobalEventHandler.Instance().UpdateWingBagList();
        m_accessor.m_mallTogglebtn.OnClickDelegate = toggleOnclick;
        m_accessor.m_wingBagToggleBtn.OnClickDelegate = toggleOnclick;
        toggleOnclick();
    }
    /// <summary>
    /// Far-off position used to hide a tab's content without deactivating it.
    /// </summary>
    private Vector3 hidpos = Vector3.one * 2000;
    /// <summary>
    /// Shows the selected tab by moving the other one to hidpos. Switching to the bag also requests
    /// a fresh bag list.
    /// </summary>
    private void toggleOnclick()
    {
        if (m_accessor.m_mallTogglebtn.value)
        {
            m_accessor.m_MallTf.localPosition = Vector3.zero;
            m_accessor.m_WingBagTf.localPosition = hidpos;
        }
        else
        {
            m_accessor.m_WingBagTf.localPosition = Vector3.zero;
            m_accessor.m_MallTf.localPosition = hidpos;
            GUIGlobalEventHandler.Instance().UpdateWingBagList();
        }
    }

    /// <summary>
    /// Reacts only to store data of the wing mall type. It copies the list into mWingMallList and
    /// rebuilds the pages.
    /// </summary>
    private void HandlerInitStoreData(List<ItemMallData> lstStoreData, E_ItemMallType mallType)
    {
        if (mallType == E_ItemMallType.SuperWing)
        {
            this.mWingMallList = lstStoreData.ToArray();
            this.UpdateWingMall();
        }
    }
    /// <summary>
    /// Returns the UIVisitor on the transform's object and adds one if it is missing, so an index
    /// can always be stored on it.
    /// </summary>
    private UIVisitor GetUIVisitor(Transform trans)
    {
        UIVisitor uIVisitor = trans.gameObject.GetComponent<UIVisitor>();

        if (uIVisitor == null)
        {
            uIVisitor = trans.gameObject.AddComponent<UIVisitor>();
        }

        return uIVisitor;
    }
    /// <summary>
    /// Maps a currency type to its icon sprite name. Types without an entry fall back to the enum
    /// member's name.
    /// </summary>
    private string GetCurrencyName(int type)
    {
        switch ((E_StoreCurrency)type)
        {
        case E_StoreCurrency.Honor:
            return "rongyu_68";// 荣誉
        case E_StoreCurrency.Medal:
            return "xunzhang_68";// 勋章
        case E_StoreCurrency.BlueCryStal:
            return "lanseshuijing_68";// 蓝色水晶
        case E_StoreCurrency.RedCryStal:
            return "hongseshuijing_68";// 红色水晶
        }
        return ((E_StoreCurrency)type).ToString();
    }
    /// <summary>
    /// Shows the item's tip while the icon is pressed and hides it on release. The tip belongs to
    /// the ItemVisitor on the icon's parent.
    /// </summary>
    private void mallItemicoOnPress(GameObject go, bool value)
    {
        ItemVisitor itemVis = go.transform.parent.GetComponent<ItemVisitor>();
        if (itemVis != null)
        {
            GUIHelper.ShowActive(itemVis.m_tipTf, value);
        }
    }
    /// <summary>
    /// Previews a shop item, using the UIVisitor index set in UpdateWingMall to pick the entry. The
    /// equip tip appears when the entry's id matches the player's current wing.
    /// </summary>
    private void mallItemicoOnclick(GameObject go)
    {
        UIVisitor uiVis = go.GetComponent<UIVisitor>();
        if (uiVis != null)
        {
            int index = uiVis.Index;
            ItemMallData itemMallData = mWingMallList[index];
            m_accessor.m_TitleLabel.text = itemMallData.ItemCfg.name;
            GUIGlobalEventHandler.Instance().ChangeSuperWingUIModle(itemMallData.ItemCfg.id);
            if (MyPlayerInfo.Instance().SuperWingID == itemMallData.ItemCfg.id)
            {
                m_accessor.m_lbEquipTip.text = GUIHelper.ParseStringTable(1050287);
            }
            else
            {
                m_accessor.m_lbEquipTip.text = string.Empty;
            }
        }
    }
    //翅膀的商城显示
	private void UpdateWingMall()
    {
        // An empty shop list leaves the existing pages untouched.
        if (mWingMallList.Length <= 0)
        {
            return;
        }
		// The page count rounds up: 13 items give 13 / 6 = 2, plus 1 for the remainder, so 3
		// pages, and the last page holds only item 12.
		int totalPage = mWingMallList.Length / NUMPERPAGE;
		if (mWingMallList.Length % NUMPERPAGE > 0)
        {
            totalPage++;
        }
		// If the remembered page no longer exists after the list shrinks, the first page is shown
		// instead.
		if (curPage >= totalPage)
        {
            curPage = 0;
        }

		ItemMallPrototypeVisitor itemMallPrototypeVisitor = m_accessor.m_itemMallPrototype.GetComponent<ItemMallPrototypeVisitor>();
        if (itemMallPrototypeVisitor == null)
        {
            return;
        }
        
		UITableEX tableEx = itemMallPrototypeVisitor.m_itemSliderEx;
		UITableEX barBgEx = itemMallPrototypeVisitor.m_barBgEx;
		Transform barThumb = itemMallPrototypeVisitor.m_barThumb;
		Transform barRoot = itemMallPrototypeVisitor.m_barRoot;
		GameObject dragCollider = itemMallPrototypeVisitor.m_dragCollider;

        List<Transform> pageTfLst = new List<Transform>();

        List<ItemVisitor> clickLst = new List<ItemVisitor>();

        for (int i = 0; i < totalPage; i++)
        {
			// Page tables are taken from m_pageExList by index, so earlier pages are reused.
			UITableEX itemPage = GUIHelper.GetTableExElement<UITableEX>(i, m_pageExList, tableEx);
            pageTfLst.Add(itemPage.transform);

			int startIndex = NUMPERPAGE * i;
            // endIndex is capped at the list length, so with 13 items page 2 covers index 12 only.
            int endIndex = startIndex + NUMPERPAGE > mWingMallList.Length ? mWingMallList.Length : startIndex + NUMPERPAGE;

            int j = 0;
            List<ItemVisitor> itemLstCached = itemPage.GetComponent<ItemVisitorCached>().m_viList;
            for (int k = startIndex; k < endIndex; k ++)
            {
                ItemVisitor itemVisitor = GUIHelper.GetTableExElement<ItemVisitor>(j++, itemLstCached, itemPage);
                clickLst.Add(itemVisitor);

                // The shop index k is stored on the visitor and on the info and icon transforms so
                // the click handlers can find the entry.
                itemVisitor.Index = k;

                GetUIVisitor(itemVisitor.m_tranInfo).Index = k;
                GetUIVisitor(itemVisitor.m_tranIcon).Index = k;
                ItemMallData itemMallData = mWingMallList[k];
                itemVisitor.labels[0].text = itemMallData.ItemMallCfg.Num.ToString();
                itemVisitor.labels[1].text = itemMallData.realPrice.ToString();
                itemVisitor.sprites[1].spriteName = this.GetCurrencyName(itemMallData.ItemMallCfg.CurrencyType);
                itemVisitor.labels[3].text = GUIHelper.GetItemName(itemMallData.ItemCfg);
                
                GUIHelper.FormatEquipView(itemVisitor.sprites[0], itemMallData.ItemCfg, itemVisitor.sprites[3], true);

                // Marke 1 turns on the unit-price label and picks the other caption text for
                // labels[4].
                bool showDiscount = itemMallData.ItemMallCfg.Marke == 1;
                itemVisitor.labels[2].enabled = showDiscount;
                itemVisitor.labels[4].text = showDiscount ? GUIHelper.ParseStringTable(1050501) : GUIHelper.ParseStringTable(1050502);
                itemVisitor.labels[2].text = showDiscount ? string.Format(GUIHelper.ParseStringTable(1050503), itemMallData.ItemMallCfg.UnitPrice) : string.Empty;
                
                UIEventListener.Get((itemVisitor.m_tranIcon).gameObject).onClick = mallItemicoOnclick;
                UIEventListener.Get((itemVisitor.m_tranIcon).gameObject).onPress = mallItemicoOnPress;

                DressConfig dcfg = DressConfigManager.Instance().getDressConfig(itemMallData.ItemCfg.id);
                if (dcfg!=null)
                {
                    itemVisitor.labels[6].text = getproperStr(dcfg);
                }
                else
                {
                    itemVisitor.labels[6].text = string.Empty;
                }

                GUIHelper.ShowActive(itemVisitor.m_tipTf, false);
                // Marke -1 hides the corner icon. Any other value indexes arrFootIcon,
                // arrFootIconPos and arrFootIconRotation together, and those arrays have entries
                // only for 0, 1 and 2.
                if (itemMallData.ItemMallCfg.Marke == -1)
                {
                    itemVisitor.sprites[2].enabled = false;
                }
                else
                {
                    itemVisitor.sprites[2].enabled = true;
                    itemVisitor.sprites[2].spriteName = arrFootIcon[itemMallData.ItemMallCfg.Marke];
                    itemVisitor.sprites[2].transform.localPosition = arrFootIconPos[itemMallData.ItemMallCfg.Marke];
                    itemVisitor.sprites[2].transform.localRotation = Quaternion.AngleAxis(arrFootIconRotation[itemMallData.ItemMallCfg.Marke], Vector3.forward);
                    itemVisitor.sprites[2].MakePixelPerfect();
                }

                // A nonzero VipLev shows the level requirement text.
                if (itemMallData.ItemMallCfg.VipLev != 0)
                {
                    itemVisitor.labels[5].enabled = true;
                    itemVisitor.labels[5].text = string.Format(GUIHelper.ParseStringTable(1050504), itemMallData.ItemMallCfg.VipLev);
                }
                else
                {
                    itemVisitor.labels[5].enabled = false;
                }
                
                ItemMallSlot slot = itemVisitor.GetComponent<ItemMallSlot>();
                if (slot)
                {
                    slot.cfg = itemMallData.ItemCfg;
                }
            }

            // The slider is initialised within the page loop using the pages gathered so far. The
            // pass for the last page therefore leaves it covering every page and set to curPage.
            SliderPage pageCache = SliderPage.InitSliderPage(tableEx.gameObject, pageTfLst.ToArray(), barBgEx, barThumb, barRoot);
            pageCache.OnMoveLeft = () => {GUISFXHelper.PlaySFX(E_SfxType.huaye);};
            pageCache.OnMoveRight = () => {GUISFXHelper.PlaySFX(E_SfxType.huaye);};
            pageCache.SetCurIndex(curPage);

            // Dragging on the drag collider or on any item's info area moves the pages, and
            // clicking an info area opens the purchase dialog.
            UIEventListener dragListener = UIEventListener.Get(dragCollider);
            dragListener.onDrag = pageCache.OnSliderPageDragEvent;
            foreach (ItemVisitor item in clickLst)
            {
                UIEventListener dragitemlistener = UIEventListener.Get(item.m_tranInfo.gameObject);
                dragitemlistener.onDrag = pageCache.OnSliderPageDragEvent;
                dragitemlistener.onClick = ItemOnClick;
            }
        }
    }
    /// <summary>
    /// Remembers the clicked index for BtnOKOnClick. It then opens the purchase dialog with the
    /// real price, the item config, the quantity and the player's holdings in the item's currency.
    /// </summary>
    private void ItemOnClick(GameObject go)
    {
        UIVisitor uiVis = go.GetComponent<UIVisitor>();
        if (uiVis != null)
        {
            int index = go.GetComponent<UIVisitor>().Index;
            ItemMallData itemMallData = mWingMallList[index];
            this.m_LastClickItemIndex = index;

            ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.Superwing, (int)itemMallData.realPrice,
                1, itemMallData.ItemCfg, 0, (int)this.GetTotalResource((E_StoreCurrency)itemMallData.ItemMallCfg.CurrencyType),
                new Action<int>(this.BtnOKOnClick), null, itemMallData.ItemMallCfg.Num);
        }
    }

    /// <summary>
    /// Checks the remembered index against the current list, which HandlerInitStoreData may have
    /// replaced since the click. It then sends the buy request with the mall entry index, the item
    /// id and the real price.
    /// </summary>
    private void BtnOKOnClick(int buyNum)
    {
        if (this.m_LastClickItemIndex < this.mWingMallList.Length)
        {
            ItemMallData data = this.mWingMallList[this.m_LastClickItemIndex];

            GUIGlobalEventHandler.Instance().HandlerBuyMallWingRequest((uint)data.ItemMallCfg.Index, (uint)data.ItemMallCfg.ItemId
                , (uint)data.realPrice);  
        }
    }

    /// <summary>
    /// Returns how much of the given currency the player holds. Crystal sums blue and red, and any
    /// currency not listed gives 0.
    /// </summary>
    private uint GetTotalResource(E_StoreCurrency currency)
    {
        uint totalResource = 0;

        switch (currency)
        {
            case E_StoreCurrency.BlueCryStal:
                totalResource = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
                break;
            case E_StoreCurrency.RedCryStal:
                totalResource = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                break;
            case E_StoreCurrency.Crystal:
                totalResource = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal + MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                break;
            case E_StoreCurrency.Honor:
                totalResource = MyPlayerInfo.Instance().MyAssetProperty.honor;
                break;
            case E_StoreCurrency.Medal:
                totalResource = MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum;
                break;
        }

        return totalResource;
    }
    
    
    /// <summary>
    /// Fills the info panel for one bag wing. If there is no dress config for the id, it blanks the
    /// labels, hides the button and stops.
    /// </summary>
    private void showWingInfo(UInt32 wingitemid,UInt32 liftTime,bool isuser,bool isStartTimeCoolDown)
    {
        if (this.m_accessor.m_WingInfoVisitor == null)
        {
            return;
        }
        DressConfig dcfg = DressConfigManager.Instance().getDressConfig(wingitemid);
        if (dcfg == null)
        {
            this.m_accessor.m_WingInfoVisitor.labels[0].text = string.Empty;
            this.m_accessor.m_WingInfoVisitor.labels[1].text = string.Empty;
            this.m_accessor.m_WingInfoVisitor.buttons[0].gameObject.SetActive(false); 
            return;
        }
        this.m_accessor.m_WingInfoVisitor.buttons[0].gameObject.SetActive(true); 
        GUIHelper.SetButtonActive(true, m_accessor.m_WingInfoVisitor.buttons[0]);
        // Before the timer has started, the label shows the configured lifetime divided by 24, so
        // 72 gives 3, or a fixed text when the lifetime is 0. Any running countdown is stopped
        // first.
        if (!isStartTimeCoolDown)
        {
            TimeCoolDown.StopTimeCoolDown(tcd);
            if (dcfg.lifetime > 0u)
            {
                m_accessor.m_WingInfoVisitor.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050844), dcfg.lifetime / 24u);

            }
            else if(dcfg.lifetime == 0u)
            {
                m_accessor.m_WingInfoVisitor.labels[0].text = GUIHelper.ParseStringTable(1050957);
            }
           
            
        }
        else
        {
            // Once the timer has started, zero seconds left shows the expired text and disables
            // the button. Otherwise a countdown runs on the label and does the same when it
            // finishes.
            if (liftTime <= 0)
            {
                TimeCoolDown.StopTimeCoolDown(tcd);
                m_accessor.m_WingInfoVisitor.labels[0].text = GUIHelper.ParseStringTable(1050620);
                GUIHelper.SetButtonActive(false, m_accessor.m_WingInfoVisitor.buttons[0]);
            }
            else
            {
                tcd = TimeCoolDown.Begin(m_accessor.m_WingInfoVisitor.labels[0], liftTime);
                tcd.mTimeType = TimeCoolDown.TimeType.FormatThreeUnit;
                tcd.OnFinish = () =>
                {
                    m_accessor.m_WingInfoVisitor.labels[0].text = GUIHelper.ParseStringTable(1050620);
                    GUIHelper.SetButtonActive(false, m_accessor.m_WingInfoVisitor.buttons[0]);
                };
            }
        }
        m_accessor.m_WingInfoVisitor.labels[1].text = getproperStr(dcfg);
        // Assigning onClick replaces the previous handler, so the button equips an unused wing and
        // removes the wing that is in use.
        if (!isuser)
        {
            m_accessor.m_WingInfoVisitor.labels[2].text = GUIHelper.ParseStringTable(1050682);
            UIEventListener.Get((m_accessor.m_WingInfoVisitor.buttons[0]).gameObject).onClick = AttachWing;
        }
        else
        {
            m_accessor.m_WingInfoVisitor.labels[2].text = GUIHelper.ParseStringTable(1050969);
            UIEventListener.Get((m_accessor.m_WingInfoVisitor.buttons[0]).gameObject).onClick = UnsnatchWing;
        }
    }

    /// <summary>
    /// Builds one "name +value" line for each of the three dress properties that has a positive
    /// type and a description config. It converts the server-side type and scales the value for
    /// display, and returns an empty string if no property applies.
    /// </summary>
    private string getproperStr(DressConfig dcfg)
    {
        string str = string.Empty;
        if (dcfg.pro1_type > 0)
        {
            uint ptype = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.DRESS, (uint)dcfg.pro1_type);
            PropertyDescConfig pdCfg = PropertyDescConfigManager.Instance().GetCofig((int)ptype);
            if (pdCfg != null)
            {
                float stepValue = PropertyForShow.scaleProperty(dcfg.pro1_value, E_PropertyScaleType.DRESS, ptype);
                str += string.Format("{0} +{1}\n", pdCfg.Chinese, stepValue);
            }
        }
        if (dcfg.pro2_type > 0)
        {
            uint ptype = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.DRESS, (uint)dcfg.pro2_type);
            PropertyDescConfig pdCfg = PropertyDescConfigManager.Instance().GetCofig((int)ptype);
            if (pdCfg != null)
            {
                float stepValue = PropertyForShow.scaleProperty(dcfg.pro2_value, E_PropertyScaleType.DRESS, ptype);
                str += string.Format("{0} +{1}\n", pdCfg.Chinese, stepValue);
            }
        }
        if (dcfg.pro3_type > 0)
        {
            uint ptype = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.DRESS, (uint)dcfg.pro3_type);
            PropertyDescConfig pdCfg = PropertyDescConfigManager.Instance().GetCofig((int)ptype);
            if (pdCfg != null)
            {
                float stepValue = PropertyForShow.scaleProperty(dcfg.pro3_value , E_PropertyScaleType.DRESS, ptype);
                str += string.Format("{0} +{1}\n", pdCfg.Chinese, stepValue);
            }
        }
        return str;
    }

    /// <summary>
    /// Sends an equip request using the selected wing's stored storage index, not its bag slot.
    /// Nothing is sent if the slot has no wing data.
    /// </summary>
    private void AttachWing(GameObject go)
    {
        if (wingdatelist.ContainsKey(CurrWingItemIndex))
        {
            GUIGlobalEventHandler.Instance().HandleDressOnoff(true, wingdatelist[CurrWingItemIndex].index, 2);
        }
    }

    /// <summary>
    /// Same as AttachWing, but sends the remove request.
    /// </summary>
    private void UnsnatchWing(GameObject go)
    {
        if (wingdatelist.ContainsKey(CurrWingItemIndex))
        {
            GUIGlobalEventHandler.Instance().HandleDressOnoff(false, wingdatelist[CurrWingItemIndex].index, 2);
        }
    }

    /// <summary>
    /// Places a newly loaded wing model in the preview. If the view already has a UI texture and
    /// the camera controller exists, the model is attached to that controller. Otherwise a 1024x768
    /// render-texture view is created with a scale chosen by JobType 0 to 3, and any other job type
    /// leaves the scale unset. A null model only clears wingModleActor.
    /// </summary>
    private void AddWingDisplay(GameObject modle)
    {
        if (modle != null )
        {
            wingModleActor = modle.GetComponent<LocalPlayerUI>();
            UIModleCameraController modleCameraController = UIModleCameraController.GetUIModleCameraCtr((int)this.MyMenuType);
            if (m_accessor.m_wing_modleView.IsHasUITex() && modleCameraController!=null)
            {
                modleCameraController.AttachModle(modle, modelPosWithWing, modelRotWithWing, ARCHER_modelScaleWithWing);
            }
            else
            {
                GUIHelper.UIModleViewParm modlevp = new GUIHelper.UIModleViewParm();
                modlevp.modlecameraControllerIndex = 0;
                modlevp.renderTexWidth = 1024;
                modlevp.renderTexHeight = 768;
                modlevp.modle = modle;
                modlevp.modlePos = modelPosWithWing;
                modlevp.modleRot = modelRotWithWing;
                if (MyPlayerInfo.Instance().JobType == 0)
                {
                    modlevp.modleScale = WARRIOR_modelScaleWithWing;
                } 
                else if (MyPlayerInfo.Instance().JobType == 2)
                {
                    modlevp.modleScale = ARCHER_modelScaleWithWing;
                }
                else if (MyPlayerInfo.Instance().JobType == 1)
                {
                    modlevp.modleScale = MAGICIAN_modelScaleWithWing;
                }
                else if (MyPlayerInfo.Instance().JobType == 3)
                {
                    modlevp.modleScale = CIKE_modelScaleWithWing;
                }

                modlevp.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255);
                modlevp.modleview = m_accessor.m_wing_modleView;

                modlevp.viewPlanePos = Vector3.zero;
                modlevp.viewPlaneDepth = 15;
                modlevp.viewPlaneSize = new Vector2(1024, 768);
                modlevp.useRTT = true;
                GUIHelper.CreateUIModleView(modlevp);
            }
            // Moves the model to the with-wing position and lets the mouse spin it.
            RefreshModelDisplay(true);
            this.m_accessor.m_spinWithMouse.target = modle.transform;
        }
        else
        {
            wingModleActor = null;
        }
    }
    /// <summary>
    /// Moves the shown model between the with-wing and no-wing positions, which differ only in
    /// height (-1 versus -1.25).
    /// </summary>
    private void RefreshModelDisplay(bool show)
    {
        UIModleCameraController modelCtr = UIModleCameraController.GetUIModleCameraCtr((int)MyMenuType);
        
        if (modelCtr != null && modelCtr.MModleTrans != null)
        {
            modelCtr.MModleTrans.localPosition = show ? modelPosWithWing : modelPosNoWing;
        } 
    }

    /// <summary>
    /// Preview placement for a model with a wing. All four job scales are 0.8.
    /// </summary>
    private Vector3 modelPosWithWing = new Vector3(0f, -1f, 11.6f);
    private Vector3 modelRotWithWing = new Vector3(0f, 179, 0f);
    private Vector3 WARRIOR_modelScaleWithWing = Vector3.one * 0.8f;
	private Vector3 ARCHER_modelScaleWithWing = Vector3.one * 0.8f;
	private Vector3 MAGICIAN_modelScaleWithWing = Vector3.one * 0.8f;
	private Vector3 CIKE_modelScaleWithWing = Vector3.one * 0.8f;

	private Vector3 modelPosNoWing = new Vector3(0f, -1.25f, 11.6f);
    /// <summary>
    /// Exiting is handed to SuperWingManager.OnExit.
    /// </summary>
    private void CloseSuperWingUIBtnOnClick(GameObject go)
    {
      

        SuperWingManager.Instance().OnExit();
    }
    
    public SuperWingUIAccessor m_accessor;
    private ItemMallData[] mWingMallList;
	/// <summary>
	/// Parallel arrays indexed by ItemMallCfg.Marke: the corner icon's sprite name, its rotation in
	/// degrees about the z axis and its local position.
	/// </summary>
	private String[] arrFootIcon = new string[]{"remai", "zhekou", "new2"};
	private int[] arrFootIconRotation = new int[]{11, 45, 20};
	private Vector3[] arrFootIconPos = new Vector3[]{new Vector3(-28f, 30f, 0f), new Vector3(-39f, 35f, 0f), new Vector3(-22f, 23f, 0f)};
    private UIItem BagWingitemlist;
    /// <summary>
    /// Shop page shown after a rebuild, reset to 0 when it is out of range.
    /// </summary>
    private int curPage;
    public GUIStorageHandler m_SuperWingBag;
    /// <summary>
    /// Page tables reused across UpdateWingMall calls.
    /// </summary>
    private List<UITableEX> m_pageExList = new List<UITableEX>();
    
}
