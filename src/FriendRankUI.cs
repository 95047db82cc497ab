/*
 * Subscribes to three GUIGlobalEvent feeds when the menu is initialized and unsubscribes when it
 * is destroyed; each feed redraws only its own part of the screen. Friend and invitation rows are
 * cleared and rebuilt on every update through UnionUI.ClearRows and UnionUI.AddRow, which use the
 * row lists kept here. The buttons only raise requests through GUIGlobalEventHandler, and nothing
 * on screen changes until the next feed update arrives.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The friends screen: the role's friends, the roles asking to befriend it and the day's count of
/// action point gifts taken, as TencentFriendManager hands them over. A friend's row sends it a
/// gift, takes its gift (where it sent one) or deletes it; an invitation's row agrees or refuses.
/// </summary>
public class FriendRankUI : UILogicBase<FriendRankUI>
{
    public FriendRankAccessor m_accessor;

    /// <summary>
    /// Rows currently shown, so that the next update can clear them before adding new ones.
    /// </summary>
    private List<Transform> m_friendRows = new List<Transform>();
    private List<Transform> m_inviteRows = new List<Transform>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuFriendRank; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<FriendRankAccessor>();
        }
        GUIGlobalEvent.Instance().OnGameFriendsInfoDelegate += RefreshFriends;
        GUIGlobalEvent.Instance().OnGameInviteReqDelegate += RefreshInvites;
        GUIGlobalEvent.Instance().OnGameFriendRcvInfoDelegate += RefreshRecvInfo;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnGameFriendsInfoDelegate -= RefreshFriends;
        GUIGlobalEvent.Instance().OnGameInviteReqDelegate -= RefreshInvites;
        GUIGlobalEvent.Instance().OnGameFriendRcvInfoDelegate -= RefreshRecvInfo;
        m_friendRows.Clear();
        m_inviteRows.Clear();
        base.DestroyMenuProc();
    }

    private void RefreshFriends(List<FriendListItem> friends)
    {
        UnionUI.ClearRows(m_accessor.m_friendEX, m_friendRows);
        foreach (FriendListItem friend in friends)
        {
            // Copied into a local so each row's click handlers capture this friend's id value.
            ulong id = friend.targetId;
            UIVisitor row = UnionUI.AddRow(m_accessor.m_friendEX, m_friendRows);
            row.labels[0].text = friend.roleName;
            // Buttons 0, 1 and 2 are send, take and delete, so the row prefab's button order must
            // match.
            UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().SetGameFriednSendAp(id);
            UIEventListener.Get(row.buttons[1].gameObject).onClick = go => GUIGlobalEventHandler.Instance().SetGameFriednRcvAp(id);
            UIEventListener.Get(row.buttons[2].gameObject).onClick = go => GUIGlobalEventHandler.Instance().SetCGDelFriendReq(id);
            // The take button shows only when isCanRecvAP is set for this friend.
            GUIHelper.ShowActive(row.buttons[1].transform, friend.isCanRecvAP);
        }
    }

    private void RefreshInvites(List<FriendInviteListItem> invites)
    {
        UnionUI.ClearRows(m_accessor.m_inviteEX, m_inviteRows);
        foreach (FriendInviteListItem invite in invites)
        {
            ulong id = invite.targetId;
            UIVisitor row = UnionUI.AddRow(m_accessor.m_inviteEX, m_inviteRows);
            row.labels[0].text = invite.roleName;
            // The same request serves both buttons: true agrees and false refuses.
            UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().SetCGAgreeFriendReq(id, true);
            UIEventListener.Get(row.buttons[1].gameObject).onClick = go => GUIGlobalEventHandler.Instance().SetCGAgreeFriendReq(id, false);
        }
    }

    private void RefreshRecvInfo(FriendRecvAPInfo info)
    {
        // Shows received over allowed for the day, for example "3/5".
        m_accessor.m_recvTimesLabel.text = info.curRecvTimes + "/" + info.totalRecvTimes;
    }

    private void OnekeySendApBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGameFriendOnekeySendAp();
    }

    private void OnekeyRecvApBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGameFriendOnekeyRevAp();
    }

    private void CloseBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().SetTencentFriendsUIClose();
    }
}
