/*
 * Bridges the game to the current Android activity. Outgoing requests are encoded as JSON strings
 * and sent to the activity by Java method name. LoginSuccess decodes a JSON string, stores the gid
 * and token fields, then runs LoginSuccessCallback. Awake stores the component in a static field
 * and keeps it alive across scene loads. After Pay, a coroutine polls the server for the balance
 * until OnRefreshBalanceRst stops it or ten attempts have run.
 */
using System;
using System.Collections;
using UnityEngine;
using React;

public class SDKManager_Tw : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened component overwrites any earlier one.
	/// </summary>
	public static SDKManager_Tw instance = null;

    public string userId { get; set; }
    public string accessToken { get; set; }

    /// <summary>
    /// Runs only after LoginSuccess decodes a Hashtable; a null callback is skipped.
    /// </summary>
    public Action LoginSuccessCallback;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Login()
	{
        Call("Login", string.Empty);
	}

    public void ShowLoading(string content)
    {
        // Sets a ten second end time on the loading UI; HideLoading clears that end time rather
        // than calling a hide method.
        ComponentSingleton<UILoadingUI>.Ins.Show();
        ComponentSingleton<UILoadingUI>.Ins.SetEndTime(10.0f);
    }

    public void HideLoading(string content)
    {
        ComponentSingleton<UILoadingUI>.Ins.ClearEndTime();
    }

    public void LoginSuccess(string content)
    {
        // If content does not decode to a Hashtable, userId and accessToken keep their old values
        // and the callback does not run. A missing gid or token key, or a value that is not a
        // string, sets that property to null.
        Hashtable _Info = JsonSerializer.Decode(content) as Hashtable;
        if (_Info != null)
        {
            userId = _Info["gid"] as string;
            accessToken = _Info["token"] as string;
            if (LoginSuccessCallback != null)
            {
                LoginSuccessCallback();
            }
        }
    }

	public void UploadInfo() {
		string roleId = MyPlayerInfo.Instance().RoleID.ToString();
		string serverId = GameInfo.Instance().SERVER_GROUP_ID.ToString();

        Hashtable _Info = new Hashtable();
        _Info.Add("roleId", roleId);
        _Info.Add("serverId", serverId);
        string info = JsonSerializer.Encode(_Info);

        Call("UploadInfo", info);
	}

	public void Pay(string pi, int price)
	{
		string roleId = MyPlayerInfo.Instance().RoleID.ToString();
		string serverId = GameInfo.Instance().SERVER_GROUP_ID.ToString();
		string productId = pi;

        Hashtable _Info = new Hashtable();
        _Info.Add("roleId", roleId);
        _Info.Add("serverId", serverId);
        _Info.Add("productId", productId);
        string info = JsonSerializer.Encode(_Info);

        Call("Pay", info);

        // Stopping every coroutine first means a second Pay restarts the poll count instead of
        // running two pollers. This also stops any other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(_ContinueCheckBalanceReq(string.Empty));
	}

    IEnumerator _ContinueCheckBalanceReq(string content)
    {
        // With ten attempts five seconds apart, requests go out at 0, 5, … 45 seconds. After the
        // tenth wait the check ends the coroutine, about 50 seconds after Pay.
        int endTimes = 10;
        int nowTimes = 0;
        while (true)
        {
            if (nowTimes >= endTimes)
            {
                yield break;
            }
            // English localization sends the request built in SendOfflineMsgTW_EN, with
            // paymentPlatform 26; other languages use NetworkProxy.SendCGRefreshBalanceReq.
            if(LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
            {
                SendOfflineMsgTW_EN(content, 0, 0,"Tw");
            }
            else
            {
                NetworkProxy.SendCGRefreshBalanceReq(content, 0, 0,"Tw");
            }

            nowTimes++;
            yield return new WaitForSeconds(5.0f);
        }
    }
    
    /// <summary>
    /// Builds the refresh request directly so that paymentPlatform can be set, with the nonce,
    /// sequence and signature fields left empty.
    /// </summary>
    private void SendOfflineMsgTW_EN(string orderID,uint cardID, uint cardtype, string paymenttypet)
    {
        NetworkProxy.SendMsg(new CGRefreshBalanceReq()
        {
            orderID = orderID,
            cardID = cardID,
            cardType = cardtype,
            paymentType = paymenttypet,
            nonce = string.Empty,
            paymentSeq = string.Empty,
            signData = string.Empty,
            signature = string.Empty,
            paymentPlatform = 26
        }, false, true);
    }

    /// <summary>
    /// Same request as SendOfflineMsgTW_EN, except that paymentPlatform is 22.
    /// </summary>
    private void SendOfflineMsg(string orderID, uint cardID, uint cardtype, string paymenttypet)
    {
        NetworkProxy.SendMsg(new CGRefreshBalanceReq()
        {
            orderID = orderID,
            cardID = cardID,
            cardType = cardtype,
            paymentType = paymenttypet,
            nonce = string.Empty,
            paymentSeq = string.Empty,
            signData = string.Empty,
            signature = string.Empty,
            paymentPlatform = 22
        }, false, true);
    }

    public void PaySuccess()
    {
    }

    /// <summary>
    /// Stops the balance poll started by Pay, along with any other coroutine running on this
    /// component.
    /// </summary>
    public void OnRefreshBalanceRst()
    {
        StopAllCoroutines();
    }

    public void ShowHelpPage()
    {
        string roleId = MyPlayerInfo.Instance().RoleID.ToString();
        string serverId = GameInfo.Instance().SERVER_GROUP_ID.ToString();

        Hashtable _Info = new Hashtable();
        _Info.Add("roleId", roleId);
        _Info.Add("serverId", serverId);
        string info = JsonSerializer.Encode(_Info);

        Call("ShowHelpPage", info);
    }

    public void ShowCommunityPage(string inviteCode)
    {
        string roleId = MyPlayerInfo.Instance().RoleID.ToString();
        string serverId = GameInfo.Instance().SERVER_GROUP_ID.ToString();

        Hashtable _Info = new Hashtable();
        _Info.Add("roleId", roleId);
        _Info.Add("serverId", serverId);
        _Info.Add("inviteCode", inviteCode);
        string info = JsonSerializer.Encode(_Info);

        Call("ShowCommunityPage", info);
    }

    public void OpenTW_AD()
    {
        // The ad opens only when the level is exactly 10, not at any higher level.
        if (MyPlayerInfo.Instance().Level == 10)
        {            
            Call("OpenIAd",string.Empty);
        }
    }

	//call java
	void Call(string function, string parameter) {
        // Invokes the named Java method with one string argument on UnityPlayer.currentActivity.
        // The using blocks dispose both JNI references after each call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(function, parameter);
            }
        }
	}

	/// <summary>
	/// 设置自定义的额外参数
	/// </summary>
	public void setGameParams() {
		AndroidJavaClass jniObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//固定调用格式
		AndroidJavaObject jo = jniObject.GetStatic<AndroidJavaObject>("currentActivity");   //获取android实例

        // Passes three strings: the saved version from PlayerPrefs (0 if none is stored), the
        // account, and the level id with " Level:" in front. The string that the Java method
        // returns is discarded.
        jo.Call<string>("setGameParams", PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString()).ToString(), MyPlayerInfo.Instance().Account, " Level:" + GameInfo.Instance().LevelID);
	}

    public void enableLog(string content)
    {
        Logger.ms_bEnabled = true;
    }

    public void disableLog(string content)
    {
        Logger.ms_bEnabled = false;
    }

    /// <summary>
    /// java回调日志
    /// </summary>
    public void informUnity(string content)
    {
        // The first character is a flag, where "1" means true, and the rest is the message;
        // "1done" gives isE true and h "done". Empty or null content throws here.
        bool isE = content.Substring(0, 1) == "1" ? true : false;
        string h = content.Substring(1);

        // Logs only while Logger.ms_bEnabled is true, the flag that enableLog and disableLog set.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("informUnity isE:" + isE + " h:" + h);
        }
    }
}
