/*
 * Gathers a player's Tencent friend data, which arrives in separate pieces, and joins it into one
 * EasyTouchTencentData for listeners. Each SetTencentData overload stores its piece in
 * FriendInfos. All but the QQ base info overload then call ArrangeTecentData; that overload
 * instead passes the non-null openIds to SDKManager_Tencent.FetchQQVipData. ArrangeTecentData
 * filters the game data per account, sorts it by battle power, attaches base and VIP info by
 * openId and stores the result in AllData. Unless it returns early, it then raises
 * OnEasyTouchTencentDataRcvDelegate through Callback. The heart methods edit AllData.starList in
 * place and raise the same event.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Collections;
using React;
using UnityEngine;
using System.Net.Sockets;

public class TencentUserManager
{
    /// <summary>
    /// Gates OnTencentQueryToken and OnRoleLoginSuccess, which both return at once while it is
    /// false; it defaults to false.
    /// </summary>
    public bool Toggle;

    private static TencentUserManager _ins = null;

    /// <summary>
    /// Creates the shared instance on first call and returns the same one afterwards.
    /// </summary>
    public static TencentUserManager Ins()
    {
        if (_ins == null)
            _ins = new TencentUserManager();

        return _ins;
    }

    /// <summary>
    /// Accumulates the separately delivered pieces. It is created by whichever SetTencentData call
    /// first needs it and is never reset in this class.
    /// </summary>
    private GetAllFriendInfoRes FriendInfos{get;set;}
    /// <summary>
    /// Raised with AllData by Callback; a listener can receive null when Callback runs before any
    /// branch has created AllData.
    /// </summary>
    public event Action<EasyTouchTencentData> OnEasyTouchTencentDataRcvDelegate;

    /// <summary>
    /// The same object is reused and cleared on each rebuild, so a reference a listener keeps shows
    /// the latest contents.
    /// </summary>
    public EasyTouchTencentData AllData{ get; private set; }

    public void SetTencentData(List<TencentUserGameData> friendInfo, string meOpenId)
    {
        // Both the game data and the own openId are required; if either is null, the stored pieces
        // stay as they were and nothing is rebuilt.
        if (friendInfo == null || meOpenId == null)
            return;

        if (FriendInfos == null)
            FriendInfos = new GetAllFriendInfoRes();

        FriendInfos.friendInfo = friendInfo;
        FriendInfos.selfOpenID = meOpenId;
        ArrangeTecentData();
    }

    public void SetTencentData(List<PlayerStarStruct> starList)
    {
        // Unlike the other overloads, a null star list becomes an empty one, so the heart methods
        // later have a list to add to.
        if (starList == null)
            starList = new List<PlayerStarStruct>();

        if (FriendInfos == null)
            FriendInfos = new GetAllFriendInfoRes();

        // This same list object becomes AllData.starList on the next rebuild, so heart updates
        // write into it as well.
        FriendInfos.starList = starList;
        ArrangeTecentData();
    }
    /// <summary>
    /// qq昵称与号码
    /// </summary>
    /// <param name="relationFriend_QQBaseInfo"></param>
    public void SetTencentData(List<RelationQQFriendsDetailRes_PlayerInfo> relationFriend_QQBaseInfo)
    {
        if (relationFriend_QQBaseInfo == null)
            return;
        if (FriendInfos == null)
            FriendInfos = new GetAllFriendInfoRes();

        FriendInfos.relationFriend_QQBaseInfo = relationFriend_QQBaseInfo;
        if (FriendInfos.relationFriend_QQBaseInfo != null)
        {
            List<string> openidS = null;
            for (int i = 0; i < FriendInfos.relationFriend_QQBaseInfo.Count; i++)
            {
                RelationQQFriendsDetailRes_PlayerInfo k = FriendInfos.relationFriend_QQBaseInfo[i];
                // Entries without an openid are left out of the VIP request. openidS stays null
                // when none remain, so no fetch is made for an empty or all-null list.
                if (k != null && k.openid != null)
                {
                    if (openidS == null)
                        openidS = new List<string>();

                    openidS.Add(k.openid);
                }
            }
            if (openidS != null)
                SDKManager_Tencent.instance.FetchQQVipData(openidS);
        }
    }

    /// <summary>
    /// QQ会员码
    /// </summary>
    /// <param name="friendVIPInfo"></param>
    public void SetTencentData(List<GetQQFriends_VIPDetailInfo> friendVIPInfo)
    {
        if (friendVIPInfo == null)
            return;

        if (FriendInfos == null)
            FriendInfos = new GetAllFriendInfoRes();

        // The list is kept as given; GetVipInfo later gives each friend every entry that carries
        // its openId.
        FriendInfos.friendVIPInfo = friendVIPInfo;
        ArrangeTecentData();
    }

    /// <summary>
    /// 微信昵称头像
    /// </summary>
    /// <param name="relationFriend_WeiXinBaseInfo"></param>
    public void SetTencentData(List<RelationWeinXinFriendsDetailRes_PlayerInfo> relationFriend_WeiXinBaseInfo)
    {
        if (relationFriend_WeiXinBaseInfo == null)
            return;

        if (FriendInfos == null)
            FriendInfos = new GetAllFriendInfoRes();

        FriendInfos.relationFriend_WeiXinBaseInfo = relationFriend_WeiXinBaseInfo;
        ArrangeTecentData();
    }
    /// <summary>
    /// 整理腾讯游戏数据
    /// </summary>
    private void ArrangeTecentData()
    {
        // The login type from SDKManager_Tencent decides which base info is joined. Any other type
        // skips both branches but still reaches the logging and Callback.
        SDKManager_Tencent.LoginTpye type = SDKManager_Tencent.instance.Type;
        // Game data and a non-empty own openId are the minimum; without them nothing is rebuilt
        // and no event is raised.
        if (FriendInfos == null || FriendInfos.friendInfo == null || string.IsNullOrEmpty(FriendInfos.selfOpenID))
            return;

        if (type == SDKManager_Tencent.LoginTpye.QQ)
        {
            // The QQ branch needs both base info and VIP lists to be set, even if empty. The Wx
            // branch has no such check and joins whatever Wx info exists, possibly none.
            if (FriendInfos.relationFriend_QQBaseInfo == null || FriendInfos.friendVIPInfo == null)
                return;

            if (AllData == null)
                AllData = new EasyTouchTencentData();

            // Reset only clears an existing list, so a nulled list is recreated first to give Add
            // a target.
            if (AllData.Data == null)
                AllData.Data = new List<EasyTouchTencentData.TxData>();

            AllData.Reset();

            // Own openId and stars are copied before filtering, so they are set even when no rows
            // follow.
            AllData.meOpenId = FriendInfos.selfOpenID;
            AllData.starList = FriendInfos.starList;
            string meOpenId = FriendInfos.selfOpenID;
            // The current role id lets FilterTxData keep only this role among entries from the
            // player's own account.
            ulong meRoleId = MyPlayerInfo.Instance().RoleID;
            List<TencentUserGameData> filterData = FilterTxData(FriendInfos.friendInfo, meOpenId, meRoleId);
            // An empty filter result returns before Callback: AllData keeps own openId and stars
            // but has no rows, and listeners are not told.
            if (filterData == null || filterData.Count == 0)
                return;
            // Sorting puts the highest RoleBattleNum first, so Data rows are in descending battle
            // power.
            filterData.Sort(SortOfBattleNum);
            for (int i = 0; i < filterData.Count; i++)
            {
                TencentUserGameData k = filterData[i];
                if (k == null)
                    continue;
                EasyTouchTencentData.TxData TxData = new EasyTouchTencentData.TxData();
                TxData.friendInfo = k;
                // Base and VIP info are matched by exact openId; a friend without a match keeps a
                // null field and is still added.
                RelationQQFriendsDetailRes_PlayerInfo baseInfo = GetBaseInfo(FriendInfos.relationFriend_QQBaseInfo, k.OpenId);
                if (baseInfo != null)
                {
                    TxData.relationFriend_QQBaseInfo = baseInfo;
                }
                // Every VIP entry with this openId is attached, so duplicates in the VIP list all
                // land on the same row.
                List<GetQQFriends_VIPDetailInfo> vipInfo = GetVipInfo(FriendInfos.friendVIPInfo, k.OpenId);
                if (vipInfo != null)
                {
                    TxData.friendVIPInfo = vipInfo;
                }

                AllData.Data.Add(TxData);
            }
        }
        else if (type == SDKManager_Tencent.LoginTpye.Wx)
        {
            if (AllData == null)
                AllData = new EasyTouchTencentData();

            if (AllData.Data == null)
                AllData.Data = new List<EasyTouchTencentData.TxData>();

            AllData.Reset();
            AllData.meOpenId = FriendInfos.selfOpenID;
            AllData.starList = FriendInfos.starList;
            string meOpenId = FriendInfos.selfOpenID;
            ulong meRoleId = MyPlayerInfo.Instance().RoleID;
            List<TencentUserGameData> filterData = FilterTxData(FriendInfos.friendInfo, meOpenId, meRoleId);
            if (filterData == null || filterData.Count == 0)
                return;
            filterData.Sort(SortOfBattleNum);

            for (int i = 0; i < filterData.Count; i++)
            {
                TencentUserGameData k = filterData[i];
                if (k == null)
                    continue;
                EasyTouchTencentData.TxData TxData = new EasyTouchTencentData.TxData();
                TxData.friendInfo = k;
                // Only the first Wx entry with a matching openId is attached.
                RelationWeinXinFriendsDetailRes_PlayerInfo baseInfo = GetWxInfo(FriendInfos.relationFriend_WeiXinBaseInfo, k.OpenId);
                if (baseInfo != null)
                {
                    TxData.relationFriend_WeiXinBaseInfo = baseInfo;
                }

                AllData.Data.Add(TxData);
            }
        }

        //打印一下游戏数据
        if (AllData == null)
        {
            // Logs the outcome and each row's role name; this point is also reached for login
            // types other than QQ and Wx.
            SDKManager_Tencent.instance.Debug("AllData Is Null!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        }
        else
        {
            SDKManager_Tencent.instance.Debug("AllData Is OK!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            if (AllData.Data != null)
                for (int i = 0; i < AllData.Data.Count; i++)
                {
                    if (AllData.Data[i] != null && AllData.Data[i].friendInfo != null)
                    {
                        SDKManager_Tencent.instance.Debug("NickName:" + AllData.Data[i].friendInfo.RoleName);
                    }
                }
        }
        // Listeners are told after each rebuild that gets this far, even when no row found base
        // info.
        Callback();
    }
    /// <summary>
    /// Keeps an own-account entry only when its RoleId equals meRoleId. For each other openId it
    /// keeps the entry with the highest RoleBattleNum. Example: friend A with roles at 300 then 500
    /// leaves only the 500 entry, and own roles 1 and 2 with meRoleId 2 leave only role 2. Replaced
    /// entries are removed and the winner is appended, so order follows first sight only loosely
    /// and callers sort afterwards.
    /// </summary>
    private List<TencentUserGameData> FilterTxData(List<TencentUserGameData> filterData,string meOpenId,ulong meRoleId)
    {
        //同样的openID表示同一个账户，需要选出使用过的最高战斗力的那个显示，如果没有选择第一个
        //只显示自己账户的自己角色
        List<TencentUserGameData> dic = new List<TencentUserGameData>();
        for (int i = 0; i < filterData.Count; i++)
        {
            TencentUserGameData k = filterData[i];
            if (k == null)
                continue;
            if (k.OpenId == meOpenId)
            {
                if (k.RoleId == meRoleId)
                {
                    dic.Add(k);
                }
                else
                {
                    //不能显示自己账户的其他角色数据
                }
            }
            else
            {
                // With an empty result there is nothing to compare against, so the first friend
                // entry goes in directly.
                if (dic.Count == 0)
                {
                    dic.Add(k);
                }
                else
                {
                    TencentUserGameData baseTarget = dic.Find(x => x.OpenId == k.OpenId);
                    if (baseTarget != null)
                    {
                        // Only strictly greater power replaces, so on a tie the entry seen first
                        // stays.
                        if (baseTarget.RoleBattleNum < k.RoleBattleNum)
                        {
                            //添加目标操作，否则仍使用原来的好友数据
                            dic.Remove(baseTarget);
                            dic.Add(k);
                        }
                    }
                    else
                    {
                        dic.Add(k);
                    }
                }
            }
        }

        return dic;
    }
    /// <summary>
    /// Scans in order and returns the first non-null entry whose openid equals openId; returns null
    /// for a null list or no match.
    /// </summary>
    private RelationQQFriendsDetailRes_PlayerInfo GetBaseInfo(List<RelationQQFriendsDetailRes_PlayerInfo> all, string openId)
    {
        RelationQQFriendsDetailRes_PlayerInfo q = null;
        if (all == null)
            return null;

        for (int i = 0; i < all.Count; i++)
        {
            RelationQQFriendsDetailRes_PlayerInfo k = all[i];
            if (k == null)
                continue;

            if (k.openid == openId)
            {
                return k;
            }
        }
        return q;
    }
    /// <summary>
    /// Unlike the base info lookups, this collects every match. It returns null rather than an
    /// empty list when nothing matches, which leaves the row's VIP field null.
    /// </summary>
    private List<GetQQFriends_VIPDetailInfo> GetVipInfo(List<GetQQFriends_VIPDetailInfo> all, string openId)
    {
        List<GetQQFriends_VIPDetailInfo> q = null;
        if (all == null)
            return null;

        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] == null)
                continue;

            if (all[i].openid == openId)
            {
                if (q == null)
                    q = new List<GetQQFriends_VIPDetailInfo>();

                q.Add(all[i]);
            }
        }
        return q;
    }

    /// <summary>
    /// Same first-match scan as GetBaseInfo, over WeiXin entries.
    /// </summary>
    private RelationWeinXinFriendsDetailRes_PlayerInfo GetWxInfo(List<RelationWeinXinFriendsDetailRes_PlayerInfo> all, string openId)
    {
        RelationWeinXinFriendsDetailRes_PlayerInfo q = null;
        if (all == null)
            return null;

        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] == null)
                continue;

            if (all[i].openid == openId)
            {
                return all[i];
            }
        }
        return q;
    }
    /// <summary>
    /// Compares b to a for List.Sort, which gives descending order. For battle numbers 100 and 300,
    /// the call (100, 300) returns a positive value, so 300 sorts first.
    /// </summary>
    public int SortOfBattleNum(TencentUserGameData a, TencentUserGameData b)
    {
        return b.RoleBattleNum.CompareTo(a.RoleBattleNum);
    }
    /// <summary>
    /// 登陆成功后会发送一个查询是所有好友信息方法来重新分配数据
    /// </summary>
    private void OnTencentQueryToken(uint errorCode, ulong roleId, string gameToken, string url)
    {
        // Reads Toggle on the Ins() instance rather than on this object.
        if (!Ins().Toggle)
            return;

        SDKManager_Tencent.instance.Debug("登录成功向服务器发送查询好友请求返回结果:");
        SDKManager_Tencent.instance.Debug("errorCode:" + errorCode + ";roleId:" + roleId + ";url:" + url);

        // For the current login type, collects openIds from the stored base info and passes them
        // with the role id, token and url to SDKManager_Tencent.StartQuery. Nothing is sent unless
        // errorCode is 67000 and at least one entry exists.
        SDKManager_Tencent.LoginTpye type = SDKManager_Tencent.instance.Type;
        if (type == SDKManager_Tencent.LoginTpye.QQ)
        {
            if (FriendInfos != null && FriendInfos.relationFriend_QQBaseInfo != null)
            {
                List<string> openIdList = new List<string>();
                for (int i = 0; i < FriendInfos.relationFriend_QQBaseInfo.Count; i++)
                {
                    RelationQQFriendsDetailRes_PlayerInfo k = FriendInfos.relationFriend_QQBaseInfo[i];
                    if (k != null)
                    {
                        SDKManager_Tencent.instance.Debug("QQ查询Id:" + k.openid);
                        // Any non-null entry is added even if its openid is null, unlike the list
                        // built for the VIP fetch.
                        openIdList.Add(k.openid);
                    }
                }
                //发送消息获取
                if (openIdList.Count > 0 && errorCode == 67000)
                    SDKManager_Tencent.instance.StartQuery(roleId, gameToken, url, openIdList);
            }
        }
        else if (type == SDKManager_Tencent.LoginTpye.Wx)
        {
            if (FriendInfos != null && FriendInfos.relationFriend_WeiXinBaseInfo != null)
            {
                List<string> openIdList = new List<string>();
                for (int i = 0; i < FriendInfos.relationFriend_WeiXinBaseInfo.Count; i++)
                {
                    RelationWeinXinFriendsDetailRes_PlayerInfo k = FriendInfos.relationFriend_WeiXinBaseInfo[i];
                    if (k != null)
                    {
                        SDKManager_Tencent.instance.Debug("Wx查询Id:" + k.openid);
                        openIdList.Add(k.openid);
                    }
                }
                //发送消息获取
                if (openIdList.Count > 0 && errorCode == 67000)
                    SDKManager_Tencent.instance.StartQuery(roleId, gameToken, url, openIdList);
            }
        }
    }

    #region 这不是用来查询好友信息的方法，这个方法是用来查询角色游戏基本信息,如果客户端没有昵称动画
    public void OnRoleLoginSuccess(uint mapID, PosInMsg_CSharp playerPos)
    {
        if (!Ins().Toggle)
            return;
    }
    #endregion


    #region 分享消息获取和处理
    /// <summary>
    /// Looks up the share config by id in the manager for the given kind; a missing SDK instance or
    /// config ends silently. Structured shares are encoded by MakeStringToJson and passed to Share
    /// with a method name. Photo shares pass the config object itself to ShareQQPhoto or
    /// ShareWxPhoto.
    /// </summary>
    public void ShareMsg(TencentShare.Type type, uint id)
    {
        if (SDKManager_Tencent.instance == null)
            return;

        string json = null;
        if (type == TencentShare.Type.QQ结构化分享)
        {
            TencentQQStructMsgConfig cfg = TencentQQStructMsgConfigManager.Instance().GetData(id);
            if (cfg == null)
                return;

            string paras = MakeStringToJson(cfg);
            // An empty encoding is treated as a failure: it is logged and nothing is shared.
            if (string.IsNullOrEmpty(paras))
            {
                SDKManager_Tencent.instance.Debug("QQ组合出问题");
                return;
            }
            json = "ShareQQ";
            SDKManager_Tencent.instance.Share(json, paras);
        }
        else if (type == TencentShare.Type.Wx结构化分享)
        {
            TencentWxStructMsgConfig cfg = TencentWxStructMsgConfigManager.Instance().GetData(id);
            if (cfg == null)
                return;

            string paras = MakeStringToJson(cfg);
            if (string.IsNullOrEmpty(paras))
            {
                SDKManager_Tencent.instance.Debug("Weixin组合出问题");
                return;
            }
            json = "ShareWeixin";
            SDKManager_Tencent.instance.Share(json, paras);
        }
        else if (type == TencentShare.Type.QQ大图分享)
        {
            TencentQQPhotoMsgConfig cfg = TencentQQPhotoMsgConfigManager.Instance().GetData(id);
            if (cfg == null)
                return;
            json = "ShareQQPhoto";
            SDKManager_Tencent.instance.ShareQQPhoto(json, cfg);
        }
        else if (type == TencentShare.Type.Wx大图分享)
        {
            TencentWxPhotoMsgConfig cfg = TencentWxPhotoMsgConfigManager.Instance().GetData(id);
            if (cfg == null)
                return;
            json = "ShareWxPhoto";
            SDKManager_Tencent.instance.ShareWxPhoto(json, cfg);
        }

    }

    /// <summary>
    /// Encodes the QQ structured share fields into a JSON object under fixed key names; a null
    /// config gives null.
    /// </summary>
    public string MakeStringToJson(TencentQQStructMsgConfig cfg)
    {
        if (cfg == null)
            return null;

        Hashtable hs = new Hashtable();
        hs.Add("channel", cfg.channel);
        hs.Add("title", cfg.title);
        hs.Add("des", cfg.des);
        hs.Add("targetUrl", cfg.targetUrl);
        hs.Add("imgType", cfg.imgType);
        hs.Add("imgNetUrl", cfg.imgNetUrl);
        return React.JsonSerializer.Encode(hs);
    }
    /// <summary>
    /// WeiXin structured variant with its own keys: title, des, tagName, imgPath and messageExt.
    /// </summary>
    public string MakeStringToJson(TencentWxStructMsgConfig cfg)
    {
        if (cfg == null)
            return null;

        Hashtable hs = new Hashtable();

        hs.Add("title", cfg.title);
        hs.Add("des", cfg.des);
        hs.Add("tagName", cfg.tagName);
        hs.Add("imgPath", cfg.imgPath);
        hs.Add("messageExt", cfg.messageExt);
        return React.JsonSerializer.Encode(hs);
    }

    /// <summary>
    /// Photo variants write imgLocalPath under the key Path, next to channel and imgNetUrl.
    /// </summary>
    public string MakeStringToJson(TencentQQPhotoMsgConfig cfg)
    {
        if (cfg == null)
            return null;
        Hashtable hs = new Hashtable();
        hs.Add("channel", cfg.channel);
        hs.Add("imgNetUrl", cfg.imgNetUrl);
        hs.Add("Path", cfg.imgLocalPath);
        return React.JsonSerializer.Encode(hs);
    }
    public string MakeStringToJson(TencentWxPhotoMsgConfig cfg)
    {
        if (cfg == null)
            return null;
        Hashtable hs = new Hashtable();
        hs.Add("channel", cfg.channel);
        hs.Add("imgNetUrl", cfg.imgNetUrl);
        hs.Add("Path", cfg.imgLocalPath);
        return React.JsonSerializer.Encode(hs);
    }
    #endregion

    #region 发送消息
    public void ShareToPerson(List<string> fri)
    {
        // Forwards the friend list unchanged to SDKManager_Tencent.ShareTo.
        SDKManager_Tencent.instance.ShareTo(fri);
    }
    #endregion

    //领取体力后
    public void RcvHeartFromFriend(string openId, uint roleId)
    {
        // Marks a received heart. A star entry matching both openId and role id gets alreadyRev
        // set. Otherwise, if the openId has a Data row, a new entry with zero sent stars is
        // appended. This needs AllData.starList to be set, which happens once a star list has been
        // stored and a rebuild has run. Listeners are told even when neither case applied.
        if (AllData == null)
            return;

        PlayerStarStruct target = AllData.starList.Find(x => x.friendOpenID == openId && x.friendPlayerID == roleId);
        if (target != null)
        {
            target.alreadyRev = true;
        }
        else
        {
            // The fallback matches rows by openId only, since each account has one row after
            // filtering, and takes the role name from that row.
            EasyTouchTencentData.TxData player = AllData.Data.Find(x => x.friendInfo.OpenId == openId);
            if (player != null)
            {
                //统计作为矩阵并添加
                PlayerStarStruct ad = new PlayerStarStruct();
                ad.friendOpenID = openId;
                ad.friendPlayerID = roleId;
                ad.roleName = player.friendInfo.RoleName;
                ad.alreadyRev = true;
                ad.friendSentStarNum = 0;
                SDKManager_Tencent.instance.Debug("领取体力修改数据:" + ad.friendSentStarNum + ";" + ad.alreadyRev);
                AllData.starList.Add(ad);
            }
        }
        Callback();
    }

    public void SendHeartToFriend(string openId, uint roleId)
    {
        if (AllData == null)
            return;

        // Counts a sent heart on the entry matching both openId and role id, or appends a new
        // entry for a friend present in Data.
        PlayerStarStruct target = AllData.starList.Find(x => x.friendOpenID == openId && x.friendPlayerID == roleId);
        if (target != null)
        {
            target.friendSentStarNum++;
        }
        else
        {
            EasyTouchTencentData.TxData player = AllData.Data.Find(x => x.friendInfo.OpenId == openId);
            if (player != null)
            {
                //统计作为矩阵并添加
                PlayerStarStruct ad = new PlayerStarStruct();
                ad.friendOpenID = openId;
                ad.friendPlayerID = roleId;
                ad.roleName = player.friendInfo.RoleName;
                ad.alreadyRev = true;
                // A new entry starts at zero, so it records 1 sent star; alreadyRev is set to true
                // here as well.
                ad.friendSentStarNum++;
                SDKManager_Tencent.instance.Debug("赠送体力修改数据:" + ad.friendSentStarNum + ";" + ad.alreadyRev);
                AllData.starList.Add(ad);
            }
        }
        Callback();
    }

    #region 拉取陌生人数据
    /// <summary>
    /// Single place that raises the data event, passing AllData as it currently is.
    /// </summary>
    void Callback()
    {
        if (OnEasyTouchTencentDataRcvDelegate != null)
            OnEasyTouchTencentDataRcvDelegate(AllData);
    }
    /// <summary>
    /// 获取玩家头像
    /// </summary>
    /// <param name="strangerOpenId">玩家open id列表</param>
    /// <param name="callback">
    /// openId 玩家open id
    /// iconUrl 头像URL
    /// </param>
    public void GetStrangerIconUrl(List<string> strangerOpenId, Action<string, string> callback)
    {
    }

    /// <summary>
    /// 获取玩家头像
    /// </summary>
    /// <param name="strangerOpenId">玩家open id列表</param>
    /// <param name="callback">
    /// openId 玩家open id
    /// iconUrl 头像URL
    /// </param>
    public void GetStrangerIconUrl(List<string> strangerOpenId, Action<string, string> callback, Action endCallback)
    {
    }

    /// <summary>
    /// Set by callers before stranger icon results arrive. SetStrangerIconUrl forwards each openId
    /// and URL pair, SetStrangerIconUrlEnd signals the end, and both do nothing while their hook is
    /// unset.
    /// </summary>
    public Action<string, string> OnGetStrangerIconUrlDelegate;
    public Action OnGetStrangerIconUrlEndDelegate;
    public void SetStrangerIconUrl(string strangerOpenId, string strangerIconUrl)
    {
        if (OnGetStrangerIconUrlDelegate != null)
            OnGetStrangerIconUrlDelegate(strangerOpenId, strangerIconUrl);
    }

    public void SetStrangerIconUrlEnd()
    {
        if (OnGetStrangerIconUrlEndDelegate != null)
            OnGetStrangerIconUrlEndDelegate();
    }
    #endregion
}
