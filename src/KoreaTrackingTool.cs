/*
 * Drives the Igaworks analytics plugin for this app: the plugin starts in Awake, sessions follow
 * the app's pause and resume, and LiveOps becomes active only after StartLiveOps receives a user
 * id. Other code calls its public methods to send retention, purchase and popup events, and
 * purchases also go to Facebook through KoreaSdkManager.Call.
 */
using IgaworksUnityAOS;
using LitJson.Kro;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class KoreaTrackingTool : MonoBehaviour
{
	public static KoreaTrackingTool Instance = null;
	private bool _InitLiveOps;
	/// <summary>
	/// Role ids that have already passed the popup check, so later calls for the same role return
	/// early.
	/// </summary>
	private List<ulong> _state = new List<ulong>();
	private void Awake()
	{
		IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityPluginAOS.Common.startApplication();
		KoreaTrackingTool.Instance = this;
	}
	private void Start()
	{
		IgaworksUnityPluginAOS.Common.startSession();
		IgaworksUnityPluginAOS.Common.setDeferredLinkListener();
		IgaworksUnityPluginAOS.OnReceiveDeferredLink = new IgaworksUnityPluginAOS.onReceiveDeferredLink(this.onReceiveDeferredLinkDelegate);
		IgaworksUnityPluginAOS.OnReceiveDeeplinkData = new IgaworksUnityPluginAOS.onReceiveDeeplinkData(this.mOnReceiveDeeplinkData);
	}
	private void onReceiveDeferredLinkDelegate(string deferredLink)
	{
		Logger.Log("Igaw deferredLink :" + deferredLink);
	}
	private void mOnReceiveDeeplinkData(string deeplink)
	{
		Logger.Log("deeep link data : " + deeplink, null);
	}
	/// <summary>
	/// Ends the analytics session on pause and starts a new one on resume; LiveOps resumes only
	/// after StartLiveOps has run.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			IgaworksUnityPluginAOS.Common.endSession();
		}
		else
		{
			IgaworksUnityPluginAOS.Common.startSession();
			if (this._InitLiveOps)
			{
				IgaworksUnityPluginAOS.LiveOps.resume();
			}
		}
	}
	private void OnDestroy()
	{
		IgaworksUnityPluginAOS.Common.endSession();
	}
	/// <summary>
	/// Sets the user id before LiveOps initialization and also starts the Tnk SDK for the same id
	/// when that manager exists.
	/// </summary>
	public void StartLiveOps(ulong uesrId)
	{
		this._InitLiveOps = true;
		IgaworksUnityPluginAOS.Common.setUserId(uesrId.ToString());
		IgaworksUnityPluginAOS.LiveOps.initialize();
		IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
		if (TnkSdkManager.instance != null)
		{
			TnkSdkManager.instance.ApplicationStart(uesrId.ToString());
		}
	}
	[Obsolete("不在使用")]
	public void BuyAdbrix(string productId)
	{
		if (string.IsNullOrEmpty(productId))
		{
			return;
		}
		RechargeListItem item = GamePayManager.Instance().getRechargeInfo(productId);
		if (item != null)
		{
			IgaworksUnityPluginAOS.Adbrix.buy(item.needMoney.ToString());
		}
	}
	/// <summary>
	/// Sends a retention event named after the level, for example level 5 gives "Level_5".
	/// </summary>
	public void UpgradeLevelAdbrix(int currentLevel)
	{
		string rentention = "Level_" + currentLevel.ToString();
		IgaworksUnityPluginAOS.Adbrix.retention(rentention);
	}
	/// <summary>
	/// For example chapter 3, stage 7 gives "chapter3_Stage_7".
	/// </summary>
	public void UpgradeBarrierAdbrix(int chapter, int Stage)
	{
		string rentention = string.Concat(new object[]
		{
			"chapter",
			chapter,
			"_Stage_",
			Stage
		});
		IgaworksUnityPluginAOS.Adbrix.retention(rentention);
	}
	public void ShowLiveOpsPopUp()
	{
		SDKConfig config = SDKConfigManager.Instance().GetSDKCofig(1u);
		// The popup runs only when SDK config 1 has a Parm equal to 1; int.Parse throws on a
		// non-numeric Parm.
		int switchC = int.Parse(config.Parm);
		if (switchC == 1)
		{
			ulong roleId = MyPlayerInfo.Instance().RoleID;
			if (this._state.Contains(roleId))
			{
				return;
			}
			this._state.Add(roleId);
			uint id = 0u;
			if (id == 0u)
			{
				Logger.LogError("ShowLiveOpsPopUp : SDKConfig 配置表不对", null);
				return;
			}
			SDKConfig info = SDKConfigManager.Instance().GetSDKCofig(id);
			Debug.Log(string.Concat(new object[]
			{
				"ShowLiveOpsPopUp : ",
				id,
				"||space key : ",
				info.Parm
			}));
			IgaworksUnityPluginAOS.LiveOps.showPopUp(info.Parm);
		}
	}
	/// <summary>
	/// The Facebook event is wrapped in try/catch so a native failure is logged and the Adbrix
	/// purchase is still recorded.
	/// </summary>
	public void LogPurchase(uint costMoney)
	{
		try
		{
			Hashtable fbHashtable = new Hashtable();
			fbHashtable.Add("Money", costMoney.ToString());
			string param = React.JsonSerializer.Encode(fbHashtable);
			Logger.Log("Facebook LogPurchase", null);
			KoreaSdkManager.Instance.Call("FB_LogPurchase", param);
		}
		catch (System.Exception ex)
		{
			Logger.LogException(ex);
		}
		IgaworksUnityPluginAOS.Adbrix.buy(costMoney.ToString());
	}
}
