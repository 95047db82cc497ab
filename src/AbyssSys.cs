using System;

/// <summary>The abyss progress the server keeps for a role: the floors, the refreshes used, whether it is the first visit.</summary>
public class AbyssSys
{
    public AbyssLevel[] abyssLevel = _NewLevels();
    public int refreshLevelNum;
    public bool isFirst;

    // Floor 0 is unused; floors 1..15 are the abyss.
    public const int LEVEL_NUM = 16;

    private static AbyssLevel[] _NewLevels()
    {
        AbyssLevel[] levels = new AbyssLevel[LEVEL_NUM];
        for (int i = 0; i < LEVEL_NUM; ++i)
            levels[i] = new AbyssLevel();
        return levels;
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(AbyssSys));
    }
}
