/*
 * Carries the separate friend data pieces that TencentUserManager collects through its
 * SetTencentData overloads and then joins in ArrangeTecentData.
 */
using System.Collections.Generic;

public class GetAllFriendInfoRes : WebServiceBaseMsg
{
    public string selfOpenID;
    //玩家游戏数据
    public List<TencentUserGameData> friendInfo;
    //QQ会员信息列表
    public List<GetQQFriends_VIPDetailInfo> friendVIPInfo;

    //玩家领取体力信息
    public List<PlayerStarStruct> starList;
    //昵称-头像信息，用于全部情况下  QQ/微信 ios/android
    public List<RelationQQFriendsDetailRes_PlayerInfo> relationFriend_QQBaseInfo;
    
    public List<RelationWeinXinFriendsDetailRes_PlayerInfo> relationFriend_WeiXinBaseInfo;
}
