/*
 * Bridges the game to a native platform SDK. Awake publishes the singleton and creates the SDK
 * callback object, and Start registers the callbacks; public callback methods then receive init,
 * login, logout, payment and download results. The auth string stored on login success is later
 * sent to the server in chunks by ReconnectPlus before the login procedure starts. Pay builds and
 * submits an order, then polls the server for the balance until OnRefreshBalanceRst stops the
 * poll. SetServerData stores server URLs and fires the one-shot callback queued by
 * RequestServerData.
 */
using UnityEngine;
using System.Collections;
using React;
using System.Text;
using System;
using System.Collections.Generic;

public class SDKManager_XiGua : MonoBehaviour {
	public static SDKManager_XiGua Instance = null;
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object across scene loads, so callbacks and the balance poll
	/// survive them.
	/// </summary>
	void Awake(){
		Instance = this;
		XGSDKCallback.CreateSDKManager();
		GetTalkingDataAppid();
		DontDestroyOnLoad(this.gameObject);
	}

	void Start () {
		XGSDK2.instance.setCallback();
	}
	
    public void InitCallback(int code, string msg)
    {
        // Any code other than 200 counts as init failure: the player can only confirm, after which
        // SDK resources are released and the app quits.
        if (code != 200)
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050953));
            ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = () => { XGSDK2.instance.releaseResource(""); Application.Quit(); };
        }
    }

    /// <summary>
    /// Auth string from the last login success; empty means no session, which ReconnectNotLogin
    /// checks and logout restores.
    /// </summary>
    public string authinfo = string.Empty;
    public void Login(){
		XGSDK2.instance.login ("");  
    }

    public void LoginSuccessCallback(string info){
		authinfo = info;
	}

    public void LoginFailedCallback(int code, string msg, string channelCode)
    {

    }

    public void LogOut(){
		XGSDK2.instance.logout ("");
	}

	public void LogoutSuccessCallback(){
		authinfo = string.Empty;
		GameDirector.Instance ().Restart ();
	}

    private uint _payCardId;
    public void Pay(uint cardId,uint price)
    {
        XGSDK2.PayInfo info = new XGSDK2.PayInfo();
        var player    = MyPlayerInfo.Instance();
        var game = GameInfo.Instance();
        info.Uid = player.XiGuaUid;
        info.ProductId = cardId.ToString();
        // With no recharge entry, all three product text fields stay empty.
        var rechargeInfo = GamePayManager.Instance().getRechargeInfo(cardId);
        if (rechargeInfo != null)
        {
            string channenId = XGSDK2.instance.getChannelId();
            // One channel gets a fixed name, a shared description and, for card types 0 and 1, a
            // unit showing base plus extra crystals before the label; other channels use one label
            // for name, description and unit, chosen by card type and left empty for types other
            // than 0 to 2.
            if (channenId != "yiwan")
            {
                string productName = string.Empty;
                if (rechargeInfo.cardType == 0u)
                {
                    productName = GUIHelper.ParseStringTable(1050025);
                }
                else if (rechargeInfo.cardType == 1u)
                {
                    productName = GUIHelper.ParseStringTable(1050885);
                }
                else if (rechargeInfo.cardType == 2u)
                {
                    productName = GUIHelper.ParseStringTable(1050018);
                }
                info.ProductName = productName;
                info.ProductDesc = productName;
                info.ProductUnit = productName;
            }
            else
            {
                info.ProductName = "礼包";
                info.ProductDesc = GUIHelper.ParseStringTable(1050018);
                if (rechargeInfo.cardType == 0u)
                {
                    info.ProductUnit = (rechargeInfo.getCrystal + rechargeInfo.getExtCrystal).ToString() + GUIHelper.ParseStringTable(1050025);
                }
                else if (rechargeInfo.cardType == 1u)
                {
                    info.ProductUnit = (rechargeInfo.getCrystal + rechargeInfo.getExtCrystal).ToString() + GUIHelper.ParseStringTable(1050025);
                }
                else if (rechargeInfo.cardType == 2u)
                {
                    info.ProductUnit = GUIHelper.ParseStringTable(1050018);
                }
            }
        }
        else
        {
            info.ProductName = string.Empty;
            info.ProductDesc = string.Empty;
            info.ProductUnit = string.Empty;
        }
        info.ProductQuantity = 1;
		info.ServerId        = game.SERVER_GROUP_ID.ToString();
        // Amounts are price times 100, e.g. price 6 becomes 600; the cast to int happens before
        // multiplying.
        info.TotalAmount   = (int)price * 100;
        info.PayAmount       = (int)price * 100;
        info.ProductUnitPrice = (int)price * 100;
        info.RoleId          = player.RoleID.ToString();
        info.RoleLevel       = player.Level.ToString();
        info.RoleName        = player.Name;
        info.CurrencyName    = "CNY";
        info.ZoneId          = "1";
        info.PartyName       = "none";
        info.VirtualCurrencyBalance = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal.ToString();
        info.AdditionalParams = string.Empty;

        info.RoleVipLevel   = VipManager.Instance().VipLevel.ToString();
        // Server group id and card id travel with the order as a JSON string.
        Hashtable customInfo = new Hashtable();
        var serverid = GameInfo.Instance().SERVER_GROUP_ID.ToString();
        customInfo.Add("areaid", serverid);
        customInfo.Add("cardid", cardId);
        var json = React.JsonSerializer.Encode(customInfo);

        info.CustomInfo = json;
        // A fresh GUID is both the game-side trade number and the key the balance poll sends.
        string tradeNo = System.Guid.NewGuid().ToString();
        info.GameTradeNo = tradeNo;
        XGSDK2.instance.pay(info);
        _payCardId = cardId;
        // Stopping all coroutines first means a new order cancels polling for any earlier one; it
        // also stops any other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(_ContinueCheckBalanceReq(tradeNo));
    }


    /// <summary>
    /// The content from a payment success goes out in one extra refresh request, separate from the
    /// timed poll.
    /// </summary>
    public void PaySuccessCallback(string content)
    {
        NetworkProxy.SendCGRefreshBalanceReq(content, 0, 0, "XiGuaPay");
    }

    /// <summary>
    /// Sends up to 10 refresh requests 5 seconds apart, so polling ends about 50 seconds after the
    /// order unless OnRefreshBalanceRst stops it sooner.
    /// </summary>
    IEnumerator _ContinueCheckBalanceReq(string content)
    {
        var end_times   = 10;
        var nowTimes    = 0;
        while (true)
        {
            if (nowTimes < end_times)
            {
                NetworkProxy.SendCGRefreshBalanceReq(content, 0, 0, "XiGuaPay");
                nowTimes ++;
                // 5秒后,需要重新连网问服务器,是否充值成功
                yield return new WaitForSeconds(5);
            }
            else
            {
                yield break;
            }
        }
    }

    public void OnRefreshBalanceRst()
    {
        // Ends the balance poll, along with any other coroutine running on this component.
        StopAllCoroutines();
    }

    void Update()
    {
        // On Android the back key maps to Escape, so releasing it asks the SDK to exit.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            XGSDK2.instance.exit("");
        }
    }

    public void GetTalkingDataAppid() {
    }

    /// <summary>
    /// These five values are filled from the server data JSON by SetServerData.
    /// </summary>
    public string m_asset_url = string.Empty;
    public string m_platform = string.Empty;
    public string m_serverlist_url = string.Empty;
    public string m_version_url = string.Empty;
    public string m_base_ver = string.Empty;

    public void InitTalkingData(string appId) {
    }
    private static Action cak;
    /// <summary>
    /// Only the latest callback is kept; a second request before SetServerData replaces the first.
    /// </summary>
    public void RequestServerData(Action callback) {
        GetTalkingDataAppid();
        OnServerDataCallback = callback;
    }

    public Action OnServerDataCallback = null;

    public void SetServerData(string content) {
        Logger.Log("SetServerData:" + content);
        // Expects a Hashtable holding all five keys; a missing key gives null and its ToString
        // throws NullReferenceException.
        var jsonMap = JsonSerializer.Decode(content) as Hashtable;
        m_asset_url = jsonMap["asset_url"].ToString();
        m_platform = jsonMap["platform"].ToString();
        m_serverlist_url = jsonMap["serverlist_url"].ToString();
        m_version_url = jsonMap["version_url"].ToString();
        m_base_ver = jsonMap["base_ver"].ToString();
        AssetBundleHelper.setPlatformServerData(content);
        // Clearing the callback after it fires means it runs at most once per request.
        if (OnServerDataCallback != null) {
            OnServerDataCallback();
            OnServerDataCallback = null;
        }
    }

    /// <summary>
    /// Invokes a Java method taking one string on the current Android activity; the using blocks
    /// dispose both JNI references.
    /// </summary>
    private void Call(string function, string parameter) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call(function, parameter);
            }
        }
    }
    public void Reconnect() {
        Login();
        // Sets ReconnectPlus as the delegate on the callback object, so the token it is invoked
        // with is sent to the server.
        XGSDKCallback.Instance.OnRefreshAuthinfoDelegate = ReconnectPlus;
    }

    /// <summary>
    /// 星光的sdk迟迟没有登陆成功,导致切后台的时候,会闪退,这个就是为了解决这个问题而做的一个分支
    /// </summary>
    public void ReconnectNotLogin()
    {
        // With an auth string already stored, reconnects straight away; otherwise logs in again
        // first.
        if (!string.IsNullOrEmpty(authinfo))
        {
            ReconnectPlus(authinfo);
        }
        else
        {
            Reconnect();
        }
    }
    
    /// <summary>
    /// Sends the token as UTF-8 byte chunks of at most 250: a token of up to 250 bytes goes in one
    /// message with isStart 1, a longer one is split so every chunk but the last has isStart 0 and
    /// the last has isStart 1. For 600 bytes, time is 2 and last is 100, so time becomes 3 and
    /// chunks are 250, 250, 100; for 500 bytes last is 0, so it becomes 250 and two full chunks go
    /// out.
    /// </summary>
    private void ReconnectPlus(string token) {

		byte[] bytes = Encoding.UTF8.GetBytes(token);
		int len = bytes.Length;
		if (len <= 250) {
			CGAccountTokenReq req = new CGAccountTokenReq ();
			req.isStart = 1;
			req.token = token;
			NetworkProxy.SendMsg (req, false, true);
		} else {
			int time = len / 250;
			int last = (len - time * 250);
			if ( last != 0) {
				time +=1;
			} else {
				last = 250;
			}
			for (int i = 0; i < time; ++i) {
				//最后一次发
				if (i == (time - 1)) {
					byte[] last_byte = new byte[last];
					System.Array.Copy(bytes, i * 250, last_byte, 0, last);
					string last_token = Encoding.UTF8.GetString(last_byte);
					CGAccountTokenReq req2 = new CGAccountTokenReq ();
					req2.isStart = 1;
					req2.token = last_token;
					NetworkProxy.SendMsg (req2, false, true);
				} else {
					byte[] temp = new byte[250];
					System.Array.Copy(bytes, i * 250, temp, 0, 250);
					string temp_token = Encoding.UTF8.GetString(temp);
					CGAccountTokenReq req3 = new CGAccountTokenReq ();
					req3.isStart = 0;
					req3.token = temp_token;
					NetworkProxy.SendMsg (req3, false, true);
				}
			}
		}
		// After the token messages, the login procedure starts with the stored account and
		// password and an empty token string.
		token = string.Empty;
		MComm.CommIns.StartLoginProcedure(MyPlayerInfo.Instance().Account, MyPlayerInfo.Instance().Password, EPlatformType.E_PT_XG, token, string.Empty);
    }

    public void reDownloadApk()
    {
        AssetBundleHelper.checkApkVersion();
    }

    /// <summary>
    /// This and the two neighbouring download methods only forward the content to the asset bundle
    /// downloader.
    /// </summary>
    public void nativeDownloadFailed(string content)
    {
        AssetBundleDownloader.Instance().nativeDownloadFailed(content);
    }

    public void nativeDownloadProgress(string content)
    {
        AssetBundleDownloader.Instance().nativeDownloadProgress(content);
    }

    public void nativeDownloadComplete(string content)
    {
        AssetBundleDownloader.Instance().nativeDownloadComplete(content);
    }

    /// <summary>
    /// 对低端的设备进行绕过-把后台加载优先级降为Low
    /// </summary>
    /// <param name="content"></param>
    public void setLoadingPriorityLow(string content)
    {
        Debug.Log("setLoadingPriorityLow !!!");
        GameInfo.IS_INTEL_CPU = true;
        Application.backgroundLoadingPriority = ThreadPriority.Low;
    }
}
