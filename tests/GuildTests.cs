using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class GuildTests
{
    // Job 20: the main screen's union button opens the union screen, which learns from the server
    // that the role has no union; the union list shows the union another role founded; joining it
    // brings the member list (its founder first, as owner); a gold donation raises the union's
    // money and the role's contribution, which buys an item in the union's shop; quitting (with
    // the box's OK) leaves it; creating a union makes the role its owner and only member; the
    // close button brings the main screen back.
    [Fact]
    public void JoinDonateShopQuitCreate()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "guild-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("guild" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Guild" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GameWorld world = server.Game.World;
            GameRole role = world.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
            lock (world.Lock)
            {
                GuildHandlers.Found(world, new GameRole { ID = 7, Name = "Elder" }, "Elders");
                role.Gold = 10000;
            }
            // What the union pages would show, as the manager hands it to them.
            bool? hasUnion = null;
            UnionInfoData[] unions = null;
            UnionMemberData[] members = null;
            int donatedTimes = -1;
            GUIGlobalEvent.Instance().OnSetUnionType += x => hasUnion = x;
            GUIGlobalEvent.Instance().OnRefreshUnionJoinDatas += (page, list) => unions = list;
            GUIGlobalEvent.Instance().OnAddMyUnionMember += (list, job, count, limit) => members = list;
            GUIGlobalEvent.Instance().OnRefreshUnionDonateResInfo += (money, times, step, contribution) => donatedTimes = times;
            UnionManager union = UnionManager.Instance();

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("UnionBtnOnClick");
            FramesUntil(() => hasUnion == false);
            Assert.True(ComponentSingleton<UnionUI>.Ins.IsShow);

            GUIGlobalEventHandler.Instance().RequestUnionJoinDatas(0);
            FramesUntil(() => unions != null);
            Assert.Equal("Elders", unions.Single().name);

            GUIGlobalEventHandler.Instance().RequestJoinUnion(unions[0].unionID);
            FramesUntil(() => members != null);
            Assert.True(hasUnion);
            Assert.Equal("Elders", union.GetUnionName());
            Assert.Equal(new[] { "Elder", name }, members.Select(x => x.name));
            Assert.Equal(UnionMemberData.Union_Job.CDR, members[0].unionJob);
            Assert.Equal(UnionMemberData.Union_Job.NORMAL, union.UnionJobType);

            GUIGlobalEventHandler.Instance().UnionDonate(1);
            FramesUntil(() => donatedTimes == 1);
            Assert.Equal(100u, union.GetUnionMoney());
            Assert.Equal(10u, union.GetUnionDonation());
            Assert.Equal(0, role.Gold);

            // The union's shop shows its goods; one is bought with the contribution.
            System.Collections.Generic.Dictionary<int, UnionItem> goods = new System.Collections.Generic.Dictionary<int, UnionItem>();
            int contribution = -1;
            GUIGlobalEvent.Instance().OnRefreshUnionShopItem += item => goods[item.uiIndex] = item;
            GUIGlobalEvent.Instance().OnRefreshUnionShopInfo += (points, refresh) => contribution = points;
            GUIGlobalEventHandler.Instance().RequestRefreshUnionShop();
            FramesUntil(() => contribution == 10);
            Assert.Equal("Healing Potion", goods[0].cfg.name);
            Assert.Equal(20, goods[0].count);
            Assert.Equal(5, goods[0].cost);
            GUIGlobalEventHandler.Instance().BuyUnionItem(0);
            UnionBuyItemUI buy = ComponentSingleton<UnionBuyItemUI>.Ins;
            Assert.True(buy.IsShow);
            Assert.Contains("Healing Potion", buy.m_accessor.m_ItemName.text);
            UIEventListener.Get(buy.m_accessor.m_OkBtn).onClick(buy.m_accessor.m_OkBtn);
            FramesUntil(() => contribution == 5);
            Assert.Equal(19, goods[0].count);
            Assert.Equal(5u, union.GetUnionDonation());
            lock (world.Lock)
            {
                Assert.Equal(1u, role.Bags[(int)BagType.Bag_Normal].Single(x => x != null && x.itemType == 1001).itemDurableOrNum);
            }

            GUIGlobalEventHandler.Instance().RequestExitUnion();
            UIEventListener.Get(ComponentSingleton<MSGBoxUI>.Ins.m_accessor.m_OkBtn).onClick(ComponentSingleton<MSGBoxUI>.Ins.m_accessor.m_OkBtn);
            FramesUntil(() => hasUnion == false);
            Assert.Null(union.GetUnionName());

            members = null;
            GUIGlobalEventHandler.Instance().RequestCreateUnion("Mine");
            FramesUntil(() => members != null);
            Assert.Equal("Mine", union.GetUnionName());
            Assert.Equal(name, members.Single().name);
            Assert.Equal(UnionMemberData.Union_Job.CDR, union.UnionJobType);

            ComponentSingleton<UnionUI>.Ins.gameObject.SendMessage("CloseBtnOnClick");
            Assert.False(ComponentSingleton<UnionUI>.Ins.IsShow);
            Assert.True(ComponentSingleton<MainUI>.Ins.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }

    // A member page carries ten MobileUnionMemberSimpleInfo and must fit the buffer MComm
    // decrypts each message into (MAX_MSG_SIZE, the size agreed with the server).
    [Fact]
    public void MemberPageFitsWhatMCommReceives()
    {
        int max = (int)typeof(MComm).GetField("MAX_MSG_SIZE", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        Assert.True(new GCMobileUnionMemberList().GetMsgLen() <= max);
    }
}
