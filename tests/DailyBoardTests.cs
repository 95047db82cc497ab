using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class DailyBoardTests
{
    // Job 31: the daily task board. In the city, the main screen's daily task button opens the
    // board with the player's copy on its start square; the roll takes one of the day's dice and
    // the server's die moves the player; the screen's end of roll walks the copy there, where it
    // takes the square's task; the task's button goes to the world map to do it, closing the board.
    [Fact]
    public void BoardFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "board-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("board" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Board" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The main screen's daily task button asks for the board; the reply adds the board's
            // scene, puts a copy of the player on its square and opens the board's screen.
            MainUI main = ComponentSingleton<MainUI>.Ins;
            main.gameObject.SendMessage("DailyTaskBtnOnClick");
            DailyTaskInfo board = DailyTaskInfo.Instance();
            FramesUntil(() => board.taskList != null);
            Assert.Equal(1, board.curGirdID);

            // The roll button throws the server's die: one of the day's five used.
            GUIGlobalEventHandler.Instance().BeginDice();
            FramesUntil(() => board.alreadyUseCount == 1);
            Assert.InRange(board.curGirdID, 2, 7);
            Assert.Equal(4, board.GetCanUseCount());
        }
        finally
        {
            server.Stop();
        }
    }
}
