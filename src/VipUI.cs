/*
 * Drives the VIP menu: while it is open it listens on three global events, one for the recharge
 * progress bar, one for redrawing a single VIP level's badge, description, one-time and daily
 * reward boxes and price rows, and one for filling a popup with item tiles. Button handlers mostly
 * forward requests to GUIGlobalEventHandler rather than changing VIP state themselves. State that
 * persists across refreshes is the accessor found at init, a cached level badge, two ring effects
 * that are created once and then toggled, and a list of popup tiles reused by index. InitMenuProc
 * must run before any event fires, and DestroyMenuProc undoes its subscriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class VipUI : UILogicBase<VipUI>
{
    /// <summary>
    /// Looked up once from uiCtrlObj in InitMenuProc; the event handlers dereference it without a
    /// null check, so they depend on init having run first.
    /// </summary>
    private VipUIAccessor _accessor = null;

    /// <summary>
    /// Created on the first detail refresh and afterwards only re-levelled, so paging between
    /// levels never stacks extra badges under TopLevelGo.
    /// </summary>
    private VipImage _VipImageCache = null;

    /// <summary>
    /// Ring effects for the one-time and daily boxes; each is spawned the first time its box is
    /// claimable and only shown or hidden after that.
    /// </summary>
    GameObject normalVfx;
    GameObject dailyVfx;
    /// <summary>
    /// Base setup runs first, then the three delegates are hooked; each += here is matched by a -=
    /// in DestroyMenuProc, without which the handlers would still be called after the menu is gone.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (_accessor == null)
        {
            _accessor =this.uiCtrlObj.GetComponent<VipUIAccessor>();
        }

        GUIGlobalEvent.Instance().OnRefreshVipBasicInfoDelegate += OnRefreshVipBasicInfo;
        GUIGlobalEvent.Instance().OnRefreshVipDetailDelegate += OnRefreshVipDetailInfo;
        GUIGlobalEvent.Instance().OnSetSecondVipInfoDelegate += SetSecondVipInfo;
        UIPanel panel = _accessor.GetComponent<UIPanel>();
        // The accessor's panel renders from the Hyperlink slot of the menu render queue.
        GUIHelper.SetRenderQueue(panel, GUIMenuConfig.E_RenderQueueStartAt.Hyperlink);
        
    }
    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnRefreshVipBasicInfoDelegate -= OnRefreshVipBasicInfo;
        GUIGlobalEvent.Instance().OnRefreshVipDetailDelegate -= OnRefreshVipDetailInfo;
        GUIGlobalEvent.Instance().OnSetSecondVipInfoDelegate -= SetSecondVipInfo;
        // Empties the popup tile list after the subscriptions are removed.
        Reset();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuVip; }
    }

    /// <summary>
    /// Shows recharge progress as "now/max" and the same ratio on the slider, e.g. 250 and 1000
    /// give "250/1000" and 0.25.
    /// </summary>
    void OnRefreshVipBasicInfo(uint nowRecharge, uint maxRecharge,  string des,bool IsMaxLv,uint nowLv,uint nextLv)
    {
        _accessor.UpgradeDesLabel.text = des;
        _accessor.VipProgressLabel.text = string.Format("{0}/{1}", nowRecharge, maxRecharge);
        _accessor.VipSlider.value = (float)nowRecharge / (float)maxRecharge;
    }

    /// <summary>
    /// levelIdx is the level being viewed, which can differ from VipManager.VipLevel, the level
    /// actually reached. Steps run in order: badge, description, gift lookups, reward data on the
    /// boxes, box states, then prices; an early return partway leaves everything after it as the
    /// previous call set it.
    /// </summary>
    void OnRefreshVipDetailInfo(int levelIdx, uint getReward, uint getDailyReward, int dailyStartVip)
    {
        if (_VipImageCache == null)
        {
            _VipImageCache = VipManager.Instance().CreateVipImage(_accessor.TopLevelGo, (uint)levelIdx, UIWidget.Pivot.Center, 10,VipImage.Type.vip);
        }
        else
        {
            _VipImageCache.ChangeVipLevel((uint)levelIdx);
        }

        // The description holds two halves joined by "%%%%%", e.g. "A%%%%%B" gives "A" on the left
        // and "B" on the right; any other part count clears both labels, and an empty description
        // leaves them untouched.
        string des = VipPlusConfigManager.Instance().GetStringData(VipPlusConfig.Type.VipDes, levelIdx);
        if (!string.IsNullOrEmpty(des))
        {
            string[] descList = des.Split(new string[]{"%%%%%"},System.StringSplitOptions.None);
            if (descList.Length == 2)
            {
                _accessor.DownLeftDesLabel.text = descList[0];
                _accessor.DownRightDesLabel.text = descList[1];
                if(LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
                {
                   // With English text the right label is placed directly beneath the left one,
                   // offset by the left label's height.
                   _accessor.DownRightDesLabel.transform.localPosition = new Vector3(0, -_accessor.DownLeftDesLabel.height, 0); 
                }                
            }
            else
            {
                _accessor.DownLeftDesLabel.text = string.Empty;
                _accessor.DownRightDesLabel.text = string.Empty;
            }
        }


        // Each level names two gift ids in VipPlusConfig: one for the one-time reward and one for
        // the daily reward.
        int onceId = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.DisposableGift, levelIdx);
        int dailyId = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EverydayGift, levelIdx);

        System.Collections.Generic.Dictionary<int,int> onceItems = VipGiftConfigManager.Instance().GetDataById(onceId);
        // If either gift has no item list, the method stops here, so box sprites, press listeners
        // and price rows keep their previous level's state.
        if(null == onceItems)
        {
            return;
        }

        System.Collections.Generic.Dictionary<int, int> dailyItems = VipGiftConfigManager.Instance().GetDataById(dailyId);
        if (null == dailyItems)
        {
            return;
        }



        // The item list and the job-specific item id are stored on each box object so
        // AwardBtnPress can build its tooltip from the pressed object alone.
        VipUIReward onceReward = _accessor.RewardSprite.GetComponent<VipUIReward>();
        if (onceReward != null)
        {
            onceReward.items = onceItems;
            onceReward.jobReward = VipGiftConfigManager.Instance().GetJobDataById(onceId, (E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        }

        VipUIReward dailyReward = _accessor.DailyRewardSprite.GetComponent<VipUIReward>();
        if (dailyReward != null)
        {
            dailyReward.items = dailyItems;
            dailyReward.jobReward = VipGiftConfigManager.Instance().GetJobDataById(dailyId,(E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        }
        


        // One-time box has three states: level not reached gives closed and grey; reached and
        // already claimed (per IsGet on levelIdx and getReward) gives empty and grey; reached and
        // unclaimed gives open, white, tip marker and ring effect. The two grey states show a
        // tooltip on press.
        bool enableOnce = VipManager.Instance().VipLevel >= levelIdx;
        if (enableOnce)
        {

            bool gotOnce = VipManager.Instance().IsGet(levelIdx, getReward);
            if (gotOnce)
            {
                _accessor.RewardSpriteTip.enabled = false;
                _accessor.RewardSprite.spriteName = "onlyRewardBoxEmpty";
                UIEventListener.Get(_accessor.RewardSprite.gameObject).onPress = AwardBtnPress;
                if (normalVfx != null)
                {
                    normalVfx.SetActive(false);
                }
                _accessor.OnceTejiaPrice.text = string.Empty;
                _accessor.RewardSprite.color = new Color(0.5f, 0.5f, 0.5f);
            }
            else
            {
                _accessor.RewardSpriteTip.enabled = true;
                _accessor.RewardSprite.spriteName = "onlyRewardBoxOpen";
                _accessor.RewardSprite.color = new Color(1f, 1f, 1f);
                // The claimable state drops the press tooltip.
                UIEventListener.Get(_accessor.RewardSprite.gameObject).onPress = null;
                if (normalVfx != null)
                {
                    normalVfx.SetActive(true);
                }
                else
                {
                    // First claimable refresh creates the ring under the box sprite; later
                    // refreshes only toggle it through SetActive above.
                    normalVfx = GUIHelper.PlayVFXByName("ui_star_ring", _accessor.RewardSprite.transform, new Vector3(150, 150, 150), new Vector3(-3, 4, 0), float.MaxValue);
                    ParticleSystem ps = normalVfx.GetComponentInChildren<ParticleSystem>(); // used for eye catch effect
                    if(null!=ps)
                    {
                        // The ring's particle material is replaced by a copy of the loaded
                        // material with its shader swapped, so the change does not touch the
                        // loaded asset.
                        ps.renderer.material = Instantiate(Resources.Load("texture/ui_ring_0014")) as Material;
                        ps.renderer.material.shader=Shader.Find("Particles/AdditiveNGUI_Top");
                    }
                }
            }
        }
        else
        {
            _accessor.RewardSpriteTip.enabled = false;
            _accessor.RewardSprite.spriteName = "onlyRewardBoxClose";
            UIEventListener.Get(_accessor.RewardSprite.gameObject).onPress = AwardBtnPress;
            if (normalVfx != null)
            {
                normalVfx.SetActive(false);
            }
            _accessor.OnceTejiaPrice.text = string.Empty;
            _accessor.RewardSprite.color = new Color(0.5f, 0.5f, 0.5f);
        }

        // Daily box also needs levelIdx to reach dailyStartVip, e.g. with dailyStartVip 3 and
        // VipLevel 5, viewing level 2 enables the one-time box but leaves the daily box closed.
        bool enableDaily = VipManager.Instance().VipLevel >= levelIdx && levelIdx >= dailyStartVip;
        if (enableDaily)
        {
            bool gotDaily = VipManager.Instance().IsGet(levelIdx,getDailyReward);
            if (gotDaily)
            {
                _accessor.DailyRewardSpriteTip.enabled = false;
                _accessor.DailyRewardSprite.spriteName = "dailyRewardBoxEmpty";
                UIEventListener.Get(_accessor.DailyRewardSprite.gameObject).onPress = AwardBtnPress;
                if (dailyVfx != null)
                {
                    dailyVfx.SetActive(false);
                }
                _accessor.DailyTejiaPrice.text = string.Empty;
                _accessor.DailyRewardSprite.color = new Color(0.5f, 0.5f, 0.5f);
            }
            else
            {
                _accessor.DailyRewardSpriteTip.enabled = true;
                _accessor.DailyRewardSprite.spriteName = "dailyRewardBoxOpen";
                _accessor.DailyRewardSprite.color = new Color(1f, 1f, 1f);
                UIEventListener.Get(_accessor.DailyRewardSprite.gameObject).onPress = null;
                if (dailyVfx != null)
                {
                    dailyVfx.SetActive(true);
                }
                else
                {
                    dailyVfx = GUIHelper.PlayVFXByName("ui_star_ring", _accessor.DailyRewardSprite.transform, new Vector3(150, 150, 150), new Vector3(-3, 4, 0), float.MaxValue);
                    ParticleSystem ps = dailyVfx.GetComponentInChildren<ParticleSystem>(); // used for eye catch effect
                    if (null != ps)
                    {
                        ps.renderer.material = Instantiate(Resources.Load("texture/ui_ring_0014")) as Material;
                        ps.renderer.material.shader = Shader.Find("Particles/AdditiveNGUI_Top");
                    }
                }
            }

        }
        else
        {
            _accessor.DailyRewardSpriteTip.enabled = false;
            _accessor.DailyRewardSprite.spriteName = "dailyRewardBoxClose";
            UIEventListener.Get(_accessor.DailyRewardSprite.gameObject).onPress = AwardBtnPress;
            if (dailyVfx != null)
            {
                dailyVfx.SetActive(false);
            }
            _accessor.DailyTejiaPrice.text = string.Empty;
            _accessor.DailyRewardSprite.color = new Color(0.5f, 0.5f, 0.5f);
        }

        

        // Price rows use the full gift config rather than the item list, and are only reached when
        // both item lists were found.
        VipGiftConfig onceConfig = VipGiftConfigManager.Instance().GetData(onceId);
        SetPriceDetail(onceConfig, _accessor.OnceTejiaText, _accessor.OnceYuanjiaText, _accessor.OnceTejiaPrice, _accessor.OnceYuanjiaPrice, _accessor.OnceDeletePrice, _accessor.OnceIconS);

        VipGiftConfig dailyConfig = VipGiftConfigManager.Instance().GetData(dailyId);
        SetPriceDetail(dailyConfig, _accessor.DailyTejiaText, _accessor.DailyYuanjiaText, _accessor.DailyTejiaPrice, _accessor.DailyYuanjiaPrice, _accessor.DailyDeletePrice, _accessor.DailyIcons);
    }

    /// <summary>
    /// Hides the whole row when there is no config or when RegularPrice and Item_num are both zero
    /// or below. Otherwise Item_num goes in tejiaPrice, RegularPrice in yuanjiaPrice, and
    /// deleteLine gets one dash per digit of RegularPrice, e.g. 980 gives "---".
    /// </summary>
    void SetPriceDetail(VipGiftConfig cfg, UILabel tejiaText, UILabel yuanjiaText, UILabel tejiaPrice, UILabel yuanjiaPrice, UILabel deleteLine, UISprite icon)
    {
        if (cfg == null || (cfg.RegularPrice <= 0 && cfg.RegularPrice <= 0 && cfg.Item_num<=0))
        {
            tejiaText.text = string.Empty;
            yuanjiaText.text = string.Empty;
            tejiaPrice.text = string.Empty;
            yuanjiaPrice.text = string.Empty;
            deleteLine.text = string.Empty;
            icon.enabled = false;
        }
        else
        {
            string deleteStr = string.Empty;
            for (int idx = 0; idx < cfg.RegularPrice.ToString().Length; idx++)
            {
                deleteStr += "-";
            }
            tejiaText.text = GUIHelper.ParseStringTable(1050979);
            yuanjiaText.text = GUIHelper.ParseStringTable(1050997);

            tejiaPrice.text = cfg.Item_num.ToString();
            yuanjiaPrice.text = cfg.RegularPrice.ToString();
            deleteLine.text = deleteStr;

            icon.enabled = true;
            // Only these two Consumption_item values have an icon sprite; any other value hides
            // the icon while the prices stay visible.
            if (cfg.Consumption_item == 65529)
            {
                icon.spriteName = "ue998";
            }
            else if (cfg.Consumption_item == 65534)
            {
                icon.spriteName = "ue999";
            }
            else
            {
                icon.enabled = false;
            }
        }
    }

    /// <summary>
    /// Calls VipManager.OnExit before asking the global handler for the recharge view.
    /// </summary>
    private void ChargeOnClick()
    {
        VipManager.Instance().OnExit();
        GUIGlobalEventHandler.Instance().SetRechargeVip();
    }

    void CloseOnClick()
    {
        GUIGlobalEventHandler.Instance().SetCloseVipUI();
    }



    /// <summary>
    /// Opens the popup and its blocker and hides every cached tile before anything else, so an
    /// unknown gift id, an empty item list or a missing config returns with the popup open and
    /// empty. The button's enabled state is set only when the method runs to the end.
    /// </summary>
    void SetSecondVipInfo(string title,int itemId,bool state)
    {
        _accessor.SecondUI.SetActive(true);
        _accessor.SecondBlock.SetActive(true);
        _accessor.SecondUITitleLabel.text = title;

        for (int i = 0; i < _scdCache.Count;i++ )
        {
            _scdCache[i].gameObject.SetActive(false);
        }

        System.Collections.Generic.Dictionary<int, int> item = VipGiftConfigManager.Instance().GetDataById(itemId);
        if (null == item || item.Count==0)
        {
            return;
        }

        VipGiftConfig cfg = VipGiftConfigManager.Instance().GetData(itemId);
        if (null == cfg)
        {
            return;
        }

        int jobId = VipGiftConfigManager.Instance().GetJobDataById(itemId,(E_JOB_TYPE)(MyPlayerInfo.Instance().JobType));

        // The job item is added to this local copy with count 1, not to the dictionary returned by
        // the config manager; if the gift already lists that id, its count becomes 1.
        System.Collections.Generic.Dictionary<int, int> items = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> kvp in item)
        {
            items[kvp.Key] = kvp.Value;
        }

        //build job item
        items[jobId] = 1;

        // Counts tiles actually shown; items without an ItemConfig are skipped without using an
        // index, so tiles stay contiguous.
        int index = 0;

        // process price
        if (cfg.Consumption_item <= 0)
        {
            // With no consumption item the price panel is hidden and the button gets a different
            // string table entry than in the priced case.
            _accessor.SecondUIPrice.SetActive(false);
            _accessor.LabelGetItemButton.text = GUIHelper.ParseStringTable(1050980);
        }
        else if (cfg.Consumption_item == 65529 || cfg.Consumption_item == 65534)
        {
            // For the two known consumption items the price panel shows Item_num with the matching
            // icon; any other positive value leaves the price panel and button label as they were.
            _accessor.SecondUIPrice.SetActive(true);
            _accessor.LabelGetItemButton.text = GUIHelper.ParseStringTable(1050491);
            _accessor.ItemPriceLabel.text =cfg.Item_num.ToString();
            if (cfg.Consumption_item == 65529)
            {
                _accessor.ScdItemIconSprite.spriteName = "ue998";
            }
            else if (cfg.Consumption_item == 65534)
            {
                _accessor.ScdItemIconSprite.spriteName = "ue999";
            }
            else
            {
                _accessor.ScdItemIconSprite.enabled = false;
            }
        }

        foreach (KeyValuePair<int, int> kvp in items)
        {
            ItemConfig cfgg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)kvp.Key);
            if (null == cfgg)
            {
                continue;
            }
            VipUIItemTip itemTip = null;
            // CreateScdItem appends to _scdCache, so cache position and index stay aligned and
            // existing tiles are reused before new ones are cloned.
            if (index < _scdCache.Count && null != _scdCache[index])
            {
                itemTip = _scdCache[index];
            }
            else
            {
                itemTip = CreateScdItem();
            }

            if (null == itemTip)
            {
                continue;
            }
            itemTip.gameObject.SetActive(true);
            GUIHelper.FormatEquipView(itemTip.iconSprite, cfgg, itemTip.qualitySprite);
            itemTip.numLabel.text = kvp.Value.ToString();
            itemTip.nameLabel.text = GUIHelper.GetItemName(cfgg);
            // Tiles sit 100 units apart along x, e.g. three items land at 0, 100 and 200.
            itemTip.transform.localPosition = new Vector3(index * 100f, 0, 0);

            // Each tile shows item details on press in the shared itemTipRoot, which
            // OnPressMeEvent moves under the pressed tile.
            PressShowItemInfo sctr = PressShowItemInfo.Get(itemTip.gameObject, _accessor.itemTipRoot, cfgg, itemTip.GetComponent<Collider>(), new Vector2(170, 0), 20);
            if (sctr != null)
            {
                sctr.OnPressMeEvent = OnPressMeEvent;
            }



            index++;
        }

        // Runs after every tile is placed and activated.
        AutoPos ap = _accessor.scdViewpTemplateParent.GetComponent<AutoPos>();
        if (ap != null)
        {
            ap.Excute();
        }
        if (state)
        {
            _accessor.GetItemButton.isEnabled = true;
        }
        else
        {
            _accessor.GetItemButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Popup tiles in display order; the list only grows here, and Reset empties it.
    /// </summary>
    List<VipUIItemTip> _scdCache=new List<VipUIItemTip>();
    /// <summary>
    /// Clones the template under scdViewpTemplateParent with an identity local transform and
    /// activates the clone, since the accessor hides the template at Start. Returns null when the
    /// template or parent is missing or the clone has no VipUIItemTip; only clones with the
    /// component are cached.
    /// </summary>
    VipUIItemTip CreateScdItem()
    {
        if (null == _accessor.scdViewTemplate || null == _accessor.scdViewpTemplateParent)
        {
            return null;
        }

        GameObject go = GameObject.Instantiate(_accessor.scdViewTemplate.gameObject) as GameObject;
        if (go == null)
        {
            return null;
        }

        go.SetActive(true);
        go.transform.parent = _accessor.scdViewpTemplateParent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        VipUIItemTip script = go.GetComponent<VipUIItemTip>();
        if (null != script)
        {
            _scdCache.Add(script);
        }
        return script;
    }

    /// <summary>
    /// Asks for the popup with false for the one-time reward; DailyRewardOnClick passes true.
    /// </summary>
    void OnceRewardOnClick()
    {
        GUIGlobalEventHandler.Instance().SetOpenVipSencondView(false);
    }

    void DailyRewardOnClick()
    {
        GUIGlobalEventHandler.Instance().SetOpenVipSencondView(true);
    }

    void CloseSecondOnClick()
    {
        _accessor.SecondUI.SetActive(false);
        _accessor.SecondBlock.SetActive(false);
    }

    /// <summary>
    /// Requests the claim, then closes the popup and blocker.
    /// </summary>
    void GetRewardOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGetVipReward();
        _accessor.SecondUI.SetActive(false);
        _accessor.SecondBlock.SetActive(false);
    }

    /// <summary>
    /// Arrow handlers only request the previous or next level; the redraw happens when the detail
    /// event fires back.
    /// </summary>
    void LeftArrowOnClick()
    {
        GUIGlobalEventHandler.Instance().SetPreviousVipShow();     
    }

    void RightArrowOnClick()
    {
        GUIGlobalEventHandler.Instance().SetNextVipShow();
    }

    /// <summary>
    /// Wraps the config of each known item id in a SimpleUIItem, skipping ids without a config; the
    /// counts are not used.
    /// </summary>
    SimpleUIItem[] GenItems(System.Collections.Generic.Dictionary<int, int> ids)
    {
        System.Collections.Generic.List<SimpleUIItem> items = new List<SimpleUIItem>();
        foreach (KeyValuePair<int,int> kvp in ids)
        {
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)kvp.Key);
            if (null == cfg)
            {
                continue;
            }
            SimpleUIItem item = new SimpleUIItem();
            item.Cfg = cfg;
            items.Add(item);
        }
        return items.ToArray();
    }

    /// <summary>
    /// Press shows the tooltip above the box and release hides it. The tooltip list copies the
    /// box's items without any 65534 entry and adds the job item with count 1; the tip root is
    /// placed at the box's world position, then raised 150 local units.
    /// </summary>
    void AwardBtnPress(GameObject go, bool state)
    {
        if (_accessor.tipRoot == null)
        {
            return;
        }

        VipUIReward reward = go.GetComponent<VipUIReward>();
        
        if (reward == null)
        {
            return;
        }

        if(null==reward.items)
        {
            return;
        }

        System.Collections.Generic.Dictionary<int,int> items = new Dictionary<int,int>();
        foreach (KeyValuePair<int,int> kvp in reward.items)
        {
            if (kvp.Key == 65534)
            {
                continue;
            }
            items[kvp.Key] = kvp.Value;
        }

        items[reward.jobReward] = 1;

        if (state)
        {
            _accessor.tipRoot.gameObject.SetActive(true);
            _accessor.tipRoot.transform.position = go.transform.position;
            _accessor.tipRoot.transform.localPosition += new Vector3(0f, 150f, 0f);
            _accessor.tipRoot.SetData( items);
        }
        else
        {
            _accessor.tipRoot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the single shared info panel under whichever popup tile was pressed and centres it
    /// there.
    /// </summary>
    void OnPressMeEvent(PressShowItemInfo obj)
    {
        _accessor.itemTipRoot.transform.parent = obj.transform;
        _accessor.itemTipRoot.transform.localPosition = Vector3.zero;
    }

    void Reset()
    {
        if (null != _scdCache)
        {
            _scdCache.Clear();
        }

    }
}
