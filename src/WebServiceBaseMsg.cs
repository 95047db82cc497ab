/// <summary>
/// Base for web service messages, so every request and reply carries the command number, login
/// token and own player ID.
/// </summary>
public class WebServiceBaseMsg
{
    /// <summary>
    /// 命令号
    /// </summary>
    public int cmd;
    /// <summary>
    /// 这儿登录成功返回的token 是根据平台规定格式拼接的
    /// 这里先把json 字段值记录下来，一并返回服务器即可
    /// </summary>
    public string token;
    /// <summary>
    /// 自己玩家ID
    /// </summary>
    public ulong selfPlayerUID;
}
