/*
 * Shows one role title slot with its ownership tag, icon, effect and selection mark. The slot
 * draws only when it holds both a config (from SetCfg) and a server entry (from SetInfo) for the
 * same title id. Either call redraws once both match. Clicking the slot hands its server entry to
 * OnClickDelegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleTitleItem : MonoBehaviour
{
    /// <summary>
    /// Id of the bound title, set by both SetCfg and SetInfo. SetSelect compares against it, and
    /// callers use it to look up this slot's server entry.
    /// </summary>
    public int titleId;

    /// <summary>
    /// Server entry for this title; it is null until SetInfo runs, and a click passes it on as it
    /// stands.
    /// </summary>
    private TitleInMsg tim;

    private RoleTitleConfig rtc;

    public UILabel TagLabel;
    public UISprite TagSprite;
    public UISprite IconSprite;
    public UILabel NameLabel;
    public UISprite SelectSprite;
    public UIWidget widget;

    public Action<TitleInMsg> OnClickDelegate;

    //是否拥有
    private bool _own;

    public bool Own
    {
        get
        {
            return _own;
        }
        set
        {
            _own = value;
        }
    }

    /// <summary>
    /// Effect spawned by the last Refresh. It is hidden before a new one plays so that repeated
    /// redraws do not leave older effects visible.
    /// </summary>
    private GameObject _vfx;

    #region 公共方法
    public void SetInfo(TitleInMsg info)
    {
        titleId = info.titleID;
        tim = info;
        Refresh();
    }
    #endregion


    /// <summary>
    /// Shared by every item and loaded on the first Refresh that finds them null. Any item's
    /// OnDestroy clears them, so the next Refresh loads them again.
    /// </summary>
    static UIAtlas iconAtlas1 = null;
    static UIAtlas iconAtlas2 = null;
    #region 私有方法
    void OnDestroy()
    {
        iconAtlas1 = null;
        iconAtlas2 = null;
    }

    private void Refresh()
    {
        // Both halves must be present and name the same title. A server entry left over from an
        // earlier binding fails this id check, so nothing is redrawn.
        if (rtc == null || tim == null)
        {
            return;
        }
        if (rtc.id != tim.titleID)
        {
            return;
        }

        if (rtc.isHave)
        {
            TagLabel.enabled = true;
            TagSprite.enabled = true;

            widget.alpha = 1f;

            // The expiry type picks the tag text: 0 and 1 use fixed strings and 2 shows the
            // remaining time from the server entry. Any other value leaves the previous text.
            if (rtc.ExpiryDate_type == 0)
            {
                TagLabel.text = GUIHelper.ParseStringTable(1050957);
            }
            else if (rtc.ExpiryDate_type == 1)
            {
                TagLabel.text = GUIHelper.ParseStringTable(1051001);
            }
            else if (rtc.ExpiryDate_type == 2)
            {
                TagLabel.text = FormatTime(tim.endUTCTime);
            }
        }
        else
        {
            // Titles the config marks as not owned hide the tag, dim the whole widget and get a
            // grey icon.
            TagLabel.enabled = false;
            TagSprite.enabled = false;
            widget.alpha = 0.85f;
        }
        IconSprite.enabled =true;
        NameLabel.text = string.Empty;
        IconSprite.color = rtc.isHave ? Color.white : new Color(0.4352941f, 0.4352941f, 0.4352941f);
        List<RoleTitleConfig> list = RoleTitleConfigManager.Instance().Data;
        if (list == null)
        {
            return;
        }

        RoleTitleConfig cfg = list.Find((x) =>
        {
            return x.id == rtc.id;
        });

        if (cfg == null)
        {
            return;
        }
        // Both atlases are checked. If both hold the icon name, the second atlas wins; if neither
        // does, the sprite keeps its previous atlas and name.
        if (iconAtlas1 == null)
        {
            var atlgo = UIAtlasManager.Ins.GetAtlas("RoleTitleIconRef 1");
            if (atlgo != null)
            {
                iconAtlas1 = atlgo.GetComponent<UIAtlas>();
            }
        }
        if (iconAtlas2 == null)
        {
            var atlgo = UIAtlasManager.Ins.GetAtlas("RoleTitleIconRef 2");
            if (atlgo != null)
            {
                iconAtlas2 = atlgo.GetComponent<UIAtlas>();
            }
        }
        if (iconAtlas1 != null)
        {
            UISpriteData data = iconAtlas1.GetSprite(cfg.icon_ID);
            if (data != null)
            {
                IconSprite.atlas = iconAtlas1;
                IconSprite.spriteName = cfg.icon_ID;
            }
        }
        if (iconAtlas2 != null)
        {
            UISpriteData data = iconAtlas2.GetSprite(cfg.icon_ID);
            if (data != null)
            {
                IconSprite.atlas = iconAtlas2;
                IconSprite.spriteName = cfg.icon_ID;
            }
        }

        if (_vfx != null)
        {
            _vfx.SetActive(false);
        }

        _vfx = GUIHelper.PlayVFX(cfg.Effect_ID, transform, Vector3.one, Vector3.zero, 1f);

    }

    /// <summary>
    /// Divides by 3600 first, then by 60, and falls back to a fixed string. For 7300 the result is
    /// "2" plus the first suffix, for 150 it is "2" plus the second suffix, and for 59 it is the
    /// fallback text.
    /// </summary>
    private string FormatTime(uint time)
    {
        uint d = time / (60 * 60);
        if (d > 0)
        {
            return d.ToString() + GUIHelper.ParseStringTable(1050206);
        }

        d = time / (60);
        if (d > 0)
        {
            return d.ToString() + GUIHelper.ParseStringTable(1050208);
        }
        return GUIHelper.ParseStringTable(1051002);
    }

    /// <summary>
    /// Used when a page is filled: it binds the config and redraws, which has an effect only if the
    /// current server entry has the same id.
    /// </summary>
    public void SetCfg(RoleTitleConfig cfg)
    {
        titleId = cfg.id;
        rtc = cfg;

        Refresh();
    }

    /// <summary>
    /// Shows the selection mark only when this slot's id equals the given id.
    /// </summary>
    public void SetSelect(int selectId)
    {
        SelectSprite.gameObject.SetActive(titleId == selectId);
    }

    public void OnClick()
    {
        if (OnClickDelegate != null)
        {
            OnClickDelegate(tim);
        }
    }

    #endregion
}
