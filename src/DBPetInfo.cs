using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class DBPetInfo
{
    public int plunderCount;
    public PetData[] pets = new PetData[24];
    public byte[] fightingPet = new byte[MsgType.PET_FINGHTING_MAX_NUM];
    public int[] petSoul = new int[MsgType.PET_SOUL_MAX_TYPE_NUM];
    public bool[] isSoulStart = new bool[MsgType.PET_SOUL_MAX_TYPE_NUM];
    public int[] leftDrawCount = new int[MsgType.PET_SOUL_MAX_TYPE_NUM];
    public int[] PetSoulFragments = new int[MsgType.PET_SOUL_FRAGMENT_MAX_NUM];

    public DBPetInfo()
    {
        for (int i = 0; i < pets.Length; i++)
            pets[i] = new PetData();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(DBPetInfo));
    }
}
