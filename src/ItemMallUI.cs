/*
 * Runs the item mall screen: it builds one top tag per open mall, fills paged grids of goods for
 * the selected mall, and leads a clicked good into a purchase dialog and a buy request.
 * HandlerInitMallType builds the top tags and clicks the requested one, which asks for that mall's
 * data. The data comes back through HandlerInitStoreData, which may build sub-type tags before
 * calling InitUIData. InitUIData filters the goods into m_subStoreDataList, splits them into pages
 * of six, fills pooled page and slot visitors and rebuilds a SliderPage. Slot visitors carry
 * positions in m_subStoreDataList, which the click, press and buy handlers read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemMallUI : UILogicBase<ItemMallUI>
{
	/// <summary>
	/// Slots per page. For example, 13 goods give 13 / 6 = 2 with remainder 1, so InitUIData builds
	/// 3 pages and the last one holds a single slot.
	/// </summary>
	private const int NUMPERPAGE = 6;
	public ItemMallUIAccessor m_accessor;
	
	/// <summary>
	/// Position in m_subStoreDataList of the last clicked slot. BtnOKOnClick reads it against
	/// whatever m_subStoreDataList holds when the dialog is confirmed.
	/// </summary>
	private int m_iLastItemIndex;
	private E_ItemMallType m_itemMallType;
	
	/// <summary>
	/// Full goods list of the current mall, exactly as HandlerInitStoreData last received it.
	/// </summary>
	private List<ItemMallData> m_lstStoreData = new List<ItemMallData>();
	/// <summary>
	/// Goods on display after sub-type filtering. For sub type All this is the same list instance
	/// as m_lstStoreData.
	/// </summary>
	private List<ItemMallData> m_subStoreDataList = new List<ItemMallData>();
	/// <summary>
	/// Sub types that at least one good of a crystal mall uses, with All always first.
	/// </summary>
	private List<E_StoreSubType> m_subTypeList = new List<E_StoreSubType>();
	/// <summary>
	/// Pooled sub-tag visitors, reused across rebuilds and hidden when not needed.
	/// </summary>
	private List<UIVisitor> m_cachedSubTagViList = new List<UIVisitor>();
	/// <summary>
	/// Stays true until the first page is built with animations on. That first build plays the pop
	/// animation and later builds play the flip.
	/// </summary>
	private bool bInit = true;
	
	/// <summary>
	/// These three tables are indexed by ItemMallCfg.Marke. InitUIData hides the badge for -1 and
	/// otherwise takes sprite, rotation and position from the same index, so Marke must be -1 or 0
	/// to 2.
	/// </summary>
	private string[] arrFootIcon = new string[]{"remai", "zhekou", "new2"};
	private int[] arrFootIconRotation = new int[]{11, 45, 20};
	private Vector3[] arrFootIconPos = new Vector3[]{new Vector3(-28f, 30f, 0f), new Vector3(-39f, 35f, 0f), new Vector3(-22f, 23f, 0f)};
	
	/// <summary>
	/// Top-tag captions, parallel by index to arrMallType. InitUpTag reads both arrays with the
	/// same i, so their order must match.
	/// </summary>
	private string[] arrMallName = new string[]{
		GUIHelper.ParseStringTable(1050497, new object[0]), 
		GUIHelper.ParseStringTable(1050498, new object[0]),
		GUIHelper.ParseStringTable(1050499, new object[0]),
		GUIHelper.ParseStringTable(1050500, new object[0]),
		GUIHelper.ParseStringTable(1050999, new object[0])};
	private E_ItemMallType[] arrMallType = new E_ItemMallType[]{E_ItemMallType.RedCrystal, E_ItemMallType.BlueCrystal, E_ItemMallType.Medal, E_ItemMallType.Honor, E_ItemMallType.SacredSeal};
	
	/// <summary>
	/// These per-mall-type caches are filled only the first time a type is built, and later builds
	/// never replace an entry. DestroyUIData empties them.
	/// </summary>
	private Dictionary<E_ItemMallType, SliderPage> m_dicSliderPage = new Dictionary<E_ItemMallType, SliderPage>();
	private Dictionary<E_ItemMallType, List<ItemVisitor>> m_dicFirstPageVisitor = new Dictionary<E_ItemMallType, List<ItemVisitor>>();
	private Dictionary<E_ItemMallType, GameObject> m_dicUpTag = new Dictionary<E_ItemMallType, GameObject>();
	private List<UITableEX> m_pageExList = new List<UITableEX>();
	
	private float ShowTime = 0.05f;
	private float HideTime = 0.05f;
	
	/// <summary>
	/// Positions of the item info panel. The left one is used for even slot indices, the right one
	/// for odd.
	/// </summary>
	private static Vector3 leftVecTo = new Vector3(-446f, -118, 0);
	private static Vector3 rightVecTo = new Vector3(-146f, -118, 0);
	/// <summary>
	/// Created lazily on first read: the prefab is instantiated, placed under m_itemInfoRoot with
	/// an identity local transform and switched to Show mode. Later reads return the same instance.
	/// </summary>
	private ItemInfo mItemInfo
	{
		get
		{
			if(_itemInfo == null)
			{
				GameObject item = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
				GameObject go = GameObject.Instantiate(item.gameObject) as GameObject;

				ItemInfoAccessor itemInfoAccessor = go.GetComponent<ItemInfoAccessor>();
				itemInfoAccessor.m_eqiuipmentinfo.gameObject.SetActive(false);
				if(go != null)
				{
					Transform goTr = go.transform;
					goTr.parent = ComponentSingleton<ItemMallUI>.Ins.m_accessor.m_itemInfoRoot;
					goTr.localPosition = Vector3.zero;			
					goTr.localRotation = Quaternion.identity;
					goTr.localScale = Vector3.one;
					_itemInfo = go.GetComponent<ItemInfo>();
					_itemInfo.SetType(ItemInfo.Type.Show);
				}
			}
			return _itemInfo;
		}
		set
		{
			_itemInfo = value;
		}
	}
	private ItemInfo _itemInfo;
	
	/// <summary>
	/// The setter restyles the tags. The previous tag's first sprite is hidden and its label turns
	/// grey without an outline, and the new tag gets a visible sprite and a white outlined label.
	/// Assigning null only resets the old tag, which is how DestroyUIData clears the selection.
	/// </summary>
	private GameObject LastTag
    {
        get
        {
            return m_lastTag;
        }
        set
        {
			if (LastTag != null)
            {
				UIVisitor ui = LastTag.GetComponent<UIVisitor>();	
				if(ui != null)
				{
					GUIHelper.ShowActive(ui.sprites[0].transform, false);
                	ui.labels[0].effectStyle = UILabel.Effect.None;
					ui.labels[0].color = GUIHelper.MakeColor(150,150,130);	
				}
            }
			
			if(value != null)
			{
	            UIVisitor vi = value.GetComponent<UIVisitor>();
				GUIHelper.ShowActive(vi.sprites[0].transform, true);
	            vi.labels[0].effectStyle = UILabel.Effect.Outline;
				vi.labels[0].color = Color.white;
				
	        }
            m_lastTag = value;
        }
    }
	
	private UnityEngine.GameObject m_lastTag;
	
	/// <summary>
	/// The setter turns the previous tag's second sprite black and the new one's white.
	/// </summary>
	private UIVisitor LastSubTag
    {
        get
        {
            return m_lastSubTag;
        }
        set
        {
			if(m_lastSubTag != null)
			{
				m_lastSubTag.sprites[1].color = Color.black;
			}
            m_lastSubTag = value;
			
			m_lastSubTag.sprites[1].color = Color.white;
        }
    }
	
	UIVisitor m_lastSubTag;
	/// <summary>
	/// Sub type and page to restore when store data arrives. HandlerInitMallType sets them, and
	/// InitUIData updates or clamps them.
	/// </summary>
	E_StoreSubType curSubType;
	int curPage;
	
	protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuItemMall;
        }
    }
	
	protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }
	
	/// <summary>
	/// Fetches the accessor, subscribes the global handlers, registers the help button and resets
	/// bInit so the next first build plays the pop animation. Every subscription here is removed
	/// again in DestroyMenuProc.
	/// </summary>
	protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ItemMallUIAccessor>();
        }

        GUIGlobalEvent.Instance().OnInitStoreData += HandlerInitStoreData;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal += HandlerRefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal += HandlerRefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshQualifyHonor += HandlerRefreshQualifyHonor;
        GUIGlobalEvent.Instance().OnRefreshSacredSeal += HandlerRefreshSacredSeal;
        GUIGlobalEvent.Instance().OnRefreshPVPMedal += HandlerRefreshPVPMedal;
        GUIGlobalEvent.Instance().OnInitMallType += HandlerInitMallType;
        // Buy requests raised from BtnOKOnClick go straight to ItemMallManager.
        GUIGlobalEventHandler.Instance().OnBuyMallGoodsRequest += ItemMallManager.Instance().BuyMallGoods;
		
		GUIHelper.RegisterHelpButton(m_accessor.m_helpButtonRoot, HelpUI.HelpMenuType.ItemMall, 30, -20);
		
		bInit = true;
		InitAlphaAnim();
    }

    /// <summary>
    /// Empties the cached pages, tags and data before the base teardown, then unsubscribes the
    /// handlers added in InitMenuProc.
    /// </summary>
    protected override void DestroyMenuProc()
    {
		DestroyUIData();
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnInitStoreData -= HandlerInitStoreData;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal -= HandlerRefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= HandlerRefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshQualifyHonor -= HandlerRefreshQualifyHonor;
		
		GUIGlobalEvent.Instance().OnInitMallType -= HandlerInitMallType;
        GUIGlobalEventHandler.Instance().OnBuyMallGoodsRequest -= ItemMallManager.Instance().BuyMallGoods;
		GUIGlobalEvent.Instance().OnRefreshPVPMedal -= HandlerRefreshPVPMedal;
		GUIGlobalEvent.Instance().OnRefreshSacredSeal -= HandlerRefreshSacredSeal;
    }
	
	/// <summary>
	/// Rebuilds the paged grid for one sub type: filter, count pages, clamp the page, refresh the
	/// header, fill the slots, hide leftovers, then rebuild the slider and rebind its input.
	/// </summary>
	void InitUIData(E_StoreSubType subType)
	{
		curSubType = subType;
		m_subStoreDataList = GetSubTypeData(subType);
		// Ceiling division by NUMPERPAGE. With zero goods pageCount is 0, so no page is built and
		// every pooled page is hidden.
		int pageCount = m_subStoreDataList.Count / NUMPERPAGE;
		if(m_subStoreDataList.Count % NUMPERPAGE != 0)
		{
			pageCount ++;
		}
		
		// The remembered page survives only while the activity jump mark is set and the page still
		// exists. For example, curPage 3 with 2 pages resets to 0.
		if(curPage >= pageCount || !GameInfo.Instance().OpenActivityJumpMark)
		{
			curPage = 0;
		}
		
		SetItemMallInfo();
		// Without the prototype visitor only the header is refreshed.
		ItemMallPrototypeVisitor vi = m_accessor.m_itemMallPrototype.GetComponent<ItemMallPrototypeVisitor>();
		if(vi == null)
		{
			return;
		}
		UITableEX tableEx = vi.m_itemSliderEx;
		UITableEX bgTableEx = vi.m_barBgEx;
		Transform barThumb = vi.m_barThumb;
		Transform barRoot = vi.m_barRoot;
		GameObject BigCollider = vi.m_dragCollider;
		
		List<Transform> transList = new List<Transform>();
		
		// cache
		List<ItemVisitor> visitorCache = new List<ItemVisitor>();
		// visitorCache collects the slots of every page in order. It is stored and flipped at i ==
		// 0, when it holds only page 0, and it keeps growing afterwards.
		for(int i = 0; i < pageCount; i ++)
		{
			UITableEX itemTableEx = GUIHelper.GetTableExElement<UITableEX>(i, m_pageExList, tableEx);
			transList.Add(itemTableEx.transform);
			
			// Slice of goods for page i. For 13 goods, page 2 has head 12 and end min(18, 13) =
			// 13, so it holds one slot.
			int head = i * NUMPERPAGE;
			int end = (head + NUMPERPAGE) > m_subStoreDataList.Count ? m_subStoreDataList.Count : head + NUMPERPAGE;
			int count = 0;
			// Each page keeps its own pool of slot visitors in ItemVisitorCached.
			List<ItemVisitor> itemList = itemTableEx.GetComponent<ItemVisitorCached>().m_viList;
			for(int j = head; j < end; j ++)
			{
				ItemVisitor vis = GUIHelper.GetTableExElement<ItemVisitor>(count ++, itemList, itemTableEx);
				visitorCache.Add(vis);
				// The same index is written to the slot and to its info and icon transforms.
				// ItemOnClick and IconOnPress read it back to reach the good in
				// m_subStoreDataList.
				vis.Index = j;
				GetUIVisitor(vis.m_tranInfo).Index = j;
				GetUIVisitor(vis.m_tranIcon).Index = j;
				ItemMallData item = m_subStoreDataList[j];
				vis.labels[0].text = item.ItemMallCfg.Num.ToString();
				vis.labels[1].text = item.realPrice.ToString();
				vis.sprites[1].atlas = UIAtlasManager.Ins.GetAtlas(GetCurrencyAtlasName(item.ItemMallCfg.StoreType));
				vis.sprites[1].spriteName = GetCurrencyName(item.ItemMallCfg.StoreType);
				vis.labels[3].text = GUIHelper.GetItemName(item.ItemCfg);
				UIEventListener.Get(vis.m_tranIcon.gameObject).onPress = IconOnPress;
				GUIHelper.FormatEquipView(vis.sprites[0], item.ItemCfg, vis.sprites[3]);
				// Marke 1 marks a discount, which shows the UnitPrice label and switches the
				// caption text.
				bool isDiscount = item.ItemMallCfg.Marke == 1;
				vis.labels[2].enabled = isDiscount;
				vis.labels[4].text = isDiscount? GUIHelper.ParseStringTable(1050501,new object[0]) : GUIHelper.ParseStringTable(1050502, new object[0]);
				vis.labels[2].text = isDiscount? string.Format(GUIHelper.ParseStringTable(1050503,new object[0]), item.ItemMallCfg.UnitPrice) : string.Empty;
				if(item.ItemMallCfg.Marke == -1)
				{
					vis.sprites[2].enabled = false;
				}
				else
				{
					vis.sprites[2].enabled = true;
					vis.sprites[2].spriteName = arrFootIcon[item.ItemMallCfg.Marke];
					vis.sprites[2].transform.localPosition = arrFootIconPos[item.ItemMallCfg.Marke];
					vis.sprites[2].transform.localRotation = Quaternion.AngleAxis(arrFootIconRotation[item.ItemMallCfg.Marke],  Vector3.forward);
					vis.sprites[2].MakePixelPerfect();
				}
				// VipLev 0 means no VIP requirement, so the VIP label is hidden.
				if(item.ItemMallCfg.VipLev != 0)
				{
					vis.labels[5].enabled = true;
					vis.labels[5].text = string.Format(GUIHelper.ParseStringTable(1050504,new object[0]), item.ItemMallCfg.VipLev);
				}
				else
				{
					vis.labels[5].enabled = false;
				}
				
				// The slot component, when present, gets the item config of the good.
				ItemMallSlot slot = vis.GetComponent<ItemMallSlot>();
				if(slot)
				{
					slot.cfg = item.ItemCfg;
				}
			}
			// Slots in the pool beyond this page's count are hidden, for example 5 of 6 on a
			// one-item page.
			for(int j = count; j < itemList.Count; j ++)
			{
				GUIHelper.ShowActive(itemList[j].transform, false);
			}
			
			// The stored reference is the same visitorCache that later pages keep appending to, so
			// it ends up holding every slot built in this call.
			if(!m_dicFirstPageVisitor.ContainsKey(m_itemMallType))
			{
				m_dicFirstPageVisitor.Add(m_itemMallType, visitorCache);
			}
				// 开场动画
		if(IsUIAnimOpen && i == 0)
		{
			// The first build with animations defers the flip to the pop coroutine, and every
			// later build flips the slots right away.
			if(bInit)
			{
				bInit = false;
				StartCoroutine(StartMallPopAnim());
			}
			else
			{
				PlayFlipAnim(visitorCache);
			}
		}
		}
		// Pages left over from an earlier, longer list are hidden.
		for(int j = pageCount; j < m_pageExList.Count; j ++)
		{
			GUIHelper.ShowActive(m_pageExList[j].transform, false);
		}
		
		// The grid has to be repositioned after pages were shown or hidden.
		tableEx.GetComponent<UIGrid>().Reposition();
		
		// Any existing slider is cleared and reset, and its bar moved back to the origin, before
		// InitSliderPage rebuilds it with the new page transforms.
		SliderPage sliderp = tableEx.gameObject.GetComponent<SliderPage>();
		if(sliderp != null)
		{
			sliderp.Clear();
			sliderp.Reset();
			barRoot.localPosition = Vector3.zero;
		}
		SliderPage tempSliderPage = SliderPage.InitSliderPage(tableEx.gameObject, transList.ToArray(), bgTableEx, barThumb, barRoot);
		
		if(!m_dicSliderPage.ContainsKey(m_itemMallType))
		{
			m_dicSliderPage.Add(m_itemMallType, tempSliderPage);
		}
		
		// Arrows and their click events are rebound to the new slider on every build, so they
		// always page the current grid.
		tempSliderPage.m_leftArrow = m_accessor.m_leftArrow;
		tempSliderPage.m_rightArrow = m_accessor.m_rightArrow;
		
		GUIHelper.RegistButtonEvent(m_accessor.m_leftArrow.gameObject, tempSliderPage.OnLeftClickEvent, false);
		GUIHelper.RegistButtonEvent(m_accessor.m_rightArrow.gameObject, tempSliderPage.OnRightClickEvent, false);		
		
		tempSliderPage.OnMoveLeft = delegate() {
			GUISFXHelper.PlaySFX(E_SfxType.huaye);
		};
		tempSliderPage.OnMoveRight = delegate() {
			GUISFXHelper.PlaySFX(E_SfxType.huaye);
		};
		
		// Restores the page kept or clamped above.
		tempSliderPage.SetCurIndex(curPage);
		
		// Dragging the large collider, or any slot's info area, pages the slider. Clicking an info
		// area opens the purchase dialog.
		var listener = UIEventListener.Get(BigCollider);
		listener.onDrag = tempSliderPage.OnSliderPageDragEvent;
		
		
		foreach(var vis in visitorCache)
		{
			listener = UIEventListener.Get(vis.m_tranInfo.gameObject);
			listener.onDrag = tempSliderPage.OnSliderPageDragEvent;
			listener.onClick = this.ItemOnClick;
		}
	}
	
	/// <summary>
	/// The button's parent carries the UIVisitor whose Index holds the sub-type value set in
	/// HandlerInitStoreData.
	/// </summary>
	void SubTagOnClick(GameObject go)
	{
		if(go == null)
		{
			return;
		}
		
		UIVisitor _vi = go.transform.parent.GetComponent<UIVisitor>();
		if(_vi != null)
		{
			LastSubTag = _vi;
			
			InitUIData((E_StoreSubType)m_subTypeList.Find(x => (int)x ==_vi.Index));
		}
	}
	
	/// <summary>
	/// For All this returns the shared m_lstStoreData itself. For any other sub type it returns a
	/// new list that skips null entries.
	/// </summary>
	List<ItemMallData> GetSubTypeData(E_StoreSubType subType)
	{
		if(subType == E_StoreSubType.All)
		{
			return m_lstStoreData;
		}
		
		List<ItemMallData> list = new List<ItemMallData>();
		for(int i = 0; i < m_lstStoreData.Count; i ++)
		{
			if(m_lstStoreData[i] == null)
			{
				continue;
			}
			if(m_lstStoreData[i].ItemMallCfg.subType == subType)
			{
				list.Add(m_lstStoreData[i]);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Shows the header block for the current mall and writes the player's balance from
	/// MyAssetProperty. The stamp block shows only for SacredSeal, and the crystal tip is hidden
	/// for every mall except the crystal ones.
	/// </summary>
	void SetItemMallInfo()
    {
		m_accessor.m_upInfoStamp.SetActive(m_itemMallType == E_ItemMallType.SacredSeal);
		
        if (m_itemMallType == E_ItemMallType.Honor)
        {
            m_accessor.m_upInfoCrystal.SetActive(false);
            m_accessor.m_upInfoMedal.SetActive(false);
            m_accessor.m_upInfoHonor.SetActive(true);
            m_accessor.m_honorLbl.text = MyPlayerInfo.Instance().MyAssetProperty.honor.ToString();
			
			GUIHelper.ShowActive(m_accessor.m_TransCrystalMallTip, false);
        }
        else if (m_itemMallType == E_ItemMallType.RedCrystal || m_itemMallType == E_ItemMallType.BlueCrystal)
        {
            m_accessor.m_upInfoCrystal.SetActive(true);
            m_accessor.m_upInfoHonor.SetActive(false);
            m_accessor.m_upInfoMedal.SetActive(false);
            m_accessor.m_blueCrystalLbl.text = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal.ToString();
            m_accessor.m_redCrystalLbl.text = MyPlayerInfo.Instance().MyAssetProperty.red_crystal.ToString();
			string str = GUIHelper.ParseStringTable(1010502, new object[0]);
			if(str != null)
			{
				m_accessor.m_LblCrystalMallTip.text = str;
			}
        }
        else if (m_itemMallType == E_ItemMallType.Medal)
        {
            m_accessor.m_upInfoCrystal.SetActive(false);
            m_accessor.m_upInfoHonor.SetActive(false);
            m_accessor.m_upInfoMedal.SetActive(true);
            m_accessor.m_medalLbl.text = MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum.ToString();
			
			GUIHelper.ShowActive(m_accessor.m_TransCrystalMallTip, false);
        }
        else if (m_itemMallType == E_ItemMallType.SacredSeal)
        {
            m_accessor.m_upInfoCrystal.SetActive(false);
            m_accessor.m_upInfoMedal.SetActive(false);
            m_accessor.m_upInfoHonor.SetActive(false);
            m_accessor.m_StampLbl.text =MyPlayerInfo.Instance().MyAssetProperty.sacredSeal.ToString();
			
			GUIHelper.ShowActive(m_accessor.m_TransCrystalMallTip, false);
        }
        else
        {
            m_accessor.m_lblStoreType.text = "Wrong...";
        }
    }
	
	/// <summary>
	/// Adds one tag for each open mall. A tag's Index is its position in arrMallName, so a skipped
	/// mall leaves a gap. Each call adds tags again to m_upTagEx, and m_dicUpTag keeps the first
	/// tag per type until DestroyUIData clears it.
	/// </summary>
	void InitUpTag()
	{
		for(int i = 0; i < arrMallName.Length; i ++)
		{
			if(!IsMallOpen(arrMallType[i]))
			{
				continue;
			}
			
			Transform trans = m_accessor.m_upTagEx.Add(string.Empty, true);
			ItemVisitor vi  = trans.GetComponent<ItemVisitor>();
			if(vi != null)
			{
				vi.labels[0].text = arrMallName[i];
				vi.Index = i;
				UIEventListener.Get(trans.gameObject).onClick = this.UpTagOnClick;
				E_ItemMallType type = arrMallType[i];
				vi.m_mallType = type;
				
				if(!m_dicUpTag.ContainsKey(type))
				{
					m_dicUpTag.Add(type, trans.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Honor and Medal are open only when the player's level reaches the configured value. For
	/// example, a value of 20 closes them at level 19. Other malls, and a missing config, count as
	/// open.
	/// </summary>
	bool IsMallOpen(E_ItemMallType _mallType)
	{
		WorldParConfig minlevelcfg = null;
		switch(_mallType)
		{
		case E_ItemMallType.Honor:
			minlevelcfg = WorldParConfigManager.Instance().getParConfig(95);//Hard code..
			break;
		case E_ItemMallType.Medal:
			minlevelcfg = WorldParConfigManager.Instance().getParConfig( E_WORLD_PAR.OneVOneOpenLevel);
			break;
		default:
			minlevelcfg = null;
			break;
		}
		if(minlevelcfg != null)
		{
			return MyPlayerInfo.Instance().Level >= (long)minlevelcfg.parValue;
		}

		return true;
	}

    /// <summary>
    /// Clicking the already selected tag does nothing. Otherwise the tag is restyled and data for
    /// its mall type is requested, and the reply arrives through HandlerInitStoreData. Exceptions
    /// are logged and not rethrown.
    /// </summary>
    void UpTagOnClick(GameObject go)
    {   
        try
        {
            if(LastTag == go)
            {
                return;
            }
            LastTag = go;
            ItemVisitor _vi = go.GetComponent<ItemVisitor>();
            if(_vi!= null)
            {
                GUIGlobalEventHandler.Instance().MallDataByTypeReq(_vi.m_mallType);
            }
        }
        catch (Exception e)
        {
            Logger.LogError("UpTagOnClick:" + e.Message + " Source:" + e.Source);
        }
    }


    /// <summary>
    /// Empties all caches and clears the tag selection. The pooled page and tag objects stay in the
    /// scene.
    /// </summary>
    void DestroyUIData()
    {
        m_lstStoreData.Clear();
        m_dicUpTag.Clear();
        m_dicSliderPage.Clear();
        m_dicFirstPageVisitor.Clear();
		m_subTypeList.Clear();
		m_cachedSubTagViList.Clear();
		m_pageExList.Clear();
        LastTag = null;
    }
	
	
	/// <summary>
	/// The large collider is always disabled here. With animations on, the cost info and arrow
	/// panel are set to alpha 0 at once so MallPopAnimEndAnim can fade them in.
	/// </summary>
	private void InitAlphaAnim()
	{
		// 商店动画
		m_accessor.m_BigCollider.enabled = false;
		if(!IsUIAnimOpen)
		{
			return;
		}
		BattleHUDUI.AlphaGradual(m_accessor.m_TransCostInfo, 0, 0);
		TweenAlpha.Begin(m_accessor.m_TransArrowPanel.gameObject, 0, 0);
	}
	
	
	/// <summary>
	/// Waits as long as the mail pop's base position tween lasts, then starts the follow-up
	/// animation.
	/// </summary>
	private IEnumerator StartMallPopAnim()
	{
		m_accessor.m_GirlPopAnim.PlayAnim(0);
		m_accessor.m_MailPopAnim.PlayAnim(0);
		m_accessor.m_blackBG.GetComponent<TweenAlpha>().PlayForward();
		// 播放声音
		BattleHelper.PlayVoice("Shop1");
		
		yield return new WaitForSeconds(m_accessor.m_MailPopAnim.m_BasePosition.duration);

		StartCoroutine(MallPopAnimEndAnim());
	}
	
	/// <summary>
	/// Fades the arrow panel and cost info in over six SPF, then flips the slots. It reads
	/// m_dicFirstPageVisitor for the current type, which InitUIData stored before starting the pop
	/// coroutine.
	/// </summary>
	private IEnumerator MallPopAnimEndAnim()
	{
		m_accessor.m_ChargeBtnAnim.PlayAnim(0);
		float dur = GUIHelper.SPF * 6;
		yield return new WaitForSeconds(0);
		TweenAlpha.Begin(m_accessor.m_TransArrowPanel.gameObject, dur, 1);
		BattleHUDUI.AlphaGradual(m_accessor.m_TransCostInfo, dur, 1);
		
		PlayFlipAnim(m_dicFirstPageVisitor[m_itemMallType]);
	}
	
	private void PlayFromFarAndNear(List<ItemVisitor> lstVisitor)
	{
		StartCoroutine(FromFarAndNearAnim(lstVisitor));
	}
	
	/// <summary>
	/// Slides slots with Index 5 or less in from x = 660 to their original position, one after
	/// another. Even indices take 0.2 s and odd ones 0.1 s. After a further 0.5 s the large
	/// collider is disabled.
	/// </summary>
	private IEnumerator FromFarAndNearAnim(List<ItemVisitor> lstVisitor)
	{
		foreach(var visi in lstVisitor)
		{
			if(visi != null && visi.Index <= 5)
			{
				// 初始化
				Vector3 _ori = visi.mTrans.localPosition;
				visi.mTrans.localPosition = new Vector3(660, visi.mTrans.localPosition.y, visi.mTrans.localPosition.z);
				visi.mTrans.localScale = Vector3.one;
				TweenPosition.Begin(visi.mTrans.gameObject, visi.Index % 2 == 0 ? 0.2f : 0.1f, _ori);
				yield return new WaitForSeconds(visi.Index % 2 == 0 ? 0.2f : 0.1f);
				if (Logger.ms_bEnabled)
				{
					Logger.Log("FromFarAndNearAnim ========== " + visi.name);
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		
		m_accessor.m_BigCollider.enabled = false;
	}
	
	/// <summary>
	/// Each slot scales from one toward (1, 0, 0) over 0.3 s along m_flipCurve. Index % 4 of 0 or 3
	/// starts at once and the rest wait 0.1 s, so for indices 0 to 5, slots 0, 3 and 4 start first
	/// and 1, 2 and 5 follow.
	/// </summary>
	private void PlayFlipAnim(List<ItemVisitor> lstVisitor)
	{
		if(!IsUIAnimOpen)
		{
			return;
		}
		foreach(var visi in lstVisitor)
		{
			if(visi != null)
			{
				TweenScale tws = TweenScale.Begin(visi.mTrans.gameObject, 0.3f, new Vector3(1, 0, 0));
				if(visi.Index % 4 == 0 || visi.Index % 4 == 3)
				{
					tws.delay = 0;
				}
				else
				{
					tws.delay = 0.1f;
				}
				tws.animationCurve = m_accessor.m_flipCurve;
				tws.from = Vector3.one;
			}
		}
	}
	
	/// <summary>
	/// Store type 6 takes its currency icon from a separate atlas, and every other type uses the
	/// default one.
	/// </summary>
	private string GetCurrencyAtlasName(int type)
	{
		if((int)type == 6)
		{
			return "ItemAtlasRef4";
		}
		
		return "ItemAtlasRef";
	}
	
	/// <summary>
	/// The store type is cast to E_ItemMallType. An unmatched value falls back to the enum's
	/// ToString, which is the number for an undefined value.
	/// </summary>
	private string GetCurrencyName(int type)
	{
		switch((E_ItemMallType)type)
		{
		case (E_ItemMallType.Honor):
			return "rongyu_68";
		case (E_ItemMallType.Medal):
			return "xunzhang_68";
		case (E_ItemMallType.BlueCrystal):
			return "lanseshuijing_68";
		case (E_ItemMallType.RedCrystal):
			return "hongseshuijing_68";
		case (E_ItemMallType.SacredSeal):
			return "shenshengyinji";
		default:
			return ((E_ItemMallType)type).ToString();
		}
	}
	
    /// <summary>
    /// The dialog's resource type depends on StoreType, and the dialog receives the real price,
    /// stack, item, the player's balance and both callbacks. Store types 3 and 6 read a fixed
    /// currency balance, and the others use CurrencyType.
    /// </summary>
    void InitDlgPurchase(int index)
    {
		ItemMallData slotData = m_subStoreDataList [index];
		if (slotData.ItemMallCfg.StoreType == 0)//honor
		{
			ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.HonorMall, (int)slotData.realPrice, (int)slotData.ItemCfg.stack, slotData.ItemCfg, 0, (int)GetTotalResource((E_StoreCurrency)slotData.ItemMallCfg.CurrencyType), BtnOKOnClick, BtnCancelOnClick, slotData.ItemMallCfg.Num);
		}
		else if (slotData.ItemMallCfg.StoreType == 2)//pvp medal
		{
			ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.MedalMall, (int)slotData.realPrice, (int)slotData.ItemCfg.stack, slotData.ItemCfg, 0, (int)GetTotalResource((E_StoreCurrency)slotData.ItemMallCfg.CurrencyType), BtnOKOnClick, BtnCancelOnClick, slotData.ItemMallCfg.Num);
		}
		else if (slotData.ItemMallCfg.StoreType == 1)
		{
			ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.BlueCrystalMall, (int)slotData.realPrice, (int)slotData.ItemCfg.stack, slotData.ItemCfg, 0, (int)GetTotalResource((E_StoreCurrency)slotData.ItemMallCfg.CurrencyType), BtnOKOnClick, BtnCancelOnClick, slotData.ItemMallCfg.Num);
		}
		else if (slotData.ItemMallCfg.StoreType == 3)
		{
			ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.RedCrystalMall, (int)slotData.realPrice, (int)slotData.ItemCfg.stack, slotData.ItemCfg, 0, (int)GetTotalResource(E_StoreCurrency.RedCryStal), BtnOKOnClick, BtnCancelOnClick, slotData.ItemMallCfg.Num);
		}
        else if (slotData.ItemMallCfg.StoreType == 6)
        {
            ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.SacredStamp, (int)slotData.realPrice, (int)slotData.ItemCfg.stack, slotData.ItemCfg, 0, (int)GetTotalResource(E_StoreCurrency.SacredSeal), BtnOKOnClick, BtnCancelOnClick, slotData.ItemMallCfg.Num);
        }
		else
		{
			ComponentSingleton<UnionBuyItemUI>.Ins.Create(UnionBuyItemUI.E_ResourceType.CrystalMall, (int)slotData.realPrice, (int)slotData.ItemCfg.stack, slotData.ItemCfg, 0, (int)GetTotalResource((E_StoreCurrency)slotData.ItemMallCfg.CurrencyType), BtnOKOnClick, BtnCancelOnClick, slotData.ItemMallCfg.Num);
		}
    }

    /// <summary>
    /// Toggles the first UIButton under trans and tints every child sprite white or with the
    /// disable colour.
    /// </summary>
    void EnableButton(Transform trans, bool enabled)
    {
        UIButton btn = trans.GetComponentInChildren<UIButton>();
        if (btn != null)
        {
            btn.enabled = enabled;
        }
        UISprite[] sps = trans.GetComponentsInChildren<UISprite>();
        foreach (var sp in sps)
        {
            sp.color = enabled ? Color.white : GUIHelper.DisableColor;
        }
    }
    /// <summary>
    /// The index is saved before the dialog opens, because BtnOKOnClick gets only the quantity.
    /// </summary>
    void ItemOnClick(GameObject go)
    {
        UIVisitor _vi = go.GetComponent<UIVisitor>();
        if (_vi != null)
        {
            int index = go.GetComponent<UIVisitor>().Index;
            m_iLastItemIndex = index;
            InitDlgPurchase(index);
        }
    }

    /// <summary>
    /// A daily-task jump makes the screen hide once the task result arrives, opens the task menu
    /// and clears both flags. An activity jump goes back to the activity, and otherwise the screen
    /// hides and refreshes the routine tasks. A pending gem-synthesis request then opens the
    /// strengthen menu on that page.
    /// </summary>
    void CloseBtnOnClick()
    {
		if(Singleton<GameInfo>.Instance.DailyTaskJumpMark && Singleton<GameInfo>.Instance.DailyTaskJumpStore)
		{
			GameStateCity.Instance().OnGetCityDailyTasksRst = () => {
				Hide(true);
			};
			GUIGlobalEventHandler.Instance().OpenDailyTaskMenu();
			
			Singleton<GameInfo>.Instance.DailyTaskJumpMark = false;
			Singleton<GameInfo>.Instance.DailyTaskJumpStore = false;
		}
		
		if (GameInfo.Instance().OpenActivityJumpMark)
        {
            Helper.OpenActivityJumpMark();
        }
        else
        {
            Hide(true);
            GUIHelper.RefreshopenRoutineTasksUI();
        }
		if (GameInfo.Instance().OpenGemSynthesisUIMark)
		{
			GameInfo.Instance().OpenGemSynthesisUIMark = false;
			Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
			ComponentSingleton<StrengthenUI>.Ins.OpenGemSynthesis();
		}
    }

    /// <summary>
    /// 关闭购买对话框
    /// </summary>
    void BtnCancelOnClick()
    {
        HideDlgPurchase();
    }
    /// <summary>
    /// 隐藏购买对话框，
    /// </summary>
    void HideDlgPurchase()
    {
    }

	/// <summary>
    /// 确认购买
    /// </summary>
    void BtnOKOnClick(int buyNum)
    {
        // Total cost is buyNum times the real price. For example, 10 at price 5 gives 50, which is
        // compared with the balance of the good's currency.
        uint consumeout = (uint)(buyNum * m_subStoreDataList[m_iLastItemIndex].realPrice);
        E_StoreCurrency Currency = (E_StoreCurrency)m_subStoreDataList[m_iLastItemIndex].ItemMallCfg.CurrencyType;
        uint resourceTotal = GetTotalResource(Currency);
        if (consumeout > resourceTotal)
        {
            // Lacking honor shows a plain message and lacking sacred seal shows none. Every other
            // currency gets an OK/Cancel box with its own title and button text.
            if (Currency == E_StoreCurrency.Honor)
            {
                Helper.showOpMsg(1010001);
            }
            else if (Currency == E_StoreCurrency.SacredSeal)
            {
                 //屏蔽提示
            }
            else
            {
                Helper.ShowOpMsgWithOkAndCancel(1010501, BtnLackMoneyConfirmOnClick, null);
                ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050108, new object[0]));
                ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050093, new object[0]));
               
            }            
            return;
        }
        // The count sent is buyNum / Num with integer division. For example, 10 / 5 = 2, and any
        // remainder is dropped.
        int numPerOp = buyNum / m_subStoreDataList[m_iLastItemIndex].ItemMallCfg.Num;
        GUIGlobalEventHandler.Instance().BuyMallGoodsRequest((uint)m_subStoreDataList[m_iLastItemIndex].ItemMallCfg.Index, (uint)numPerOp, (uint)m_subStoreDataList[m_iLastItemIndex].ItemMallCfg.ItemId, consumeout,
                                                false);

        return;
    }
	
	/// <summary>
	/// Crystal adds blue and red crystal together. A currency with no case returns 0, so any
	/// nonzero cost fails the balance check.
	/// </summary>
	private uint GetTotalResource(E_StoreCurrency currency)
    {
        uint ret = 0;
        switch (currency)
        {
            case E_StoreCurrency.BlueCryStal:
                ret = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
                break;
            case E_StoreCurrency.RedCryStal:
                ret = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                break;
            case E_StoreCurrency.Crystal:
                ret = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal + MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                break;
            case E_StoreCurrency.Honor:
                ret = MyPlayerInfo.Instance().MyAssetProperty.honor;
                break;
            case E_StoreCurrency.Medal:
                ret = MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum;
                break;
            case E_StoreCurrency.SacredSeal:
                ret = MyPlayerInfo.Instance().MyAssetProperty.sacredSeal;
                break;
        }
        return ret;
    }
	
	void BtnLackMoneyConfirmOnClick()
    {
    }
	
	/// <summary>
	/// Hides the mall before opening the pay screen.
	/// </summary>
	void BtnChargeOnClick()
	{
		Hide(true);
		GamePayManager.Instance().ShowPayUI();
	}
	
	/// <summary>
	/// Adds a UIVisitor when one is missing, so that InitUIData can always store an index on the
	/// icon and info transforms.
	/// </summary>
	UIVisitor GetUIVisitor(Transform trans)
	{
		UIVisitor vi = trans.gameObject.GetComponent<UIVisitor>();
		if(vi == null)
		{
			vi = trans.gameObject.AddComponent<UIVisitor>();
		}
		return vi;
	}
	
	
	/// <summary>
	/// Shared between IconOnPress and PressWait. A release, or the panel being shown, ends the wait
	/// loop.
	/// </summary>
	bool pressed; 
	/// <summary>
	/// Even indices put the info panel on the left and odd ones on the right. A press starts the
	/// hold timer, and a release fades the panel out.
	/// </summary>
	void IconOnPress(GameObject go, bool state)
	{
		UIVisitor vi = go.GetComponent<UIVisitor>();
		if(vi != null)
		{
			int index = go.GetComponent<UIVisitor>().Index;
			bool isLeft = index % 2 == 0 ? true : false;
			if(state)
			{
				pressed = true;
				m_accessor.m_itemInfoRoot.localPosition = isLeft ? leftVecTo : rightVecTo;
				StartCoroutine(PressWait(index, isLeft));
			}
			else
			{
				pressed = false;
				StartCoroutine(HideAnim(m_accessor.m_itemInfoRoot.gameObject, isLeft));
			}
		}
	}
	
	/// <summary>
	/// Adds deltaTime each frame while the icon is held, and shows the item's info once the total
	/// passes 0.05 s. At 30 fps the totals are 0, 0.033 and 0.066, so the panel appears on the
	/// third frame. Releasing earlier ends the loop with nothing shown.
	/// </summary>
	IEnumerator PressWait(int index, bool isLeft)
	{
		float time = 0;
		while(pressed)
		{
			if(time > 0.05f)
			{
				pressed = false;
				mItemInfo.ShowItemInfo(GUIHelper.CreateUIItem(m_subStoreDataList[index].ItemCfg));
				StartCoroutine(ShowAnim(ComponentSingleton<ItemMallUI>.Ins.m_accessor.m_itemInfoRoot.gameObject, isLeft));
			}
			else
			{
				time += Time.deltaTime;
			}
			yield return null;
		}
		yield return null;
	}
	
	
	/// <summary>
	/// Fades the info panel in over ShowTime, and HideAnim below fades it out over HideTime.
	/// </summary>
	IEnumerator ShowAnim(GameObject obj,bool isLeft)
	{
		TweenAlpha.Begin(obj, ShowTime, 1);
		yield return null;
	}
	
	IEnumerator HideAnim(GameObject obj,bool isLeft)
	{
		TweenAlpha.Begin(obj, HideTime, 0);
		yield return null;
	}

    #region 处理全局事件

    /// <summary>
    /// 处理初始化商店数据事件
    /// </summary>
    /// <param name="lstStoreData"></param>
    void HandlerInitStoreData(List<ItemMallData> lstStoreData, E_ItemMallType mallType)
    {
        // Keeps the caller's list instance, and that same instance is what GetSubTypeData returns
        // for All.
        m_lstStoreData = lstStoreData;
		
        m_itemMallType = mallType;
		// Only crystal malls get sub-type tags. Sub types 1 to 5 are added in order, once each, if
		// any good uses them. For example, goods of sub types 2, 2 and 4 give [All, 2, 4].
		if(m_itemMallType == E_ItemMallType.BlueCrystal || m_itemMallType == E_ItemMallType.RedCrystal)
		{
			GUIHelper.ShowActive(m_accessor.m_rightSubTagEx.transform, true);
			m_subTypeList.Clear();
			m_subTypeList.Add(E_StoreSubType.All);
			for(int i = 1; i < 6; i ++)
			{
				for(int j = 0; j < m_lstStoreData.Count; j ++)
				{
					if((int)m_lstStoreData[j].ItemMallCfg.subType == i)
					{
						m_subTypeList.Add((E_StoreSubType)i);
						break;
					}
				}
			}
			
			// Every pooled tag is hidden first, so tags left over from a mall with more sub types
			// stay hidden.
			for(int i = 0; i < m_cachedSubTagViList.Count; i ++)
			{
				if(m_cachedSubTagViList[i] != null)
				{
					GUIHelper.ShowActive(m_cachedSubTagViList[i].transform, false);
				}
			}
			for(int i = 0; i < m_subTypeList.Count; i ++)
			{
				UIVisitor vi = GUIHelper.GetTableExElement<UIVisitor>(i,m_cachedSubTagViList, m_accessor.m_rightSubTagEx);
				// Index holds the sub-type value, which SubTagOnClick reads back.
				vi.Index = (int)m_subTypeList[i];
				UIEventListener.Get(vi.buttons[0].gameObject).onClick = this.SubTagOnClick;
				if((int)m_subTypeList[i] == (int)E_StoreSubType.All)
				{
					vi.sprites[0].spriteName = "quanbu";
					vi.labels[0].text = GUIHelper.ParseStringTable(1050505, new object[0]);
				}
				else
				{
					List<ItemMallData> list = GetSubTypeData(m_subTypeList[i]);
					if(list != null && list.Count >= 1)
					{
						vi.sprites[0].spriteName = list[0].ItemMallCfg.subTypeIcon;
						vi.labels[0].text = list[0].ItemMallCfg.subTypeName;
					}
				}
				// Clicking the remembered sub-type rebuilds the list. If that sub-type no longer
				// has goods, the "All" tag is clicked instead.
				if(m_subTypeList[i] == curSubType || (i == 0 && !m_subTypeList.Contains(curSubType)))
				{
					SubTagOnClick(vi.buttons[0].gameObject);
				}
				vi.sprites[0].MakePixelPerfect();
			}
		}
		else
		{
			// Other malls hide the sub tags and always restart at page 0, so a page passed to
			// HandlerInitMallType is kept only for crystal malls.
			GUIHelper.ShowActive(m_accessor.m_rightSubTagEx.transform, false);
			curPage = 0;
			InitUIData(E_StoreSubType.All);
		}
    }
	
	/// <summary>
	/// Builds the top tags and records the sub type and page to restore, then clicks the requested
	/// mall's tag to request its data. A closed mall has no tag, so nothing is requested. With
	/// animations on, the popup animation plays, and otherwise the backdrop is set to alpha 0.7.
	/// </summary>
	void HandlerInitMallType(E_ItemMallType type, E_StoreSubType subType = E_StoreSubType.All, int page = 0)
	{
		InitUpTag();
		curSubType = subType;
        curPage = page;
		
		if(m_dicUpTag.ContainsKey(type))
		{
			UpTagOnClick(m_dicUpTag[type]);
		}
		
		if(IsUIAnimOpen)
		{
			if(m_accessor.m_popupUIAnim != null)
			{
				m_accessor.m_blackBG.enabled = true;
				m_accessor.m_popupUIAnim.PlayAnim(0.05f);
			}
		}
		else
		{
			m_accessor.m_blackBG.alpha = 0.7f;
		}
	}

    /// <summary>
    /// 处理荣誉刷新事件
    /// </summary>
    /// <param name="honor"></param>
    void HandlerRefreshQualifyHonor(int honor)
    {
        m_accessor.m_honorLbl.text = honor.ToString();
    }
	
	/// <summary>
	/// The argument is ignored, and the label shows the medal count held in MyAssetProperty.
	/// </summary>
	void HandlerRefreshPVPMedal(uint value)
    {
		if(m_accessor.m_medalLbl != null)
		{
        	m_accessor.m_medalLbl.text = MyPlayerInfo.Instance().MyAssetProperty.pvpMedalNum.ToString();
		}
    }

    /// <summary>
    /// The event's text goes straight into the label.
    /// </summary>
    void HandlerRefreshRedCrystal(string redCrytal)
    {
        m_accessor.m_redCrystalLbl.text = redCrytal;
    }

    void HandlerRefreshBlueCrystal(string blueCrystal)
    {
        m_accessor.m_blueCrystalLbl.text = blueCrystal;
    }
    /// <summary>
    /// Shows the value passed with the event.
    /// </summary>
    void HandlerRefreshSacredSeal(uint value)
    {
        m_accessor.m_StampLbl.text = value.ToString();
    }
    #endregion
}
