/*
 * Drives the game's chat window, which has two modes: a compact strip that shows incoming lines
 * one at a time, and a large panel with one tab per channel plus private conversations. Incoming
 * messages arrive through GUIGlobalEvent.OnShowChatData. ShowChatData routes each one to its
 * channel grid, and also queues it for the strip when it is a world message or is flagged for the
 * world grid. Update then shows the queue one line at a time, paced by a one-second gate. Outgoing
 * text passes the checks in SendBtnOnClick, then SendChatData fills a ChatData for the current
 * tab, filters it, hands it to GUIGlobalEventHandler and starts a 3-second cooldown. Private
 * conversations are kept per role ID, each with its own grid that is removed when its timer ends.
 * The quick-phrase, equipment-share and face pickers share one function root that the FunctionType
 * setter and the face methods switch between.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatUI : UILogicBase<ChatUI>
{
    /// <summary>
    /// Looked up in InitMenuProc before anything else runs; most methods use it without a null
    /// check, so they rely on InitMenuProc having completed.
    /// </summary>
    public ChatAccessor m_accessor;

    /// <summary>
    /// Colour markup prefixes in the bracketed hex form the labels parse. ParseSimpleMsg wraps the
    /// sender in NameColor and closes it with "[-]".
    /// </summary>
    public static string WorldColor = "[FFA800]";
    public static string UnionColor = "[32FF4A]";
    public static string TeamColor = "[33B9FF]";
    public static string PrivateColor = "[E400FF]";
    public static string SystemColor = "[FFEA00]";
    public static string HornColor = "[00FFDE]";
    public static string NameColor = "[FFECB4]";
    public static string ServerColor = "[00FFDE]";

    /// <summary>
    /// Font size of the compact strip lines. SetChatLink also uses it as the default vertical
    /// offset of a link on an empty line, and passes it to SetSimpleData.
    /// </summary>
    private const int simpleChatFontSize = 18;
    /// <summary>
    /// Used as the size when attaching the preview mesh and when cutting preview text to width; the
    /// mesh's faceSize is set to 30 separately.
    /// </summary>
    private const int privateChatFontSize = 18;

    /// <summary>
    /// Applied as the horn input's characterLimit and shown as the denominator of the counter, for
    /// example "12/70".
    /// </summary>
    private const int hornCharatorLimit = 70;//小喇叭字数限制

    private readonly Vector3 OriChatRoot = new Vector3(2000, 0, 0);
    private Vector3 EndChatRoot;

    /// <summary>
    /// Current channel. SetCurTagType and ResumTag cast between it and the tag widget's CurTag
    /// index, so the tag order must match the E_ChatType values. HornBtnOnClick switches it to
    /// World temporarily, and CloseHornOnClick restores it.
    /// </summary>
    private E_ChatType curTagType;

    /// <summary>
    /// Set by StartChatCD and cleared when its 3-unit TimeCoolDown ends; CheckCD blocks both text
    /// sends and equipment shares while it is true.
    /// </summary>
    private bool chatInCD;

    /// <summary>
    /// Gate for the strip: true from the moment a line is shown until PlaySimpleAnim's one-second
    /// wait ends, so Update dequeues at most one line per second.
    /// </summary>
    private bool waitSimpleW;

    /// <summary>
    /// FIFO of messages waiting for the compact strip; filled by ShowChatData and drained one at a
    /// time by Update.
    /// </summary>
    private Queue<ChatData> m_simpleWorldQ = new Queue<ChatData>();

    /// <summary>
    /// Channel that was active before the horn box opened, restored by CloseHornOnClick.
    /// </summary>
    private E_ChatType lastTagType;

    /// <summary>
    /// True until the big panel is first opened. GoToPrivateChat keeps deferring while it is set,
    /// and SetChatUIVisible enables the anchors only on the first opening. DestroyMenuProc sets it
    /// back.
    /// </summary>
    private bool FirstInit = true;

    /// <summary>
    /// While true, the equipment button requests data instead of opening the panel.
    /// RefreshEquipments clears it; OnShowActive and CloseChatOnClick set it again, so the list is
    /// re-requested after each close.
    /// </summary>
    private bool InitEquipDisplay = true;

    /// <summary>
    /// Mirrors whether the big panel is shown; written only by SetChatUIVisible.
    /// </summary>
    private bool isOpen;
    /// <summary>
    /// Depth given to the first UIPanel by SetPanelsDepth. PrivateChat.CreateChatGrid adds it to
    /// each conversation grid's panel depth so those grids layer with the re-depthed chat panels.
    /// </summary>
    public int firstPanelDepth;
    /// <summary>
    /// Depth of the first panel just before SetPanelsDepth reassigned it; the difference from
    /// firstPanelDepth shifts every other panel.
    /// </summary>
    private int initPanelDepth;

    public E_ChatType CurTagType { get { return curTagType; } }

    public bool IsChatOpen { get { return isOpen; } }

    /// <summary>
    /// True whenever a GameStateCity instance exists; SetAlphas uses it to pick full or partial
    /// opacity.
    /// </summary>
    public bool IsInCity { get { return GameStateCity.Instance() != null; } }

    private E_Chat_Region curRegion;

    public E_Chat_Region CurRegion { get { return curRegion; } }

    protected override GUIMenuConfig.E_UINameType MyMenuType { get { return GUIMenuConfig.E_UINameType.MenuChat; } }

    protected override E_Gamepad_Type gamepadType { get { return E_Gamepad_Type.None; } }

    protected override bool NeedInUIList { get { return false; } }

    /// <summary>
    /// Order matters here. m_accessor must be fetched first, and InitUI copies m_panel's depth onto
    /// m_simplePanel before that depth is passed to SetLastModalMaxDepth.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ChatAccessor>();
        }

        // Vertical position is half the real screen height minus 320, with z 2.
        EndChatRoot = new Vector3(0, GUIHelper.GetRealScreenSize().y / 2 - 320, 2);

        InitHornInputChangeEvent();

        RegistTalkingButton();

        // The tag widget reports its events to this component's GameObject.
        m_accessor.m_tags.m_receiver = this.gameObject;

        OnShowActive();

        InitUI();

        MenuPlatform.Ins.SetLastModalMaxDepth(m_accessor.m_simplePanel.depth);

        // These five subscriptions are removed in DestroyMenuProc. Removal works with new delegate
        // objects because delegates to the same method on the same instance compare equal.
        GUIGlobalEvent.Instance().OnShowChatData += new GUIGlobalEvent.ShowChatDataDelegate(ShowChatData);
        GUIGlobalEvent.Instance().OnInitEquipDisplay += new GUIGlobalEvent.InitEquipDisplayDelegate(RefreshEquipments);
        GUIGlobalEvent.Instance().OnHideInveiteChat += new GUIGlobalEvent.HideInviteChatDelegate(HandleHideInviteTeamChat);
        GUIGlobalEvent.Instance().OnNotifyBagItemRemoved += new GUIGlobalEvent.NotifyBagItemRemovedHandler(RefreshHornOwnCountWhenChange);
        GUIGlobalEvent.Instance().OnPrivateChateTip += new GUIGlobalEvent.PrivateChatTipDelegate(ChatUI_OnPrivateChateTip);

        GUIGlobalEventHandler.Instance().SetChatUIOpen();

        if (m_accessor.FansBtn != null)//粉丝按钮
        {
            m_accessor.FansBtn.SetActive(false);//应客户要求 不显示该按钮
        }
    }

    //设定界面深度
    private void SetPanelsDepth(GUIMenuConfig.E_RenderQueueStartAt depthType, int lastMenuDepth)
    {
        // The loop relies on GetComponentsInChildren order: index 0 is treated as the full-screen
        // panel whose old depth sets the shift for all the others.
        UIPanel[] panels = m_accessor.GetComponentsInChildren<UIPanel>();
        if (panels != null)
        {
            for (int i = 0, imax = panels.Length; i < imax; i++)
            {
                // Example: the first panel was at depth 5 and lastMenuDepth is 20, so it becomes
                // 21, firstPanelDepth is 21 and the shift is 16. On a later call with
                // lastMenuDepth 30, initPanelDepth is read as 21, so the shift is 10.
                if (i == 0) // 全屏的UIPanel
                {
                    initPanelDepth = panels[i].depth;
                    panels[i].depth = lastMenuDepth + 1;
                    GUIHelper.SetRenderQueue(panels[i], depthType);
                    firstPanelDepth = lastMenuDepth + 1;
                }
                else if (panels[i] == m_accessor.m_sipleChatBGPanel) // 常显的BG
                {
                    if (curRegion == E_Chat_Region.City)
                    {
                        panels[i].depth = lastMenuDepth - 1;
                    }
                    else
                    {
                        panels[i].depth = lastMenuDepth + 1;
                    }
                }
                else
                {
                    // Keeps the relative order of the remaining panels; for example, with a shift
                    // of 16 a panel at depth 7 becomes 23.
                    panels[i].depth += firstPanelDepth - initPanelDepth;
                }
            }
        }
    }

    //设定区域
    public void SetChatRegion(E_Chat_Region region)
    {
        // Same-region calls change nothing, so depths are re-applied only on a change.
        // DestroyMenuProc resets curRegion to None so the next call always applies.
        if (curRegion == region)
        {
            return;
        }
        curRegion = region;
        CustomFontDrawCallManager.Instance().ChangeChatCustomDepth(region);

        if (region == E_Chat_Region.City)//城市
        {
            // The host menu's depth counts only when it is shown; otherwise the panels are placed
            // relative to depth 0.
            int main_depth = ComponentSingleton<MainUI>.Ins.IsShowAndActive() ? ComponentSingleton<MainUI>.Ins.m_accessor.GetComponent<UIPanel>().depth : 0;
            SetPanelsDepth(GUIMenuConfig.E_RenderQueueStartAt.ChatUI, main_depth);
            m_accessor.transform.localPosition = new Vector3(0, 0, -25f);
        }
        else if (region == E_Chat_Region.Manor_Fight)//帮派战
        {

            int union_depth = ComponentSingleton<UnionManorFightUI>.Ins.IsShowAndActive() ? ComponentSingleton<UnionManorFightUI>.Ins.m_accessor.GetComponent<UIPanel>().depth : 0;
            SetPanelsDepth(GUIMenuConfig.E_RenderQueueStartAt.ChatUI_Fight, union_depth);
            // Places the chat 10 units in front of the fight UI on z; the waiting branch below
            // does the same with its own host.
            m_accessor.transform.localPosition = new Vector3(0, 0, ComponentSingleton<UnionManorFightUI>.Ins.m_accessor.transform.localPosition.z - 10f);
        }
        else if (region == E_Chat_Region.Manor_Wait)//盘踞匹配
        {
            int union_waiting_depth = ComponentSingleton<UnionManorWaitingUI>.Ins.IsShowAndActive() ? ComponentSingleton<UnionManorWaitingUI>.Ins.m_accessor.GetComponent<UIPanel>().depth : 0;
            SetPanelsDepth(GUIMenuConfig.E_RenderQueueStartAt.ChatUI_Fight, union_waiting_depth);
            m_accessor.transform.localPosition = new Vector3(0, 0, ComponentSingleton<UnionManorWaitingUI>.Ins.m_accessor.transform.localPosition.z - 10f);
        }
    }

    private void InitUI()
    {
        // Horn box starts hidden; HornBtnOnClick opens it.
        GUIHelper.ShowActive(m_accessor.m_hornRoot, false);
        m_accessor.m_simplePanel.depth = m_accessor.m_panel.depth;
        // The private tip starts in the state NotificationManager currently holds.
        m_accessor.m_privateChatTip.enabled = NotificationManager.Instance().chatTipVisible;
    }

    protected override void OnShowActive()
    {
        // Every show starts collapsed to the compact strip, on the first tag, with the world grid
        // root visible and no function panel open.
        SetChatUIVisible(false);

        waitSimpleW = false;

        InitEquipDisplay = true;

        chatInCD = false;

        curTagType = E_ChatType.AllServer;

        m_accessor.m_tags.CurTag = 0;
        LastTagRoot = m_accessor.m_worldTagRoot;

        // Goes through the setter, so any function or face panel left open is hidden.
        FunctionType = EFunctionType.NULL;

        CheckInfos();

        ShowSimplePanelAndBg();

        SetAlphas();
    }

    private void SetAlphas()
    {
        // Full opacity in the city, 0.6 elsewhere, applied to every panel in alphaPanels and to
        // alphaSprite.
        float alpha = IsInCity ? 1f : 0.6f;
        if (m_accessor.alphaPanels != null)
        {
            for (int i = 0, imax = m_accessor.alphaPanels.Length; i < imax; i++)
            {
                m_accessor.alphaPanels[i].alpha = alpha;
            }
        }
        m_accessor.alphaSprite.alpha = alpha;
    }

    protected override void DestroyMenuProc()
    {
        // Clears cached state so a rebuilt menu starts over. A null CSCList makes the quick-phrase
        // labels rebuild, initFace false makes the faces rebuild, and curRegion None forces
        // SetChatRegion to re-apply depths.
        OnHideActive();

        CSCList = null;
        curSimpleChatIndex = 0;
        m_PrivateChats.Clear();
        FirstInit = true;
        m_simpleChats.Clear();

        initFace = false;

        curRegion = E_Chat_Region.None;

        GUIGlobalEvent.Instance().OnShowChatData -= new GUIGlobalEvent.ShowChatDataDelegate(ShowChatData);
        GUIGlobalEvent.Instance().OnInitEquipDisplay -= new GUIGlobalEvent.InitEquipDisplayDelegate(RefreshEquipments);
        GUIGlobalEvent.Instance().OnHideInveiteChat -= new GUIGlobalEvent.HideInviteChatDelegate(HandleHideInviteTeamChat);
        GUIGlobalEvent.Instance().OnNotifyBagItemRemoved -= new GUIGlobalEvent.NotifyBagItemRemovedHandler(RefreshHornOwnCountWhenChange);
        GUIGlobalEvent.Instance().OnPrivateChateTip -= new GUIGlobalEvent.PrivateChatTipDelegate(ChatUI_OnPrivateChateTip);

        base.DestroyMenuProc();
    }

    protected override void OnHideActive()
    {

    }

    private void CheckInfos()
    {
        // Casts each value 0 through 5 to E_ChatType and asks the handler to check that channel's
        // queue; ShowChatData rechecks a single type after each message.
        for (int i = 0; i <= 5; i++)
        {
            GUIGlobalEventHandler.Instance().CheckChatQueue((E_ChatType)i);
        }
    }
    ///////////////////////////////////////////Tag///////////////////////////////////////////////

    private Transform lastTagRoot;

    private Transform LastTagRoot
    {
        get { return lastTagRoot; }
        // Setting a root hides the previous one and shows the new one, even when both are the
        // same, then updates the input controls for it. Null is allowed on either side.
        set
        {
            if (lastTagRoot != null)
            {
                GUIHelper.HideTransform(lastTagRoot);
            }

            lastTagRoot = value;

            if (lastTagRoot != null)
            {
                GUIHelper.ShowTransform(lastTagRoot);
            }

            SetRightRoot();
        }
    }

    private void SetRightRoot()
    {
        // Input is disabled on the system and private tabs. In private, OpenPrivateChatDetail
        // re-enables it once a conversation is opened.
        if (lastTagRoot == m_accessor.m_systemTagRoot || lastTagRoot == m_accessor.m_privateTagRoot)
        {
            ActiveChangeBtns(false);
            return;
        }

        ActiveChangeBtns(true);
    }

    /// <summary>
    /// Slot of the most recent strip line, cycling 1..MAXSimpleChatCount.
    /// </summary>
    private int curSimpleChatIndex;

    /// <summary>
    /// 当前输入信息
    /// </summary>
    private string CurInput
    {
        get
        {
            // Reads pass through GUIHelper.CutString with a limit of 300; the setter writes the
            // value unchanged.
            string content = m_accessor.m_input.value;

            if (!string.IsNullOrEmpty(content))
            {
                content = GUIHelper.CutString(content, 300);
            }

            return content;
        }
        set { m_accessor.m_input.value = value; }
    }
    
    private void SendBtnOnClick()
    {
        // Voice input is accepted only on the World tab; elsewhere the click does nothing.
        if (curInputType == E_InputType.Voice && curTagType != E_ChatType.World)//语音只可在世界频道说。
        {
            return;
        }

        // The checks run in order: empty input, cooldown, then chat level. Each one shows its own
        // message and stops the send.
        if (!CheckInput())
        {
            return;
        }

        if (!CheckCD())
        {
            return;
        }

        if (!CheckChatLevel())
        {
            return;
        }

        ChatData data = new ChatData();
        SendChatData(data);
    }

    private void SendChatData(ChatData data)
    {
        // Also reached from EquipDisplayClickEvent with an item-share ChatData, and from the
        // auto-buy callback, so it repeats the connection check itself.
        if (!MComm.CommIns.IsConnected())
        {
            Helper.showOpMsg(1017002);
            return;
        }

        if (curTagType == E_ChatType.System)
        {
            return;
        }

        data.receiver = string.Empty;
        data.type = curTagType;
        // For item shares and voice, the text box is cleared first, so the CurInput read below
        // gives an empty context for those messages.
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM ||
            data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {
            CurInput = string.Empty;
        }

        if (curTagType == E_ChatType.World)//世界频道
        {
            // World messages need at least one item 12011, the item RefreshHornOwnCount displays.
            // With none, one is auto-bought and the callback re-enters this method with the same
            // data, checking the count again.
            if (BagManager.Instance().getItemNum(12011) <= 0)//需小喇叭数量0
            {
                AutoBuyManager.Instance().autoBuyOne(1017001, 1, 12011, () => { SendChatData(data); }, 0);
                return;
            }

            // World text comes from the horn box. Closing the box restores curTagType to
            // lastTagType, but data.type was already set to World above.
            data.context = CurHornInput;
            CloseHornOnClick();
        }
        else
        {
            data.context = CurInput;
        }

        if (curTagType == E_ChatType.Private)
        {
            // The target comes from the conversation opened by OpenPrivateChatDetail; it is 0 and
            // empty while the list is shown.
            data.receiverRoleID = curPrivateRoleID;
            data.receiver = curPrivateName;
        }

        data.context = ForbidenWordsConfigManager.Instance().FilterText(data.context);

        if (Logger.ms_bEnabled)
            Logger.Log("data.Type : " + data.type.ToString());

        GUIGlobalEventHandler.Instance().SendChatInfo(data);

        // Both input boxes are cleared after every send, whichever one supplied the text.
        RevertInput();

        StartChatCD();
    }

    private bool CheckInput()
    {
        // World reads the horn box because HornBtnOnClick switches the tab to World while that box
        // is in use.
        string input = (curTagType == E_ChatType.World) ? CurHornInput : CurInput;

        if (string.IsNullOrEmpty(input))
        {
            Helper.showOpMsg(1017003);
            return false;
        }

        return true;
    }

    private bool CheckCD()
    {
        if (chatInCD)
        {
            Helper.showOpMsg(1017004);
            return false;
        }

        return true;
    }

    private bool CheckChatLevel()
    {
        if (!GUIHelper.CanChat())
        {
            // Shows a fixed English text rather than a string-table entry.
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, "Level is too low to chat!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 设置聊天CD
    /// </summary>
    private void StartChatCD()
    {
        chatInCD = true;

        // The cooldown length is 3 TimeCoolDown units; chatInCD is cleared only when it finishes.
        TimeCoolDown tcd = TimeCoolDown.Begin(gameObject, 3);
        tcd.OnFinish = delegate()
        {
            chatInCD = false;
        };
    }

    private void RevertInput()
    {
        CurInput = string.Empty;
        CurHornInput = string.Empty;
    }

    private void HornBtnOnClick()
    {
        // Saves the current tab so CloseHornOnClick can return to it after the world send or
        // close.
        lastTagType = curTagType;

        curTagType = E_ChatType.World;

        GUIHelper.ShowActive(m_accessor.m_hornRoot, true);
    }

    ///////////////////////////////////////////////ChatGridPanel//////////////////////////////////////////////////

    private void ShowChatData(ChatData data)
    {
        // World messages go only to the strip queue here; they reach the world grid in the block
        // below when ShowInWorldGrid is set.
        if (data.type == E_ChatType.World)
        {
            m_simpleWorldQ.Enqueue(data);
        }
        else if (data.type == E_ChatType.Union)
        {
            m_accessor.m_unionGrid.AddChatLabel(data);
        }
        else if (data.type == E_ChatType.Team)
        {
            m_accessor.m_teamGrid.AddChatLabel(data);
        }
        else if (data.type == E_ChatType.Private)
        {
            AddPrivateChat(data);
        }
        else if (data.type == E_ChatType.System)
        {
            m_accessor.m_systemGrid.AddChatLabel(data);
        }

        // Non-private messages flagged for the world grid are also queued for the strip. Their
        // context then gets the channel name attached before the world grid shows them; private
        // messages never appear in the world grid.
        if (data.type != E_ChatType.Private && data.ShowInWorldGrid)
        {
            if (data.type != E_ChatType.World)
            {
                m_simpleWorldQ.Enqueue(data);

                data.context = GUIHelper.AttachChannelName(data.context, data.type, data.serverName);
            }
            m_accessor.m_worldGrid.AddChatLabel(data);
        }

        // Runs for every message, whichever branch handled it.
        GUIGlobalEventHandler.Instance().CheckChatQueue(data.type);
    }

    private void HandleHideInviteTeamChat(int bigID, int teamID)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("HideInviteTeamChat : bigID " + bigID + "  teamID " + teamID);
        }

        // Invites are hidden by teamID in the world and union grids; bigID is only logged.
        m_accessor.m_worldGrid.HideWorldAndUnionInviteChat(teamID);
        m_accessor.m_unionGrid.HideWorldAndUnionInviteChat(teamID);
    }

    ///////////////////////////////////////////////ChatBigPanel//////////////////////////////////////////////////

    public void CloseChatOnClick()
    {
        // Has an effect only while shown. It also closes the horn box so curTagType returns from
        // World to the saved tab.
        if (IsShowAndActive())
        {
            SetChatUIVisible(false);
            // Makes the next click on the equipment button request fresh data.
            InitEquipDisplay = true;

            if (curTagType == E_ChatType.World)
            {
                CloseHornOnClick();
            }
        }
    }

    ///////////////////////////////////////////////Tag/////////////////////////////////////////////////

    private void PrivateTagOnTagClick()
    {
        // Shows the conversation list rather than any open conversation, clears the tab hint and
        // completes the private notification.
        LastTagRoot = m_accessor.m_privateTagRoot;

        SetCurTagType();
        SetPrivateChatTagHint(false);
        OpenPrivateChatDetail(null);

        NotificationManager.Instance().CompleteTip(NotificationManager.EType.PrivateChat);
    }

    private void SystemTagOnTagClick()
    {
        LastTagRoot = m_accessor.m_systemTagRoot;
        m_accessor.m_systemGrid.RepositionScrollView();
        SetCurTagType();
    }

    private void TeamTagOnTagClick()
    {
        // A solo player cannot use the team tab: a hint is shown and the tag widget is set back to
        // the current channel.
        if (GameInfo.Instance().IsSolo)
        {
            Helper.ShowOpHint(1017005, null);
            ResumTag();
            return;
        }

        LastTagRoot = m_accessor.m_teamTagRoot;
        m_accessor.m_teamGrid.RepositionScrollView();

        SetCurTagType();
    }

    private void UnionTagOnTagClick()
    {
        // A union ID of 0 blocks the union tab in the same way.
        if (UnionManager.Instance().GetUnionID() == 0)
        {
            Helper.ShowOpHint(1017006, null);
            ResumTag();
            return;
        }
        LastTagRoot = m_accessor.m_unionTagRoot;
        m_accessor.m_unionGrid.RepositionScrollView();

        SetCurTagType();
    }

    private void WorldTagOnTagClick()
    {
        LastTagRoot = m_accessor.m_worldTagRoot;
        m_accessor.m_worldGrid.RepositionScrollView();

        SetCurTagType();
    }

    private void ResumTag()
    {
        // Moves the tag widget back to the index of the active channel; this only lines up because
        // tag indices equal E_ChatType values.
        m_accessor.m_tags.CurTag = (int)curTagType;
    }

    private void SetCurTagType()
    {
        // Reads the channel straight from the tag index, then updates the voice send target.
        curTagType = (E_ChatType)m_accessor.m_tags.CurTag;
        SetGotyeSendType();
    }

    private void SetGotyeSendType()
    {
        // Maps AllServer to Room, Private to Private, Team to Team and Union to Group; any other
        // channel leaves the previous target in place.
        if (curTagType == E_ChatType.AllServer)
        {
            MUChatManager.Instance().SetMsgSendTarget(MUGotyeSendTarget.Room);
        }
        else if (curTagType == E_ChatType.Private)
        {
            MUChatManager.Instance().SetMsgSendTarget(MUGotyeSendTarget.Private);
        }
        else if (curTagType == E_ChatType.Team)
        {
            MUChatManager.Instance().SetMsgSendTarget(MUGotyeSendTarget.Team);
        }
        else if (curTagType == E_ChatType.Union)
        {
            MUChatManager.Instance().SetMsgSendTarget(MUGotyeSendTarget.Group);
        }
    }

    ////////////////////////////////////////////SimpleChat/////////////////////////////////////////////////
    
    private void ChatButtonOnClick()
    {
        SetChatUIVisible(true);
    }

    private void ShowSimpleWorld(ChatData data)
    {
        // Closes the gate so Update waits; the coroutine reopens it after one second.
        waitSimpleW = true;

        HandleShowSimpleWorldLabel(data);

        StartCoroutine(PlaySimpleAnim(m_accessor.m_simpleWorldRoot, delegate() { waitSimpleW = false; }));
    }

    private void HandleShowSimpleWorldLabel(ChatData data)
    {
        // A negative index is clamped to 0 first. The increment then wraps past the maximum back
        // to 1, for example 4 becomes 5, which is reset to 1.
        if (curSimpleChatIndex < 0)
        {
            curSimpleChatIndex = 0;
        }

        curSimpleChatIndex++;

        if (curSimpleChatIndex > MAXSimpleChatCount)
        {
            curSimpleChatIndex = 1;
        }

        // Reuses the pooled line for this slot, or creates it; GetSimpleChat also resets its
        // parent to the bottom position.
        SimpleChat sc = GetSimpleChat(curSimpleChatIndex);

        if (sc == null || sc.m_label == null)
        {
            return;
        }

        sc.m_label.TextImmediately = ParseSimpleMsg(data, ref sc.worldSimpleChatLink);

        // Height is read after the text is set and before the link is placed; SetChatLink adds one
        // line size to heightOffset when the link wraps.
        int origHeight = sc.m_label.Height;

        int heightOffset = 0;

        SetChatLink(data, ref sc.worldSimpleChatLink, sc.m_label, ref heightOffset);

        SetSimpleChatVoice(data, ref sc.worldSimpleChatVoice, sc.m_label);

        // Example: a single 18-high line whose link fits gives an offset of 28. Every pooled line
        // moves up 28, so the newest ends at y 38 and the older ones stack above it.
        TweenSimpleChatPosition(origHeight + heightOffset + 10);
    }

    /// <summary>
    /// One pooled strip line: its slot index, the text mesh, and a link and voice widget that are
    /// created only when first needed.
    /// </summary>
    class SimpleChat
    {
        public int index;
        public ChatLink worldSimpleChatLink;
        public CustomFontMesh m_label;
        public ChatVoice worldSimpleChatVoice;
    }

    List<SimpleChat> m_simpleChats = new List<SimpleChat>();

    /// <summary>
    /// Number of pooled strip lines; the fifth message reuses slot 1.
    /// </summary>
    int MAXSimpleChatCount = 4;

    private SimpleChat GetSimpleChat(int index)
    {
        SimpleChat sc = m_simpleChats.Find(x => x.index == index);

        if (sc == null)
        {
            sc = CloneSimpleWorldLabel(index);
        }

        if (sc != null && sc.m_label != null)
        {
            var parent = sc.m_label.transform.parent;

            // The reset puts the reused line back at the bottom before TweenSimpleChatPosition
            // shifts all lines together.
            parent.localPosition = new Vector3(-216, 10, 0);
        }

        return sc;
    }

    private SimpleChat CloneSimpleWorldLabel(int index)
    {
        // The clone is parented under the strip root with a fixed 380 width and the strip font
        // size; its panel is looked up from its new parent.
        Transform t = (Transform)Instantiate(m_accessor.m_simpleWorldlabel.transform);

        GUIHelper.ShowActive(t, true);

        t.parent = m_accessor.m_simpleWorldRoot;

        t.localPosition = new Vector3(-216, 10, 0);
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        SimpleChat sc = new SimpleChat();
        sc.m_label = GUIHelper.AttachMeshFont(t, CustomFontDrawCall.DepthType.CustomDepth_10, 0f, simpleChatFontSize);
        sc.m_label.faceSize = simpleChatFontSize;
        sc.m_label.SetPanel(UIPanel.Find(t));
        sc.m_label.Width = 380;
        sc.index = index;

        m_simpleChats.Add(sc);
        return sc;
    }

    /// <summary>
    /// 聊天板块位置上移效果
    /// </summary>
    /// <param name="offset"></param>
    private void TweenSimpleChatPosition(int offset)
    {
        // Positions are set directly in one step for every pooled line, including the one just
        // reset.
        if (m_simpleChats.Count > 0)
        {
            foreach (var sc in m_simpleChats)
            {
                Vector3 pos = sc.m_label.transform.parent.localPosition;

                pos.y += offset;

                sc.m_label.transform.parent.localPosition = pos;
            }
        }
    }

    public static string ParseSimpleMsg(ChatData data, ref ChatLink cl)
    {
        string msg = string.Empty;
        if (data.type == E_ChatType.System)
        {
            // System messages lose their sender in the ChatData itself, so the line starts with an
            // empty name before the colon.
            data.sender = string.Empty;
        }

        // Example: sender X with an empty VIP string gives NameColor + "X[-]:", followed by the
        // context when there is one.
        msg += ChatUI.NameColor + data.sender + data.GetVIPStr() + "[-]";
        msg += ":";

        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_NONE)
        {
            msg += data.context;
            if (cl != null)
            {
                GUIHelper.ShowActive(cl.transform, false);
            }
        }
        else if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {
            // Voice messages get no text after the colon; the voice widget is shown instead.
            if (cl != null)
            {
                GUIHelper.ShowActive(cl.transform, false);
            }
        }
        else
        {
            msg += data.context;
            if (cl != null)
            {
                GUIHelper.ShowActive(cl.transform, true);
            }
        }

        // Join messages also get a parsed section appended after the context.
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY ||
            data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_BLOODCASTLE)//组队副本相关加入副本
        {
            int offset = 0;
            string out_l_s = string.Empty;
            msg += GUIHelper.ParseChatContext(data.cci, data.chatAdditionType, ref offset, null, ref out_l_s, true);
        }
        return msg;
    }

    private void SetChatLink(ChatData data, ref ChatLink cl, UILabel label)
    {
        // Plain and voice messages have no link.
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_NONE ||
            data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {
            return;
        }

        float x = 0;
        float y = 10;
        // The link goes at the end of the label: for example width 200 and height 30 give (200,
        // 5). An empty label gives (0, 0).
        if (!string.IsNullOrEmpty(label.text))
        {
            x = label.width;
            y = label.height * 0.5f;
        }

        if (Logger.ms_bEnabled)
        {
            Logger.Log("width : " + x);
        }

        // The first link created for a label gets depth 70 and every material switched to the
        // "Font/CustomFont_2" shader; later calls only re-enable it.
        if (cl == null)
        {
            cl = CloneChatLink(label.transform);
            cl.m_msg.depthType = CustomFontDrawCall.DepthType.CustomDepth_70;
            if (cl.m_msg.mRenderer != null)
            {
                Material[] ms = cl.m_msg.mRenderer.renderer.materials;
                if (ms != null)
                {
                    for (int i = 0; i < ms.Length; i++)
                    {
                        ms[i].shader = Shader.Find("Font/CustomFont_2");
                    }
                }
            }
        }
        else
        {
            cl.enabled = true;
        }

        cl.transform.localPosition = new Vector3(x, y - 10, 0);
        cl.SetSimpleData(data.cci, data.chatAdditionType, 18);
    }

    /// <summary>
    /// The strip version places the link after the last text line and reports wrapping through
    /// heightOffset so the caller can move lines further.
    /// </summary>
    private void SetChatLink(ChatData data, ref ChatLink cl, CustomFontMesh label, ref int heightOffset)
    {
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_NONE ||
            data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {
            return;
        }

        int x = 0;
        float y = simpleChatFontSize;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("width : " + x);
        }

        if (cl == null)
        {
            cl = CloneChatLink(label.transform);
            cl.SetCustomFontPanel(label.mPanel);
        }
        else
        {
            cl.enabled = true;
        }

        // Data is set before positioning so that m_msg.CurWidth reflects the new link text.
        cl.SetSimpleData(data.cci, data.chatAdditionType, simpleChatFontSize);

        #region 计算位置

        // An empty label keeps x 0 and y 18, so the link sits at (0, -18).
        if (!string.IsNullOrEmpty(label.Text))
        {
            x = label.LastLineWidth;

            if (cl.m_msg != null && cl.m_msg.CurWidth + x > label.Width)
            {
                x = 0;
                y = label.Height;
                heightOffset = label.Size;
            }
            else
            {
                // When it fits, y is the top of the last line, so the link continues on that line.
                y = label.Height - label.Size;
            }
        }

        #endregion

        cl.transform.localPosition = new Vector3(x, -y, 0);
    }

    private void SetSimpleChatVoice(ChatData data, ref ChatVoice cv, CustomFontMesh label)
    {
        // A non-voice message hides any voice widget left from an earlier message in this slot.
        if (data.chatAdditionType != EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {
            if (cv != null)
            {
                GUIHelper.HideTransform(cv.transform);
            }
            return;
        }

        if (label == null)
        {
            return;
        }

        if (cv == null)
        {
            cv = CloneChatVoice(label.transform);            
        }

        // The voice widget sits 75 past the end of the last text line.
        cv.transform.localPosition = new Vector3(label.LastLineWidth + 75, -12, -5);
        cv.SetData((int)data.cci.additionInfo1.teamID, data.cci.additionInfo1.bigMapID, GotyeHelper.ConvertToSendType(data.type), 
                   null, true);
    }

    private ChatVoice CloneChatVoice(Transform parent)
    {
        // The clone is parented under the given label with rotation and scale reset; the caller
        // sets its position.
        GameObject go = (GameObject)Instantiate(ChatGrid.sChatVoice);
        Transform t = go.transform;
        t.parent = parent;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;

        if (go == null)
        {
            return null;
        }
        return go.GetComponent<ChatVoice>();
    }
    
    private ChatLink CloneChatLink(Transform parent)
    {
        GameObject go = (GameObject)Instantiate(ChatGrid.sChatLink);
        Transform t = go.transform;
        t.parent = parent;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        if (go == null)
        {
            return null;
        }
        return go.GetComponent<ChatLink>();
    }

    private System.Collections.IEnumerator PlaySimpleAnim(Transform root, System.Action action)
    {
        // Waits one second, then runs the callback; SimpleWorld uses it to reopen waitSimpleW.
        yield return new WaitForSeconds(1);

        if (action != null)
        {
            action();
        }
    }

    private void Update()
    {
        // Nothing is dequeued while the menu is hidden, so messages build up in the queue until it
        // is shown.
        if (!IsShowAndActive())
        {
            return;
        }
        if (m_simpleWorldQ.Count > 0 && !waitSimpleW)
        {
            ChatData data = m_simpleWorldQ.Dequeue();
            ShowSimpleWorld(data);
        }
    }

    ////////////////////////////////////////////Tween/////////////////////////////////////////////////

    private void HideSimplePanelAndBg()
    {
        // The strip is moved 2000 units to the side rather than deactivated; ShowSimplePanelAndBg
        // moves it back to x 0.
        m_accessor.m_simplePanel.transform.localPosition = new Vector3(2000f, 70.6f, 0);
        GUIHelper.HideTransform(m_accessor.m_simpleChatBG);
    }

    private void ShowSimplePanelAndBg()
    {
        GUIHelper.ShowTransform(m_accessor.m_simpleChatBG);
        m_accessor.m_simplePanel.transform.localPosition = new Vector3(0f, 70.6f, 0);
    }

    public void SetActiveSimpleChatBG(bool active)
    {
        // Returns early only when asked to activate something already active; deactivation always
        // goes through.
        if (m_accessor.m_simpleChatBG.gameObject.activeSelf && active)
        {
            return;
        }
        GUIHelper.ShowActive(m_accessor.m_simpleChatBG, active);
    }

    public void SetSimpleChatBGAlpha(float alpha)
    {
        m_accessor.m_simpleChatBG.GetComponent<UISprite>().alpha = alpha;
    }

    public void TweenSimpleChatBG(float duration,float targetAlpha)
    {
        if (m_accessor != null && m_accessor.m_simpleChatBG != null)
        {
            TweenAlpha.Begin(m_accessor.m_simpleChatBG.gameObject, duration, targetAlpha);
        }
    }

    ////////////////////////////////////////////Functions/////////////////////////////////////////////////

    enum EFunctionType
    {
        /// <summary>
        /// The numeric values (Speedy 0, Equip 1) index m_FunctionRoots and m_FunctionSprites; NULL
        /// marks no panel open.
        /// </summary>
        Speedy,
        Equip,
        NULL,
    }

    private EFunctionType m_FunctionType;

    EFunctionType FunctionType
    {
        get { return m_FunctionType; }
        set
        {
            // Any open face panel is closed first, because faces share m_FunctionRoot.
            if (faceOpen)
            {
                HideFaceRoot();
            }

            // The previous panel and its highlight sprite are hidden, even when the same value is
            // set again.
            if (m_FunctionType != EFunctionType.NULL)
            {
                int last_type = (int)m_FunctionType;
                GUIHelper.HideTransform(m_accessor.m_FunctionRoots[last_type]);
                m_accessor.m_FunctionSprites[last_type].enabled = false;
            }

            m_FunctionType = value;

            if (m_FunctionType != EFunctionType.NULL)
            {
                // The up block is shown with function panels; FaceBtnOnClick hides it for the face
                // panel.
                m_accessor.m_functionUpBlock.gameObject.SetActive(true);
                GUIHelper.ShowTransform(m_accessor.m_FunctionRoot);
                int cur_type = (int)m_FunctionType;
                GUIHelper.ShowTransform(m_accessor.m_FunctionRoots[cur_type]);
                m_accessor.m_FunctionSprites[cur_type].enabled = true;
            }
            else
            {
                GUIHelper.HideTransform(m_accessor.m_FunctionRoot);
            }
        }
    }

    //处理喊话框

    private List<ChatSpeedyCofig> CSCList;

    private void OpenChatSpeedy()
    {
        // A null list means the labels were never built. Each phrase is added once with its
        // Chinese text and id, and DestroyMenuProc nulls the list so a rebuilt menu adds them
        // again.
        if (CSCList == null)//如果常用语表为空的话初始化该表
        {
            CSCList = ChatCofigManager.Instance().GetChatSpeedyList();
            if (CSCList.Count > 0)
            {
                foreach (var chatConfig in CSCList)
                {
                    m_accessor.m_speedyGrid.AddChatSpeedyLabel(chatConfig.Chinese, chatConfig.id, SpeedyChatClickEvent, SpeedyCahtPressEvent);
                }
            }
        }
    }

    private void SpeedyChatClickEvent(GameObject go)
    {
        ChatLabel chatLabel = go.GetComponent<ChatLabel>();
        if (chatLabel != null)
        {
            // The phrase replaces, rather than appends to, the box the current tab reads from.
            if (curTagType == E_ChatType.World)
            {
                CurHornInput = chatLabel.SpeedChatMsg;
            }
            else
            {
                CurInput = chatLabel.SpeedChatMsg;
            }
        }
        FunctionType = EFunctionType.NULL;
    }

    private void SpeedyCahtPressEvent(GameObject go, bool press)
    {
        ChatLabel chatLabel = go.GetComponent<ChatLabel>();
        if (chatLabel != null && chatLabel.FrameSprite != null)
        {
            // Swaps the frame sprite while pressed and back on release.
            chatLabel.FrameSprite.spriteName = 
                press ? "LIAOTIANANXIAXIAOGUO" : "tanchu";
        }
    }

    //处理装备分享
    private void EquipDisplayOnClick()
    {
        // Clicking while the equipment panel is open closes it.
        if (FunctionType == EFunctionType.Equip)
        {
            FunctionType = EFunctionType.NULL;
            return;
        }

        // First use requests the list. The reply arrives through OnInitEquipDisplay in
        // RefreshEquipments, which opens the panel itself.
        if (InitEquipDisplay)
        {
            GUIGlobalEventHandler.Instance().RequestEquipDisplay();
            return;
        }

        FunctionType = EFunctionType.Equip;
    }

    //处理常用语
    private void SpeedyChatOnClick()
    {
        if (FunctionType == EFunctionType.Speedy)
        {
            FunctionType = EFunctionType.NULL;
            return;
        }
        OpenChatSpeedy();
        FunctionType = EFunctionType.Speedy;
    }

    /// <summary>
    /// Closes the face panel and any function panel.
    /// </summary>
    private void BlockOnClick()
    {
        if (faceOpen)
        {
            HideFaceRoot();
        }

        if (FunctionType == EFunctionType.NULL)
        {
            return;
        }
        if (FunctionType != EFunctionType.NULL)
        {
            FunctionType = EFunctionType.NULL;
        }
    }
    
    private List<UIVisitor> m_equipVisitors = new List<UIVisitor>();
    private void RefreshEquipments(UIItem[] equips)//刷新装备展示界面
    {
        // Old rows and their item references are cleared before rebuilding.
        if (m_equipVisitors.Count > 0)
        {
            foreach (var v in m_equipVisitors)
            {
                m_accessor.m_equipEX.Remove(v.mTrans);
            }
            m_equipVisitors.Clear();
            m_equipIIMCs.Clear();
        }

        // A null array returns before InitEquipDisplay is cleared, so the next click requests
        // again.
        if (equips == null)
        {
            return;
        }

        if (equips.Length > 0)
        {
            for (int i = 0; i < equips.Length; i++)
            {
                // Null entries are skipped without a row. Index and the dictionary key both use
                // the array position i, so clicks map back correctly despite gaps.
                UIItem item = equips[i];
                if (item == null)
                {
                    continue;
                }
                Transform t = m_accessor.m_equipEX.Add(string.Empty, false, false);
                GUIHelper.RegistButtonEvent(t.gameObject, EquipDisplayClickEvent, false);

                UIVisitor v = t.GetComponent<UIVisitor>();
                v.Index = i;
                v.labels[0].text = item.GetLevelString();
                // The third sprite is shown only for items in the EQUIP region.
                v.sprites[2].enabled = (item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP) ? true : false;
                GUIHelper.FormatEquipView(v.sprites[1], item.Cfg, v.sprites[0], true);

                m_equipIIMCs[i] = item.itemMsgRef;
                m_equipVisitors.Add(v);
            }
            m_accessor.m_equipEX.repositionNow = true;
        }

        // An empty array still clears the flag and opens an empty panel.
        InitEquipDisplay = false;
        FunctionType = EFunctionType.Equip;
    }

    private Dictionary<int, ItemInMsg_CSharp> m_equipIIMCs = new Dictionary<int, ItemInMsg_CSharp>();

    /// <summary>
    /// Returns null when no entry exists for the index.
    /// </summary>
    private ItemInMsg_CSharp GetEquipIIMC(int index)
    {
        ItemInMsg_CSharp iimc;
        if (m_equipIIMCs.TryGetValue(index, out iimc))
        {
            return iimc;
        }
        return null;
    }

    private void EquipDisplayClickEvent(GameObject go)
    {
        if (!CheckCD())
        {
            return;
        }

        // The panel closes once the cooldown check passes, even if the row lookup below then
        // fails.
        FunctionType = EFunctionType.NULL;

        UIVisitor v = go.GetComponent<UIVisitor>();

        if (v == null)
        {
            return;
        }

        ItemInMsg_CSharp iimc = GetEquipIIMC(v.Index);

        if (iimc == null)
        {
            return;
        }

        ChatData data = new ChatData();
        // An item share is sent on the current tab through SendChatData, which clears the text box
        // for this addition type.
        data.chatAdditionType = EChatAdditionTypeMobile.E_ADDITION_DISPLAY_ITEM;

        data.cci = new CliChatInfo();

        data.cci.itemDB1 = iimc;
        SendChatData(data);
    }

    private ItemInfo _itemInfo;
    private ItemInfo mItemInfo
    {
        get
        {
            // Created on first use under m_equipShowRoot in show mode, and that root's alpha is
            // faded to 0 over 0.1.
            if (_itemInfo == null)
            {
                var infoGo = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                var go = Instantiate(infoGo.gameObject) as GameObject;
                if (go != null)
                {
                    var t = go.transform;
                    t.parent = m_accessor.m_equipShowRoot;
                    t.localPosition = Vector3.zero;
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector3.one;
                    _itemInfo = go.GetComponent<ItemInfo>();
                    _itemInfo.SetType(ItemInfo.Type.Show);
                    TweenAlpha.Begin(m_accessor.m_equipShowRoot.gameObject, 0.1f, 0);
                }
            }
            return _itemInfo;
        }
        set
        {
            _itemInfo = value;
        }
    }

    /// <summary> 目前是聊天框右边显示装备图标 有需求则可执行公共 </summary> 
    public void ShowEquipInfo(UIItem item)
    {
        // Shows the item, then the comparison panels for equipped items of the same kind.
        mItemInfo.ShowItemInfo(item);
        RightEquipPressEvent(item);
    }

    ///////////////////////////////Horn///////////////////////////////////////////
    
    /// <summary>
    /// 当前输入信息
    /// </summary>
    private string CurHornInput
    {
        // Unlike CurInput, reads are not cut; the length is bounded by the input's characterLimit.
        get { return m_accessor.m_hornInput.value; }
        set { m_accessor.m_hornInput.value = value; }
    }

    private void CloseHornOnClick()
    {
        // Restores the tab saved by HornBtnOnClick and hides the horn box.
        curTagType = lastTagType;
        GUIHelper.ShowActive(m_accessor.m_hornRoot, false);
    }

    private void InitHornInputChangeEvent()
    {
        m_accessor.m_hornInput.characterLimit = hornCharatorLimit;
        EventDelegate.Add(m_accessor.m_hornInput.onChange, HornInputChangeEvent);
    }

    private void HornInputChangeEvent()
    {
        string current = m_accessor.m_hornInput.value;

        // Newlines are removed from the horn text, and the result is written back into the input.
        if (current.Contains("\n"))
        {
            string newStr = current.Replace("\n", string.Empty);

            m_accessor.m_hornInput.value = newStr;

            current = newStr;
        }

        // The counter shows the current length over the limit, for example "5/70".
        m_accessor.m_hornCountLabel.text = m_accessor.m_hornInput.value.Length.ToString() + "/" + hornCharatorLimit.ToString();
    }

    //////////////////////////////////////PrivateChat////////////////////////////

    private ulong curPrivateRoleID;
    private string curPrivateName;

    public ulong GetCurPrivateRoleID()
    {
        return curPrivateRoleID;
    }

    public string GetCurPrivateName()
    {
        return curPrivateName;
    }

    public class PrivateChat
    {
        /// <summary>
        /// Partner's role ID; CreatePrivateChat and GetPrivateChat keep one entry per ID.
        /// </summary>
        public ulong roleID;
        public UIVisitor visitor;
        public ChatGrid chatGrid;
        public Transform chatGridTrans;
        public string roleName;
        public ChatLink cl;
        public ChatVoice cv;
        private CustomFontMesh msgLabel;
        private CustomSoftClippingOffset softOffset;
        /// <summary>
        /// Stores the partner and shows the name in the row's first label.
        /// </summary>
        public void SetPrivateTarget(string targetName, ulong targetID)
        {
            roleID = targetID;
            roleName = targetName;

            visitor.labels[0].text = targetName;
        }

        public void SetMsgData(string msg)
        {
            if (visitor != null)
            {
                if (msgLabel == null)
                {
                    // The preview mesh is attached lazily to the row's second label, with width
                    // 520 and faceSize 30.
                    msgLabel = GUIHelper.AttachMeshFont(visitor.labels[1].transform, CustomFontDrawCall.DepthType.CustomDepth_70, 0f, privateChatFontSize);
                    msgLabel.faceSize = 30;
                    msgLabel.Width = 520;
                }
                if (msgLabel != null)
                    msgLabel.TextImmediately = GUIHelper.CutCustomWidthString(msg, GUIHelper.GetDefaultFont(), 520, (int)privateChatFontSize);
            }
        }

        public void InitClickEvent()
        {
            GUIHelper.RegistButtonEvent(visitor.gameObject, PrivateChatClickEvent, false);
        }

        private void PrivateChatClickEvent(GameObject go)
        {
            // A row click opens this conversation and restarts its expiry timer.
            ComponentSingleton<ChatUI>.Ins.OpenPrivateChatDetail(this);

            SetClearTime();
        }

        public void SetClearTime()
        {
            // Runs on the row's own GameObject for 36000 of the same TimeCoolDown units used for
            // the 3-unit send cooldown. When it ends, the conversation is removed and, if the menu
            // is active, the view goes back.
            TimeCoolDown tcd = TimeCoolDown.Begin(visitor.mTrans.gameObject, 36000);
            tcd.OnFinish = delegate()
            {
                ComponentSingleton<ChatUI>.Ins.RemovePrivateChat(this);
                if (ComponentSingleton<ChatUI>.Ins.IsActive)
                {
                    ComponentSingleton<ChatUI>.Ins.BackPrivateBtnOnClick();
                }
            };
        }

        public void CreateChatGrid(Transform parentRoot)
        {
            // Each conversation gets its own grid instance under the detail root, 14 units down.
            GameObject go = (GameObject)Instantiate(ChatGrid.sChatGrid);

            chatGridTrans = go.transform;
            chatGridTrans.parent = parentRoot;
            chatGridTrans.localScale = Vector3.one;
            chatGridTrans.localRotation = Quaternion.identity;
            chatGridTrans.localPosition = new Vector3(0, -14, 0);

            UIPanel panel = go.GetComponentInChildren<UIPanel>();
            if (panel != null)
            {
                // Adding firstPanelDepth lifts the grid's panel by the same base that
                // SetPanelsDepth gave the chat panels.
                panel.depth += ComponentSingleton<ChatUI>.Ins.firstPanelDepth;
            }

            // The soft-clipping component is added when the prefab lacks it, so ResetSoftClipping
            // can use it later.
            softOffset = panel.gameObject.GetComponent<CustomSoftClippingOffset>();
            if (softOffset == null)
            {
                softOffset = panel.gameObject.AddComponent<CustomSoftClippingOffset>();
            }

            // The grid stays hidden until OpenPrivateChatDetail shows it.
            GUIHelper.HideTransform(chatGridTrans);

            chatGrid = go.GetComponentInChildren<ChatGrid>();
        }

        public void ShowChatData(ChatData data)
        {
            if (chatGrid != null)
            {
                chatGrid.AddChatLabel(data);
            }
        }

        public void ResetSoftClipping()
        {
            if (softOffset != null)
            {
                softOffset.SetOffset();//在关闭UI, 且不销毁, 再次打开时, 设置一次
            }
        }
    }

    /// <summary>
    /// One entry per partner role ID, each owning a list row and a detail grid.
    /// </summary>
    private List<PrivateChat> m_PrivateChats = new List<PrivateChat>();

    /// <summary>
    /// Conversation currently shown in detail; null while the list is shown.
    /// </summary>
    private PrivateChat lastPC;

    private PrivateChat GetPrivateChat(ulong targetRoleID)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("GetPrivateChat : " + targetRoleID);

        return m_PrivateChats.Find(x => x.roleID == targetRoleID);
    }

    private void AddPrivateChat(ChatData data)
    {
        ulong roleID = data.GetPrivateRoleID();
        // Gets or creates the conversation for the partner taken from the message.
        PrivateChat pc = CreatePrivateChat(roleID);

        pc.SetPrivateTarget(data.GetPrivateRoleName(), roleID);

        // Visibility follows the addition type: plain text shows only the preview text, voice
        // shows only the voice widget, and any other type shows only the link.
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_NONE)
        {
            if(pc.cl != null)
            {
                GUIHelper.ShowActive(pc.cl.transform, false);
            }
            if (pc.cv != null)
            {
                GUIHelper.ShowActive(pc.cv.transform, false);
            }
            pc.SetMsgData(data.context);
        }
        else if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {
            if (pc.cl != null)
            {
                GUIHelper.ShowActive(pc.cl.transform, false);
            }
            if (pc.cv != null)
            {
                GUIHelper.ShowActive(pc.cv.transform, true);
            }
            pc.SetMsgData(string.Empty);
        }
        else
        {
            if (pc.cl != null)
            {
                GUIHelper.ShowActive(pc.cl.transform, true);
            }
            if (pc.cv != null)
            {
                GUIHelper.ShowActive(pc.cv.transform, false);
            }
            pc.SetMsgData(string.Empty);
        }
        // The link and voice widgets are created or placed on the preview label; both methods
        // return early for types that do not use them.
        SetChatLink(data, ref pc.cl, pc.visitor.labels[1]);

        SetPrivateChatVoice(data, ref pc.cv, pc.visitor.labels[1]);
        // Every message restarts the expiry timer before the message is added to the grid.
        pc.SetClearTime();
        pc.ShowChatData(data);
    }

    private void SetPrivateChatVoice(ChatData data, ref ChatVoice cv, UILabel label)
    {
        // Unlike the strip version, a non-voice message leaves the widget as it is; AddPrivateChat
        // has already set its visibility.
        if (data.chatAdditionType != EChatAdditionTypeMobile.E_ADDITION_VOICE)
        {            
            return;
        }

        if (label == null)
        {
            return;
        }

        if (cv == null)
        {
            cv = CloneChatVoice(label.transform);
        }

        // A fixed position is used because the preview text is empty for voice messages.
        cv.transform.localPosition = new Vector3(70, -5, -5);
        cv.SetData((int)data.cci.additionInfo1.teamID, data.cci.additionInfo1.bigMapID, GotyeHelper.ConvertToSendType(data.type), 
                    null, true);
    }

    private PrivateChat CreatePrivateChat(ulong roleID)
    {
        // An existing conversation is returned as is. A new one needs a UIVisitor on the added
        // row, otherwise null is returned.
        PrivateChat pc = GetPrivateChat(roleID);

        if (pc == null)
        {
            Transform t = m_accessor.m_PrivateChatEX.Add(string.Empty, true, false);

            UIVisitor visitor = t.GetComponent<UIVisitor>();

            if (visitor == null)
            {
                return null;
            }

            pc = new PrivateChat();
            pc.visitor = visitor;
            pc.roleID = roleID;
            pc.CreateChatGrid(m_accessor.m_PrivateChatDetailRoot);
            pc.InitClickEvent();

            m_PrivateChats.Add(pc);
        }

        return pc;
    }

    private void RemovePrivateChat(PrivateChat pc)
    {
        // Removes the list row and the entry; a conversation that is not in the list is ignored.
        if (m_PrivateChats.Contains(pc))
        {
            m_accessor.m_PrivateChatEX.Remove(pc.visitor.mTrans);

            m_PrivateChats.Remove(pc);
        }
    }

    public void OpenPrivateChatDetail(PrivateChat pc)
    {
        // The previously open grid is hidden first, so only one detail grid is visible at a time.
        if (lastPC != null
            && lastPC.chatGridTrans != null)
        {
            GUIHelper.HideTransform(lastPC.chatGridTrans);
        }

        if (pc != null)
        {
            GUIHelper.HideTransform(m_accessor.m_PrivateChatRoot);
            GUIHelper.ShowTransform(m_accessor.m_PrivateChatDetailRoot);
            if (pc.chatGridTrans != null)
            {
                GUIHelper.ShowTransform(pc.chatGridTrans);
                pc.ResetSoftClipping();
            }
            // Sets the send target read by SendChatData; the null branch clears it again.
            curPrivateRoleID = pc.roleID;
            curPrivateName = pc.roleName;

            m_accessor.m_PrivateTitleLabel.text = string.Format(GUIHelper.ParseStringTable(1050365), pc.roleName);

            pc.chatGrid.RepositionScrollView();

            // Input is enabled in a conversation and disabled on the list, overriding
            // SetRightRoot's choice for the private tab.
            ActiveChangeBtns(true);
        }
        else
        {
            GUIHelper.ShowTransform(m_accessor.m_PrivateChatRoot);
            GUIHelper.HideTransform(m_accessor.m_PrivateChatDetailRoot);
            curPrivateRoleID = 0;
            curPrivateName = string.Empty;

            ActiveChangeBtns(false);
        }

        lastPC = pc;
    }

    public void BackPrivateBtnOnClick()
    {
        // From a conversation this returns to the list; from the list it closes the whole chat.
        if (lastPC != null)
        {
            OpenPrivateChatDetail(null);
        }
        else
        {
            CloseChatOnClick();
        }
    }

    public void GoToPrivateChat(ulong roleID, string name)
    {
        // Before the first opening, retries every 0.1. FirstInit clears only when
        // SetChatUIVisible(true) runs, so the retries continue until the panel has been opened.
        if (FirstInit)
        {
            StartCoroutine(DelayInvokeGoToPrivateChat(roleID, name));
            return;
        }

        if (Logger.ms_bEnabled)
            Logger.Log("GoToPrivateChat : RoleID:" + roleID + "RoleName:" + name);

        // Chatting with one's own role ID is ignored.
        if (roleID == MyPlayerInfo.Instance().RoleID)
        {
            return;
        }

        if (lastPC != null)
        {
            BackPrivateBtnOnClick();
        }

        PrivateChat pc = CreatePrivateChat(roleID);

        pc.SetPrivateTarget(name, roleID);
        curPrivateName = name;
        curPrivateRoleID = roleID;

        // Index 3 is read back by SetCurTagType, so it must equal the value of E_ChatType.Private.
        m_accessor.m_tags.CurTag = 3;
        // Opens the list through OpenPrivateChatDetail(null), which clears the target set just
        // above. The detail call that follows sets it again, so it must come last.
        PrivateTagOnTagClick();

        OpenPrivateChatDetail(pc);
    }

    private System.Collections.IEnumerator DelayInvokeGoToPrivateChat(ulong roleID, string name)
    {
        yield return new WaitForSeconds(0.1f);
        GoToPrivateChat(roleID, name);
    }

    ////////////////////////////////通知系统相关////////////////////////////////
    private bool hasNew;
    private bool privateTagHintCache = false;

    private void CheckRocking()
    {
        // A new private message caches the hint and shows it on the tab, unless the private tab is
        // current.
        if(hasNew)
        {
            privateTagHintCache = true;

            if (curTagType != E_ChatType.Private)
            {
                SetPrivateChatTagHint(privateTagHintCache);
            }
        }
    }

    private void SetPrivateChatTagHint(bool active)
    {
        if (m_accessor.privateChatTip != null)
        {
            // Enabling is refused while on the private tab; the early return also leaves the cache
            // unchanged.
            if (active && curTagType == E_ChatType.Private)
            {
                return;
            }

            m_accessor.privateChatTip.enabled = active;

            // Turning the hint off also clears the tip outside the chat, but only while MainUI is
            // shown.
            if (ComponentSingleton<MainUI>.Ins.IsShowAndActive() && !active)
            {
                GUIGlobalEvent.Instance().SetPrivateChatTip(active);
            }
        }
        privateTagHintCache = active;
    }

    //////////////////////////////
    public void SetChatUIVisible(bool visible)
    {
        if (m_accessor == null)
        {
            return;
        }
        // Opening hides the strip, re-applies the cached tab hint, shows the big panel and moves
        // the strip off screen.
        if (visible)
        {
            GUIHelper.ShowActive(m_accessor.m_simpleChat, false);
            SetPrivateChatTagHint(privateTagHintCache);
            GUIHelper.ShowTransform(m_accessor.m_bigChatRoot.transform);
            HideSimplePanelAndBg();

            // Anchors are enabled only on the first opening.
            if (FirstInit)
            {
                FirstInit = false;
                for (int i = 0, imax = m_accessor.m_anchors.Length; i < imax; i++)
                {
                    m_accessor.m_anchors[i].enabled = true;
                }
            }

            // The voice target and the horn count are refreshed on each opening.
            SetGotyeSendType();
            RefreshHornOwnCount();
        }
        else
        {
            GUIHelper.ShowActive(m_accessor.m_simpleChat, true);
            // Closing also hides the equipment comparison root.
            GUIHelper.ShowActive(m_accessor.m_equipShowRoot, false);
            GUIHelper.HideTransform(m_accessor.m_bigChatRoot.transform);
            ShowSimplePanelAndBg();
        }

        GUIGlobalEventHandler.Instance().SetChatUIVisible(visible);
        isOpen = visible;
    }

    private void ChatUI_OnPrivateChateTip(bool visible)
    {
        // The tip is turned on only while the chat is closed and off only while it is open. The
        // new state is stored in hasNew either way.
        if ((visible && !isOpen) || (!visible && isOpen))
        {
            m_accessor.m_privateChatTip.enabled = visible;
        }
        hasNew = visible;
        CheckRocking();
    }

    ///////////////////////////////ItemInfo///////////////////////////////////////////

    private ItemInfo m_pressItemInfo_Right;
    private ItemInfo mPressItemInfo_Right
    {
        get
        {
            // Created on first use as a comparison panel at x 459 under m_equipShowRoot; the left
            // one below sits at x 229.
            if (m_pressItemInfo_Right == null)
            {
                var infoGo = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                var go = Instantiate(infoGo.gameObject) as GameObject;
                if (go != null)
                {
                    var t = go.transform;
                    go.name = "mPressItemInfo_Right";
                    t.parent = m_accessor.m_equipShowRoot.transform;
                    t.localPosition = new Vector3(459, 0, 0);
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector3.one;
                    m_pressItemInfo_Right = go.GetComponent<ItemInfo>();
                    m_pressItemInfo_Right.SetType(ItemInfo.Type.Show);
                }
            }
            return m_pressItemInfo_Right;
        }
    }

    private ItemInfo m_pressItemInfo_Left;
    private ItemInfo mPressItemInfo_Left
    {
        get
        {
            if (m_pressItemInfo_Left == null)
            {
                var infoGo = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                var go = Instantiate(infoGo.gameObject) as GameObject;
                if (go != null)
                {
                    var t = go.transform;
                    go.name = "m_pressItemInfo_Left";
                    t.parent = m_accessor.m_equipShowRoot.transform;
                    t.localPosition = new Vector3(229, 0, 0);
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector3.one;
                    m_pressItemInfo_Left = go.GetComponent<ItemInfo>();
                    m_pressItemInfo_Left.SetType(ItemInfo.Type.Show);
                }
            }
            return m_pressItemInfo_Left;
        }
    }
    private void RightEquipPressEvent(UIItem targetItem)
    {
        UIItem leftEquip = null;
        //1.dress :2.material  3.ring
        if (targetItem.Cfg.type == 3 || targetItem.Cfg.type == 2 || targetItem.Cfg.type == 1)
        {
            // Type 3 with sub_type 1 compares both ring slots: the right panel shows the right
            // ring and the left panel the left ring.
            if (targetItem.Cfg.type == 3 && targetItem.Cfg.sub_type == 1)
            {
                leftEquip = BagManager.Instance().getEquipByPos(E_UI_ITEMS_EQUIP.RingLeft);
                var rightEquip = BagManager.Instance().getEquipByPos(E_UI_ITEMS_EQUIP.RingRight);
                GUIHelper.ShowActive(mPressItemInfo_Right.transform, true);
                if (rightEquip != null)
                {
                    // When the equipped item is the one being shown, a message is shown instead of
                    // the same item twice; an empty slot gets a different message.
                    if (rightEquip.itemMsgRef.itemUID == targetItem.itemMsgRef.itemUID)
                    {
                        mPressItemInfo_Right.ShowMsgInfo(GUIHelper.ParseStringTable(1050287));
                    }
                    else
                    {
                        mPressItemInfo_Right.ShowItemInfo(rightEquip);
                    }
                }
                else
                {
                    mPressItemInfo_Right.ShowMsgInfo(GUIHelper.ParseStringTable(1050288));
                }
            }
            else
            {
                // The field is checked instead of the property so the right panel is not created
                // just to hide it.
                if (m_pressItemInfo_Right != null)
                {
                    GUIHelper.ShowActive(mPressItemInfo_Right.transform, false);
                }
                // Other items compare against the slot that GetItemEquipSlot gives for their
                // config.
                leftEquip = BagManager.Instance().getEquipByPos(BagManager.GetItemEquipSlot(targetItem.Cfg, 0, BagType.Bag_Normal));
            }
            GUIHelper.ShowActive(mPressItemInfo_Left.transform, true);
            if (leftEquip != null)
            {
                if (leftEquip.itemMsgRef.itemUID == targetItem.itemMsgRef.itemUID)
                {
                    mPressItemInfo_Left.ShowMsgInfo(GUIHelper.ParseStringTable(1050287));
                }
                else
                {
                    mPressItemInfo_Left.ShowItemInfo(leftEquip);
                }
            }
            else
            {
                mPressItemInfo_Left.ShowMsgInfo(GUIHelper.ParseStringTable(1050288));
            }
        }
    }

    private void ActiveChangeBtns(bool active)
    {
        if (m_accessor.m_changeBtns != null)
        {
            // Toggles the change buttons, the horn count widgets and the text input together.
            for (int i = 0, imax = m_accessor.m_changeBtns.Length; i < imax; i++)
            {
                m_accessor.m_changeBtns[i].isEnabled = active;
            }
        }
        ActiveHornOwnCountElements(active);
        m_accessor.m_input.IsEnabled = active;
    }

    private void ActiveHornOwnCountElements(bool active)
    {
        GUIHelper.SetButtonActive(active, this.m_accessor.m_btn_hornCountRoot.GetComponentsInChildren<UISprite>(),
            this.m_accessor.m_btn_hornCountRoot.GetComponentsInChildren<UILabel>());
    }

    private void RefreshHornOwnCount()
    {
        // Counts item 12011 in the bag. Example: 0 gives the zero colour and "0/1"; 3 gives "3/1".
        int ownNum = BagManager.Instance().getItemTotalNum(12011);
        m_accessor.m_btn_hornCountLabel.text = (ownNum > 0 ? "[FFFFFF]" : "[FF0000]") + ownNum.ToString() + "/1[-]";
    }

    private void RefreshHornOwnCountWhenChange(UIItem item)
    {
        // Only changes to item 12011 refresh the counter.
        if (item != null && item.Cfg.id == 12011)
        {
            RefreshHornOwnCount();
        }
    }

    ///////////////////////////////语音聊天///////////////////////////////////////////

    private void RegistTalkingButton()
    {
        // The talk button is shown only when Defines.GOTYE_OPEN_IN_CODE is true.
        GUIHelper.ShowActive(m_accessor.m_talkButton.transform, Defines.GOTYE_OPEN_IN_CODE);
        UIEventListener listener = UIEventListener.Get(m_accessor.m_talkButton);
        listener.onPress = TalkingBtnOnPress;
        listener.onDrag = TalkingBtnOnDrag;
    }

    private void TalkingBtnOnPress(GameObject go,bool isPress)
    {
        if (isPress)
        {
            // Pressing switches to voice input, which SendBtnOnClick accepts only on the World
            // tab, and shows the microphone tip.
            SetInputType(E_InputType.Voice);
            GUIHelper.ShowTransform(m_accessor.m_micTipRoot);
        }
        else
        {
            // Releasing ends the recording through talkTimeEnd.
            talkTimeEnd();
        }
    }

    /// <summary>
    /// 取消说话
    /// </summary>
    private void CancelTalking()
    {
        Dragging = false;
        GUIHelper.HideTransform(m_accessor.m_micTipRoot);
    }
    
    private void talkTimeEnd()
    {
        m_accessor.m_talkingSlider.value = 0f;
        CancelTalking();
        // Ending by release passes true to StopTalk; a cancel by dragging passes false.
        MUChatManager.Instance().StopTalk(true);
        SetInputType(E_InputType.KeyBoard);
    }

    private bool Dragging;
    private Vector2 startDragPos;
    private void TalkingBtnOnDrag(GameObject go,Vector2 delta)
    {
        // The first drag event records the pointer position as the start point.
        if (!Dragging)
        {
            Dragging = true;
            startDragPos = Input.mousePosition;
        }

        if (Dragging)
        {
            // Moving the pointer more than 100 pixels up or down from the start cancels the
            // recording.
            if (Mathf.Abs(startDragPos.y - Input.mousePosition.y) > 100)
            {
                CancelTalking();
                MUChatManager.Instance().StopTalk(false);
            }
        }
    }

    private void SetInputType(E_InputType inputType)
    {
        curInputType = inputType;
    }

    private E_InputType curInputType = E_InputType.KeyBoard;
    enum E_InputType
    {
        KeyBoard,
        Voice
    }

    ///////////////////////////////Option/////////////////////////////////////////////

    private ChatOption m_chatOption;

    public ChatOption ChatOption
    {
        get
        {
            if (m_chatOption == null)
            {                
                // Loaded on first use under the chat root and given its panel depth settings in
                // chat mode.
                GameObject wrap = GUIHelper.LoadGUIPrefabWithParent(GUIHelper.CHAT_OPTION_PATH, m_accessor.transform, Vector3.one, Vector3.zero);
                if (wrap != null)
                {
                    m_chatOption = wrap.GetComponent<ChatOption>();
                    m_chatOption.SetPanelDepth(4, -15f, global::ChatOption.E_OptionType.Chat);
                }
            }
            return m_chatOption;
        }
    }

    public void HideChatOption()
    {
        // Does nothing if the option panel was never created.
        if (m_chatOption != null)
        {
            m_chatOption.HideChatOption();
        }
    }

    //////////////////////////////////Face//////////////////////////////////////////

    private void FaceBtnOnClick()
    {
        if (faceOpen)
        {
            HideFaceRoot();
        }
        else
        {
            // Opening builds the faces once, hides the up block that function panels use, and
            // shows the shared function root with the face root.
            InitFaceGrids();
            m_accessor.m_functionUpBlock.gameObject.SetActive(false);
            GUIHelper.ShowTransform(m_accessor.m_faceRoot);
            GUIHelper.ShowTransform(m_accessor.m_FunctionRoot);
            faceOpen = true;
        }
    }

    private void HideFaceRoot()
    {
        // The shared function root is hidden as well.
        GUIHelper.HideTransform(m_accessor.m_faceRoot);
        GUIHelper.HideTransform(m_accessor.m_FunctionRoot);
        faceOpen = false;
    }

    private bool initFace = false;
    private bool faceOpen = false;
    
    private void InitFaceGrids()
    {
        // Builds the face grid once per menu; DestroyMenuProc resets initFace.
        if (!initFace)
        {
            initFace = true;

            List<FaceConfig> faceConfigs = FaceConfigManager.Instance().GetFaceConfigs();

            if (faceConfigs != null)
            {
                for (int i = 0, imax = faceConfigs.Count; i < imax; i++)
                {
                    FaceConfig fc = faceConfigs[i];

                    if (fc == null)
                    {
                        continue;
                    }

                    var item = m_accessor.m_faceEX.Add(string.Empty, false, false);

                    GUIHelper.RegistButtonEvent(item.gameObject, FaceOnClickEvent, false);

                    // The item is named after the face ID so FaceOnClickEvent can parse the ID
                    // back.
                    item.name = fc.ID.ToString();

                    CustomDrawCall customDrawCall = CustomFontDrawCallManager.Instance().
                        GetFaceDrawcall(fc.FaceAtlas, CustomFontDrawCall.DepthType.CustomDepth_70, false);

                    var sprite = customDrawCall.CreateSprite(item);
                    // Animated faces play at 6 frames per second using their sprite prefix; static
                    // ones get a centred 40 by 40 sprite.
                    if (fc.Dynamic)
                    {
                        CustomSpriteAnimation cSpriteAnim = sprite.gameObject.AddComponent<CustomSpriteAnimation>();
                        cSpriteAnim.mFPS = 6;
                        cSpriteAnim.makePixelPerfect = true;
                        cSpriteAnim.mPrefix = fc.DynamicSpritePrefix;
                    }
                    else
                    {
                        sprite.SetSprite(UIWidget.Pivot.Center, fc.StaticSpriteName, 40, 40);
                    }

                }
                m_accessor.m_faceEX.Reposition();
            }
        }
    }

    private void FaceOnClickEvent(GameObject go)
    {
        int id;
        // The ID is padded to three digits and appended to the text box as "/u" plus the code, for
        // example 7 becomes "/u007". A name that does not parse only closes the panel.
        if (int.TryParse(go.name, out id))
        {
            string iconName = id.ToString("000");
            if (Logger.ms_bEnabled)
            {
                Logger.Log("Face ID : " + iconName);
            }
            CurInput += "/u" + iconName;
        }
        HideFaceRoot();
    }

    //////////////////////////////////Fans//////////////////////////////////////////

    private void FansOnClick()
    {
        // Only writes a log line, and only when logging is enabled.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Open Fans url!");
        }
    }
}
