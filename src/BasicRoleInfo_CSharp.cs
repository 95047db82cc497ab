using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class BasicRoleInfo_CSharp
{
    public int artifactID;
    public int roleClass;
    public ulong roleID;
    public int roleLevel;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public uint wingDressID;

    public BasicRoleInfo_CSharp()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BasicRoleInfo_CSharp));
    }
}
