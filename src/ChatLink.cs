/*
 * Shows a clickable, underlined link after a chat message for an attached item or a join
 * invitation, with its collider sized to the text. ChatLabel calls SetData, which stores the
 * attachment, wires a press handler for items or a click handler for join types, then
 * SetSimpleData renders the text and SetData writes its height back through ref. Pressing an item
 * builds a UIItem once from the cached config and shows its equipment info. Clicking a join link
 * checks game state and player level before sending the matching request to the server.
 */
using UnityEngine;

//处理聊天内的图片，以及逻辑处理（之前为了省drawcall，将图标和字体做好一张图集，可以统一充值和缓存的图标位置）道具图标见ItemIconID的excel表
public class ChatLink : MonoBehaviour 
{
    public Transform m_msgRoot;
    public UISprite m_line;
    public BoxCollider m_collider;
    public CliChatInfo cci;
    public EChatAdditionTypeMobile chatAdditionType;
    /// <summary>
    /// Filled by ParseCCI for item display links; PressEvent does nothing while it is null.
    /// </summary>
    ItemConfig cfg;
    /// <summary>
    /// Built on the first press and reused by later presses.
    /// </summary>
    UIItem item;
    private CustomFontMesh _msg;
    public CustomFontMesh m_msg
    {
        get
        {
            if (_msg == null)
            {
                // Created with depth 60 and size 20; SetSimpleData later sets the size the caller
                // passes.
                _msg = GUIHelper.AttachMeshFont(m_msgRoot, CustomFontDrawCall.DepthType.CustomDepth_60, 0, 20);
                _msg.faceSize = ChatLabel.FaceSize;
            }
            return _msg;
        }
    }

    int width = 0;
    private ulong senderRoleID;
    public void SetCustomFontPanel(UIPanel _panel)
    {
        m_msg.SetPanel(_panel);
    }

    /// <summary>
    /// The collider and underline match the rendered text width; e.g. text 120 wide gives a 120 by
    /// 25 collider centred at x = 60 and a 120-wide line.
    /// </summary>
    public void SetSimpleData(CliChatInfo _cci, EChatAdditionTypeMobile _chatAdditionType, int _fontSize)
    {
        m_msg.Size = _fontSize;
        string msg = string.Empty;
        Color t_color = Color.white;
        ParseCCI(_cci, _chatAdditionType, ref msg, ref t_color);
        m_msg.TextColor = t_color;
        m_msg.TextImmediately = msg;
        m_line.color = t_color;
        width = m_msg.CurWidth;
        Vector3 t_size = m_collider.size;
        t_size.x = width;
        t_size.y = 25;
        m_collider.size = t_size;
        t_size = m_collider.center;
        t_size.x = width * 0.5f;
        m_collider.center = t_size;
        m_line.width = width;
    }

    public void ParseCCI(CliChatInfo _cci, EChatAdditionTypeMobile _chatAdditionType, ref string msg, ref Color _color)
    {
        // Item names get "+level" only when the level is above 0, e.g. level 3 appends "+3",
        // coloured by quality. Types not handled leave msg and colour as the caller passed them.
        if (_chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM)
        {
            cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(
                                            _cci.itemDB1.itemType);
            if (cfg != null)
            {
                msg = cfg.name + (_cci.itemDB1.itemLev <= 0 ? string.Empty : "+" + _cci.itemDB1.itemLev);
                var t_color = GUIHelper.GetQulityEquipColor((int)cfg.quality);
                _color = t_color;
            }
        }
        else if (_chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY || _chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_BLOODCASTLE)
        {
            msg = GUIHelper.ParseStringTable(1050362);
            _color = Color.green;
        }

        else if (_chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_Union)
        {
            msg = GUIHelper.ParseStringTable(1050363);
            _color = Color.green;
        }
    }

