using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class CityMapTests
{
    // Job 6: in the city, the npc table's elder stands in the city and talking to him plays his
    // dialog; the main screen's map button opens the world map with the tables' chapter and
    // levels, a level's dialog, and its back button brings the main screen back. (Entering a
    // level from the map and coming back is job 7's BattleTests.)
    [Fact]
    public void NpcDialogAndWorldMapFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "citymap-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("map" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Map" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The city's npc stands where the table puts it; going to it (what a tap on it asks)
            // walks the player there and its dialog opens with the table's lines, a tap on the
            // screen shows the next and after the last the main screen is back.
            FramesUntil(() => ActorManager.Instance().GetNpcByNpcCfgID(1) != null);
            GlobalEvent.Instance().PathFindingToNpc(1);
            DialogUI dialog = ComponentSingleton<DialogUI>.Ins;
            FramesUntil(() => dialog.IsShow);
            Vector3 apart = ActorManager.Instance().GetNpcByNpcCfgID(1).Position - ActorManager.Instance().LocalPlayer.Position;
            Assert.InRange(new Vector3(apart.x, 0, apart.z).magnitude, 0f, 2f);
            Assert.False(ComponentSingleton<MainUI>.Ins.IsShowAndActive());
            Assert.Equal("【Village Elder】[-]", dialog.m_accessor.m_npcNameLabel.text);
            Assert.Equal("Welcome to Riverton, young hero.", dialog.m_accessor.m_dialogLabel.text);
            Assert.Equal("Tap the screen to go on", dialog.m_accessor.m_top_label.text);
            Frames(30);
            dialog.gameObject.SendMessage("OnModalClick");
            FramesUntil(() => dialog.m_accessor.m_dialogLabel.text == "Goblins roam the woods to the east.");
            Frames(30);
            dialog.gameObject.SendMessage("OnModalClick");
            FramesUntil(() => !dialog.IsShow);
            Assert.True(ComponentSingleton<MainUI>.Ins.IsShowAndActive());
            // Talked to again, the dialog's skip button ends it at its first line.
            GlobalEvent.Instance().PathFindingToNpc(1);
            FramesUntil(() => dialog.IsShow);
            Assert.Equal("Welcome to Riverton, young hero.", dialog.m_accessor.m_dialogLabel.text);
            dialog.gameObject.SendMessage("SkipBtnOnClick");
            Assert.False(dialog.IsShow);
            Assert.True(ComponentSingleton<MainUI>.Ins.IsShowAndActive());

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("MapButtonOnClick");
            WorldMapUI map = ComponentSingleton<WorldMapUI>.Ins;
            Assert.True(map.IsShow);
            Assert.False(ComponentSingleton<MainUI>.Ins.IsShow);
            WorldMapAccessor acc = map.m_accessor;
            FramesUntil(() => acc.m_mapName.text == "Chapter 1: Goblin Woods");

            Frames(30);
            LevelElement[] levels = acc.m_MapTableEx.GetComponentsInChildren<LevelElement>();
            Assert.Equal(new[] { "Goblin Woods", "Goblin Camp\n[C2B9AD]Opens at level 3" }, Array.ConvertAll(levels, l => l.m_LevelName.text));

            // A level opens its dialog with the table's name and cost; back closes the dialog,
            // back again the map.
            UICamera.SimulateClick(levels[0].gameObject);
            Assert.Equal("Goblin Woods", acc.m_LD_levelName.text);
            Assert.Equal("5", acc.m_LD_Ap.text);
            Frames(30);
            map.gameObject.SendMessage("BackButtonOnClick");
            Assert.True(map.IsShow);
            Frames(30);
            map.gameObject.SendMessage("BackButtonOnClick");
            Assert.False(map.IsShow);
            Frames(30);
            Assert.True(ComponentSingleton<MainUI>.Ins.IsShowAndActive());
        }
        finally
        {
            server.Stop();
        }
    }
}
