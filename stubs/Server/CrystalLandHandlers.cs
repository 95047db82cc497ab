// Stands in for the game server's crystal land: the crystal land's screen enters its level
// (the Level_mobile row of type CrystalLand) on a line through the copy entry BattleHandlers
// answers; once the level has loaded the role is told its line, its gather mode (union, as the
// client starts it) and its gathers left, and the land's crystals (the stand-in's few, of the
// Land Crystal item); the battle screen's mode buttons switch the role's gather mode. Leaving goes
// back to the city through the copy leave BattleHandlers answers. Gathering itself is not answered:
// the client shows a crystal's gather button only from its trigger (LocalPlayer.OnTriggerEnter),
// which the engine stand-in never sends.
using System;
using System.Collections.Generic;
using static GameHandlers;

public static class CrystalLandHandlers
{
    /// <summary>A role's gathers of the day (the real server's setting).</summary>
    public const uint DailyGathers = 5;
    /// <summary>The crystals' item, and where they lie (the stand-in's, in hundredths of a unit).</summary>
    private const uint CrystalItem = 4101;
    private static readonly int[][] s_crystalPlaces = { new[] { 200, 0, 600 }, new[] { 400, 0, 600 }, new[] { 600, 0, 600 } };

    private class Land
    {
        public uint Line;
        public uint Mode = (uint)ECrystalGatherMode.ECGM_UNION;
        public bool Loaded;
    }

    /// <summary>Roles in the crystal land.</summary>
    private static readonly Dictionary<GameConnection, Land> s_inLand = new Dictionary<GameConnection, Land>();

    public static void Register(GameServerStub s)
    {
        Action<GameConnection, byte[]> team = s.Handlers[CGMobileCopyTeamReq.wCmd];
        s.Handlers[CGMobileCopyTeamReq.wCmd] = (c, m) =>
        {
            CGMobileCopyTeamReq req = Read(new CGMobileCopyTeamReq(), m);
            if (c.Role != null && req.reqType == NetworkProxy.COPY_TEAM_REQ_ENTER && req.copyTypeID == ShopHandlers.LevelOf(ELevelType.CrystalLand))
            {
                lock (s_inLand)
                {
                    s_inLand[c] = new Land { Line = req.crystalGatherLine };
                }
            }
            team(c, m);
        };
        Action<GameConnection, byte[]> loaded = s.Handlers[CGMobileCopyLoadingComplete.wCmd];
        s.Handlers[CGMobileCopyLoadingComplete.wCmd] = (c, m) =>
        {
            loaded(c, m);
            Land land;
            lock (s_inLand)
            {
                if (!s_inLand.TryGetValue(c, out land) || land.Loaded)
                {
                    return;
                }
                land.Loaded = true;
            }
            GCCrystalGatherCrystalInfo crystals = new GCCrystalGatherCrystalInfo { notiReason = 0, validEleNum = s_crystalPlaces.Length };
            for (int i = 0; i < s_crystalPlaces.Length; i++)
            {
                CrystalGatherCrystalInfo info = crystals.crystalArray[i];
                info.crystalInsID = (uint)(i + 1);
                info.crystalTypeID = CrystalItem;
                info.dropPos.intX = s_crystalPlaces[i][0];
                info.dropPos.intY = s_crystalPlaces[i][1];
                info.dropPos.intZ = s_crystalPlaces[i][2];
            }
            c.Send(crystals);
            SendPlayer(c, land);
        };
        s.Handlers[CGCrystalGatherSwitchMode.wCmd] = (c, m) =>
        {
            CGCrystalGatherSwitchMode req = Read(new CGCrystalGatherSwitchMode(), m);
            Land land;
            lock (s_inLand)
            {
                if (!s_inLand.TryGetValue(c, out land) || !Enum.IsDefined(typeof(ECrystalGatherMode), req.gatherMode))
                {
                    return;
                }
                land.Mode = (uint)req.gatherMode;
            }
            SendPlayer(c, land);
        };
        Action<GameConnection, byte[]> leave = s.Handlers[CGMobileLeaveCopyReq.wCmd];
        s.Handlers[CGMobileLeaveCopyReq.wCmd] = (c, m) =>
        {
            lock (s_inLand)
            {
                s_inLand.Remove(c);
            }
            leave(c, m);
        };
    }

    /// <summary>The role's line, gather mode and gathers left (gathering nothing).</summary>
    private static void SendPlayer(GameConnection c, Land land)
    {
        GCCrystalGatherPlayerInfo info = new GCCrystalGatherPlayerInfo { notiReason = 0 };
        info.playerCrystalGatherInfo.playerID = c.Account.PlayerID;
        info.playerCrystalGatherInfo.lineID = land.Line;
        info.playerCrystalGatherInfo.gatherMode = land.Mode;
        info.playerCrystalGatherInfo.crystalGatherLeftTimes = DailyGathers;
        c.Send(info);
    }
}
