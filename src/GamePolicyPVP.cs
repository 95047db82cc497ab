using UnityEngine;

/// <summary>
/// The arena duel (PVP and local PVP levels): the two players stand on the level's first two
/// entry points by team, facing each other; each other player gets an arrow, and the level's
/// script starts the fight.
/// </summary>
public class GamePolicyPVP : GamePolicyBase
{
    public bool FightBegin;

    public GamePolicyPVP(LevelConfig cfg)
        : base(cfg)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GUIGlobalEvent.Instance().OnSetLocalPvpFightEnd += HandleOnFightEnd;
        GlobalEvent.Instance().OnSwitchLevel += HandleOnSwitchLevel;
    }

    public override void OnExit()
    {
        GUIGlobalEvent.Instance().OnSetLocalPvpFightEnd -= HandleOnFightEnd;
        GlobalEvent.Instance().OnSwitchLevel -= HandleOnSwitchLevel;
        base.OnExit();
    }

    // The first player to fall after the fight began decides the duel (there is no reviving in
    // it): the client, which runs the duel's damage, reports whether the local player won.
    public override void OnActorDead(Actor actor)
    {
        if (!FightBegin || actor == null || actor.ActorType != EActorType.Player)
        {
            return;
        }
        FightBegin = false;
        CGPvpSoloFightRst msg = new CGPvpSoloFightRst();
        msg.isWin = actor.PlayerType != EPlayerType.Local;
        NetworkProxy.SendMsg(msg);
    }

    // The server's verdict: a local PvP win counts toward the win-count chests; after the end
    // animation the player leaves the duel, and the server sends him back to the city. A
    // qualifying duel ends on the clearing screen with its gold and honor, or the failure screen,
    // whose taps leave it.
    void HandleOnFightEnd(UIItem[] items, bool win)
    {
        FightBegin = false;
        bool qualify = GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuQualifying;
        if (win && GameInfo.Instance().LevelType == ELevelType.LocalPvp && !qualify)
        {
            GameInfo.Instance().localPvpInfo.ingroupPvpWinTimes++;
        }
        if (_Level.Instance() != null)
        {
            _Level.Instance().IsPVPWin = win;
        }
        foreach (Actor actor in ActorManager.Instance().Actors)
        {
            if (actor != null)
            {
                actor.SetInputPaused(true, true);
            }
        }
        BattleHelper.ShowFightEndAnim(win, true, qualify ? () => ShowQualifyEnd(items, win) : (System.Action)NetworkProxy.SendLeaveCopyRequest);
    }

    void ShowQualifyEnd(UIItem[] items, bool win)
    {
        if (!win)
        {
            ComponentSingleton<LevelFailureUI>.Ins.Show();
            GUIGlobalEvent.Instance().SetBossFairlureInfo(LevelFailureUI.EType.Qualify, null);
            return;
        }
        int coin = 0, honor = 0;
        foreach (UIItem item in items)
        {
            if (item.Cfg != null && item.Cfg.id == RewardGold)
            {
                coin += item.Count;
            }
            else if (item.Cfg != null && item.Cfg.id == RewardHonor)
            {
                honor += item.Count;
            }
        }
        ComponentSingleton<LevelClearingUI>.Ins.Show();
        GUIGlobalEvent.Instance().SetQualifyWinDatas(coin, honor);
    }

    // The prize items that stand for gold and honor.
    const uint RewardGold = 65535, RewardHonor = 65532;

    void HandleOnSwitchLevel(int iLevelID)
    {
        GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
    }

    // team 1 stands on the second entry point
    int EntryOf(int teamID)
    {
        return teamID == 1 ? 1 : 0;
    }

    Quaternion Facing(int from, int to)
    {
        Vector3 dir = m_LevelConfig.Entry[to] - m_LevelConfig.Entry[from];
        dir.y = 0;
        return dir.sqrMagnitude > 0 ? Quaternion.LookRotation(dir) : Quaternion.identity;
    }

    public void SpawnPVPLocalPlayer(string spawnAnim)
    {
        int mine = EntryOf(MyPlayerInfo.Instance().TeamID);
        ActorHelper.CreateLocalPlayer(MyPlayerInfo.Instance().ID, m_LevelConfig.Entry[mine], Facing(mine, 1 - mine), "LocalPlayer", spawnAnim);
    }

    public void SpawnPVPRemotePlayer(string spawnAnim)
    {
        uint opponent = GameInfo.Instance().PVPOpponentID;
        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(opponent);
        if (info == null)
        {
            return;
        }
        int theirs = EntryOf(info.TeamID);
        if (theirs == EntryOf(MyPlayerInfo.Instance().TeamID))
        {
            theirs = 1 - theirs;
        }
        ActorHelper.CreateRemotePlayer(opponent, m_LevelConfig.Entry[theirs], Facing(theirs, 1 - theirs), "RemotePlayer", spawnAnim);
    }

    // The opponent fights on the team the server gave him (the local player is on team 1).
    public override void OnRemotePlayerCreated(Actor actor, int iTeamID = -1)
    {
        PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
        base.OnRemotePlayerCreated(actor, info != null ? info.TeamID : iTeamID);
    }

    public override void OnPlayerInited(Actor actor)
    {
        base.OnPlayerInited(actor);
        AddPVPArrow(actor);
    }

    // An arrow at the screen's edge points at every other player: enemy or teammate by team.
    public static void AddPVPArrow(Actor actor)
    {
        LocalPlayer local = ActorManager.Instance().LocalPlayer;
        if (actor == null || local == null || actor.ID == local.ID)
        {
            return;
        }
        UIEnemyIndicator.E_INDICATOR_PVP_TYPE type = actor.ActorData.TeamID == local.ActorData.TeamID
            ? UIEnemyIndicator.E_INDICATOR_PVP_TYPE.TEAMMATE
            : UIEnemyIndicator.E_INDICATOR_PVP_TYPE.ENEMY;
        ComponentSingleton<BattleHUDUI>.Ins.ShowPVPIndicator(Camera.main, actor.ID, actor.transform, type, (E_JOB_TYPE)actor.JobCfg.JobType);
    }
}
