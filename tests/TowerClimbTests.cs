using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class TowerClimbTests
{
    // The clearing's cards are drawn and a tap takes the rewards and leaves the level.
    static void TakeRewards(ClearingDrawUI draw)
    {
        Frames(120);
        foreach (ClearingDrawCard card in draw.m_accessor.m_drawCards)
            UIEventListener.Get(card.gameObject).onClick(card.gameObject);
        Frames(60);
        draw.gameObject.SendMessage("OnModalClick");
    }

    // Job 33: the tower's start button climbs floor 1: the server gives the floor, its level (the
    // tower floor level) loads with the floor's two waves, and once they fall the clearing leads
    // back to the city, where the tower opens again with floor 1 climbed and floor 2 next. The
    // reward button takes floor 1's coin from the server, which the tower then shows taken. An
    // abyss floor's enter button leads into its level; won, the abyss shows the floor passed.
    [Fact]
    public void TowerFloorClimbedAndAbyssFloorFought()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "towerclimb-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("climb" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Tc" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GameRole role = null;
            foreach (GameAccount a in server.Game.World.Accounts.Values)
                role = a.Roles.Find(r => r.Name == name) ?? role;

            GUIGlobalEventHandler.Instance().OpenTowerMenu();
            TowerUI tower = ComponentSingleton<TowerUI>.Ins;
            FramesUntil(() => tower.IsShow && tower.m_accessor.m_PVPChallengeTime.text == "3");
            Frames(30);
            tower.gameObject.SendMessage("StartTowerBtnOnClick", tower.m_accessor.m_startTowerUIBtn.gameObject);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null && ActorManager.Instance().Monsters.Count == 2);
            Assert.Equal(ELevelType.TowerPVE, GameStatePlay.Instance().GetLevelType());
            Assert.Equal(1u, TowerInfo.Instance().LocalTowerInfo.uiPVEBattleFloor);
            LocalPlayer me = ActorManager.Instance().LocalPlayer;
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(me, m.ActorData.MaxHP);
            // The floor's second wave: its goblin archer.
            FramesUntil(() => new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values).Exists(m => m.IsAlive && m.Mark == 2 && m.MonsterCfg.ID == 2));
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(me, m.ActorData.MaxHP);
            ClearingDrawUI draw = ComponentSingleton<ClearingDrawUI>.Ins;
            FramesUntil(() => draw.IsShow);
            TakeRewards(draw);
            FramesUntil(() => InState(EGameState.City) && tower.IsShow && tower.m_accessor.m_DPLabel.text == "1");
            FramesUntil(() => tower.m_accessor.m_lblGoTo.text == string.Format(GUIHelper.ParseStringTable(1050758), 2));
            Assert.Equal("100", tower.m_accessor.m_PVEAward_coin.text);

            long gold = role.Gold;
            tower.gameObject.SendMessage("PVERewardBtnOnClick");
            FramesUntil(() => role.Gold == gold + 100);
            tower.gameObject.SendMessage("BackBtnOnClick");
            FramesUntil(() => !tower.IsShow);
            GUIGlobalEventHandler.Instance().OpenTowerMenu();
            FramesUntil(() => tower.IsShow && tower.m_accessor.m_DPLabel.text == "1");
            Assert.Equal("0", tower.m_accessor.m_PVEAward_coin.text);
            tower.gameObject.SendMessage("BackBtnOnClick");
            FramesUntil(() => !tower.IsShow);

            // The abyss prefab holds fifteen floors, their line dots and chests (a blank one would give ten).
            AbyssAccessor prefab = GUIHelper.LoadMenuPrefab(GUIMenuConfig.E_UINameType.MenuAbyss.ToString()).GetComponent<AbyssAccessor>();
            Transform[] dots = new Transform[15];
            for (int i = 0; i < 15; i++)
            {
                new GameObject("floor" + i).transform.parent = prefab.m_levelRoot;
                prefab.m_levelRoot.GetChild(i).GetComponent<AbyssLevelElement>();
                dots[i] = new GameObject("dot" + i).transform;
                dots[i].parent = prefab.transform;
                new GameObject("box" + i).transform.parent = prefab.m_boxPanel.transform;
                prefab.m_boxPanel.transform.GetChild(i).GetComponent<UIVisitor>();
            }
            prefab.m_transLineDot = dots;
            GUIGlobalEventHandler.Instance().OpenAbyssMenu();
            AbyssUI abyss = ComponentSingleton<AbyssUI>.Ins;
            FramesUntil(() => abyss.IsShow);
            Frames(100);
            GUIGlobalEventHandler.Instance().RequestAbyssEnterLevel(1, false);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null && ActorManager.Instance().Monsters.Count == 2);
            Assert.Equal(1101u, (uint)GameInfo.Instance().LevelID);
            me = ActorManager.Instance().LocalPlayer;
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(me, m.ActorData.MaxHP);
            FramesUntil(() => draw.IsShow);
            TakeRewards(draw);
            FramesUntil(() => InState(EGameState.City) && abyss.IsShow);
            AbyssLevelElement[] floors = abyss.m_accessor.m_levelRoot.GetComponentsInChildren<AbyssLevelElement>();
            FramesUntil(() => floors[0].m_levelIcon.spriteName != "abyss_boss_icon");
            Assert.Equal("BAOXIANG2Open", floors[0].m_boxSprite.spriteName);
        }
        finally
        {
            server.Stop();
        }
    }
}
