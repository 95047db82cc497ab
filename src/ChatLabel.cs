/*
 * Renders one chat row: name, server, time and message text are custom font meshes created lazily
 * under their root transforms, drawn at a depth chosen from the row's grid region. SetData resets
 * the row, fills the name area through SetChatBaseInfo, formats the time and sizes the background,
 * then, when the message carries attachment data, writes the parsed text and attaches a ChatLink
 * placed after the message's last line. The value left in tempoffset is read later by
 * CalculateHeight, which ChatGrid calls during layout; -1 there means use the message text height.
 * SetSpeedyChat is the quick-chat path and only sets text and click handlers.
 */
using UnityEngine;

public class ChatLabel : MonoBehaviour 
{
    //基础属性
    public const int FaceSize = 30;                        //表情的大小
    /// <summary>
    /// Also the fixed padding that CalculateHeight adds to every row, and the message height used
    /// when ismsgEnable is false.
    /// </summary>
    private const int DefaultLabelHeight = 30;              //默认的高度（默认高度用于计算聊天的高度，聊天的高度是一定的）
    private const int DefaultLabelWidthLimit = 515;         //默认的在背景框的宽度
    public const int FontSize = 18;
    /// <summary>
    /// Used as the background frame width for every row except team invites shown outside the chat
    /// UI.
    /// </summary>
    private const int LineWidth = 525;                      //正常一行能承受的宽度（扣除了聊天名称以及聊天时间所占的长度 = 最大的宽度 - 聊天名称 - 聊天时间）
    /// <summary>
    /// Static, and overwritten from world config on each SetData call, so all rows share the latest
    /// value; it is passed to CheckCopyJoinIsOver.
    /// </summary>
    public static uint OverTime = 30;                       //搞队的时间

    //根据预设挂载的组件
    public Vector3 m_cachePos;                              //聊天条的位置
    public Transform m_nameRoot;                            //聊天名称根节点
    public Transform m_msgRoot;                             //聊天内容根节点
    public Transform m_serverRoot;                          //聊天的服务器名称
    public Transform m_timeRoot;                            //聊天时间根节点
    public Transform m_frame;                               //背景框
    public BoxCollider m_nameCollider;                           //名称的碰撞盒
    public int index;                                       //对应的ChatData的索引
    public ChatLink chatLink;                               //聊天道具连接
    public ChatVoice chatVoice;                             //聊天语音

    private ulong roleID;                                   //该条聊天对应角色id
    public string roleName;                                 //该条聊天对应角色名称
    public uint m_sortIndex;                                //聊天条的添加索引
    /// <summary>
    /// Extra height for attached content; -1 makes CalculateHeight replace it with the message text
    /// height.
    /// </summary>
    private int tempoffset;                                 //高度偏移

    /// <summary>
    /// When false, CalculateHeight counts DefaultLabelHeight in place of the message height.
    /// </summary>
    private bool ismsgEnable = false;                       //聊天内容是否可行
    //速聊相关
    private string speedChatMsg;
    public string SpeedChatMsg { get { return speedChatMsg; } }
    public ChatGrid.GridRegion m_gridRegion;

    /// <summary>
    /// Passed by ref to ParseChatContext, which may fill it.
    /// </summary>
    private string m_calcuteMsg = string.Empty;                   //用于计算大小的node
    private UIPanel softPanel;
    /// <summary>
    /// Finds the enclosing UIPanel from this transform once and caches it; each font mesh is bound
    /// to it.
    /// </summary>
    private UIPanel SoftPanel
    {
        get
        {
            if (softPanel == null)
            {
                softPanel = UIPanel.Find(transform);
            }
            return softPanel;
        }
    }
    private UISprite frameSprite;
    public UISprite FrameSprite
    {
        get
        {
            if(frameSprite == null && m_frame != null)
            {
                frameSprite = m_frame.GetComponent<UISprite>();
            }
            return frameSprite;
        }
    }

