/*
 * Fills the exchange panel from OpenActivityManager data each time the global refresh event fires;
 * the handler is hooked in InitMenuProc and unhooked in DestroyMenuProc. RefreshInfo first moves
 * every cached row off screen. For each exchange detail it then reuses the row whose activityId
 * matches, or clones a new one from the accessor's template, shows it, and fills its source slots,
 * target slots, button and label. Rows stay in _cacheConvertItems between refreshes, matched by
 * activityId, so a row keeps the vertical slot it was created in. Pressing a row's button sends
 * its activityId to GUIGlobalEventHandler.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ExchangeInMainUI : UILogicBase<ExchangeInMainUI>
{
    #region Inherit

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuExchangeInMainUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<ExchangeInMainUIAccessor>();
        }

        GUIGlobalEvent.Instance().OnRefreshExchangeInMainUIInfoDeleaget += RefreshInfo;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshExchangeInMainUIInfoDeleaget -= RefreshInfo;
        ClearData();
        base.DestroyMenuProc();
    }

    #endregion

    /// <summary>
    /// Vertical distance between rows; row n, counted in creation order, sits at y = -124 * n.
    /// </summary>
    const float IntervalHeight = 124f;
    /// <summary>
    /// Horizontal distance between source slots; slot j sits at x = 72 * j, so slot 2 lands at 144.
    /// </summary>
    const float IntervalItem = 72f;

    public ExchangeInMainUIAccessor _accessor;

    // 缓存创建出来的Item
    List<OpenActivityConvertItem> _cacheConvertItems;

    /// <summary>
    /// Dropping the cache on destroy means the first refresh after the menu is initialised again
    /// starts with an empty list and clones new rows.
    /// </summary>
    void ClearData()
    {
        _cacheConvertItems = null;
    }

    void RefreshInfo(ushort activityTagId, List<OpenActivityManager.ConvertItemDetail> data)
    {
        // 数据问题，不刷新
        if (data == null) return;

        // 缓存容器还未创建，
        if (_cacheConvertItems == null)
        {
            _cacheConvertItems = new List<OpenActivityConvertItem>();
        }

        // all refers to the same list as _cacheConvertItems, so rows added below stay cached for
        // later refreshes.
        var all = _cacheConvertItems;

        // 先把缓存容器中的Item都隐藏到不可见区域
        HideAllItemMono(all);

        // 再在遍历，显示那些可以显示的部分
        for (int i = 0; i < data.Count; i++)
        {
            var convertItemDetail = data[i];

            // 逐个刷新转换项
            if (convertItemDetail == null)
                continue;

            // 用item的活动ID到all容器中查找。
            OpenActivityConvertItem outerConvertItemMono = null;

            // 遍历缓存
            if (all != null)
            {
                // Matching by activityId lets a refresh reuse the row built for the same activity
                // last time; a detail with a new id gets a fresh row.
                var find = all.Find(x => x.activityId == convertItemDetail.activityId);
                if (find != null)
                {
                    outerConvertItemMono = find;
                }
            }

            // 缓存容器中没找到，到原始模板里创建
            if (outerConvertItemMono == null)
            {
                // all.Count is the number of rows made so far, so it becomes the new row's index:
                // with two rows cached, the third is placed at y = -248.
                outerConvertItemMono = CreateConvertItem(all.Count, _accessor.ConvertTemplate, _accessor.ConvertTemplateParent );
                if (outerConvertItemMono != null)
                {
                    outerConvertItemMono.transform.name = convertItemDetail.activityId.ToString();

                    // 创建完成扔到缓存容器中
                    all.Add(outerConvertItemMono);
                }
            }

            // 还是空？ 跳过
            if (outerConvertItemMono == null)
            {
                // Returning here ends the whole refresh, so details after this one stay hidden.
                return;
            }

            // 设置活动ID
            outerConvertItemMono.activityId = convertItemDetail.activityId;

            // 显示出来
            ShowSingleItemMono( outerConvertItemMono );
            
            // 逐个设置转换项的Item
            for (int j = 0; j < outerConvertItemMono.FromItems.Count; j++)
            {
                DailyMissionItemDetail dmid = outerConvertItemMono.FromItems[j];

                // 没有必要继续
                if (dmid == null)
                    continue;

                // 需要填充
                if (j >= 0 && j < convertItemDetail.from.Count && convertItemDetail.from[j] != null && convertItemDetail.from[j].item != null)
                {
                    // Only filled source slots are repositioned; each is set at x = j * 72 inside
                    // its row.
                    dmid.transform.localPosition = new Vector3(j * IntervalItem, 0f, 0f);

                    OpenActivityManager.ConvertItemBase curConvertItem = convertItemDetail.from[j];

                    SetItemData(dmid, curConvertItem, outerConvertItemMono);


                    // For item id 65535 the label shows just the needed count. For any other item
                    // it shows owned/needed, e.g. 3/5 in red, which turns green once owned reaches
                    // needed.
                    if(convertItemDetail.from[j].item.id != 65535)
                    {
                        dmid.countLabel.text = string.Format("{0}/{1}", GUIHelper.FormatCoinStr(curConvertItem.ownNum),
                        GUIHelper.FormatCoinStr(curConvertItem.needNum));
                    dmid.countLabel.color = curConvertItem.ownNum >= curConvertItem.needNum ? Color.green : Color.red;
                    }
                    else
                        {
                        dmid.countLabel.text = GUIHelper.FormatCoinStr(curConvertItem.needNum);
                        dmid.countLabel.color = curConvertItem.ownNum >= curConvertItem.needNum ? Color.green : Color.red;
                    }
                }
                // 不需要填充
                else
                {
                    // Source slots beyond the detail's from list, or with no item, become
                    // placeholders. This hides the icon and clears any item left on the slot's
                    // press tip.
                    SetItemData(dmid, null, outerConvertItemMono);
            }
            }

            // 1个转换不可能拥有多个目标物
            for (int j = 0; j < outerConvertItemMono.ToItems.Count; j++)
            {
                DailyMissionItemDetail dmid = outerConvertItemMono.ToItems[j];

                // 没有必要继续
                if (dmid == null)
                    continue;

                OpenActivityManager.ConvertItemBase curConvertItem = j < convertItemDetail.to.Count ? convertItemDetail.to[j] : null;

                // 需要填充
                if (j >= 0 && j < convertItemDetail.to.Count && curConvertItem != null && curConvertItem.item != null)
                {
                    // Target slots without data are left untouched, so they keep what an earlier
                    // refresh wrote to them.
                    SetItemData(dmid, curConvertItem, outerConvertItemMono);

                    dmid.nameLabel.text = string.Empty;
                    dmid.countLabel.text = curConvertItem.needNum.ToString();
                    dmid.countLabel.color = Color.white;                 
                }
                // 不需要填充
                else
                {
                    // 目标物不需要隐藏操作            
                }
            }

            // 改变转换按钮的状态
            outerConvertItemMono.ConvertButton.isEnabled = convertItemDetail.CanbeGet;

            // Both strings get the remaining count maxCount - rcvCount and then maxCount: with
            // maxCount 5 and rcvCount 2 they receive 3 and 5. Only the string-table entry and the
            // white or gray colour differ between the branches.
            if (convertItemDetail.CanbeGet)
            {
                outerConvertItemMono.ConvertDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050591), 
                    convertItemDetail.maxCount - convertItemDetail.rcvCount, convertItemDetail.maxCount);
                outerConvertItemMono.ConvertDesLabel.color = Color.white;
            }
            else
            {
                outerConvertItemMono.ConvertDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050592),
                    convertItemDetail.maxCount - convertItemDetail.rcvCount, convertItemDetail.maxCount);
                outerConvertItemMono.ConvertDesLabel.color = Color.gray;
            }

            // 绑定转化事件
            outerConvertItemMono.callback = ClickConvertBt;
        }
    }
    
    // 隐藏所有Item
    void HideAllItemMono(List<OpenActivityConvertItem> all)
    {
        if (all == null)
            return;

        for (int i = 0; i < all.Count; i++)
        {
            OpenActivityConvertItem item = all[i];

            if(item != null)
            {
                Vector3 v = item.transform.localPosition;
                // Hiding moves the row to x 5000 while keeping its y. ShowSingleItemMono puts x
                // back to 0, so each row's creation-time y survives every refresh.
                item.transform.localPosition = new Vector3(5000, v.y, v.z);
            }
        }
    }

    void ShowSingleItemMono(OpenActivityConvertItem target)
    {
        if (target == null)
            return;

        Vector3 v = target.transform.localPosition;
        target.transform.localPosition = new Vector3(0, v.y, v.z);
    }

    /// <summary>
    /// Clones the template under the given parent with unit scale and no rotation, placed at the
    /// row index. It hides the template itself on every call and returns the clone's
    /// OpenActivityConvertItem, or null when the clone has none.
    /// </summary>
    public OpenActivityConvertItem CreateConvertItem(int index, GameObject ori, GameObject oriParent)
    {
        // 创建模板
        GameObject go = Instantiate(ori) as GameObject;

        if (go != null)
        {
            // 设置父类
            go.transform.parent = oriParent.transform;

            // 设置缩放
            go.transform.localScale = Vector3.one;

            // 设置旋转
            go.transform.localRotation = Quaternion.identity;

            // 设置位置
            go.transform.localPosition = new Vector3(0, -IntervalHeight * index, 0);

            // 隐藏模板
            GUIHelper.HideTransform(ori.transform);

            // 返回模板中的脚本
            OpenActivityConvertItem mono = go.GetComponent<OpenActivityConvertItem>();

            if (mono != null)
                return mono;
        }

        return null;
    }

    /// <summary>
    /// 格式化某个Item
    /// </summary>
    void SetItemData(DailyMissionItemDetail dmid, OpenActivityManager.ConvertItemBase data , OpenActivityConvertItem mono)
    {
        if (data != null)
        {
            {
                dmid.iconSprite.enabled = true;
                dmid.backgroundSprite.color = Color.white;
                dmid.qualitySprite.color = Color.white;

                var finalCfg = data.item;

                // 格式成正式的
                GUIHelper.FormatEquipView(dmid.iconSprite, finalCfg, dmid.qualitySprite, true);
                // The press tip shows the item config under the accessor's TipRoot; OnPressMeEvent
                // then moves TipRoot to the pressed slot's world position.
                PressShowItemInfo pressShowItemInfo = PressShowItemInfo.Get(dmid.gameObject, _accessor.TipRoot, finalCfg, dmid.GetComponent<Collider>(), new Vector2(170f, 0f), 7);

                if (pressShowItemInfo != null)
                {
                    pressShowItemInfo.OnPressMeEvent = OnPressMeEvent;
                }
            }
        }
        else
        {
            // 格式成一个占位符
            {
                dmid.iconSprite.enabled = false;
                dmid.qualitySprite.spriteName = "zhuangbeidi1hese";
                // Placeholder colours are fixed RGB values, 114/84/61 for the background and
                // 28/15/5 for the quality frame, each divided by 255 with full alpha.
                dmid.backgroundSprite.color = new Color(114f / 255f, 84f / 255f, 61f / 255f, 1f);
                dmid.qualitySprite.color = new Color(28f / 255f, 15f / 255f, 5f / 255f, 1f);

                PressShowItemInfo infoPress = dmid.gameObject.gameObject.GetComponent<PressShowItemInfo>();

                if (infoPress != null)
                {
                    // Only the item on an existing press tip is cleared; the component itself
                    // stays on the slot.
                    infoPress.item = null;
                }
            }
        }           
    }

    void OnPressMeEvent(PressShowItemInfo obj)
    {
        _accessor.TipRoot.transform.position = obj.transform.position;
    }

    void ClickConvertBt(ushort activityId)
    {
        // activityId comes from the row whose button was pressed, through
        // OpenActivityConvertItem.GetReard.
        GUIGlobalEventHandler.Instance().GetExchangeInMainReward(activityId);
    }

    void CloseBtnOnClick()
    {
        ExchangeInMainUIManager.Instance().OnExit();
    }
}
