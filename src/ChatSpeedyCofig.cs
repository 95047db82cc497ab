/// <summary>
/// One quick chat phrase (ChatSpeedy_mobile).
/// </summary>
public class ChatSpeedyCofig
{
    public int id;
    public string Chinese;
}