    private CustomFontMesh _name;
    /// <summary>
    /// Each mesh getter creates its mesh on first access; depth is taken from m_gridRegion at that
    /// moment, so the region has to be set before the first access, which SetData and SetSpeedyChat
    /// do first.
    /// </summary>
    public CustomFontMesh m_name
    {
        get
        {
            if (_name == null)
            {
                _name = GUIHelper.AttachMeshFont(m_nameRoot, GetDepthType(), 0, FontSize);
                _name.SetPanel(SoftPanel);
            }
            return _name;
        }
    }

    private CustomFontMesh _msg;
    public CustomFontMesh m_msg
    {
        get
        {
            if (_msg == null)
            {
                // Quick-chat messages use size 20, width 254 and a fixed warm colour; other
                // regions use FontSize and DefaultLabelWidthLimit.
                _msg = GUIHelper.AttachMeshFont(m_msgRoot, GetDepthType(), 0, m_gridRegion == ChatGrid.GridRegion.Chat_Speed? 20 : FontSize);
                _msg.faceSize = FaceSize;
                _msg.SpacingHeight = 30;
                if (m_gridRegion == ChatGrid.GridRegion.Chat_Speed)
                {
                    _msg.SetPanel(SoftPanel);
                    _msg.Width = 254;
                    _msg.TextColor = GUIHelper.MakeColor(255, 236, 180);
                }
                else
                {
                    _msg.SetPanel(SoftPanel);
                    _msg.Width = DefaultLabelWidthLimit;
                }
            }
            return _msg;
        }
    }

    private CustomFontMesh _server;
    public CustomFontMesh m_server
    {
        get
        {
            if (_server == null)
            {
                _server = GUIHelper.AttachMeshFont(m_serverRoot, GetDepthType(), 0, FontSize);
                _server.SetPanel(SoftPanel);
            }
            return _server;
        }
    }

    private CustomFontMesh _time;
    public CustomFontMesh m_time
    {
        get
        {
            if (_time == null)
            {
                _time = GUIHelper.AttachMeshFont(m_timeRoot, GetDepthType(), 0, FontSize);
                _time.SetPanel(SoftPanel);
            }
            return _time;
        }
    }

    //根据聊天区域获取相应的深度
    private CustomFontDrawCall.DepthType GetDepthType()
    {
        switch (m_gridRegion)
        {
            case ChatGrid.GridRegion.Chat_0:
                {
                    return CustomFontDrawCall.DepthType.CustomDepth_60;
                }
            case ChatGrid.GridRegion.Chat_Speed:
                {
                    return CustomFontDrawCall.DepthType.CustomDepth_70;
                }
            default:
                {
                    return CustomFontDrawCall.DepthType.Default;
                }
        }
    }

    /// <summary>
    /// Captures the server label's prefab position so repeated SetData calls offset from it rather
    /// than from the previous offset.
    /// </summary>
    Vector3 m_serverLabelOriPos = Vector3.zero;

    /// <summary>
    /// Copied from isChatUI; when false, NameClickEvent returns without opening the option panel.
    /// </summary>
    private bool canOpenOption = true;
    private VipImage m_vipImage;
    //先设置聊天的基础属性，后根据类型设置特殊属性
    public void SetData(ChatData data, int _index, ChatGrid.GridRegion gridRegion, bool isChatUI = true)
    {
        OverTime = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEAM_MATCH_TIME).parValue;
        
        m_gridRegion = gridRegion;
        //重置UI
        if (chatLink != null)
        {
            GUIHelper.ShowActive(chatLink.transform, false);
        }
        if (chatVoice != null)
        {
            GUIHelper.ShowActive(chatVoice.transform, false);
        }
        index = _index;
        roleID = data.senderRoleID;
        roleName = data.sender;
        ismsgEnable = false;

        // Must run before the server label is placed below, since that placement reads the name's
        // rendered width.
        SetChatBaseInfo(data, isChatUI);

