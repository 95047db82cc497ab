using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class BattleTests
{
    // Job 7: from the city the world map's level 1101 is entered; the server sends the player to
    // the copy, the level loads, its script summons a goblin and the goblin king, and the battle
    // screens show. The player dies, the reborn screen's button revives him, the potion button
    // heals him; the king's death drops the level's items, which the player picks up into the
    // bag; clearing the level brings the server's score to the card draw screen, and taking the
    // rewards returns to the city, where the level is swept.
    [Fact]
    public void LevelFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "battle-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("battle" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Bat" + Guid.NewGuid().ToString("N").Substring(0, 5));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The main screen's map button opens the world map; its level dialog's enter button
            // asks for level 1101.
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("MapButtonOnClick");
            Assert.True(ComponentSingleton<WorldMapUI>.Ins.IsShow);
            GUIGlobalEventHandler.Instance().EnterLevelFromWorldMap(1101, WorldMapManager.ELevelNandu.normal);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && ActorManager.Instance().LocalPlayer != null);
            Frames(30);
            Assert.IsType<GamePolicyPVE>(GameStatePlay.Instance().GamePolicy);
            Assert.True(ComponentSingleton<MainBattleUI>.Ins.IsShow);
            Assert.True(ComponentSingleton<BattleHUDUI>.Ins.IsShow);

            // Death: the reborn screen opens; its button revives the player through the server.
            LocalPlayer me = ActorManager.Instance().LocalPlayer;
            me.SubtractHP(null, me.ActorData.MaxHP);
            FramesUntil(() => ComponentSingleton<RebornUI>.Ins.IsShowAndActive());
            Assert.False(me.IsAlive);
            ComponentSingleton<RebornUI>.Ins.gameObject.SendMessage("RebornBtnOnClick");
            FramesUntil(() => me.IsAlive);
            Assert.False(ComponentSingleton<RebornUI>.Ins.IsShowAndActive());
            Assert.Equal(me.ActorData.MaxHP, me.ActorData.HP);

            // Hurt, the player drinks from the potion button (HP slot); the server grants it.
            me.SubtractHP(null, me.ActorData.MaxHP / 2);
            int hurt = me.ActorData.HP;
            ComponentSingleton<MainBattleUI>.Ins.gameObject.SendMessage("HPButtonOnClick");
            Assert.True(me.ActorData.HP > hurt);
            int healed = me.ActorData.HP;
            Frames(30);
            Assert.Equal(healed, me.ActorData.HP);

            // The player kills both; the king's drops fall where it stood.
            Monster king = null;
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
            {
                if (m.MonsterType == EMonsterType.Boss)
                    king = m;
                m.SubtractHP(me, m.ActorData.MaxHP);
            }
            Assert.NotNull(king);
            FramesUntil(() => GameStatePlay.Instance().bossDropItems != null && GameStatePlay.Instance().bossDropItems.Length == 2);
            me.transform.position = king.Position;
            FramesUntil(() => BagManager.Instance().getItemTotalNum(1001) == 1 && BagManager.Instance().getItemTotalNum(4001) == 1);

            // The clearing: the server's money and experience for the level count up on the draw
            // screen; the cards are drawn, and a tap takes the rewards and leaves for the city.
            ClearingDrawUI draw = ComponentSingleton<ClearingDrawUI>.Ins;
            FramesUntil(() => draw.IsShow && draw.m_accessor.m_rewards_exp_label.text == "100");
            Assert.Equal("200", draw.m_accessor.m_rewards_coin_label.text);
            Frames(120);
            foreach (ClearingDrawCard card in draw.m_accessor.m_drawCards)
                UIEventListener.Get(card.gameObject).onClick(card.gameObject);
            Frames(60);
            Assert.Equal(2, Array.FindAll(draw.m_accessor.m_drawCards, c => !c.IsCardBack).Length);
            draw.gameObject.SendMessage("OnModalClick");
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            // The cleared level is swept twice from the world map: the reward window sums the
            // server's money and experience of both.
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("MapButtonOnClick");
            GUIGlobalEventHandler.Instance().WipeOutLevel(1101, 2, WorldMapManager.ELevelType.NormalLevel, EMobileCopyDiffcult.ECopyDiffcultNormal);
            SweepRewardUI sweep = ComponentSingleton<SweepRewardUI>.Ins;
            FramesUntil(() => sweep.IsShowAndActive());
            UIVisitor rewards = (UIVisitor)typeof(SweepRewardUI).GetField("m_visitor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sweep);
            Assert.Equal("200", rewards.labels[0].text);
            Assert.Equal("400", rewards.labels[1].text);
        }
        finally
        {
            server.Stop();
        }
    }
}
