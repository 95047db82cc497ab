/*
 * Holds the merged friend view that TencentUserManager rebuilds: own openId, star list and one
 * TxData row per friend. Reset empties Data in place and nulls the other fields.
 */
using System.Collections.Generic;

public class EasyTouchTencentData
{
    public string meOpenId;
    public List<PlayerStarStruct> starList;
    public List<TxData> Data = new List<TxData>();

    public void Reset()
    {
        if (Data != null)
            Data.Clear();

        starList = null;
        meOpenId = null;
    }

    public class TxData
    {
        public TencentUserGameData friendInfo;
        public List<GetQQFriends_VIPDetailInfo> friendVIPInfo;
        public RelationQQFriendsDetailRes_PlayerInfo relationFriend_QQBaseInfo;
        public RelationWeinXinFriendsDetailRes_PlayerInfo relationFriend_WeiXinBaseInfo;
    }
}
