using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MuxMail_CSharp
{
    [MsgStr(64)]
    public string args = string.Empty;
    [MsgStr(210)]
    public string content = string.Empty;
    public MailData_Attachment[] resAttach = new MailData_Attachment[5];
    public MailData_Attachment[] itemAttach = new MailData_Attachment[5];

    public MuxMail_CSharp()
    {
        for (int i = 0; i < resAttach.Length; i++)
            resAttach[i] = new MailData_Attachment();
        for (int i = 0; i < itemAttach.Length; i++)
            itemAttach[i] = new MailData_Attachment();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MuxMail_CSharp));
    }
}