    public void SetData(CliChatInfo _cci, EChatAdditionTypeMobile _chatAdditionType, ref int heightOffset, int _fontSize, ulong _senderRoleID)
    {
        cci = _cci;
        chatAdditionType = _chatAdditionType;
        senderRoleID = _senderRoleID;
        // With no attachment the fields are stored but no handler is wired and no text is
        // rendered.
        if (chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_NONE)
        {
            return;
        }

		if (chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM) 
		{
            //显示装备tips，由ChatUI中显示
            if (ComponentSingleton<ChatUI>.Ins.IsActive)
            {
                var t_listener = PressHint.Get(m_msgRoot.gameObject, ComponentSingleton<ChatUI>.Ins.m_accessor.m_equipShowRoot.GetComponent<UIPanel>(), ComponentSingleton<ChatUI>.Ins.m_accessor.m_equipShowRoot.transform, PressEvent);
                UIEventListener.Get(m_msgRoot.gameObject).onPress = t_listener.OnPressEvent;
            }
		}
		else if (chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY || 
            chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_Union || chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_BLOODCASTLE) {
			UIEventListener t_lisetner = UIEventListener.Get (m_msgRoot.gameObject);
			t_lisetner.onClick = ClickEvent;
		}

		SetSimpleData(cci, chatAdditionType, _fontSize);
        // Reported height is the text height plus the underline height.
        heightOffset = m_msg.Height + m_line.height;
    }

    void PressEvent()
    {
        // Requires the chat UI to be shown and an item config to have been found.
        if(ComponentSingleton<ChatUI>.Ins.IsShow && cfg != null)
        {
            if (item == null)
            {
                item = new UIItem();
                item.Cfg = cfg;
                item.itemMsgRef = cci.itemDB1;
                item.refreshAttaches();
                item.refreshStones();
                item.Level = cci.itemDB1.itemLev;
                item.checkBind();
            }
            ComponentSingleton<ChatUI>.Ins.ShowEquipInfo(item);
        }
    }

    void ClickEvent(GameObject go)
    {
        // Clicks are ignored outside the city state or while either union manor UI is showing.
        if (GameStateCity.Instance() == null || ComponentSingleton<UnionManorWaitingUI>.Ins.IsShowAndActive()
            || ComponentSingleton<UnionManorFightUI>.Ins.IsShowAndActive())
        {
            return;
        }
        if (chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)
        {
            GUIGlobalEventHandler.Instance().JionTeam((uint)cci.additionInfo1.bigMapID,
                cci.additionInfo1.inviteType, cci.additionInfo1.teamID);
            if (Logger.ms_bEnabled) Logger.Log("JionToTeam : " + cci.additionInfo1.bigMapID);
        }
        else if(chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_Union)
        {
            // Union applications stop when the player already has a union or is below the
            // AllianceRoomLimit level; otherwise teamID is sent as the union id with empty name
            // and description.
            if(UnionManager.Instance().GetUnionID() != 0)
            {
                Helper.showOpMsg(1002035);//已加入战队
                return;
            }
            WorldParConfig t_cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.AllianceRoomLimit);
            if(t_cfg != null && MyPlayerInfo.Instance().Level < t_cfg.parValue)
            {
                Helper.showOpMsg(1010);//战队等级不足
                return;
            }
            CGMobileUnionApplyReq t_applyReq = new CGMobileUnionApplyReq();
            t_applyReq.unionToApply = new MobileUnionSimpleInfo();
            t_applyReq.unionToApply.unionID = cci.additionInfo1.teamID;
            t_applyReq.unionToApply.unionDesc = string.Empty;
            t_applyReq.unionToApply.unionName = string.Empty;
            NetworkProxy.SendMsg(t_applyReq);
        }
        else if(chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_BLOODCASTLE)
        {
            // Blood castle invites from this player are ignored; the player's level must reach
            // both the open config value and additionInfo1.teamID before the request is sent with
            // the inviter's role id.
            if(senderRoleID == MyPlayerInfo.Instance().RoleID)
            {
                return;
            }
            WorldParConfig t_cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_OPEN);
            if(t_cfg != null && t_cfg.parValue > MyPlayerInfo.Instance().Level)
            {
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050364));
                return;
            }

            if(MyPlayerInfo.Instance().Level < cci.additionInfo1.teamID)
            {
                Helper.showOpMsg(1017009);
                return;
            }

            NetworkProxy.SendMsg(new CGBloodyCastleAddFromInviterReq(){inviteRoleUID = this.senderRoleID});
        }
    }
}
