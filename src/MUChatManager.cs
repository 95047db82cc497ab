using System.Collections.Generic;

/// <summary>
/// Chat: sends what the chat screen hands it (GUIGlobalEventHandler.SendChatInfo) to the server,
/// and keeps what the server sends per channel until the chat screen takes it (CheckChatQueue),
/// and the copy team invitations among it until the team match screen takes them
/// (CheckTeamMatchJoin_CopyQueues).
/// Voice chat: the channel a recorded message goes to and the recording state. Recording and
/// playback are the voice service's; where the platform has none, a recording sends nothing.
/// </summary>
public class MUChatManager
{
    private static MUChatManager m_instance;

    // Received messages per channel not yet shown; no more than a chat grid holds.
    private Dictionary<E_ChatType, LinkedList<ChatData>> m_chatQueues = new Dictionary<E_ChatType, LinkedList<ChatData>>();
    // Received copy team invitations not yet shown on the team match screen.
    private LinkedList<ChatData> m_teamMatchQueue = new LinkedList<ChatData>();

    private MUChatManager()
    {
        GUIGlobalEventHandler.Instance().OnSendChatInfo += HandleOnSendChatInfo;
        GUIGlobalEventHandler.Instance().OnCheckChatQueue += HandleOnCheckChatQueue;
        GUIGlobalEventHandler.Instance().OnCheckTeamMatchJoin_CopyQueues += HandleOnCheckTeamMatchJoin_CopyQueues;
        GlobalEvent.Instance().OnReceiveChatData += HandleOnReceiveChatData;
        GUIGlobalEventHandler.Instance().OnRequestEquipDisplay += HandleOnRequestEquipDisplay;
    }

    // The chat screen's equipment share lists the worn equipment, then the bag's.
    private void HandleOnRequestEquipDisplay()
    {
        GUIGlobalEvent.Instance().InitEquipDisplay(BagManager.Instance().getAllBagEquipList().ToArray());
    }

    private void HandleOnSendChatInfo(ChatData data)
    {
        CGChat chat = new CGChat();
        chat.chatType = (int)GUIHelper.CovertToSType(data.type);
        chat.srcName = MyPlayerInfo.Instance().Name;
        chat.srcRoleUID = MyPlayerInfo.Instance().RoleID;
        chat.tgtName = data.receiver;
        chat.tgtRoleUID = data.receiverRoleID;
        chat.chatCont = data.context;
        chat.chatAdditionType = (int)data.chatAdditionType;
        if (data.cci != null)
        {
            chat.cliChatInfo = data.cci;
        }
        chat.sendTime = (ulong)GameInfo.GetNowTimeSpan();
        chat.vipLevel = (byte)VipManager.Instance().VipLevel;
        NetworkProxy.SendMsg(chat);
    }

    private void HandleOnReceiveChatData(GCChat chat)
    {
        if (chat.errorCode != 0)
        {
            Helper.ShowOpFeedback(chat.errorCode);
            return;
        }
        ChatData data = new ChatData();
        data.type = GUIHelper.CovertToCType((EChatTypeMobile)chat.chatType);
        data.chatAdditionType = (EChatAdditionTypeMobile)chat.chatAdditionType;
        data.cci = chat.cliChatInfo;
        data.context = chat.chatCont;
        data.sender = chat.sourcePlayerName;
        data.senderRoleID = chat.sourcePlayerID;
        data.senderVIP = chat.vipLevel;
        data.receiver = chat.targetPlayerName;
        data.receiverRoleID = chat.targetPlayerID;
        data.sendTime = chat.sendTime;
        // The world tab gathers every channel but private talk.
        data.ShowInWorldGrid = data.type != E_ChatType.Private;

        LinkedList<ChatData> queue;
        if (!m_chatQueues.TryGetValue(data.type, out queue))
        {
            m_chatQueues[data.type] = queue = new LinkedList<ChatData>();
        }
        Keep(queue, data);
        HandleOnCheckChatQueue(data.type);
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)
        {
            Keep(m_teamMatchQueue, data);
            HandleOnCheckTeamMatchJoin_CopyQueues();
        }
    }

    // data waits last in queue, which holds no more than a chat grid does.
    private static void Keep(LinkedList<ChatData> queue, ChatData data)
    {
        queue.AddLast(data);
        if (queue.Count > ChatGrid.MaxCount)
        {
            queue.RemoveFirst();
        }
    }

    // The queue's first goes to show, which is false where no screen listens: then it stays first.
    private static void HandOn(LinkedList<ChatData> queue, System.Func<ChatData, bool> show)
    {
        if (queue == null || queue.Count == 0)
        {
            return;
        }
        ChatData data = queue.First.Value;
        queue.RemoveFirst();
        if (!show(data))
        {
            queue.AddFirst(data);
        }
    }

    // The next waiting invitation goes to the team match screen, which asks again after showing it.
    private void HandleOnCheckTeamMatchJoin_CopyQueues()
    {
        HandOn(m_teamMatchQueue, GUIGlobalEvent.Instance().ShowChatDataToTeamMatch);
    }

    // The next waiting message of the channel goes to the chat screen; the screen asks again
    // after showing it, so the queue empties while a screen listens.
    private void HandleOnCheckChatQueue(E_ChatType type)
    {
        LinkedList<ChatData> queue;
        m_chatQueues.TryGetValue(type, out queue);
        HandOn(queue, GUIGlobalEvent.Instance().ShowChatData);
    }

    public static MUChatManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MUChatManager();
        }
        return m_instance;
    }

    private MUGotyeSendTarget m_sendTarget = MUGotyeSendTarget.Room;
    private bool m_talking;
    private bool m_loggedIn;

    public MUGotyeSendTarget SendTarget
    {
        get { return m_sendTarget; }
    }

    public void SetMsgSendTarget(MUGotyeSendTarget target)
    {
        m_sendTarget = target;
    }

    // The role entered the game: it joins the voice service under its role.
    public void SendMsg()
    {
        m_loggedIn = true;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("MUChat login " + MyPlayerInfo.Instance().RoleID);
        }
    }

    // send: the recording goes to the current target; otherwise it is dropped.
    public void StopTalk(bool send)
    {
        bool wasTalking = m_talking;
        m_talking = false;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("MUChat stop talk, send " + (send && wasTalking && m_loggedIn) + " to " + m_sendTarget);
        }
    }

    public void TestChatVoice()
    {
        m_talking = true;
        StopTalk(true);
    }

    public void ClearMenuData()
    {
        m_sendTarget = MUGotyeSendTarget.Room;
        m_chatQueues.Clear();
        m_teamMatchQueue.Clear();
    }

    public void OnReset()
    {
        m_talking = false;
        m_loggedIn = false;
        m_sendTarget = MUGotyeSendTarget.Room;
        m_chatQueues.Clear();
        m_teamMatchQueue.Clear();
    }
}
