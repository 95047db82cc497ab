/// <summary>
/// One row of the actor table (Actor_mobile), keyed by ID: the model, animations and skills of a player job, monster, npc or pet.
/// </summary>
public class ActorConfig
{
    public int ID;
    public string Name;
    public string Prefab;
    public string IconAtlas;
    public int quality;
    public string ReactableAI;
    public uint[] SkillSlots;
    public float Speed;
    public float Radius;
    public float Height;
    public bool HaveShadow;
    public string[] IdleAnims;
    public string[] CityIdleAnims;
    public string MoveAnim;
    public string CityMoveAnim;
    public string MoveEndAnim;
    public float MoveEndSpeed;
    public string FlyIdleAnim;
    public string FlyMoveAnim;
    public string FlyMoveBeginAnim;
    public string FlyMoveEndAnim;
    public string SpawnAnim;
    public string SpawnEffect;
    public string SpawnSFX;
}
