/*
 * Pops up a box showing the icon for a queue of title ids, one at a time. SetData copies the id
 * list and shows the icon of the first id that has a config. Closing drops the head of the list
 * and shows the next id until the list is empty. The go button clears the list, closes all menus
 * and opens the role title screen. The two icon atlases are cached in static fields shared by
 * every instance and reset when any instance is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleTitleBoxUI : UILogicBase<RoleTitleBoxUI>
{
    RoleTitleBoxAccessor _accessor;

    List<int> _cacheId;

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<RoleTitleBoxAccessor>();
        }

        //初始化层次及排序
        UIPanel panel = _accessor.GetComponent<UIPanel>();
        // Depth and render queue are set on every initialisation, not only when the accessor is
        // first found.
        GUIHelper.SetSepicelDepth(GetWinObj().transform, panel, 17);
        GUIHelper.SetRenderQueue(panel, GUIMenuConfig.E_RenderQueueStartAt.NewBie);

    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRoleTitleBox; }
    }

    // 被销毁的时候，清空缓存图集
    static UIAtlas iconAtlas1 = null;
    static UIAtlas iconAtlas2 = null;
    void OnDestroy()
    {
        iconAtlas1 = null;
        iconAtlas2 = null;
    }

    public void SetData(List<int> titleList)
    {
        // Copied so that closing can trim the queue without touching the caller's list.
        _cacheId = new List<int>(titleList);

        // 设置称号
        List<RoleTitleConfig> configs = RoleTitleConfigManager.Instance().Data;
        if (configs == null) return;

        for (int i = 0; i < titleList.Count; i++)
        {
            // The first id that has a config is shown and the loop stops; ids without a config are
            // skipped.
            RoleTitleConfig config = configs.Find(x => x.id == titleList[i]);
            if (config != null)
            {
                if (iconAtlas1 == null)
                {
                    UIAtlas obj1 = UIAtlasManager.Ins.GetAtlas("RoleTitleIconRef 1");
                    if (obj1 != null)
                    {
                        iconAtlas1 = obj1.GetComponent<UIAtlas>();
                    }
                }
                if (iconAtlas2 == null)
                {
                    UIAtlas obj2 = UIAtlasManager.Ins.GetAtlas("RoleTitleIconRef 2");
                    if (obj2 != null)
                    {
                        iconAtlas2 = obj2.GetComponent<UIAtlas>();
                    }
                }

                // The atlases are checked in order, so if both contain the icon, atlas 2 is
                // applied last and wins; if neither does, the sprite keeps its previous icon.
                if (iconAtlas1 != null)
                {
                    UISpriteData udata1 = iconAtlas1.GetSprite(config.icon_ID);
                    if (udata1 != null)
                    {
                        _accessor.IconSprite.atlas = iconAtlas1;
                        _accessor.IconSprite.spriteName = config.icon_ID;
                    }
                }

                if (iconAtlas2 != null)
                {
                    UISpriteData udata2 = iconAtlas2.GetSprite(config.icon_ID);
                    if (udata2 != null)
                    {
                        _accessor.IconSprite.atlas = iconAtlas2;
                        _accessor.IconSprite.spriteName = config.icon_ID;
                    }
                }

                break;
            }
        }
    }

    #region 事件回调

    void GotoBtnOnClick()
    {
        // Clearing the queue here means no further titles are shown after leaving for the title
        // screen.
        _cacheId = null;
        Hide(true);

        MenuPlatform.Ins.CloseAllMenu();
        CommonUIManager.Instance().OnEnter(E_COMMON_UI.ROLETITLE);
    }

    void CloseBtnOnClick()
    {
        // 如果缓存里面还有内容，再次刷新数据
        if (_cacheId != null && _cacheId.Count > 0)
        {
            // Removing the head makes the next id the head for SetData: with [5, 8], the first
            // close shows 8 and the second close hides the box.
            _cacheId.RemoveAt(0);
            if (_cacheId.Count == 0)
            {
                Hide(true);
            }
            else
            {
                SetData(_cacheId);
            }
        }
        else
        {
            Hide(true);
        }
    }

    #endregion
}
