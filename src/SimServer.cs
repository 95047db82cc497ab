using System.Collections.Generic;

/// <summary>
/// The game's own simulated server, used while MComm.UseSimServer is on (the newbie level, which
/// runs before the player has a role). Requests MComm would send go to HandleMsg, which answers
/// the ones the newbie level needs; SendMsg hands a server message to the client through the
/// same MsgHandlers.HandleMsg path as one received from the network.
/// </summary>
public class SimServer
{
    const int MOVE_ITEM_SUCCEED = 37000;

    static SimServer ms_instance = null;

    /// <summary>
    /// Answers are delivered on the next Update, as a reply from the network would arrive after
    /// the request's sender has gone on.
    /// </summary>
    List<MsgBase> m_pendingReplies = new List<MsgBase>();

    public static SimServer Instance()
    {
        if (null == ms_instance)
            ms_instance = new SimServer();
        return ms_instance;
    }

    public void Reset()
    {
        lock (m_pendingReplies)
            m_pendingReplies.Clear();
    }

    /// <summary>
    /// Delivers a server message to the client now.
    /// </summary>
    public void SendMsg(MsgBase msg)
    {
        ushort msgLen = msg.GetMsgLen();
        byte[] bytes = new byte[msgLen];
        System.Buffer.BlockCopy(msg.GetBytes(), 0, bytes, 0, msgLen);
        ushort msgCmd = System.BitConverter.ToUInt16(bytes, 2);
        MsgHandlers.HandleMsg(MComm.CommIns, msgCmd, msgLen, bytes, 0);
    }

    /// <summary>
    /// A request the client sent. Those the newbie level waits on get their answer; the rest
    /// (movement, sync and report messages) need none.
    /// </summary>
    public void HandleMsg(MsgBase msg)
    {
        MsgBase reply = null;
        if (msg is CGUseBloodBottleReq)
        {
            GCUseBloodBottleRes res = new GCUseBloodBottleRes();
            res.oriHp = ((CGUseBloodBottleReq)msg).oriHp;
            res.isSuccess = true;
            reply = res;
        }
        else if (msg is CGUseBloodConditionReq)
        {
            GCUseBloodConditionRes res = new GCUseBloodConditionRes();
            res.price = 0;
            reply = res;
        }
        else if (msg is CGMobilePlayerRebirth)
        {
            GCMobileCopyRebirthRst res = new GCMobileCopyRebirthRst();
            res.rst = true;
            res.playerID = MyPlayerInfo.Instance().ID;
            res.rebirthType = ((CGMobilePlayerRebirth)msg).rebirthType;
            reply = res;
        }
        else if (msg is CGMoveItemRequest && ((CGMoveItemRequest)msg).rgnSrc == (int)E_ITEMOP_REGION_CSharp.OUTER)
        {
            // Picking up a drop of the level: always granted (37000 is success).
            CGMoveItemRequest req = (CGMoveItemRequest)msg;
            GCMoveItemResponse res = new GCMoveItemResponse();
            res.response = MOVE_ITEM_SUCCEED;
            res.bagType = req.bagType;
            res.rgnSrc = req.rgnSrc;
            res.slotSrc = req.slotSrc;
            res.itemSrc = req.itemSrc;
            res.rgnTgt = req.rgnTgt;
            res.slotTgt = req.slotTgt;
            res.itemTgt = req.itemSrc;
            reply = res;
        }
        else if (msg is CGReceiveBagItemList)
        {
            // The newbie role has an empty bag (GamePolicyNewbie announces it with ReceiveBagMark).
            GCReceiveBagItemList res = new GCReceiveBagItemList();
            res.bagType = ((CGReceiveBagItemList)msg).bagType;
            res.mark = ((CGReceiveBagItemList)msg).mark;
            reply = res;
        }
        else if (msg is CGGetPlayerAllSkillInfo)
        {
            // The newbie role has learned no skill yet.
            GCGetPlayerAllSkillInfo res = new GCGetPlayerAllSkillInfo();
            res.result = (int)PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS;
            reply = res;
        }
        else if (Logger.ms_bEnabled)
        {
            Logger.Log("SimServer, no answer to " + msg.GetType().Name);
        }

        if (null != reply)
        {
            lock (m_pendingReplies)
                m_pendingReplies.Add(reply);
        }
    }

    /// <summary>
    /// Delivers the answers made since the last update (NetworkProxy.Update calls this).
    /// </summary>
    public void Update()
    {
        List<MsgBase> replies;
        lock (m_pendingReplies)
        {
            if (0 == m_pendingReplies.Count)
                return;
            replies = new List<MsgBase>(m_pendingReplies);
            m_pendingReplies.Clear();
        }
        foreach (MsgBase reply in replies)
            SendMsg(reply);
    }
}
