/*
 * Runs the gold tree menu. InitMenuProc finds the GoldTreeAccessor on the UI object, subscribes to
 * the basic-info and success-animation events, then plays a starting effect. DestroyMenuProc
 * removes both subscriptions. OnGoldTreeBasicInfoToUI fills the panel from a server reply: layout,
 * cost and reward items, get-button state, duration text and recent records. PlaySuccessAnimation
 * plays the tree animation, a flash effect and a sound. The two click handlers forward to
 * GoldTreeManager and GUIGlobalEventHandler.
 */
using System;
using UnityEngine;

public class GoldTreeUI : UILogicBase<GoldTreeUI>
{
    #region Logic

    /// <summary>
    /// Cached by InitMenuProc. Both event handlers return early while it is null.
    /// </summary>
    private GoldTreeAccessor _accessor;        //Accessor

    /// <summary>
    /// 构造
    /// </summary>
    public GoldTreeUI()
    {
    }

    /// <summary>
    /// Init
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        // Looked up only when not already cached, so a repeated init keeps the first accessor.
        if (_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<GoldTreeAccessor>();
        }

        //Hook
        GUIGlobalEvent.Instance().OnGoldTreeBasicInfoToUIDeleagate += OnGoldTreeBasicInfoToUI;

        GUIGlobalEvent.Instance().OnGoldTreeSuccessAnimationDelegate += PlaySuccessAnimation;

