// Stands in for the XiGua SDK (XGSDK2 and its XGSDKCallback object): start-up, login, logout,
// pay, exit. Answers go through XGSDKCallback to SDKManager_XiGua as the native SDK's callbacks
// would. Login answers with what the caller gave (its custom parameters as the auth info). A
// purchase answers unpaid (nothing is reported); only a test may set TestPaid, and then the pay
// succeeds with the game trade number.
using System;
using UnityEngine;

public class XGSDK2
{
    /// <summary>Set only by a test's own call.</summary>
    public static bool TestPaid;

    public static readonly XGSDK2 instance = new XGSDK2();

    public class PayInfo
    {
        public string Uid;
        public string ProductId;
        public string ProductName;
        public string ProductDesc;
        public string ProductUnit;
        public int ProductQuantity;
        public int ProductUnitPrice;
        public int TotalAmount;
        public int PayAmount;
        public string CurrencyName;
        public string ServerId;
        public string ZoneId;
        public string RoleId;
        public string RoleName;
        public string RoleLevel;
        public string RoleVipLevel;
        public string PartyName;
        public string VirtualCurrencyBalance;
        public string CustomInfo;
        public string GameTradeNo;
        public string AdditionalParams;
    }

    /// <summary>Registers the callback object; the SDK then reports that it started.</summary>
    public void setCallback()
    {
        XGSDKCallback.CreateSDKManager();
        XGSDKCallback.Instance.onInitSuccess();
    }

    public void login(string customParams)
    {
        XGSDKCallback.Instance.onLoginSuccess(customParams ?? string.Empty);
    }

    public void logout(string customParams)
    {
        XGSDKCallback.Instance.onLogoutSuccess();
    }

    public void pay(PayInfo info)
    {
        if (TestPaid && info != null)
        {
            XGSDKCallback.Instance.onPaySuccess(info.GameTradeNo);
        }
    }

    public string getChannelId()
    {
        return "local";
    }

    public void exit(string customParams)
    {
    }

    public void releaseResource(string customParams)
    {
    }
}

/// <summary>The object the SDK reports to; it hands each report to SDKManager_XiGua.</summary>
public class XGSDKCallback : MonoBehaviour
{
    public static XGSDKCallback Instance { get; private set; }

    /// <summary>Called with each new auth info after a login; set by whoever waits for one.</summary>
    public Action<string> OnRefreshAuthinfoDelegate;

    public static void CreateSDKManager()
    {
        if (Instance == null)
        {
            GameObject go = new GameObject("XGSDKCallback");
            UnityEngine.Object.DontDestroyOnLoad(go);
            Instance = go.AddComponent<XGSDKCallback>();
        }
    }

    public void onInitSuccess()
    {
        if (SDKManager_XiGua.Instance != null) SDKManager_XiGua.Instance.InitCallback(200, "init success");
    }

    public void onLoginSuccess(string authInfo)
    {
        if (SDKManager_XiGua.Instance != null) SDKManager_XiGua.Instance.LoginSuccessCallback(authInfo);
        if (OnRefreshAuthinfoDelegate != null) OnRefreshAuthinfoDelegate(authInfo);
    }

    public void onLogoutSuccess()
    {
        if (SDKManager_XiGua.Instance != null) SDKManager_XiGua.Instance.LogoutSuccessCallback();
    }

    public void onPaySuccess(string content)
    {
        if (SDKManager_XiGua.Instance != null) SDKManager_XiGua.Instance.PaySuccessCallback(content);
    }
}