        //聊天时间滴
        string timestr = "";
        // Only private messages sent by this player go through ConvertTimeToTS; everything else is
        // converted as a GMT value.
        if(data.type == E_ChatType.Private && data.senderRoleID == MyPlayerInfo.Instance().RoleID)//私聊，且由自己发出的聊天内容，时间需要偏移
        {
            timestr = GUIHelper.FormatTimeSpanHM(GUIHelper.ConvertTimeToTS((uint)data.sendTime));
        }
        else
        {
            timestr = GUIHelper.FormatTimeSpanHM(GUIHelper.ConvertGMTToTS((ulong)data.sendTime));
        }
        m_time.TextImmediately = timestr;
        float timeOffsetX;
        int isOverTimeLineWidth;
        // Team invites shown outside the chat UI move the time to x = -18 and narrow the frame to
        // 312; all other rows use x = 192 and LineWidth.
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)//因为该条类型需要加上“搞队”按钮占位
        {
            timeOffsetX = isChatUI ? 192 : -18;
            isOverTimeLineWidth = isChatUI ? LineWidth : 312; 
        }
        else
        {
            timeOffsetX = 192;
            isOverTimeLineWidth = LineWidth;
        }
        var pos = m_timeRoot.localPosition;
        pos.x = timeOffsetX;
        m_timeRoot.localPosition = pos;
        FrameSprite.width = isOverTimeLineWidth;

        if(m_serverLabelOriPos == Vector3.zero && m_server != null)
        {
            m_serverLabelOriPos = m_serverRoot.localPosition;
        }

        Vector3 tempPos = m_serverLabelOriPos;
        // Places the server label 5 units past the name's rendered width; e.g. origin x 10 and
        // name width 80 give x = 95.
        tempPos.x += m_name.CurWidth + 5;
        m_serverRoot.localPosition = tempPos;
        int levelWidth = 0;
        // Attachment path for every type except none and union join: item display and voice clear
        // the message text, other types render the parsed attachment info.
        if (data.chatAdditionType != EChatAdditionTypeMobile.E_ADDITION_NONE && data.chatAdditionType != EChatAdditionTypeMobile.E_ADDITION_JOIN_Union)//有CliChatInfo的stream，需要展开UI显示
        {
            bool isOverTime = false;

            if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM || data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
            {
                m_msg.TextImmediately = string.Empty;
            }
            else
            {
                ismsgEnable = true;
                if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)
                {
                    isOverTime = data.CheckCopyJoinIsOver(OverTime);
                    // Expired team invites are drawn grey and fresh ones white.
                    m_msg.TextColor = isOverTime ? Color.grey : Color.white;
                }
                m_msg.TextImmediately = GUIHelper.ParseChatContext(data.cci, data.chatAdditionType, ref levelWidth, null, ref m_calcuteMsg, isChatUI);
                // The width returned by ParseChatContext is replaced by the measured width of the
                // rendered last line, which is where the link is placed.
                levelWidth = m_msg.LastLineWidth; //这个值因为外部超链接显示的内容不一样，所以手动计算（就不需要这个值了）
            }
            if (Logger.ms_bEnabled) Logger.Log(" levelWidth : " + levelWidth);
            if (Logger.ms_bEnabled) Logger.Log("isOverTime : " + isOverTime);

            if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
            {
                SetChatVoice(data);
            }
            else
            {
                SetChatLink(data, isChatUI, isOverTime, levelWidth, 0);
            }
        }
        else
        {
            // Plain text path, also used for union-join messages: world chat is yellow, all other
            // types white.
            m_msg.TextImmediately = string.Empty;
            ismsgEnable = true;
            m_msg.TextColor = data.type == E_ChatType.World ? Color.yellow : Color.white;
            m_msg.TextImmediately = data.context;
            if(data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_Union)//战队
            {
                levelWidth = m_msg.LastLineWidth;
                // Message height minus one 30-unit line gives how far the link must drop; e.g. a
                // two-line message of height 60 puts the link at y = -30.
                int height = m_msg.Height - 30;
                SetChatLink(data, isChatUI, false, levelWidth, height);
            }
            // Forces CalculateHeight to measure the message text for plain rows.
            tempoffset = -1;
        }

        if (Logger.ms_bEnabled) Logger.Log("tempoffset: " + tempoffset);
    }
    
    private void SetChatBaseInfo(ChatData data, bool isChatUI)
    {
        canOpenOption = isChatUI;
        bool isnameEnable = false;
        //玩家聊天名称
        if (data.type == E_ChatType.Private)
        {
            bool isSelfPrivate = data.senderRoleID == MyPlayerInfo.Instance().RoleID;
            // Private messages from this player show the receiver inside string-table text and
            // leave the name unclickable; others show the sender.
            m_name.TextImmediately = isSelfPrivate ? GUIHelper.ParseStringTable(1050357) + ChatUI.NameColor + data.receiver + GUIHelper.ParseStringTable(1050358) : ChatUI.NameColor + data.sender + "[-]" + GUIHelper.ParseStringTable(1050359);
            isnameEnable = !isSelfPrivate;
        }
        else if (data.type == E_ChatType.System)
        {
            m_name.TextImmediately = string.Empty;
            m_server.TextImmediately = string.Empty;
            // System rows clear name and server, and if a VIP icon exists it is set to level 0 and
            // the name returns to x = 0.
            if (m_vipImage != null)
            {
                m_vipImage.ChangeVipLevel(0);
                RevertVipNamePos();
            }
        }
        else
        {
            isnameEnable = true;
            if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY && !isChatUI)//组队条目聊天窗口再显示类型和邀请人
            {
                string t_type = data.type == E_ChatType.Union ? GUIHelper.ParseStringTable(1050360) : GUIHelper.ParseStringTable(1050361);
                m_name.TextImmediately = ChatUI.NameColor + t_type + data.sender + "[-]";
            }
            else
            {
                m_name.TextImmediately = ChatUI.NameColor + data.sender + "[-]";
            }
            //有vip等级的时候创建VIP图标，否者将名字位置复原
            CreateVIPImage(m_name.gameObject, data.senderVIP);
            // With a VIP level the icon is scaled to 0.8 and set to y = -7, and the name's x
            // becomes the negative of the icon's x; without one the name goes back to x = 0.
            if(data.senderVIP != 0 && m_vipImage != null)
            {
                m_vipImage.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                var pos = m_vipImage.transform.localPosition;
                pos.y = -7;
                m_vipImage.transform.localPosition = pos;
                var namePos = m_name.transform.localPosition;
                namePos.x = -pos.x;
                m_name.transform.localPosition = namePos;
            }
            else
            {
                RevertVipNamePos();
            }
        }

        if(isnameEnable)//注册按钮事件
        {
            m_nameCollider.enabled = true;
            // The collider spans the name from its left edge: width 400 in the chat UI or 150
            // elsewhere, height 25, centred at half width, e.g. 150 gives centre x = 75.
            int nameColliderWidth = isChatUI ? 400 : 150;
            Vector3 t = m_nameCollider.size;
            t.x = nameColliderWidth;
            t.y = 25;
            m_nameCollider.size = t;
            t = m_nameCollider.center;
            t.x = nameColliderWidth * 0.5f;
            m_nameCollider.center = t;
            GUIHelper.RegistButtonEvent(m_nameRoot.gameObject, NameClickEvent);
        }
        else
        {
            m_nameCollider.enabled = false;
        }
    }

    private void RevertVipNamePos()
    {
        var tempPos = m_name.transform.localPosition;
        tempPos.x = 0;
        m_name.transform.localPosition = tempPos;
    }

    /// <summary>
    /// Creates the icon once per row and afterwards only changes its level.
    /// </summary>
    private void CreateVIPImage(GameObject target, uint vipLv)
    {
        if (m_vipImage == null)
        {
            m_vipImage = VipManager.Instance().CreateVipImage(target, vipLv, UIWidget.Pivot.Right, 3, VipImage.Type.v);
        }
        else
        {
            m_vipImage.ChangeVipLevel(vipLv);
        }
    }

    private void SetChatVoice(ChatData data)
    {
    }

    private void SetChatLink(ChatData data, bool isChatUI, bool isOverTime, int levelWidth, int height)
    {
        // Reuses this row's ChatLink when it has one, otherwise instantiates the shared prefab and
        // binds the link's mesh to this row's panel; either way it is reparented under m_msgRoot.
        if (chatVoice != null)
        {
            GUIHelper.ShowActive(chatVoice.transform, false);
        }
        GameObject go;
        if (chatLink != null)
        {
            GUIHelper.ShowActive(chatLink.transform, true);
            go = chatLink.gameObject;
        }
        else
        {
            go = Instantiate(ChatGrid.sChatLink) as GameObject;
            chatLink = go.GetComponent<ChatLink>();
            chatLink.SetCustomFontPanel(SoftPanel);
        }

        Transform tr = go.transform;
        tr.parent = this.m_msgRoot;
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM)
        {
            m_msg.TextImmediately = data.context;
        }
        // Item display rows render the message context first so the link can sit after its last
        // line; other types use the width passed in.
        float posX = data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM ? m_msg.LastLineWidth : levelWidth;

        //战队在设备换行的情况下，需要手动调整Y的位置
        float posY = 0;
        // Union links drop by the computed height, item links and chat UI links stay on the
        // message line, and other links drop one DefaultLabelHeight line.
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_Union)
        {
            posY = -height;
        }
        else if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM || isChatUI)
        {
            posY = 0;
        }
        else
        {
            posY = -DefaultLabelHeight;
        }
        // z = -5 puts the link in front of the message text.
        tr.localPosition = new Vector3(posX, posY, -5);
        tr.localRotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        if (go == null)
        {
            return;
        }
        // Expired team invites hide the link and skip ChatLink.SetData.
        if (isOverTime && data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)
        {
            GUIHelper.ShowActive(go.transform, false);
        }
        else
        {
            chatLink.SetData(data.cci, data.chatAdditionType, ref tempoffset, FontSize, data.senderRoleID);
        }

        // Replaces whatever ChatLink.SetData wrote through ref: 30 for item display rows, -1 for
        // every other link type.
        tempoffset = data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM ? 30 : -1;
    }

    /// <summary>
    /// Moves the background frame and returns the row height. Example: time height 24, message
    /// height 60, tempoffset -1: frame y = -(24 + 60 + 8) = -92 and, with ismsgEnable set, the
    /// result is 24 + 60 + 30 = 114.
    /// </summary>
    public int CalculateHeight()
    {
        if (tempoffset == -1)
        {
            tempoffset = m_msg.Height;
        }
        Vector3 t = m_frame.localPosition;
        t.y = -(m_time.Height + tempoffset+8);
        m_frame.localPosition = t;

        int result = m_time.Height + (ismsgEnable ? m_msg.Height : DefaultLabelHeight) + DefaultLabelHeight;
        return result;
    }

    /// <summary>
    /// Sets the region before the first m_msg access so the quick-chat font settings apply.
    /// heightOffset is fixed at 70, and the press handler is attached only when a click handler is
    /// given.
    /// </summary>
    public void SetSpeedyChat(string msg, int _index, ref int heightOffset, UIEventListener.VoidDelegate clickEvent, UIEventListener.BoolDelegate pressEvent, ChatGrid.GridRegion region)
    {
        m_gridRegion = region;
        index = _index;
        m_msg.TextImmediately = msg;
        speedChatMsg = msg;
        //速聊的偏移写死
        heightOffset = 70;

        if (clickEvent != null)
        {
            UIEventListener t_listener = GUIHelper.RegistButtonEvent(this.gameObject, clickEvent);
            if (pressEvent != null)
            {
                t_listener.onPress = pressEvent;
            }
        }
    }

    private void NameClickEvent(GameObject go)
    {
        // Does nothing outside the chat UI or when the row's sender name matches the player's own
        // name; otherwise passes role id and name to the chat option panel.
        if (!canOpenOption) return;

        if (roleName == MyPlayerInfo.Instance().Name)
        {
            return;
        }
        //打开对话框
        ChatOption option = ComponentSingleton<ChatUI>.Ins.ChatOption;
        if (option != null)
        {
            option.SetData(roleID, roleName);
        }
    }

    //关闭世界以及战队邀请相关的UI
    public void SetHideChatLabel()
    {
        // The row stays in the grid's list; only its text colour and link visibility change.
        m_msg.TextColor = Color.grey;
        if (chatLink != null)
        {
            GUIHelper.ShowActive(chatLink.transform, false);
        }
    }
}
