/// <summary>
/// A pet as the server sends it: its type (pet config id, 0 for an empty slot), evolution level,
/// experience and maximum HP.
/// </summary>
public class PetData
{
    public uint petType;
    public uint evolutionLevel;
    public uint exp;
    public uint petMaxHp;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PetData));
    }
}
