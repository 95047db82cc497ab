/// <summary>
/// The automatic arena fight: like the duel, but the local player fights by itself (hybrid
/// control: AI with the player's hands on top) once the level's script begins the fight.
/// </summary>
public class GamePolicyAutoPVP : GamePolicyBase
{
    public bool FightBegin;

    public GamePolicyAutoPVP(LevelConfig cfg)
        : base(cfg)
    {
    }

    public override void OnPlayerInited(Actor actor)
    {
        base.OnPlayerInited(actor);
        GamePolicyPVP.AddPVPArrow(actor);
        LocalPlayer local = actor as LocalPlayer;
        if (local != null)
        {
            local.SwitchCtrlType(ELocalCtrlType.Hybrid);
        }
    }
}
