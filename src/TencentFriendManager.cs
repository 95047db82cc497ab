/*
 * Keeps the friend screen in step with server replies and with FriendRankUI. The constructor
 * subscribes to data and result events for the singleton's whole life. OnEnter adds the handlers
 * for UI actions and OnExit removes them. Platform friend data from TencentUserManager is cached
 * in _PlayerInfos and sent to the UI together with a VIP lookup. In-game friend and invite lists
 * arrive in chunks that are gathered and published only at the last chunk. AP and heart requests
 * check the remaining counts before sending. Friend detail replies are cached by role id and drawn
 * as RoleDisplay models that are tracked until the equipment view closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TencentFriendManager : ICommonManager
{
    /// <summary>
    /// Last platform friend data seen. Init fills it lazily from TencentUserManager.AllData, and
    /// each OnFriendDataRcv call replaces it, even with null.
    /// </summary>
    private EasyTouchTencentData _PlayerInfos = null;
    /// <summary>
    /// Heart receives left, set only by the heart-times event. It stays 0 until that event arrives,
    /// which blocks every receive attempt.
    /// </summary>
    private uint _rcvTimes = 0;

    /// <summary>
    /// Receive counters for game-friend AP. While this is null, single receive does nothing and
    /// one-key receive shows a message instead.
    /// </summary>
    FriendRecvAPInfo _gameRcvData = null;
    /// <summary>
    /// Built up from list chunks and then edited in place by the agree and delete results, so it
    /// always holds the client's current view of the list.
    /// </summary>
    private List<FriendListItem> _gameFriends = null;
    private List<FriendInviteListItem> _gameInvites = null;
    /// <summary>
    /// Models created by SetFightInfo. SetLookforEquipUIClose clears and empties them.
    /// </summary>
    private List<RoleDisplay> roleDisplayS = null;
    /// <summary>
    /// These subscriptions are never removed, so these handlers keep running while the friend
    /// screen is closed.
    /// </summary>
    public TencentFriendManager()
    {
        TencentUserManager.Ins().OnEasyTouchTencentDataRcvDelegate += OnFriendDataRcv;
        GlobalEvent.Instance().OnTencentSendApRstDelegate += TencentFriendManager_OnTencentSendApRstDelegate;
        GlobalEvent.Instance().OnTencentRcvApRstDelegate += TencentFriendManager_OnTencentRcvApRstDelegate;
        GlobalEvent.Instance().OnRcvHeartTimesDelegate += TencentFriendManager_OnRcvHeartTimesDelegate;
        GlobalEvent.Instance().OnGetFriendRecvAPInfoDelegate += TencentFriendManager_OnGetFriendRecvAPInfoDelegate;
        GlobalEvent.Instance().OnGCGetFriendListRstDelegate += TencentFriendManager_OnGCGetFriendListRstDelegate;
        GlobalEvent.Instance().OnGCGetFriendInviteListRstDelegate += TencentFriendManager_OnGCGetFriendInviteListRstDelegate;
        GlobalEvent.Instance().OnGCAddFriendRstDelegate += TencentFriendManager_OnGCAddFriendRstDelegate;
        GlobalEvent.Instance().OnGCAgreeFriendRstDelegate += TencentFriendManager_OnGCAgreeFriendRstDelegate;
        GlobalEvent.Instance().OnGCDelFriendRstDelegate += TencentFriendManager_OnGCDelFriendRstDelegate;

        GlobalEvent.Instance().OnGCGetFriendDetailInfoRstDelegate += TencentFriendManager_OnGCGetFriendDetailInfoRstDelegate;

        GUIGlobalEventHandler.Instance().OnLookforEquipDelegate += SetLookForEquip;
        GUIGlobalEventHandler.Instance().OnLookforEquipUICloseDelegate += SetLookforEquipUIClose;

        GUIGlobalEventHandler.Instance().OnCGAddFriendReqDelegate += SetCGAddFriendReq;
    }
    private static TencentFriendManager _instance = null;
    /// <summary>
    /// Lazily creates the single instance. The first call also runs all the constructor
    /// subscriptions.
    /// </summary>
    public static TencentFriendManager Instance()
    {
        if (_instance == null)
        {
            _instance = new TencentFriendManager();
        }
        return _instance;
    }

    /// <summary>
    /// Must be paired with OnExit. Delegates stack, so calling OnEnter twice would make each UI
    /// action send its request twice.
    /// </summary>
    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().OnGetTencentApDelegate += TencentFriendManager_OnGetTencentApDelegate;
        GUIGlobalEventHandler.Instance().OnSendApToTencentFriendDelegate += OnSendApToTencentFriendDelegate;
        GUIGlobalEventHandler.Instance().OnShareToTencentFriendDelegate += OnShareToTencentFriendDelegate;
        GUIGlobalEventHandler.Instance().OnTencentFriendsUICloseDelegate += OnTencentFriendsUICloseDelegate;
        GUIGlobalEventHandler.Instance().OnTencentInviteFriendDelegate += InviteFriend;

        GUIGlobalEventHandler.Instance().OnCGAgreeFriendReqDelegate += SetCGAgreeFriendReq;
        GUIGlobalEventHandler.Instance().OnCGDelFriendReqDelegate += SetCGDelFriendReq;

        GUIGlobalEventHandler.Instance().OnGameFriednSendApDelegate += OnGameFriednSendApDelegate;
        GUIGlobalEventHandler.Instance().OnGameFriednRcvApDelegate += OnGameFriednRcvApDelegate;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += RefreshRoleVipInfoRst;

        GlobalEvent.Instance().OnGCFriendAPRstDelegate += TencentFriendManager_OnGCFriendAPRstDelegate;
        GUIGlobalEventHandler.Instance().OnGameFriendOnekeyRevApDelegate += TencentFriendManager_OnGameFriendOnekeyRevApDelegate;
        GUIGlobalEventHandler.Instance().OnGameFriendOnekeySendApDelegate += TencentFriendManager_OnGameFriendOnekeySendApDelegate;

        // Swaps the main UI for the friend rank UI. OnExit reverses this through
        // OpenAndRefreshMainUI.
        ComponentSingleton<MainUI>.Ins.Hide(true);
        ComponentSingleton<FriendRankUI>.Ins.Show();

        // Pushes any cached platform data and asks the server for the game friend list.
        Init();
    }

    /// <summary>
    /// Also reached from the friends UI close event. It undoes OnEnter's subscriptions and UI swap.
    /// </summary>
    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().OnGetTencentApDelegate -= TencentFriendManager_OnGetTencentApDelegate;
        GUIGlobalEventHandler.Instance().OnSendApToTencentFriendDelegate -= OnSendApToTencentFriendDelegate;
        GUIGlobalEventHandler.Instance().OnShareToTencentFriendDelegate -= OnShareToTencentFriendDelegate;
        GUIGlobalEventHandler.Instance().OnTencentFriendsUICloseDelegate -= OnTencentFriendsUICloseDelegate;
        GUIGlobalEventHandler.Instance().OnTencentInviteFriendDelegate -= InviteFriend;

        GUIGlobalEventHandler.Instance().OnCGAgreeFriendReqDelegate -= SetCGAgreeFriendReq;
        GUIGlobalEventHandler.Instance().OnCGDelFriendReqDelegate -= SetCGDelFriendReq;

        GUIGlobalEventHandler.Instance().OnGameFriednSendApDelegate -= OnGameFriednSendApDelegate;
        GUIGlobalEventHandler.Instance().OnGameFriednRcvApDelegate -= OnGameFriednRcvApDelegate;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= RefreshRoleVipInfoRst;
        GlobalEvent.Instance().OnGCFriendAPRstDelegate -= TencentFriendManager_OnGCFriendAPRstDelegate;
        GlobalEvent.Instance().OnGCFriendSendAPRstDelegate -= TencentFriendManager_OnGCFriendSendAPRstDelegate;

        GUIGlobalEventHandler.Instance().OnGameFriendOnekeyRevApDelegate -= TencentFriendManager_OnGameFriendOnekeyRevApDelegate;
        GUIGlobalEventHandler.Instance().OnGameFriendOnekeySendApDelegate -= TencentFriendManager_OnGameFriendOnekeySendApDelegate;

        // Dropping the detail cache makes the next equipment view of any friend request fresh
        // details from the server.
        if (allReadyCreateModel != null)
        {
            allReadyCreateModel = null;
        }

        ComponentSingleton<FriendRankUI>.Ins.Hide(true);
        GUIHelper.OpenAndRefreshMainUI(false);
    }

    public void OnReset()
    {
    }

    /// <summary>
    /// If no platform data has been cached or received yet, the UI refresh is skipped; it happens
    /// later when OnFriendDataRcv fires. The friend list request is sent every time, and its chunks
    /// arrive at the list result handler.
    /// </summary>
    private void Init()
    {
        if (_PlayerInfos == null)
        {
            _PlayerInfos = TencentUserManager.Ins().AllData;
        }
        if (_PlayerInfos != null)
        {
            RefreshUIInfo(_PlayerInfos);
        }

        NetworkProxy.SendCGGetFriendListReq();
    }

    private void OnTencentFriendsUICloseDelegate()
    {
        OnExit();
    }

    private void OnShareToTencentFriendDelegate(string openId, ulong roleId)
    {
        // Shares to a list that holds only this friend's openId.
        TencentUserManager.Ins().ShareToPerson(new List<string> { openId });
    }

    /// <summary>
    /// Sends one heart request per entry. No remaining-count check is made here, unlike on the
    /// receive side.
    /// </summary>
    private void OnSendApToTencentFriendDelegate(List<EasyTouchTencentData.TxData> info)
    {
        if (info == null)
        {
            return;
        }
        for (int i = 0; i < info.Count; i++)
        {
            // Entries matching the player's own openId are skipped. If _PlayerInfos is null,
            // nothing is sent at all.
            if (info != null && _PlayerInfos != null && _PlayerInfos.meOpenId != info[i].friendInfo.OpenId)
            {
                NetworkProxy.SendCGRankCenterSendHeartReq(info[i].friendInfo.OpenId, info[i].friendInfo.RoleId);
            }
        }

    }

    /// <summary>
    /// Requests receives only for the first _rcvTimes entries of the list.
    /// </summary>
    private void TencentFriendManager_OnGetTencentApDelegate(List<EasyTouchTencentData.TxData> info)
    {
        if (info == null)
        {
            return;
        }

        // With no receives left, shows message 67005 and sends nothing.
        if (_rcvTimes <= 0)
        {
            Helper.showOpMsg(67005);
            return;
        }

        for (int i = 0; i < info.Count; i++)
        {
            // The index, not the number sent, is compared with _rcvTimes. Example: _rcvTimes 3
            // with five entries considers indexes 0 to 2, and any self entry among them lowers the
            // count actually sent.
            if (i < _rcvTimes && info[i] != null && info[i].friendInfo != null)
            {
                if (_PlayerInfos != null && _PlayerInfos.meOpenId != info[i].friendInfo.OpenId)
                {
                    NetworkProxy.SendCGRankCenterRecvHeartReq(info[i].friendInfo.OpenId, info[i].friendInfo.RoleId);
                }
            }
        }
    }

    /// <summary>
    /// Stores the new platform data and refreshes the UI only when it is non-null.
    /// </summary>
    void OnFriendDataRcv(EasyTouchTencentData res)
    {
        _PlayerInfos = res;
        if (res != null && res.starList != null)
            for (int i = 0; i < res.starList.Count; i++)
            {
                if (res.starList[i] != null)
                    continue;
            }

        if (_PlayerInfos != null)
        {
            RefreshUIInfo(_PlayerInfos);
        }
    }

    private void TencentFriendManager_OnTencentSendApRstDelegate(uint errorCode, string openId, ulong roleId)
    {
        // Every send result code except 67002 is shown to the player.
        if (errorCode == 67002)
            return;
        Helper.showOpMsg((int)errorCode);
    }

    private void TencentFriendManager_OnTencentRcvApRstDelegate(GCRankCenterRecvHeartRst msg)
    {
        // Every receive result code except 67004 is shown to the player.
        if (msg.errorCode == 67004)
            return;
        Helper.showOpMsg((int)msg.errorCode);
    }
    private void TencentFriendManager_OnRcvHeartTimesDelegate(uint usedTimes, uint totalTimes)
    {
        // Example: usedTimes 2 and totalTimes 5 leave _rcvTimes at 3.
        _rcvTimes = totalTimes - usedTimes;
    }

    /// <summary>
    /// Passes the data and the SDK type to the UI, then asks VipManager for VIP data of every
    /// friend role id. The reply comes back through RefreshRoleVipInfoRst, which forwards it to the
    /// UI.
    /// </summary>
    void RefreshUIInfo(EasyTouchTencentData info)
    {
        GUIGlobalEvent.Instance().SetOnTencetFriendsInfo(info,SDKManager_Tencent.instance.Type);
        if (info != null && info.Data != null)
        {
            List<ulong> uids = new List<ulong>();
            for (int i = 0; i < info.Data.Count; i++)
            {
                if (info.Data[i] != null && info.Data[i].friendInfo != null)
                {
                    uids.Add(info.Data[i].friendInfo.RoleId);
                }
            }
            VipManager.Instance().RequestPlayerVipInfo(uids.ToArray());
        }
    }

    public void InviteFriend()
    {
    }

    void RefreshRoleVipInfoRst(List<RoleVipLvData> obj)
    {
        GUIGlobalEvent.Instance().SetTencentRoleVipInfo(obj);
    }
    #region game friend
    /// <summary>
    /// 好友列表（结果）
    /// </summary>
    /// <param name="msg"></param>
    private void TencentFriendManager_OnGCGetFriendListRstDelegate(GCGetFriendListRst msg)
    {
        // The list is created before the null check, so it exists even when msg is null.
        if (_gameFriends == null)
        {
            _gameFriends = new List<FriendListItem>();
        }
        if (msg == null)
        {
            return;
        }
        // A start chunk discards earlier entries. A single message may be both start and end.
        if (msg.isListStart)
        {
            _gameFriends.Clear();
        }
        // Reads up to validEleNum entries, bounded by the array length and skipping nulls.
        // Example: validEleNum 5 with a friendList of length 3 adds at most 3.
        for (int i = 0; i < msg.validEleNum; i++)
        {
            if (msg.friendList != null && i < msg.friendList.Length)
            {
                if (msg.friendList[i] != null)
                {
                    _gameFriends.Add(msg.friendList[i]);
                }
            }
        }

        // The UI and the VIP lookup are updated only once the last chunk has arrived.
        if (msg.isListEnd)
        {
            GUIGlobalEvent.Instance().SetGameFriendsInfo(_gameFriends);
            if (_gameFriends != null)
            {
                List<ulong> uids = new List<ulong>();
                for (int i = 0; i < _gameFriends.Count; i++)
                {
                    if (_gameFriends[i] != null)
                    {
                        uids.Add(_gameFriends[i].targetId);
                    }
                }
                VipManager.Instance().RequestPlayerVipInfo(uids.ToArray());
            }
        }
    }

    /// <summary>
    /// Gathers invite chunks with the same start, count and end rules as the friend list, but
    /// without a VIP lookup.
    /// </summary>
    private void TencentFriendManager_OnGCGetFriendInviteListRstDelegate(GCGetFriendInviteListRst msg)
    {
        if (_gameInvites == null)
        {
            _gameInvites = new List<FriendInviteListItem>();
        }
        if (msg == null)
        {
            return;
        }
        if (msg.isListStart)
        {
            _gameInvites.Clear();

        }
        for (int i = 0; i < msg.validEleNum; i++)
        {
            if (msg.inviteList != null && i < msg.inviteList.Length)
            {
                if (msg.inviteList[i] != null)
                {
                    _gameInvites.Add(msg.inviteList[i]);
                }
            }
        }
        if (msg.isListEnd)
        {
            GUIGlobalEvent.Instance().SetGameInviteReq(_gameInvites);
        }
    }

    /// <summary>
    /// 添加好友邀请（结果）
    /// </summary>
    /// <param name="msg"></param>
    private void TencentFriendManager_OnGCAddFriendRstDelegate(GCAddFriendRst msg)
    {
        // The result is shown only while FriendRankUI is hidden. The handler stays subscribed from
        // the constructor, so it also runs outside the friend screen.
        if (!ComponentSingleton<FriendRankUI>.Ins.IsShow)
        {
            Helper.showOpMsg((int)msg.rstCode);
        }
    }
    private void TencentFriendManager_OnGCAgreeFriendRstDelegate(GCAgreeFriendRst msg)
    {
        // 68000 is treated as success. The new friend is added only when the request was agreed.
        if (msg.rstCode == 68000)
        {
            if (_gameFriends == null)
            {
                _gameFriends = new List<FriendListItem>();
            }
            if (msg.isagree)
            {
                _gameFriends.Add(msg.newFriend);
            }
        }
        if (msg.rstCode != 68000)
        {
            Helper.showOpMsg(msg.rstCode);
        }
        // The matching invite is removed whatever the result code was. Both lists are then
        // republished so the UI reflects the change.
        if (_gameInvites != null)
        {
            FriendInviteListItem invit = _gameInvites.Find((x) => { return x.targetId == msg.newFriend.targetId; });
            if (invit != null)
            {
                _gameInvites.Remove(invit);
            }
        }
        GUIGlobalEvent.Instance().SetGameFriendsInfo(_gameFriends);
        GUIGlobalEvent.Instance().SetGameInviteReq(_gameInvites);
    }
    private void TencentFriendManager_OnGCDelFriendRstDelegate(GCDelFriendRst msg)
    {
        // Only code 68000 changes the list. Other codes return without updating the UI.
        if (msg.rstCode != 68000)
        {
            return;
        }
        if (_gameFriends != null)
        {
            // Removes the first friend whose targetId matches, then stops.
            for (int i = 0; i < _gameFriends.Count; i++)
            {
                if (_gameFriends[i].targetId == msg.targetId)
                {
                    _gameFriends.RemoveAt(i);
                    break;
                }
            }
        }
        GUIGlobalEvent.Instance().SetGameFriendsInfo(_gameFriends);
    }

    /// <summary>
    /// These wrappers only send requests. The results return through the GlobalEvent handlers
    /// above.
    /// </summary>
    private void SetCGAddFriendReq(ulong targetId)
    {
        NetworkProxy.SendCGAddFriendReq(targetId);
    }
    private void SetCGAgreeFriendReq(ulong targetId, bool isAgree)
    {
        NetworkProxy.SendCGAgreeFriendReq(targetId, isAgree);
    }
    private void SetCGDelFriendReq(ulong targetId)
    {
        NetworkProxy.SendCGDelFriendReq(targetId);
    }

    /// <summary>
    /// Both caches are keyed by roleUID and filled together by the detail handler. The first reply
    /// for an id is kept and later ones are ignored.
    /// </summary>
    Dictionary<ulong, RemotePlayerInfo> allReadyCreateModel = null;
    Dictionary<ulong, RemotePlayerArtifactSignetList> allReadyCreateModelArtifact = null;
    /// <summary>
    /// RoleInfoUI is shown first, because the detail reply draws only while it is visible. A cached
    /// friend is drawn immediately; any other friend triggers a detail request.
    /// </summary>
    private void SetLookForEquip(ulong targetId, int depth)
    {
        ComponentSingleton<RoleInfoUI>.Ins.Show();
        GUIGlobalEvent.Instance().SetLookforEquipUIDepth(depth);
        if (allReadyCreateModel != null && allReadyCreateModel.ContainsKey(targetId))
        {
            RemotePlayerInfo info = allReadyCreateModel[targetId];
            RemotePlayerArtifactSignetList signetList = allReadyCreateModelArtifact[targetId];
            if (info != null)
            {
                UIItem[] uiItemList = ConvertRemotePlayerInfoToUIItemS(info);
                GUIGlobalEvent.Instance().SetGoodFriendEquip(info, uiItemList, signetList);
                SetFightInfo(info);
            }
        }
        else
        {
            NetworkProxy.SendCGGetFriendDetailInfoReq(targetId);
        }
    }

    /// <summary>
    /// Hides the view and destroys its models. The detail cache is kept for later views.
    /// </summary>
    private void SetLookforEquipUIClose()
    {
        ComponentSingleton<RoleInfoUI>.Ins.Hide(true);
        if (roleDisplayS != null)
        {
            for (int i = 0; i < roleDisplayS.Count; i++)
            {
                roleDisplayS[i].Clear();
            }
            roleDisplayS.Clear();
        }
    }

    /// <summary>
    /// 得到好友详细信息（结果）
    /// </summary>
    /// <param name="info"></param>
    private void TencentFriendManager_OnGCGetFriendDetailInfoRstDelegate(RemotePlayerInfo info, RemotePlayerArtifactSignetList signetList)
    {
        // The caches are filled before the visibility check, so a reply that arrives after the
        // view closed still serves the next view.
        if (info == null)
        {
            return;
        }
        if (allReadyCreateModel == null)
        {
            allReadyCreateModel = new Dictionary<ulong, RemotePlayerInfo>();
        }
        if (!allReadyCreateModel.ContainsKey(info.roleUID))
        {
            allReadyCreateModel[info.roleUID] = info;
        }
        if (allReadyCreateModelArtifact == null)
        {
            allReadyCreateModelArtifact = new Dictionary<ulong, RemotePlayerArtifactSignetList>();
        }
        if (!allReadyCreateModelArtifact.ContainsKey(info.roleUID))
        {
            allReadyCreateModelArtifact[info.roleUID] = signetList;
        }
        if (!ComponentSingleton<RoleInfoUI>.Ins.IsShow)
        {
            return;
        }
        SetFightInfo(info);
        UIItem[] uiItemList = ConvertRemotePlayerInfoToUIItemS(info);
        GUIGlobalEvent.Instance().SetGoodFriendEquip(info, uiItemList, signetList);
    }

    /// <summary>
    /// Always returns 8 slots, with each slot index passed as the item position. Unused slots stay
    /// null, and playerEquip must not hold more than 8 entries.
    /// </summary>
    private UIItem[] ConvertRemotePlayerInfoToUIItemS(RemotePlayerInfo info)
    {
        UIItem[] uiItemList = new UIItem[8];
        ItemInMsg_CSharp[] slotItemList = info.playerEquip;
        for (int i = 0; i < slotItemList.Length; i++)
        {
            uiItemList[i] = BagManager.Instance().genUIItem(slotItemList[i], 0, (uint)i, BagType.EquipBlob, false);
        }

        return uiItemList;
    }

    /// <summary>
    /// Slots 0 to 4 are read as weapon, head, cloth, gloves and shoes, so those entries must be
    /// non-null. The actor is created with the job plus 1; for example job 0 becomes 1.
    /// </summary>
    void SetFightInfo(RemotePlayerInfo info)
    {
        if (!ComponentSingleton<RoleInfoUI>.Ins.IsShow)
        {
            return;
        }
        RoleDisplay roleDisplay = new RoleDisplay();
        RoleDisplayConfig roleDipalyConfig = new RoleDisplayConfig();
        ItemInMsg_CSharp tmpItem = info.playerEquip[0];
        roleDipalyConfig.weaponID = tmpItem.itemType;
        roleDipalyConfig.weaponLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[1];
        roleDipalyConfig.headID = tmpItem.itemType;
        roleDipalyConfig.headLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[2];
        roleDipalyConfig.clothID = tmpItem.itemType;
        roleDipalyConfig.clothLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[3];
        roleDipalyConfig.glovesID = tmpItem.itemType;
        roleDipalyConfig.glovesLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[4];
        roleDipalyConfig.shoesID = tmpItem.itemType;
        roleDipalyConfig.shoesLevel = tmpItem.itemLev;

        roleDipalyConfig.wingID = info.wingType;
        roleDipalyConfig.WingDressID = info.wingDressID;

        roleDisplay.CreateActor((int)info.playerRoleJob + 1, (ulong)info.playerID, roleDipalyConfig, RoleUI.DisplayType.GoodFriends);

        if (roleDisplayS == null) roleDisplayS = new List<RoleDisplay>();
        roleDisplayS.Add(roleDisplay);
    }


    private void TencentFriendManager_OnGetFriendRecvAPInfoDelegate(FriendRecvAPInfo obj)
    {
        // Keeps the counters for the receive checks and forwards them to the UI.
        _gameRcvData = obj;
        GUIGlobalEvent.Instance().SetGameFriendRcvInfo(obj);
    }

    private void OnGameFriednRcvApDelegate(ulong obj)
    {
        if (_gameRcvData == null)
        {
            return;
        }
        // Example: curRecvTimes 5 with totalRecvTimes 5 sends nothing, and no message is shown.
        if (_gameRcvData.curRecvTimes >= _gameRcvData.totalRecvTimes)
        {
            return;
        }
        CGFriendRecvAPReq req = new CGFriendRecvAPReq();
        req.targetRoleUID = obj;
        NetworkProxy.SendMsg(req, true, false);
    }

    private void OnGameFriednSendApDelegate(ulong obj)
    {
        // Sends without checking any limit.
        CGFriendSendAPReq req = new CGFriendSendAPReq();
        req.targetRoleUID = obj;
        NetworkProxy.SendMsg(req, true, false);
    }

    private void TencentFriendManager_OnGCFriendSendAPRstDelegate(int obj)
    {
        Helper.showOpMsg(obj);
    }

    private void TencentFriendManager_OnGCFriendAPRstDelegate(int error,int getAp)
    {
        EFriendRstType rst = (EFriendRstType)error;
        // Only the receive-success result shows a message, together with the amount gained. Other
        // codes are silent here.
        switch (rst)
        {
            case EFriendRstType.EFriendRstType_RecvAPSuccess:
                {
                    Helper.ShowOpMsg(error,getAp);
                }
                break;
            default:
                break;
        }
    }

    private void TencentFriendManager_OnGameFriendOnekeyRevApDelegate()
    {
        // Uses the same limit as single receive. Unknown counters also lead to message 68010.
        if (_gameRcvData != null && _gameRcvData.curRecvTimes < _gameRcvData.totalRecvTimes)
        {
            CGFriendBatchRecvAPReq req = new CGFriendBatchRecvAPReq();
            NetworkProxy.SendMsg(req, true, false);
        }
        else
        {
            Helper.showOpMsg(68010);
        }
    }

    private void TencentFriendManager_OnGameFriendOnekeySendApDelegate()
    {
        // Sends the batch request without any check.
        CGFriendBatchSendAPReq req = new CGFriendBatchSendAPReq();
        NetworkProxy.SendMsg(req, true, false);
    }
    #endregion
}
