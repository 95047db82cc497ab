using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ManorFightTests
{
    // Job 20, the manor fight: from the union screen a member joins the manor's fight; the union
    // screen is left and the fight's level loads under the union fight policy; the fight's end
    // names the member's union the winner: the result screen, then the city.
    [Fact]
    public void JoinFightWinBackToCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "manor-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("manor" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Manor" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GameWorld world = server.Game.World;
            GameRole role = world.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
            GuildHandlers.Guild guild;
            lock (world.Lock)
            {
                guild = GuildHandlers.Found(world, role, "Raiders");
            }

            Helper.QuickOpenMenu(E_COMMON_UI.UNION);
            Assert.True(ComponentSingleton<UnionUI>.Ins.IsShow);
            GUIGlobalEventHandler.Instance().RequestEnterManorFight(1);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyUnionFight>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(ELevelType.UnionFight, GameInfo.Instance().LevelType);
            Assert.False(ComponentSingleton<UnionUI>.Ins.IsShow);

            bool? won = null;
            GUIGlobalEvent.Instance().OnSet1v1Win += (medal, score, win) => won = win;
            ManorHandlers.End(world, guild, 1);
            FramesUntil(() => ComponentSingleton<LevelClearingUI>.Ins.IsShow);
            Assert.True(won);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            ComponentSingleton<MainBattleUI>.Ins.gameObject.SendMessage("ExitBattleButtonOnClick");
            MSGBoxUI box = ComponentSingleton<MSGBoxUI>.Ins;
            UIEventListener.Get(box.m_accessor.m_OkBtn).onClick(box.m_accessor.m_OkBtn);
            FramesUntil(() => InState(EGameState.City));
        }
        finally
        {
            server.Stop();
        }
    }
}
