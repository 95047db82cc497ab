/// <summary>
/// The local player of the newbie level wearing the level's starting equipment
/// (_Level.AddNewbieEquipToPlayer); ActorHelper adds it by name.
/// </summary>
public class LocalPlayerNewbie : LocalPlayer
{
}
