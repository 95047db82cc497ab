using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class TowerTests
{
    // Job 33: in the city, the tower opens with the floors the player can reach, each with its
    // monster, and the server's climbing and challenge state; its back button closes it. The abyss opens with the floors the client drew for the day and the
    // server now keeps; the wipe-out button passes the first floor, whose flag and chest then show.
    [Fact]
    public void TowerAndAbyssFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "tower-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("tower" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Tw" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenTowerMenu();
            TowerUI tower = ComponentSingleton<TowerUI>.Ins;
            FramesUntil(() => tower.IsShow && tower.m_accessor.m_PVPChallengeTime.text == "3");
            TowerElement[] layers = tower.m_accessor.m_towerDatasEX.GetComponentsInChildren<TowerElement>();
            Assert.Equal(4, layers.Length);
            TowerElement first = Array.Find(layers, l => l.Index == 1);
            FramesUntil(() => first.pve_name.text == MonsterConfigManager.Instance().GetMonsterConfigFromCSV(2).Name);
            Assert.False(first.IsPassed);
            Assert.Equal("0", tower.m_accessor.m_DPLabel.text);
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
            AbyssLevelElement[] floors = abyss.m_accessor.m_levelRoot.GetComponentsInChildren<AbyssLevelElement>();
            Assert.Equal(15, floors.Length);
            Assert.Equal("1", floors[0].m_lblNum.text);
            Assert.Equal("15", floors[14].m_lblNum.text);
            Assert.Equal("Abyss Gate", floors[0].m_lblBossName.text);
            Assert.Equal("abyss_boss_icon", floors[0].m_levelIcon.spriteName);
            Assert.Equal("BAOXIANG2", floors[0].m_boxSprite.spriteName);

            abyss.gameObject.SendMessage("WipeOutButtonOnClick");
            FramesUntil(() => floors[0].m_levelIcon.spriteName != "abyss_boss_icon");
            Assert.Equal("BAOXIANG2Open", floors[0].m_boxSprite.spriteName);
            Assert.Equal("abyss_boss_icon", floors[1].m_levelIcon.spriteName);

            // The passed floor's chest is claimed; opened again, the abyss shows it taken.
            UIEventListener.Get(floors[0].m_boxCollider.gameObject).onClick(floors[0].m_boxCollider.gameObject);
            Assert.True(abyss.m_accessor.m_dlgGetChest.gameObject.activeSelf);
            abyss.gameObject.SendMessage("BtnGetChestOKOnClick", abyss.gameObject);
            Frames(30);
            abyss.gameObject.SendMessage("BackButtonOnClick");
            FramesUntil(() => !abyss.IsShow);
            GUIGlobalEventHandler.Instance().OpenAbyssMenu();
            FramesUntil(() => abyss.IsShow);
            floors = abyss.m_accessor.m_levelRoot.GetComponentsInChildren<AbyssLevelElement>();
            FramesUntil(() => floors[0].m_boxSprite.spriteName == "BAOXIANG2Opened");
        }
        finally
        {
            server.Stop();
        }
    }
}
