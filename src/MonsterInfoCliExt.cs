using System;

/// <summary>A monster already in the copy (from the copy's monster list): its basic info.</summary>
public class MonsterInfoCliExt
{
    public BasicMonsterInfo basicMonsterInfo = new BasicMonsterInfo();

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MonsterInfoCliExt));
    }
}
