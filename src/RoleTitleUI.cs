/*
 * Drives the role title screen. It pages the configured titles twelve per page across two reusable
 * pages, overlays server ownership and selection data on the visible items, and fills a detail
 * panel for the clicked title. InitMenuProc wires the swipe and item-click callbacks and
 * subscribes SetBasicInfo to server updates, and DestroyMenuProc removes it. Each update redraws
 * the current page from config, binds server entries to it and refreshes the detail panel's
 * button. A swipe fills the hidden page, swaps the two page references and slides both pages with
 * tweens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 骑宠称号
/// </summary>
public class RoleTitleUI : UILogicBase<RoleTitleUI>
{
    /// <summary>
    /// Slots per page. It is also the divisor that maps a config index to its page (i / 12) and its
    /// slot (i % 12).
    /// </summary>
    const int pageItemsNum = 12;

    /// <summary>
    /// Horizontal distance that pages start from or slide to during a page change.
    /// </summary>
    const float IntervalWidth = 1500f;

    RoleTitleAccessor _accessor;

    //当前显示的page
    int curPageIndex;

    //最大页数量
    int maxPages;

    //服务器给的数据
    List<TitleInMsg> _serverData;

    //选中的称号id
    int _selectTitleId;

    /// <summary>
    /// Server entry of the title shown in the detail panel. When it is null, RefreshScdView and
    /// ActiveOnClick do nothing.
    /// </summary>
    TitleInMsg _curTitleInMsg;

    /// <summary>
    /// The accessor is fetched only once. The handler subscribed here must be removed in
    /// DestroyMenuProc, or a reopened menu would receive each update twice.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<RoleTitleAccessor>();
        }
        GUIGlobalEvent.Instance().OnRoleTitleInfoDelegate +=SetBasicInfo ;
        InitUI();
    }

    /// <summary>
    /// Clears server data, the detail title and paging. _selectTitleId stays as it is until the
    /// next update overwrites it.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnRoleTitleInfoDelegate -= SetBasicInfo;
        _serverData = null;
        _curTitleInMsg = null;
        curPageIndex = 0;
        maxPages = 0;
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuRoleTitle;
        }
    }

    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    private void InitUI()
    {
        curPageIndex = 0;
        //硬编码
        RoleTitleFingerJudge[] judges = _accessor.GetComponentsInChildren<RoleTitleFingerJudge>();
        // Every swipe detector under the accessor reports to OnSlider, and every item reports to
        // OnClickItem.
        if (judges != null)
        {
            for (int i = 0; i < judges.Length; i++)
            {
                if (judges[i] != null)
                {
                    judges[i].OnSliderEnd = OnSlider;
                }
            }
        }

        RoleTitleItem[] items = _accessor.GetComponentsInChildren<RoleTitleItem>();
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null)
                {
                    items[i].OnClickDelegate = OnClickItem;
                }
            }
        }

        List<RoleTitleConfig> list = RoleTitleConfigManager.Instance().Data;
        if (list == null)
        {
            return;
        }
        // The page count is the ceiling of the config count over 12. For 25 configs, 25 / 12 gives
        // 2 and the remainder of 1 adds one more, so there are 3 pages; 24 configs give exactly 2.
        maxPages = list.Count / pageItemsNum;

        if (list.Count % pageItemsNum > 0)
        {
            maxPages++;
        }

        // The page indicator starts with maxPages pages and page 0 selected.
        _accessor.bar.Init(maxPages, 0);
    }

    private void SetPageContent(RoleTitlePage page, int index)
    {
        List<RoleTitleConfig> list = RoleTitleConfigManager.Instance().Data;
        if (list == null)
        {
            return;
        }

        if (page == null)
        {
            return;
        }

        // All slots are hidden first, so the slots past the last config of a short final page stay
        // hidden.
        for (int i = 0; i < page.items.Count; i++)
        {
            RoleTitleItem item = page.items[i];
            if (item == null)
            {
                continue;
            }
            item.gameObject.SetActive(false);
        }
        // Walks the config indices of the given page. For index 1 these are 12 through 23, placed
        // in slots 0 through 11; with 15 configs only slots 0 to 2 are shown.
        for (int i = index * pageItemsNum; i < (index + 1) * pageItemsNum; i++)
        {
    
            if (i < 0 || i >= list.Count)
            {
    
                continue;
            }
    
            RoleTitleConfig cfg = list[i];
    
            if (cfg == null)
            {
    
                continue;
            }
    
            int itemIndex = i % pageItemsNum;
            if (itemIndex < 0 ||itemIndex >= page.items.Count)
            {
    
                continue;
            }
    
            RoleTitleItem item = page.items[itemIndex];
            item.gameObject.SetActive(true);
            item.SetCfg(cfg);
        }
    }

    /// <summary>
    /// Handler for server updates. It stores the entries and the selected id, redraws the current
    /// page from config, then binds server entries. SetPageContent must run first, because
    /// RefreshItems visits only active items and matches on the ids that SetCfg set.
    /// </summary>
    private void SetBasicInfo(List<TitleInMsg> info, int selectId)
    {
        _selectTitleId = selectId;
        _serverData = info;

        SetPageContent(_accessor.usePage, curPageIndex);

        RefreshItems();
        RefreshScdView();
    }

    /// <summary>
    /// Gives each active slot its server entry by title id. A slot with no matching entry keeps
    /// only its config, so its Refresh returns early.
    /// </summary>
    private void RefreshItems()
    {
        if (_serverData == null || _accessor.usePage == null)
        {
            return;
        }
        for (int i = 0; i < _accessor.usePage.items.Count; i++)
        {
            RoleTitleItem target = _accessor.usePage.items[i];
            if (target != null && target.gameObject.activeSelf)
            {
                TitleInMsg tim = _serverData.Find((x) =>
                {
                    return x.titleID == target.titleId;
                });

                if (tim != null)
                {
                    target.SetInfo(tim);
                    target.SetSelect(_selectTitleId);
                }
            }
        }
    }

    /// <summary>
    /// Reapplies the button state for the title open in the detail panel, using the newest server
    /// entry.
    /// </summary>
    private void RefreshScdView()
    {
        if(_curTitleInMsg == null)
        {
            return;
        }
        if (_serverData != null)
        {
            TitleInMsg target = _serverData.Find((x) =>
            {
                return x.titleID == _curTitleInMsg.titleID;
            });

            if (target != null)
            {
                SetScdButton(target);
            }
        }
    }

    /// <summary>
    /// obj is null when the clicked item never received a server entry, and then nothing happens.
    /// </summary>
    private void OnClickItem(TitleInMsg obj)
    {
        if (obj != null)
        {
            _curTitleInMsg = obj;
            List<RoleTitleConfig> list = RoleTitleConfigManager.Instance().Data;
            if (list == null)
            {
                return;
            }

            RoleTitleConfig cfg = list.Find((x) =>
            {
                return x.id == obj.titleID;
            });

            if (cfg == null)
            {
                return;
            }

            GUIHelper.ShowTransform(_accessor.scdView.transform);

            _accessor.scdView.PropertyText.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, GUIHelper.ParseStringTable(1050989));
            _accessor.scdView.LeftNameText.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, GUIHelper.ParseStringTable(1050990));
            _accessor.scdView.LeftNameLabel.text = GUIHelper.SetQulityItemColor(cfg.name,(int)cfg.Quality);
            _accessor.scdView.ConditionLabel.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, GUIHelper.ParseStringTable(1050991)) + GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, cfg.description);

            _accessor.scdView.NameLabel.text = string.Empty;
            _accessor.scdView.IconSprite.spriteName = cfg.icon_ID;
            _accessor.scdView.TextLabel1.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, GetPropertyName(cfg.Property1));
            _accessor.scdView.TextLabel2.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, GetPropertyName(cfg.Property2));
            _accessor.scdView.TextLabel3.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, GetPropertyName(cfg.Property3));
            // A value is shown only when its property has a name, so a property with no
            // description leaves both its name and value blank.
            _accessor.scdView.PropertyLabel1.text = GUIHelper.ConvertColorToHex(0x56,0x34, 0x09, string.IsNullOrEmpty(GetPropertyName(cfg.Property1)) ? string.Empty : CalculateToString(cfg.Property1, cfg.Value1));
            _accessor.scdView.PropertyLabel2.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, string.IsNullOrEmpty(GetPropertyName(cfg.Property2)) ? string.Empty : CalculateToString(cfg.Property2, cfg.Value2));
            _accessor.scdView.PropertyLabel3.text = GUIHelper.ConvertColorToHex(0x56, 0x34, 0x09, string.IsNullOrEmpty(GetPropertyName(cfg.Property3)) ? string.Empty : CalculateToString(cfg.Property3, cfg.Value3));



            // The button state comes from the stored server list, looked up again by id.
            if (_serverData != null)
            {
                TitleInMsg target = _serverData.Find((x) =>
                {
                    return x.titleID == obj.titleID;
                });

                if (target != null)
                {
                    SetScdButton(target);
                }
            }
        }
    }

    /// <summary>
    /// Maps the config property to a player property index and passes the value through the role
    /// title scaling. Ids 34 to 45 are shown as a percentage: a scaled value of 0.25 on id 36 gives
    /// "25%", while outside that range it would give "0.25".
    /// </summary>
    private string CalculateToString(int property, int value)
    {
        List<int> list = new List<int>();
        for (int i = 34; i <= 45; i++)
        {
            list.Add(i);
        }
        bool showPercent = list.Contains(property);

        PlayerProperty target = MyPlayerInfo.Instance().Property;

        float tuneProperty = 0f;
        float tuneScaleProperty = 0f;
        float scalePropertyBonus = 0f;
        float scaleProperty = 0f;

        //验证：这里找到index出来的E_PROPERTY为合理枚举
        var PropTypeIndex = (E_PROPERTY)(int)PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ROLE_TITLE, (uint)property);
        var propValue = (float)value;

        tuneProperty = target.getProperty(E_PROPERTY_ITEM_TYPE.ROLET_TITLE, PropTypeIndex);

        tuneScaleProperty = target.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_ROLE_TITLE, PropTypeIndex);

        //没有 第三 第四 属性存在的情况

        scalePropertyBonus = PropertyForShow.tuneProperty(propValue, E_PropertyScaleType.ROLE_TITLE, (uint)PropTypeIndex, 0, 0);

        scaleProperty = PropertyForShow.scaleProperty(propValue, E_PropertyScaleType.ROLE_TITLE, (uint)PropTypeIndex, 0, 0);


        if (showPercent)
        {

            return ((scaleProperty*100)).ToString()+"%";
        }
        else
        {

            return (scaleProperty).ToString();
        }
    }

    /// <summary>
    /// A title with isHave 0 gets a disabled button. An owned title gets an enabled button whose
    /// text depends on whether it is the selected title, matching the toggle in ActiveOnClick.
    /// </summary>
    private void SetScdButton(TitleInMsg target)
    {
        if (target.isHave == 0)
        {
            _accessor.scdView.ActiveBtn.isEnabled = false;
            _accessor.scdView.ActiveBtnTextLabel.text = GUIHelper.ParseStringTable(1050986);
        }
        else
        {
            _accessor.scdView.ActiveBtn.isEnabled = true;
            _accessor.scdView.ActiveBtnTextLabel.text = target.titleID == _selectTitleId ? GUIHelper.ParseStringTable(1050987) : GUIHelper.ParseStringTable(1050988);
        }
    }

    //获取propertyName
    private string GetPropertyName(int property2)
    {
        string Chinese = string.Empty;
        uint tInitProperty = PropertyScaleConfigManager.Instance().GetCfgByPropertyType2((uint)property2);
        PropertyDescConfig tPropertyDesc = PropertyDescConfigManager.Instance().GetCofig((int)tInitProperty);
        if (tPropertyDesc != null)
        {
            Chinese = tPropertyDesc.Chinese;		//文字显示
        }
        if (!string.IsNullOrEmpty(Chinese))
        {
            Chinese = Chinese + ":";
        }
        return Chinese;
    }

    //按钮点击
    private void CloseScdOnClick()
    {
        _curTitleInMsg = null;
        GUIHelper.HideTransform(_accessor.scdView.transform);
    }

    /// <summary>
    /// Acts as a toggle: a title that is not the selected one is requested active, and the selected
    /// title is requested inactive.
    /// </summary>
    private void ActiveOnClick()
    {
        if(_curTitleInMsg == null)
        {
            return;
        }

        if (_curTitleInMsg.titleID != _selectTitleId)
        {
            GUIGlobalEventHandler.Instance().SetRoleTitleActive(_curTitleInMsg.titleID, true);
        }
        else
        {
            GUIGlobalEventHandler.Instance().SetRoleTitleActive(_curTitleInMsg.titleID, false);
        }
    }

    /// <summary>
    /// Handler for swipes. It is ignored while either page is still tweening, and at the first or
    /// last page. A right swipe goes to the previous page and a left swipe to the next.
    /// </summary>
    private void OnSlider(RoleTitleFingerJudge.Direction drc)
    {
        //检测动画
        TweenPosition pos = _accessor.usePage.GetComponent<TweenPosition>();
        if (pos != null && pos.enabled)
        {
            return;
        }

        pos = _accessor.unUsePage.GetComponent<TweenPosition>();
        if (pos != null && pos.enabled)
        {
            return;
        }

        if (drc == RoleTitleFingerJudge.Direction.right && curPageIndex - 1 < 0)
        {
            return;
        }

        if (drc == RoleTitleFingerJudge.Direction.left && curPageIndex + 1 >= maxPages)
        {
            return;
        }

        if (drc == RoleTitleFingerJudge.Direction.right)
        {
            curPageIndex--;
        }
        else
        {
            curPageIndex++;
        }

        // The hidden page is filled, then the two references swap so that it becomes usePage.
        // RefreshItems must come after the swap because it binds server data to usePage only.
        SetPageContent(_accessor.unUsePage, curPageIndex);

        //交换显示页面
        RoleTitlePage swap = _accessor.unUsePage;

        _accessor.unUsePage = _accessor.usePage;

        _accessor.usePage = swap;

        RefreshItems();

        //横动画
        if (drc == RoleTitleFingerJudge.Direction.left)
        {
            pos = TweenPosition.Begin(_accessor.usePage.gameObject, 0.5f, Vector3.zero);
            pos.from = new Vector3(IntervalWidth, 0, 0);
            TweenAlpha.Begin(_accessor.usePage.gameObject,0.25f,1f);
            pos = TweenPosition.Begin(_accessor.unUsePage.gameObject, 0.5f, new Vector3(-IntervalWidth, 0, 0));
            pos.from = Vector3.zero;
            TweenAlpha.Begin(_accessor.unUsePage.gameObject, 0.25f, 0f);
        }
        else
        {
            pos = TweenPosition.Begin(_accessor.usePage.gameObject, 0.5f, Vector3.zero);
            pos.from = new Vector3(-IntervalWidth, 0, 0);
            TweenAlpha.Begin(_accessor.usePage.gameObject, 0.25f, 1f);
            pos = TweenPosition.Begin(_accessor.unUsePage.gameObject, 0.5f, new Vector3(IntervalWidth, 0, 0));
            pos.from = Vector3.zero;
            TweenAlpha.Begin(_accessor.unUsePage.gameObject, 0.25f, 0f);
        }

        _accessor.bar.SetSelect(curPageIndex);
    }
}
