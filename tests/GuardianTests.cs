using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class GuardianTests
{
    // Job 18: in the bag, the guardian button opens the guardian page; its renew button uses the
    // renewal book the role holds and the server's term and first guardian show on the bag;
    // choosing another guardian shows it.
    [Fact]
    public void GuardianRenewsAndChangesFromTheBag()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The new role holds two renewal books.
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 701, itemType = 12003, itemDurableOrNum = 2 };
                c.Account.Roles[c.Account.Roles.Count - 1].Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "guardian-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("guar" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Guar" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            BagUI bag = ComponentSingleton<BagUI>.Ins;
            FramesUntil(() => bag.IsShow);
            bag.gameObject.SendMessage("PetBtnOnClick");
            Frames(30);
            bag.gameObject.SendMessage("UseGuardianAutoBtnOnClick");
            FramesUntil(() => BagManager.Instance().getItemAllNum(12003) == 1 && MyPlayerInfo.Instance().guardianData.refData.guardianType == 1);
            Assert.Equal("xiaoermo_68", bag.m_accessor.m_devilIcon.spriteName);
            Assert.Equal("Life up by 5%.", bag.m_accessor.m_devilDec.text);
            GuardianAccessor page = bag.m_accessor.m_GuardianRoot.GetComponentInChildren<GuardianAccessor>();
            Assert.Equal("Spirit", page.m_angleVisitor.labels[0].text);
            Assert.Equal("Imp", page.m_devilVisitor.labels[0].text);
            Assert.InRange(MyPlayerInfo.Instance().guardianData.refData.endAbsoluteTime, 86390u, 86400u);

            GUIGlobalEventHandler.Instance().SelectGuardian(page.m_devilVisitor.Index);
            FramesUntil(() => bag.m_accessor.m_devilIcon.spriteName == "xiaotianshi_68");
            Assert.Equal("Attack up by 5%.", bag.m_accessor.m_devilDec.text);
        }
        finally
        {
            server.Stop();
        }
    }
}
