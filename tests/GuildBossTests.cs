using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class GuildBossTests
{
    // Job 20, the union boss: a member summons the union's boss from the union screen's boss page
    // with the union's money and fights it in its hall; back in the city the main screen offers
    // the fight still running, from the union's boss state, whose quick entry opens the union screen; joining it again, the
    // boss's fall wins the fight: the result screen, then the city.
    [Fact]
    public void SummonFightJoinWin()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "guildboss-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("gboss" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Boss" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GameWorld world = server.Game.World;
            GameRole role = world.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
            GuildHandlers.Guild guild;
            lock (world.Lock)
            {
                guild = GuildHandlers.Found(world, role, "Raiders");
                guild.Info.unionMoney = 150;
            }

            // The boss page's summon: the union pays the boss's cost, and its hall loads under the
            // union boss policy.
            GUIGlobalEventHandler.Instance().OpenUnionBoss(1);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1 && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyUnionBoss>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(1, GameInfo.Instance().UnionBossID);
            Assert.Equal(6, ActorManager.Instance().Monsters.Values.Single().MonsterCfg.ID);
            lock (world.Lock)
            {
                Assert.Equal(50u, guild.Info.unionMoney);
            }

            // Out again before the boss falls: the boss page asks for the union's boss state, and
            // the main screen offers the fight still running; its quick entry opens the union screen.
            ComponentSingleton<MainBattleUI>.Ins.gameObject.SendMessage("ExitBattleButtonOnClick");
            MSGBoxUI box = ComponentSingleton<MSGBoxUI>.Ins;
            UIEventListener.Get(box.m_accessor.m_OkBtn).onClick(box.m_accessor.m_OkBtn);
            FramesUntil(() => InState(EGameState.City));
            MainUI main = ComponentSingleton<MainUI>.Ins;
            GUIGlobalEventHandler.Instance().RequestUnionBossMenu();
            string offer = GUIHelper.ParseStringTable(1050557);
            UIVisitor visitor = null;
            FramesUntil(() => (visitor = main.m_accessor.m_missionRoot.parent.GetComponentsInChildren<UIVisitor>().FirstOrDefault(v => v.name.StartsWith("ManorQuickEnterTip") && v.labels[0].text == offer)) != null);
            UIEventListener.Get(visitor.buttons[0].gameObject).onClick(visitor.buttons[0].gameObject);
            Assert.True(ComponentSingleton<UnionUI>.Ins.IsShow);

            // Joining the running fight; the boss falls (the server's call): the fight is won, the
            // result shows the boss's contribution; the exit button leads back to the city.
            GUIGlobalEventHandler.Instance().ApplyJoinUnionBossFight();
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1 && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyUnionBoss>(GameStatePlay.Instance().GamePolicy);
            int contribution = -1;
            GUIGlobalEvent.Instance().OnSetBossWinDatas += (rank, dps, exp, rankReward, contrib, item, lastKill, answer) => contribution = contrib;
            GuildBossHandlers.Defeat(world, guild);
            FramesUntil(() => ComponentSingleton<LevelClearingUI>.Ins.IsShow);
            Assert.Equal(10, contribution);
            lock (world.Lock)
            {
                Assert.Equal(10u, guild.Members[role].roleContribution);
            }
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Assert.False(ComponentSingleton<LevelClearingUI>.Ins.IsShow);
            ComponentSingleton<MainBattleUI>.Ins.gameObject.SendMessage("ExitBattleButtonOnClick");
            UIEventListener.Get(box.m_accessor.m_OkBtn).onClick(box.m_accessor.m_OkBtn);
            FramesUntil(() => InState(EGameState.City));
        }
        finally
        {
            server.Stop();
        }
    }
}
