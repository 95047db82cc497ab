/// <summary>
/// The local player of the newbie level before it wears the level's starting equipment
/// (_Level.SpawnPlayerNewbie, RemoveNewbieEquipFromPlayer); ActorHelper adds it by name.
/// </summary>
public class LocalPlayerNewbieUnequiped : LocalPlayer
{
}
