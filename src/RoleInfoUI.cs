/*
 * Fills a window with another player's equipment, guardian, wing, artifact, name, level and fight
 * value, plus a 3D model that can be spun. InitMenuProc binds the accessor and subscribes to three
 * global events. RefreshRoleInfo, ShowPlayerModel and SetPanelDepth then run whenever those events
 * fire. DestroyMenuProc unsubscribes them and destroys the model camera found by myIndex. Line
 * effects for equipment slots are created on demand and cached per slot in _lineVFXs, so repeated
 * refreshes reuse them. ForceRankUI's active lines are hidden while this window opens and shown
 * again on destroy if that UI is still showing.
 */
using UnityEngine;
using System;

public class RoleInfoUI : UILogicBase<RoleInfoUI>
{
    public RoleInfoAccessor m_accessor;
    #region 数据

    /// <summary>
    /// Set by RefreshRoleInfo and read by ShowPlayerModel to size the view plane, so the model
    /// framing depends on a refresh having arrived first.
    /// </summary>
    uint RoleJobType;

    /// <summary>
    /// One cached line effect per equipment slot 0 to 7; GetLineVFX and CreateLineVFX return null
    /// for any other index.
    /// </summary>
    Transform[] _lineVFXs = new Transform[8];

    /// <summary>
    /// Key of the model camera controller; it is used both to find or create the model view and to
    /// destroy it when the menu closes.
    /// </summary>
    int myIndex = 6666;

    #endregion

    #region 布局

    /// <summary>
    /// Local position given to the model on both the reuse path and the create path.
    /// </summary>
    Vector3 modelPos = new Vector3(0, -1.9f, 13.5f);

    #endregion

