using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ArtifactTests
{
    // Job 17: the bag's artifact button opens the artifact screen with the server's state (none
    // yet: the list, the first artifact to unlock); its unlock button pays the bag's items and the
    // artifact's page shows its rank and first signet; the rank-up page's button ranks it up; closing
    // goes back to the bag.
    [Fact]
    public void ArtifactUnlocksAndRanksUpFromTheBag()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The new role holds 15 goblin ears: 5 unlock the first artifact, 10 rank it up.
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 601, itemType = 4001, itemDurableOrNum = 15 };
                c.Account.Roles[c.Account.Roles.Count - 1].Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "artifact-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("arti" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Arti" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            FramesUntil(() => ComponentSingleton<BagUI>.Ins.IsShow);
            ComponentSingleton<BagUI>.Ins.gameObject.SendMessage("ArtifactButtonOnClick");
            ArtifactSystemUI ui = ComponentSingleton<ArtifactSystemUI>.Ins;
            Assert.True(ui.IsShow);
            Assert.False(ComponentSingleton<BagUI>.Ins.IsShow);
            UIVisitor first = ui.m_accessor.m_Artifacts[0].GetComponent<UIVisitor>();
            FramesUntil(() => MyPlayerInfo.Instance().m_CurArtifact != null && first.labels[0].text == "Holy Grail");
            Assert.Equal(Vector3.zero, ui.m_accessor.m_ArtifactInsPanel.localPosition);

            UICamera.SimulateClick(first.buttons[0].gameObject);
            FramesUntil(() => MyPlayerInfo.Instance().m_CurArtifact.artifactID == 1);
            Assert.Equal(Vector3.zero, ui.m_accessor.m_ArtifactInfoPanel.localPosition);
            Assert.Equal("1", ui.m_accessor.m_ArtifactLevelLabel.text);
            Assert.Equal("Signet of Power", ui.m_accessor.m_SignetNameLabel.text);
            Assert.Equal("0/5", ui.m_accessor.m_SliderLabel.text);
            FramesUntil(() => BagManager.Instance().getItemAllNum(4001) == 10);

            UICamera.SimulateClick(ui.m_accessor.m_RankUpUIBtn);
            Assert.Contains("Goblin Ear [ffecb4]10/10", ui.m_accessor.m_NeedLabel.text);
            UICamera.SimulateClick(ui.m_accessor.m_RankUpBtn);
            FramesUntil(() => ui.m_accessor.m_currLabel.text == "2");
            Assert.Equal("2", ui.m_accessor.m_ArtifactLevelLabel.text);
            Assert.Equal(0, BagManager.Instance().getItemAllNum(4001));

            // Its close button goes back to the bag.
            ui.gameObject.SendMessage("closeArtifactUIButtonOnClick");
            Assert.False(ui.IsShow);
            Assert.True(ComponentSingleton<BagUI>.Ins.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
