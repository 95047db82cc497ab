using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class FindUnionNameByUnionIDResStruct
{
    public uint unionID;
    [MsgStr(26)]
    public string unionName = string.Empty;

    public FindUnionNameByUnionIDResStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(FindUnionNameByUnionIDResStruct));
    }
}
