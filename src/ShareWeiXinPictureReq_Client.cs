/// <summary>
/// Request and response messages for a WeiXin picture share; the response carries a ret code and a
/// msg.
/// </summary>
public class ShareWeiXinPictureReq_Client : WebServiceBaseMsg
{
    public string openid;
    public string fopenid;
    public string title;
    public string filename;
    public string appid;
    public string appkey;
    public string description;
    public string media_tag_name;
}

public class ShareWeiXinPictureRes_Client : WebServiceBaseMsg
{
    public int ret;
    public string msg;
}