        // Init reads _accessor.transform, so it must run after the lookup above.
        Init();
    }

    protected override void DestroyMenuProc()
    {
        //Hook

        GUIGlobalEvent.Instance().OnGoldTreeBasicInfoToUIDeleagate -= OnGoldTreeBasicInfoToUI;

        GUIGlobalEvent.Instance().OnGoldTreeSuccessAnimationDelegate -= PlaySuccessAnimation;

        base.DestroyMenuProc();
    }

    /// <summary>
    /// 请求打开摇钱树基本信息事件
    /// </summary>
    /// <param name="basicInfo"></param>
    private void OnGoldTreeBasicInfoToUI(GCMobileGetGoldTreeInfoRst basicInfo)
    {
        if (_accessor == null)
            return;

        // A non-zero goldTreeID selects the available layout. Zero shows the unavailable layout
        // with the get button disabled.
        if (basicInfo.goldTreeID != 0) //如果活动已经临近
        {
            _accessor.Canbe.SetActive(true);
            _accessor.NotCanbe.SetActive(false);

            ItemConfig costItem = ItemConfigManager.Instance().GetItemConfigFromCSV(basicInfo.costItemID);
            // A missing cost or reward item config returns from the whole method. The button, time
            // text and record rows are then not refreshed.
            if (costItem == null)
                return;

            _accessor.CostSprite.spriteName = costItem.icon;
            _accessor.CostLabel.text = basicInfo.costItemNum.ToString();

            ItemConfig getItem = ItemConfigManager.Instance().GetItemConfigFromCSV(basicInfo.getItemID);
            if (getItem == null)
                return;

            string sprite = string.Empty;

            // Only these two reward IDs get an inline glyph. For any other ID the reward label is
            // set empty.
            if (basicInfo.getItemID == 65534)
                sprite = "\\ue999";
            else if (basicInfo.getItemID == 65529)
                sprite = "\\ue998";

            if (string.IsNullOrEmpty(sprite))
                _accessor.GetLabel.text = string.Empty;
            else
                _accessor.GetLabel.text = string.Format(GUIHelper.ParseStringTable(1050480), sprite, basicInfo.getItemNumMin, basicInfo.getItemNumMax);

            //根据请求过来的开启时间，更改摇钱树的开启状态

            bool isopen = IsInActivityTime(basicInfo.startTime, basicInfo.endTime);

            // The get button is enabled only while the current time lies within the start and end
            // times.
            _accessor.GetButton.isEnabled = isopen;

            if (isopen)
            {
                // The shown duration is endTime minus startTime. Example: 1 day 3 hours 0 minutes
                // appends only the day and hour parts, since zero parts are skipped and seconds
                // are never shown.
                TimeSpan ts = Helper.StandardTimeToDateTime(basicInfo.endTime) - Helper.StandardTimeToDateTime(basicInfo.startTime);

                string sss = GUIHelper.ParseStringTable(1050481);

                if (ts.Days > 0)
                {
                    sss += ts.Days.ToString() + GUIHelper.ParseStringTable(1050206);
                }

                if (ts.Hours > 0)
                {
                    sss += ts.Hours.ToString() + GUIHelper.ParseStringTable(1050482);
                }

                if (ts.Minutes > 0)
                {
                    sss += ts.Minutes.ToString() + GUIHelper.ParseStringTable(1050483);
                }

                _accessor.LeftTimeLabel.text = sss;
            }
            else
                _accessor.LeftTimeLabel.text = GUIHelper.ParseStringTable(1050484);
        }
        else
        {
            _accessor.Canbe.SetActive(false);
            _accessor.NotCanbe.SetActive(true);
            _accessor.GetButton.isEnabled = false;

            _accessor.GetLabel.text = GUIHelper.ParseStringTable(1050485);
            _accessor.LeftTimeLabel.text = string.Empty;
        }

        //先把右边的已存在的数据初始化为空

        if (_accessor.rightItems != null)
        {
            // Clears every row first, so rows past the new record count don't keep earlier text.
            for (int i = 0; i < _accessor.rightItems.Count; i++)
            {
                GoldTreeRightItemMono item = _accessor.rightItems[i];

                if (item != null)
                {
                    item.NameLabel.text = string.Empty;
                    item.TextLabel.text = string.Empty;
                    item.GemLabel.text = string.Empty;
                }
            }

            //再更改右边的数据

            for (int i = 0; i < _accessor.rightItems.Count; i++)
            {
                // Stops at the shorter of rows and records. A null or nameless record leaves its
                // row blank.
                if (i >= basicInfo.records.Length)
                    break;

                if (basicInfo.records[i] == null || string.IsNullOrEmpty(basicInfo.records[i].roleName))
                    continue;

                GoldTreeRightItemMono item = _accessor.rightItems[i];

                if (null != item)
                {
                    item.NameLabel.text = basicInfo.records[i].roleName + GUIHelper.ParseStringTable(1050486);
                    item.TextLabel.text = string.Empty;

                    string sprite = string.Empty;

                    if (basicInfo.records[i].getItemID == 65534)
                        sprite = "\\ue999";
                    else if (basicInfo.records[i].getItemID == 65529)
                        sprite = "\\ue998";

                    // Cost and reward counts are each wrapped in a colour tag from GetColor and
                    // closed with [-]. Both are followed by the glyph chosen from that record's
                    // getItemID.
                    string ss = GetColor(basicInfo.records[i].costItemNum) + basicInfo.records[i].costItemNum.ToString() + "[-]" + sprite;

                    ss += GUIHelper.ParseStringTable(1050487) + GetColor(basicInfo.records[i].getItemNum) + basicInfo.records[i].getItemNum.ToString() + "[-]" + sprite;

                    item.GemLabel.text = ss;
                }
            }
        }
    }

    /// <summary>
    /// 获取文字颜色
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public string GetColor(uint count)
    {
        // Maps a count to an NGUI colour tag in four bands: 0–400, 401–999, 1000–3000 and above
        // 3000. Example: 500 gets the second tag.
        if (count >= 0 && count <= 400)
        {
            return "[2fff2d]";
        }
        else if (count >= 401 && count <= 999)
        {
            return "[2fa0ff]";
        }
        else if (count >= 1000 && count <= 3000)
        {
            return "[7901ff]";
        }
        else if (count > 3000)
        {
            return "[ff9501]";
        }

        return "[ffffff]";
    }
    #endregion

    #region UI Callback

    /// <summary>
    /// 关闭点击
    /// </summary>
    private void CloseOnClick()
    {
        GoldTreeManager.Instance().OnExit();
    }

    /// <summary>
    /// 获取按钮
    /// </summary>
    private void GetButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGoldTreeClickEvent();
    }

    #endregion

    #region 特效

    /// <summary>
    /// 播放初始icon
    /// </summary>
    private void Init() 
    {
        // Plays the star effect under the accessor's transform, scaled by 120, at a fixed local
        // offset.
        GameObject vfx = GUIHelper.PlayVFXByName("ui_star01",_accessor.transform,Vector3.one * 120, new Vector3(-101.73f, 117.2f, 0));
    }

    /// <summary>
    /// 播放成功动画
    /// </summary>
    private void PlaySuccessAnimation()
    {
        if(_accessor != null) 
        {
            if(_accessor.animation != null) 
            {
                // Stops all clips and cuts straight to the success clip, then queues the idle clip
                // to start once that clip completes.
                _accessor.animation.CrossFade("GoldTree",0f,PlayMode.StopAll);
                _accessor.animation.CrossFadeQueued("GoldTree_idle",0f,QueueMode.CompleteOthers);

                GameObject vfx = GUIHelper.PlayVFXByName("ui_flash_17", _accessor.transform, Vector3.one * 250, Vector3.zero);

                // Replaces the zero position passed to PlayVFXByName with a fixed offset.
                vfx.transform.localPosition = new Vector3(-110,90,0);

                GUISFXHelper.PlaySFX(E_SfxType.yaoqianshu);
            }
        }
    }
    #endregion

    #region 内部

    /// <summary>
    /// 是否在活动时间内
    /// </summary>
    /// <param name="ustartTime"></param>
    /// <param name="uendTime"></param>
    /// <returns></returns>
    private bool IsInActivityTime(UInt64 ustartTime,UInt64 uendTime) 
    {
        // Both bounds are inclusive; a current time equal to the end time still counts as open.
        DateTime stime = Helper.StandardTimeToDateTime((uint)ustartTime);
        DateTime etime = Helper.StandardTimeToDateTime((uint)uendTime);
        DateTime ctime = GameInfo.Instance().CurrentTime;

        return ctime >= stime && ctime <= etime;
    }

    #endregion

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuGoldTree;
        }
    }
}
