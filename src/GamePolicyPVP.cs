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
