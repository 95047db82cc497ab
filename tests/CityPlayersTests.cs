using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class CityPlayersTests
{
    // Job 6, first half (other players, moving): another role is in the city when this client's role enters
    // it; the server's player list spawns it as a city player with its name over its head, and its
    // move from the server moves it on the client.
    [Fact]
    public void OtherPlayersInTheCityAreShownAndMoved()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            // Another account's role, already in the city.
            GameWorld world = server.Game.World;
            int rst;
            GameRole walker = world.CreateRole(world.Login("walker"), "Walker", (int)E_JOB_TYPE.ARCHER, out rst);
            walker.MapID = world.CityMapID;

            Boot(server, "city-players-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("city" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().CreateRole("Stroller", (int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => MyPlayerInfo.Instance().BasicRoleList.Count == 1);
            GUIGlobalEventHandler.Instance().EnterGame(MyPlayerInfo.Instance().BasicRoleList[0].roleID);
            FramesUntil(() => InState(EGameState.City));

            CityRemotePlayer remote = null;
            FramesUntil(() => CityRemoteActorManager.Instance().RemotePlayers.TryGetValue((uint)walker.ID, out remote) && remote.IsInitialized);
            Assert.Equal("Walker", CityRemotePlayerInfoManager.Instance().GetPlayerInfo(remote.ID).Name);
            Assert.Contains(GameObject.Find("UI Root/MenuNPCBillboard").GetComponentsInChildren<UILabel>(), l => l.text == "Walker");

            // The server moves Walker across the square: the client's Walker follows.
            float x = remote.Position.x < 0 ? 15f : -15f;
            CityHandlers.Move(world, walker, new PosInMsg_CSharp { intX = (int)(x * 100), intY = 0, intZ = 500 }, 0f, 0f);
            FramesUntil(() => Math.Abs(remote.Position.x - x) < 0.01f && Math.Abs(remote.Position.z - 5f) < 0.01f);
        }
        finally
        {
            server.Stop();
            CityRemotePlayerInfoManager.Instance().Dict.Clear();
        }
    }
}