    #region 生命周期方法

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRoleInfo; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<RoleInfoAccessor>();
        }

        //注册事件
        GUIGlobalEvent.Instance().OnGoodFriendEquipDelegate += RefreshRoleInfo;
        GUIGlobalEvent.Instance().OnCreateRoleModle += ShowPlayerModel;
        GUIGlobalEvent.Instance().OnLookforEquipUIDepthDelegate += SetPanelDepth;

        if (ComponentSingleton<ForceRankUI>.Ins.IsShow)
        {
            ComponentSingleton<ForceRankUI>.Ins.ShowActiveLines(false);
        }
    }

	
    /// <summary>
    /// 菜单销毁时，给出销毁菜单的提示   需求更改改方法子类化
    /// </summary>
    protected override void DestroyMenuProc()
    {
        //移除事件
        GUIGlobalEvent.Instance().OnGoodFriendEquipDelegate -= RefreshRoleInfo;
        GUIGlobalEvent.Instance().OnCreateRoleModle -= ShowPlayerModel;
        GUIGlobalEvent.Instance().OnLookforEquipUIDepthDelegate -= SetPanelDepth;

        //销毁模型视窗
        UIModleRoot.Ins.DestroyCemeraCtr(myIndex);

        if (ComponentSingleton<ForceRankUI>.Ins.IsShow)
        {
            ComponentSingleton<ForceRankUI>.Ins.ShowActiveLines(true);
        }

        base.DestroyMenuProc();
    }

    /// <summary>
    /// 刷新角色信息
    /// </summary>
    void RefreshRoleInfo(RemotePlayerInfo info, UIItem[] Item, RemotePlayerArtifactSignetList signetList)
    {
        RoleJobType = info.playerRoleJob;
        // Only the first eight accessor slots are equipment; slots 8 to 10 are handled after the
        // loop.
        int EquipNum = 8;
        UInt16 WingNum = info.wingType;
        UInt16 GurdianNum = info.guardianType;
        for (int i = 0; i < EquipNum; i++)
        {
            UIVisitor visCom = m_accessor.m_equipments[i];
            UIItem item = Item[i];

            //装备前操作
            Collider collider = m_accessor.m_equipments[i].GetComponent<Collider>();
            if (collider != null)
            {
                // Binds press-to-show item info on the slot, with the tip placed under
                // EquipTipRoot; a slot without a collider gets no tip.
                PressShowItemInfo.Get(m_accessor.m_equipments[i].gameObject, m_accessor.EquipTipRoot.transform, item, collider, 100);
            }
            UIPanel uipanel = m_accessor.EquipTipRoot.GetComponent<UIPanel>();
            if (uipanel != null)
            {
                // Pins the tip panel's render queue to start at 3300 instead of leaving it to
                // NGUI's automatic ordering.
                uipanel.renderQueue = UIPanel.RenderQueue.StartAt;
                uipanel.startingRenderQueue = 3300;
            }

            //获得对应槽位线特效
            Transform _lineVFX = GetLineVFX(i);

            // An empty slot hides the icon and quality border and turns off any cached line
            // effect, so refreshing after an item was removed clears the slot.
            if (item == null)
            {
                #region 没有物品
                visCom.sprites[0].enabled = false;
                visCom.sprites[1].enabled = false;
                
                if (_lineVFX != null)
                {
                    GUIHelper.ShowActive(_lineVFX, false);
                }
                //borders
                visCom.labels[0].text = string.Empty;
                #endregion
            }
            else
            {
                #region 有物品

                visCom.sprites[0].enabled = true;
                visCom.sprites[1].enabled = true;

                visCom.sprites[0].atlas = item.IconAtlas;
                visCom.sprites[0].spriteName = item.IconName;

                //qBorders
                visCom.sprites[1].spriteName = UIItem.GetItemColorSprite(item.Cfg, E_ITEMOP_REGION_CSharp.EQUIP);
                visCom.labels[0].text = item.GetLevelString();

                //是否要显示线框特效，没有就创建
                if (_lineVFX == null)
                {
                    // Created only once per slot; later refreshes get it back from the cache
                    // through GetLineVFX.
                    _lineVFX = CreateLineVFX(i, visCom.mTrans, item);
                }
                if (_lineVFX != null)
                {
                    // The effect stays attached but is hidden for items that have no line effect.
                    GUIHelper.ShowActive(_lineVFX, item.HasLineVFX);

                    if (item.HasLineVFX)
                    {
                        GUIHelper.SetLineVFXTex(_lineVFX.gameObject, (E_UI_ITEMS_QUALITY)item.Cfg.quality);
                        item.SetLineVFXSpeed(_lineVFX.gameObject);
                    }
                }
                #endregion
            }
        }

        //恶魔之翼和羽翼来个特殊处理了
        m_accessor.m_equipments[8].sprites[0].atlas = UIAtlasManager.Ins.GetAtlas("MULevelMapRef2");
        m_accessor.m_equipments[8].sprites[0].spriteName = GetDevilAngleIconName(GurdianNum);   //这个是填恶魔翼icon
        m_accessor.m_equipments[8].sprites[0].enabled = true;
        // Wing type 0 means no wing: the icon is hidden and the wing press handler gets null.
        m_accessor.m_equipments[9].sprites[0].enabled = WingNum == 0 ? false : true;
        WingConfig Wcf = GuardianConfigManager.Instance().GetWingCFG(WingNum);
        m_accessor.m_wingPress.wc = WingNum == 0 ? null : Wcf;
        m_accessor.m_equipments[9].labels[0].text = string.Empty;
        //grand
        if (info.artifactData.artifactID != 0)
        {
            m_accessor.m_equipments[10].sprites[0].spriteName = info.artifactData.artifactID.ToString();
            m_accessor.m_equipments[10].sprites[0].enabled = true;
            m_accessor.m_equipments[10].GetComponent<BoxCollider>().enabled = true;
            m_accessor.m_ArtifactPress.wingName.text = GetArtName(info.artifactData.artifactID);
            // The rank label is a string-table prefix followed by the rank number.
            m_accessor.m_ArtifactPress.wingRank.text = GUIHelper.ParseStringTable(1050434) + info.artifactData.artifactRank;
            // Copies star and element level per signet into the tip's arrays by position. The list
            // must not be longer than those arrays, and entries past the list's end keep their
            // earlier values.
            for (int i = 0; i < signetList.signetList.Length; i++)
            {
                m_accessor.m_ArtifactPress.stars[i] = signetList.signetList[i].star;
                m_accessor.m_ArtifactPress.levels[i] = signetList.signetList[i].elementLv;
            }
        }
        else
        {
            // Artifact id 0 means no artifact: the slot collider is disabled so pressing the slot
            // does nothing.
            m_accessor.m_equipments[10].GetComponent<BoxCollider>().enabled = false;
        }

        //名字和等级
        m_accessor.FriendName.text = info.playerRoleName;
        m_accessor.FriendLevel.text = "LV." + info.playerRoleLevel;
        m_accessor.FriendForce.text = GUIHelper.ParseStringTable(1050678) + info.playerFightNum;  //战力
    }

    /// <summary>
    /// icon转换
    /// </summary>
    string GetDevilAngleIconName(UInt16 type)
    {
        //1小二魔2小天狸3小诞
        if (type == 1)
            return "xiaoermo_68";
        if (type == 2)
            return "xiaotianshi_68";
        if (type == 3)
            return "xiaodan_68";
        return string.Empty;
    }

    /// <summary>
    /// 获直线线特效
    /// </summary>
    Transform GetLineVFX(int index)
    {
        // Only equipment slots 0 to 7 have a cache entry.
        if (index < 0 || index > 7)
        {
            return null;
        }

        Transform _lineVFX = _lineVFXs[index];

        return _lineVFX;
    }

    /// <summary>
    /// 创建槽位线特效
    /// </summary>
    Transform CreateLineVFX(int index, Transform _parent, SimpleUIItem item)
    {
        if (index < 0 || index > 7)
        {
            return null;
        }

        Transform _lineVFX = _lineVFXs[index];

        if (_lineVFX == null)
        {
            // With no parent, or when the item yields no effect object, nothing is cached and null
            // is returned, so the next refresh tries again.
            if (_parent != null)
            {
                GameObject vfxGo = item.GetLineVFXGo(_parent, false, false);

                if (vfxGo != null)
                {
                    //修改裁剪方式
                    Material lightMat = GUIHelper.GetLineVFXMat(vfxGo);

                    if (lightMat != null)
                    {
                        // Shader.Find resolves the shader by name and returns null if that shader
                        // is not included in the build.
                        lightMat.shader = Shader.Find("Custom/NoClippedUnlitModel_Top");
                    }

                    // Slot 2 and slots 5 to 7 get the shared scale presets below; other slots keep
                    // the scale the effect object was created with.
                    _lineVFX = vfxGo.transform;

                    //缩放
                    switch (index)
                    {
                        case 2:     //矩形2槽
                            _lineVFX.localScale = GUIHelper.m_lineVFXRectScale;
                            break;
                        case 5:     //饰品槽
                        case 6:
                        case 7:
                            _lineVFX.localScale = GUIHelper.m_lineVFXAccessorScale;
                            break;
                    }

                    _lineVFXs[index] = _lineVFX;
                }
            }
        }

        return _lineVFX;
    }

    /// <summary>
    /// 请求创建模型之后
    /// </summary>
    void ShowPlayerModel(RoleUI.DisplayType type, UInt64 roleID, GameObject model)
    {
        // Model events for other display types are ignored here.
        if (type != RoleUI.DisplayType.GoodFriends)
        {
            return;
        }

        if (model != null)
        {
            UIModleCameraController modelCtrl = UIModleCameraController.GetUIModleCameraCtr(myIndex);

            // If the view already has a UI texture and a controller exists for myIndex, the model
            // is attached to that camera; otherwise a new 1024 by 1024 render-texture view is
            // built.
            if (m_accessor.ModelRoot.IsHasUITex() && modelCtrl != null)
            {
                modelCtrl.AttachModle(model, modelPos, new Vector3(0f, 160f, 0f), new Vector3(1f, 1f, 1f));
            }
            else
            {
                GUIHelper.UIModleViewParm parm = new GUIHelper.UIModleViewParm();
                parm.modlecameraControllerIndex = myIndex;
                parm.renderTexWidth = 1024;
                parm.renderTexHeight = 1024;
                parm.modle = model;
                parm.modlePos = modelPos;
                parm.modleRot = new Vector3(0f, 160f, 0f);
                parm.modleScale = new Vector3(1f, 1f, 1f);
                parm.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255);
                parm.modleview = m_accessor.ModelRoot;
                parm.viewPlanePos = new Vector3(0f, 53f, 0f);
                parm.viewPlaneDepth = 6;
                parm.viewPlaneSize = new Vector2(456f, 456f);
                parm.useRTT = true;

                // The job type from the last refresh picks the view plane: Master and Range get a
                // 684 plane placed higher, Warrior gets 547.2, and any other job keeps the 456
                // default.
                if (RoleJobType == (uint)E_RoleJob.Master || RoleJobType == (uint)E_RoleJob.Range)
                {
                    parm.viewPlanePos = new Vector3(0f, 88f, 0f);
                    parm.viewPlaneSize = new Vector2(684f, 684f);
                }
                else if (RoleJobType == (uint)E_RoleJob.Warrior)
                {
                    parm.viewPlanePos = new Vector3(0f, 42f, 0f);
                    parm.viewPlaneSize = new Vector2(547.2f, 547.2f);
                }

                GUIHelper.CreateUIModleView(parm);
            }
        }

        // The lines from here on read model, so there is nothing more to set up without one.
        if (model == null)
        {
            return;
        }

        SpinWithMouse modleSpin = m_accessor.ModelRoot.GetComponent<SpinWithMouse>();
        if (modleSpin != null)
        {
            // Lets a drag on the model view rotate the newly attached model.
            modleSpin.target = model.transform;
        }

        Animation modleAni = model.GetComponent<Animation>();
        if (modleAni != null)
        {
            // Keeps the model's default clip from starting by itself when the model becomes
            // active.
            modleAni.playAutomatically = false;
        }
    }

    void RoleInfoCloseBtnOnClick()
    {
        // The close request goes through the global event handler; this method does not hide the
        // menu itself.
        GUIGlobalEventHandler.Instance().SetLookforEquipUIClose();
    }

    /// <summary>
    /// 设置面板深度
    /// </summary>
    void SetPanelDepth(int a)
    {
        // Places both panels just above the given depth, with the tip panel over the main panel: a
        // = 10 gives 11 and 12. Zero or a negative value leaves the depths unchanged.
        if (a > 0)
        {
            m_accessor.PanelRoot.depth = a + 1;
            m_accessor.tipPanel.depth = a + 2;
        }
    }

    /// <summary>
    /// 或许神器名字
    /// </summary>
    string GetArtName(uint id)
    {
        // Returns an empty name when no artifact config exists for the id.
        ArtifactConfig cfg = ArtifactSystemConfigManager.Instance().getArtifactcfg(id);
        if (cfg == null)
            return string.Empty;
        return cfg.artifactName;
    }
    #endregion
}
