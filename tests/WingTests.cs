using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class WingTests
{
    // Job 14: the new role holds 25 wing feathers and a super wing; in the city the bag's wing
    // button shows the locked wing with the feathers it takes, its activate button spends 10 on
    // the first wing, ten feedings fill the level's bless with 10 more and the next press raises
    // the wing to level 2, as the server's replies say. The bag's dress button opens the super
    // wing screen with the super wing, and its wear button puts it on.
    [Fact]
    public void WingActivatesAndLevelsUp()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 601, itemType = 12008, itemDurableOrNum = 25 };
                bag[1] = new ItemInMsg_CSharp { itemUID = 602, itemType = 6001, itemDurableOrNum = 1 };
                c.Account.Roles[c.Account.Roles.Count - 1].Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "wing-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("wing" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Wing" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            BagUI bag = ComponentSingleton<BagUI>.Ins;
            FramesUntil(() => bag.IsShow);
            bag.gameObject.SendMessage("WingBtnOnClick");
            WingAccessor wing = bag.m_accessor.m_wing_root.GetComponentInChildren<WingAccessor>();
            Assert.Contains("25/10", wing.m_wing_ownlabel.text);
            Assert.Equal("Feather WingsLv1", wing.m_wing_name.text);

            bag.gameObject.SendMessage("ActiveWingBtnOnClick");
            FramesUntil(() => MyPlayerInfo.Instance().wingData.refWingData.isActivate && BagManager.Instance().getItemTotalNum(12008) == 15);
            for (int i = 0; i < 10; i++)
            {
                uint bless = MyPlayerInfo.Instance().wingData.refWingData.costSoul;
                GUIGlobalEventHandler.Instance().AddWingSoulOnPressing(false);
                FramesUntil(() => MyPlayerInfo.Instance().wingData.refWingData.costSoul == bless + 1);
            }
            Assert.Equal(5, BagManager.Instance().getItemTotalNum(12008));
            GUIGlobalEventHandler.Instance().AddWingSoulOnPressing(false);
            FramesUntil(() => wing.m_wing_name.text == "Feather WingsLv2");
            Assert.Equal(2, MyPlayerInfo.Instance().wingData.cfg.level);
            Assert.Equal(0u, MyPlayerInfo.Instance().wingData.refWingData.costSoul);

            bag.gameObject.SendMessage("DressButtonOnClick");
            SuperWingUI super = ComponentSingleton<SuperWingUI>.Ins;
            FramesUntil(() => super.IsShow && super.wingdatelist.Count == 1);
            Assert.Equal("Flame Wings", super.m_accessor.m_TitleLabel.text);
            UICamera.SimulateClick(super.m_accessor.m_WingInfoVisitor.buttons[0].gameObject);
            FramesUntil(() => MyPlayerInfo.Instance().SuperWingID == 6001 && super.wingdatelist[0].isUsed);
            Assert.Equal(GUIHelper.ParseStringTable(1050969), super.m_accessor.m_WingInfoVisitor.labels[2].text);
            UICamera.SimulateClick(super.m_accessor.ExitButton);
            Assert.False(super.IsShow);

            CommonUIManager.Instance().ClearCurManager();
            Assert.False(bag.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
