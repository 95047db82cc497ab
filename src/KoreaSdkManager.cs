/*
 * Bridges the game to Korean login, payment, achievement and tracking SDKs, mostly by calling
 * named Java methods on the Android activity through Call and taking results back in public
 * string-taking methods. Each login success path stores that channel's credentials, sets
 * currentLogin and fires LoginSuccessDelegate, and Reconnect reuses that state for the server
 * login. Pay sends a JSON payload to the native side, and the channel-specific success handlers
 * turn the reply into a CGRefreshBalanceReq. Unconsumed Google purchases are queued and consumed
 * one at a time. KoreaPlatformData decides which channels are active.
 */
using GooglePlayGames.BasicApi;
using LitJson.Kro;
using React;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
	using UnityEngine;
/// <summary>
/// Holds the login channels and the single pay channel that KoreaSdkManager branches on in Awake,
/// Pay, FetchUnConsumeData and OnConsume.
/// </summary>
public class KoreaPlatformData
{
	public KoreaPlatform targetPlatform;
	public List<KoreaLogin> loginChannel = new List<KoreaLogin>();
	public KoreaPay payChannel;
	/// <summary>
	/// Returns false when loginChannel is null or does not list the type, so a channel is only set
	/// up when it is listed here.
	/// </summary>
	public bool IsSupportLogin(KoreaLogin loginType)
	{
		return this.loginChannel != null && this.loginChannel.Contains(loginType);
	}
}
public class KoreaSdkManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; if a second instance wakes, it replaces the first here.
	/// </summary>
	public static KoreaSdkManager Instance;
	public string FacekbookUserId
	{
		get;
		private set;
	}
	public string FacebookToken
	{
		get;
		private set;
	}
	public string GoogleUserId
	{
		get;
		private set;
	}
	public string GoogleAuthCode
	{
		get;
		private set;
	}
	public string BugProductId
	{
		get;
		private set;
	}
	[NonSerialized]
	public string GameCenterId;
	[NonSerialized]
	public string NStoreLoginAccessToken;
	/// <summary>
	/// Created in Awake when still null, so later reads of Platform in Pay and the consume methods
	/// see a non-null object once Awake has run.
	/// </summary>
	private KoreaPlatformData Platform;
	/// <summary>
	/// Invoked by every login success path with the channel that succeeded; currentLogin is only
	/// updated when this delegate is set.
	/// </summary>
	public Action<KoreaLogin> LoginSuccessDelegate;
	private bool togglePlugins = true;
	private KoreaLogin currentLogin = KoreaLogin.Guest;
	/// <summary>
	/// Shared flag between ShowAchievement, which sets it, the last ReportProgress callback, which
	/// clears it, and WaitUploadEnd, which polls it.
	/// </summary>
	public static bool UploadingGoogle = true;
	private RechargeProductInfo[] _googleProductInfo;
	/// <summary>
	/// Queue of Google product ids awaiting consumption; kept free of duplicates and consumed from
	/// index 0.
	/// </summary>
	private List<string> _googleConsumeS;
	private bool _consuming;
	public string KakaoId;
	/// <summary>
	/// Marks the object to survive scene loads and attaches the tracking, ad, cafe and socket
	/// components to the same GameObject, so they share its lifetime.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		KoreaSdkManager.Instance = this;
		if (this.Platform == null)
		{
			this.Platform = new KoreaPlatformData();
		}
		base.gameObject.AddComponent<KoreaTrackingTool>();
		base.gameObject.AddComponent<TnkSdkManager>();
		base.gameObject.AddComponent<NaverCafeTool>();
		base.gameObject.AddComponent<SocketManager>();
		if (this.Platform.IsSupportLogin(KoreaLogin.Facebook))
		{
			// If the Facebook SDK is already initialized, only the app activation event is sent
			// instead of a second Init.
			if (!Facebook.Unity.FB.IsInitialized)
			{
				Facebook.Unity.FB.Init(new Facebook.Unity.InitDelegate(this.InitFacebookCallback), new Facebook.Unity.HideUnityDelegate(this.OnHideUnity), null);
			}
			else
			{
				Facebook.Unity.FB.ActivateApp();
			}
		}
		if (this.Platform.IsSupportLogin(KoreaLogin.Google))
		{
			this.PrintLog("Google 初始化");
			// A default Play Games configuration is built and activated, which makes
			// UnityEngine.Social calls in this class go to Google Play Games.
			GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
			GooglePlayGames.PlayGamesPlatform.Activate();
		}
	}
	/// <summary>
	/// Waits five frames before sending the install event, giving the components added in Awake
	/// time to start.
	/// </summary>
	private IEnumerator Start()
	{
		yield return 1;
		yield return 1;
		yield return 1;
		yield return 1;
		yield return 1;
		UnityEngine.Debug.LogError("韩国 AD 初始化");
		SocketManager.instance.SendInstalled();
	}
	private void InitFacebookCallback()
	{
		if (Facebook.Unity.FB.IsInitialized)
		{
			Facebook.Unity.FB.ActivateApp();
		}
	}
	/// <summary>
	/// Freezes game time while the Facebook overlay hides Unity and restores normal speed when
	/// Unity is shown again.
	/// </summary>
	private void OnHideUnity(bool isUnityShown)
	{
		if (!isUnityShown)
		{
			UnityEngine.Time.timeScale = 0f;
		}
		else
		{
			UnityEngine.Time.timeScale = 1f;
		}
	}
	/// <summary>
	/// Login success depends only on FB.IsLoggedIn, checked before the result is inspected; the
	/// checks below only log through the native DebugLog method, in the order null, error,
	/// cancelled, raw result.
	/// </summary>
	private void FackbookAuthCallback(Facebook.Unity.IResult result)
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.AccessToken currentToken = Facebook.Unity.AccessToken.CurrentAccessToken;
			this.FacekbookUserId = currentToken.UserId;
			this.FacebookToken = currentToken.TokenString;
			if (this.LoginSuccessDelegate != null)
			{
				this.currentLogin = KoreaLogin.Facebook;
				this.LoginSuccessDelegate(KoreaLogin.Facebook);
			}
		}
		if (result == null)
		{
			this.Call("DebugLog", "Null Response");
			return;
		}
		if (!string.IsNullOrEmpty(result.Error))
		{
			this.Call("DebugLog", "#######111111111#####" + result.Error);
			return;
		}
		if (result.Cancelled)
		{
			this.Call("DebugLog", "#######22222222#####" + result.RawResult);
			return;
		}
		if (!string.IsNullOrEmpty(result.RawResult))
		{
			this.Call("DebugLog", "#######33333333333#####" + result.RawResult);
			return;
		}
		this.Call("DebugLog", "#######44444444444#####");
	}
	/// <summary>
	/// Polls once per frame until the last achievement report clears UploadingGoogle, then shows
	/// the loading UI with a 10 second end time, waits one second and opens the achievements UI.
	/// </summary>
	private IEnumerator WaitUploadEnd()
	{
		while (KoreaSdkManager.UploadingGoogle)
		{
			yield return 1;
		}
		ComponentSingleton<UILoadingUI>.Ins.Show();
		ComponentSingleton<UILoadingUI>.Ins.SetEndTime(10f);
		yield return new WaitForSeconds(1f);
		ComponentSingleton<UILoadingUI>.Ins.ClearEndTime();
		UnityEngine.Social.ShowAchievementsUI();
		yield break;
	}
	public void ShowAchievement()
	{
		// StopAllCoroutines also cancels any pending ResetConsumeState timer and any earlier
		// WaitUploadEnd, so only one achievement wait runs.
		base.StopAllCoroutines();
		KoreaSdkManager.UploadingGoogle = true;
		base.StartCoroutine(this.WaitUploadEnd());
		this.PrintLog("Google 成就 登录状态" + UnityEngine.Social.localUser.authenticated);
		// An unauthenticated user is signed in first; the upload only starts if that sign-in
		// succeeds.
		if (!UnityEngine.Social.localUser.authenticated)
		{
			this.PrintLog("Google 成就 登录");
			ComponentSingleton<UILoadingUI>.Ins.Show();
			ComponentSingleton<UILoadingUI>.Ins.SetEndTime(10f);
			UnityEngine.Social.localUser.Authenticate(delegate(bool success)
			{
				ComponentSingleton<UILoadingUI>.Ins.ClearEndTime();
				this.PrintLog("Google 成就 登录结果:" + success.ToString());
				if (success)
				{
					this.UploadGoogleAchievementData();
				}
			});
		}
		else
		{
			this.UploadGoogleAchievementData();
		}
	}
	private void UploadGoogleAchievementData()
	{
		this.PrintLog("Google 成就 上传google成就数据...:" + UnityEngine.Social.localUser.authenticated);
		if (!UnityEngine.Social.localUser.authenticated)
		{
			this.PrintLog("Google 没有授权...:");
			return;
		}
		// LoadAchievements runs asynchronously and hands the loaded list to
		// LoadGoogleAchievements.
		GooglePlayGames.PlayGamesPlatform.Instance.LoadAchievements(new Action<UnityEngine.SocialPlatforms.IAchievement[]>(this.LoadGoogleAchievements));
	}
	private void LoadGoogleAchievements(UnityEngine.SocialPlatforms.IAchievement[] achs)
	{
		this.PrintLog("Google 加载成就完成...");
		if (!UnityEngine.Social.localUser.authenticated)
		{
			this.PrintLog("Google 没有授权...:");
			return;
		}
		if (achs == null)
		{
			this.PrintLog("Google 加载成就是null!!!");
			return;
		}
		for (int i = 0; i < achs.Length; i++)
		{
			UnityEngine.SocialPlatforms.IAchievement ach = achs[i];
			if (ach != null)
			{
				this.PrintLog("Google 加载成就 ok id:" + ach.id);
				this.PrintLog("Google 加载成就 ok completed:" + ach.completed.ToString());
				this.PrintLog("Google 加载成就 ok hidden:" + ach.hidden.ToString());
				this.PrintLog("Google 加载成就 ok percentCompleted:" + ach.percentCompleted.ToString());
				// Only the last entry asks to show the UI, so UploadingGoogle is cleared once the
				// final report's callback fires.
				bool showUI = i == achs.Length - 1;
				this.ReportProgressAchievement(ach.id, showUI);
			}
		}
	}
	/// <summary>
	/// Reports either 0 or 100 percent for a level achievement, based on the player's current level
	/// against the level in the id.
	/// </summary>
	private void ReportProgressAchievement(string achievementID, bool showUI)
	{
		if (string.IsNullOrEmpty(achievementID))
		{
			this.PrintLog("Google 报告成就Id : null!");
			return;
		}
		this.PrintLog("Google 解锁成就:" + achievementID + ";");
		float percent = 0f;
		float targetValue = 0f;
		if (achievementID == "ACHIEVEMENT_ID_LEVEL_10")
		{
			targetValue = 10f;
		}
		else if (achievementID == "ACHIEVEMENT_ID_LEVEL_20")
		{
			targetValue = 20f;
		}
		else if (achievementID == "ACHIEVEMENT_ID_LEVEL_30")
		{
			targetValue = 30f;
		}
		else if (achievementID == "ACHIEVEMENT_ID_LEVEL_40")
		{
			targetValue = 40f;
		}
		else if (achievementID == "ACHIEVEMENT_ID_LEVEL_50")
		{
			targetValue = 50f;
		}
		// Example: at level 25, ACHIEVEMENT_ID_LEVEL_20 reports 100 and ACHIEVEMENT_ID_LEVEL_30
		// reports 0; ids not matched above keep a target of 0, so any non-negative level reports
		// 100.
		int Clevel = MyPlayerInfo.Instance().Level;
		if ((float)Clevel >= targetValue)
		{
			percent = 100f;
		}
		this.PrintLog("Google 解锁成就:" + targetValue + ";" + percent);
		if (UnityEngine.Social.localUser.authenticated)
		{
			UnityEngine.Social.ReportProgress(achievementID, (double)percent, delegate(bool success)
			{
				this.PrintLog(string.Concat(new object[]
				{
					"Google 解锁成就:",
					achievementID,
					";结果:",
					success,
					"; 是否打开成就页面:",
					showUI.ToString()
				}));
				// The flag is cleared whether or not the report succeeded, which releases
				// WaitUploadEnd.
				if (showUI)
				{
					this.PrintLog("Google 显示成就页面success!");
					KoreaSdkManager.UploadingGoogle = false;
				}
			});
		}
	}
	/// <summary>
	/// On success, records the Social user id, stops the loading timer started in Login and reports
	/// a Google login; a failed sign-in returns without touching state.
	/// </summary>
	private void OnGoogleAuthCallback(bool success)
	{
		this.PrintLog("Google 登录 Callback rst:" + success.ToString());
		if (!success)
		{
			return;
		}
		this.GoogleUserId = UnityEngine.Social.localUser.id;
		this.PrintLog("Google 登录 Callback Id:" + this.GoogleUserId);
		ComponentSingleton<UILoadingUI>.Ins.ClearEndTime();
		this.GoogleAuthCode = "aaa";
		if (this.LoginSuccessDelegate != null)
		{
			this.currentLogin = KoreaLogin.Google;
			this.LoginSuccessDelegate(KoreaLogin.Google);
		}
	}
	/// <summary>
	/// Stores the server auth code and reports a Google login only for a Success status code; other
	/// codes are just logged.
	/// </summary>
	private void OnAuthCodeCallback(CommonStatusCodes code, string authCode)
	{
		this.PrintLog("Google 登录 AuthCode Callback:" + code.ToString());
		if (code == CommonStatusCodes.Success)
		{
			this.GoogleAuthCode = authCode;
			if (this.LoginSuccessDelegate != null)
			{
				this.currentLogin = KoreaLogin.Google;
				this.LoginSuccessDelegate(KoreaLogin.Google);
			}
		}
	}
	public void Login(KoreaLogin loginType)
	{
		Logger.Log("KoreaSdkManager Login loginType:" + loginType.ToString(), null);
		// Facebook login is skipped silently until the SDK is initialized, and asks for the
		// profile, email and friends read permissions.
		if (loginType == KoreaLogin.Facebook)
		{
			if (!Facebook.Unity.FB.IsInitialized)
			{
				return;
			}
			List<string> list = new List<string>();
			list.Add("public_profile");
			list.Add("email");
			list.Add("user_friends");
			Facebook.Unity.FB.LogInWithReadPermissions(list, new Facebook.Unity.FacebookDelegate<Facebook.Unity.ILoginResult>(this.FackbookAuthCallback));
		}
		else if (loginType == KoreaLogin.N_Store)
		{
			// N_Store and Kakao logins are handed to the native Login method; their results come
			// back through LoginSuccessNStore and LoginSuccessKakao.
			this.Call("Login", "NStore");
		}
		else if (loginType == KoreaLogin.Google)
		{
			this.PrintLog("Google 登录");
			// The loading UI is shown with a 10 second end time, which OnGoogleAuthCallback clears
			// on success.
			UnityEngine.Social.localUser.Authenticate(new Action<bool>(this.OnGoogleAuthCallback));
			ComponentSingleton<UILoadingUI>.Ins.Show();
			ComponentSingleton<UILoadingUI>.Ins.SetEndTime(10f);
		}
		else if (loginType == KoreaLogin.Guest)
		{
		}
		else if (loginType == KoreaLogin.Kakao)
		{
			this.Call("Login", string.Empty);
		}
	}
	/// <summary>
	/// Only Kakao has a logout path: the stored id is cleared before the native logout is called.
	/// </summary>
	public void Logout(KoreaLogin loginType)
	{
		if (loginType == KoreaLogin.Kakao)
		{
			this.KakaoId = string.Empty;
			this.Call("LogoutKakao", string.Empty);
		}
	}
	/// <summary>
	/// Empty or null content is ignored, leaving the login state unchanged.
	/// </summary>
	public void LoginSuccessNStore(string content)
	{
		if (!string.IsNullOrEmpty(content))
		{
			this.NStoreLoginAccessToken = content;
			if (this.LoginSuccessDelegate != null)
			{
				this.currentLogin = KoreaLogin.N_Store;
				this.LoginSuccessDelegate(KoreaLogin.N_Store);
			}
		}
	}
	/// <summary>
	/// Stores the product id, then sends the native Pay method a JSON object with roleId, account
	/// and productId; all three pay channels build the same payload.
	/// </summary>
	public void Pay(string productId)
	{
		if (this.Platform == null)
		{
			return;
		}
		this.BugProductId = productId;
		if (this.Platform.payChannel == KoreaPay.N_Store)
		{
			Hashtable data = new Hashtable();
			string memberNo = MyPlayerInfo.Instance().RoleID.ToString();
			string lineId = MyPlayerInfo.Instance().Account;
			data.Add("roleId", memberNo);
			data.Add("account", lineId);
			data.Add("productId", productId.ToString());
			string param = JsonSerializer.Encode(data);
			this.Call("Pay", param);
		}
		else if (this.Platform.payChannel == KoreaPay.One_Store)
		{
			this.PrintLog("OneStore Unity 开始支付 :" + productId);
			Hashtable data2 = new Hashtable();
			string memberNo2 = MyPlayerInfo.Instance().RoleID.ToString();
			string lineId2 = MyPlayerInfo.Instance().Account;
			data2.Add("roleId", memberNo2);
			data2.Add("account", lineId2);
			data2.Add("productId", productId.ToString());
			string param2 = JsonSerializer.Encode(data2);
			this.Call("Pay", param2);
		}
		else if (this.Platform.payChannel == KoreaPay.Google)
		{
			this.PrintLog("Google In Unity 开始支付 :" + productId);
			Hashtable data3 = new Hashtable();
			string memberNo3 = MyPlayerInfo.Instance().RoleID.ToString();
			string lineId3 = MyPlayerInfo.Instance().Account;
			data3.Add("roleId", memberNo3);
			data3.Add("account", lineId3);
			data3.Add("productId", productId.ToString());
			string param3 = JsonSerializer.Encode(data3);
			this.Call("Pay", param3);
		}
	}
	public void paySuccess(string receipt)
	{
		Logger.Log("[korea] paySuccess", null);
		IAPHelper.Ins.sendAndSaveReceipt(receipt);
	}
	/// <summary>
	/// Decodes the native JSON reply and forwards its payment sequence and nonce to the server with
	/// payment platform 15.
	/// </summary>
	public void PaySuccessNStore(string content)
	{
		Hashtable data = JsonSerializer.Decode(content) as Hashtable;
		string strPaymentSeq = data["strPaymentSeq"] as string;
		string nonce = data["nonce"] as string;
		CGRefreshBalanceReq req = new CGRefreshBalanceReq();
		req.orderID = string.Empty;
		req.cardID = 0u;
		req.cardType = 0u;
		req.paymentType = "NStore Pay";
		req.nonce = nonce;
		req.paymentSeq = strPaymentSeq;
		req.signData = string.Empty;
		req.signature = string.Empty;
		req.paymentPlatform = 15;
		NetworkProxy.SendMsg(req, false, true);
	}
	/// <summary>
	/// Maps the Google reply into the refresh request: order id to orderID, product id to
	/// paymentSeq, token to signData and package name to signature.
	/// </summary>
	public void PaySuccessGoogle(string content)
	{
		Hashtable contentInfo = JsonSerializer.Decode(content) as Hashtable;
		string packagename = contentInfo["packagename"] as string;
		string orderid = contentInfo["orderid"] as string;
		string token = contentInfo["token"] as string;
		string productid = contentInfo["productid"] as string;
		CGRefreshBalanceReq req = new CGRefreshBalanceReq();
		req.orderID = orderid;
		req.cardID = 0u;
		req.cardType = 0u;
		req.paymentType = "Google Pay";
		req.nonce = string.Empty;
		req.paymentSeq = productid;
		req.signData = token;
		req.signature = packagename;
		NetworkProxy.SendMsg(req, false, true);
	}
	/// <summary>
	/// Caches the transaction with OneStoreIapManager before sending it, then sends the receipt and
	/// the refresh request.
	/// </summary>
	public void PaySuccessOneStore(string content)
	{
		Hashtable contentInfo = JsonSerializer.Decode(content) as Hashtable;
		string txid = contentInfo["txid"] as string;
		string receipt = contentInfo["receipt"] as string;
		OneStoreIapManager.Instance.CachePayData(txid, receipt);
		this.SendOneStoreDataToServer(txid, receipt);
	}
	public void paySuccessIos(string content)
	{
		CGRefreshBalanceReq req = new CGRefreshBalanceReq();
		NetworkProxy.SendMsg(req, false, true);
	}
	/// <summary>
	/// The receipt chunks are sent before the refresh request that carries the transaction id as
	/// orderID with payment platform 14.
	/// </summary>
	public void SendOneStoreDataToServer(string txid, string receipt)
	{
		this.CutMsg(receipt);
		CGRefreshBalanceReq req = new CGRefreshBalanceReq();
		req.orderID = txid;
		req.cardID = 0u;
		req.cardType = 0u;
		req.paymentType = "OneStore Pay";
		req.nonce = string.Empty;
		req.paymentSeq = string.Empty;
		req.signData = string.Empty;
		req.signature = string.Empty;
		req.paymentPlatform = 14;
		NetworkProxy.SendMsg(req, false, true);
	}
	/// <summary>
	/// Looks up the current Unity activity and calls the named Java method with one string
	/// argument; both Java handles are disposed after each call.
	/// </summary>
	public void Call(string function, string parameter)
	{
		using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activityObject.Call(function, new object[]
				{
					parameter
				});
			}
		}
	}
	public RechargeProductInfo[] GoogleProductInfo
	{
		get
		{
			return this._googleProductInfo;
		}
		// The first assignment while the field is null stores the value before calling
		// FetchUnConsumeData, so the fetch sees the new list; later assignments only replace it.
		set
		{
			if (this._googleProductInfo == null)
			{
				this._googleProductInfo = value;
				this.FetchUnConsumeData();
			}
			this._googleProductInfo = value;
		}
	}
	/// <summary>
	/// Joins product ids with semicolons and no trailing separator, for example ids a, b and c give
	/// "a;b;c"; an empty array gives an empty string.
	/// </summary>
	private string GetProductS(RechargeProductInfo[] info)
	{
		string result = string.Empty;
		string append = ";";
		for (int i = 0; i < info.Length; i++)
		{
			if (i == info.Length - 1)
			{
				append = string.Empty;
			}
			result = result + info[i].productID + append;
		}
		return result;
	}
	public void FetchUnConsumeData()
	{
		if (this.Platform.payChannel == KoreaPay.One_Store)
		{
			OneStoreIapManager.Instance.FetchUnConsumeData();
		}
		else if (this.Platform.payChannel == KoreaPay.Google)
		{
			this.PrintLog("Google FetchUnConsumeData #### 1");
			// Without a product list, or with an empty id string, no native fetch is made; the
			// role id is set on the native side before the fetch.
			if (this.GoogleProductInfo == null)
			{
				this.PrintLog("Google FetchUnConsumeData #### 2");
				return;
			}
			this.PrintLog("Google FetchUnConsumeData #### 3");
			string productS = this.GetProductS(this.GoogleProductInfo);
			if (!string.IsNullOrEmpty(productS))
			{
				this.PrintLog("Google FetchUnConsumeData #### 4");
				this.Call("SetVerifyRoleId", MyPlayerInfo.Instance().RoleID.ToString());
				this.Call("FetchUnConsumeData", productS);
			}
		}
		else
		{
			this.Call("FetchUnConsumeData", string.Empty);
		}
	}
	public void OnConsume(string productId)
	{
		if (this.Platform.payChannel == KoreaPay.One_Store)
		{
			OneStoreIapManager.Instance.OnConsume(productId);
		}
		else if (this.Platform.payChannel == KoreaPay.Google)
		{
			// The id is added once to the queue, then the native consuming state is requested;
			// SetConsumeState acts on the answer.
			if (this._googleConsumeS == null)
			{
				this._googleConsumeS = new List<string>();
			}
			if (!this._googleConsumeS.Contains(productId))
			{
				this._googleConsumeS.Add(productId);
			}
			this.Call("GetConsumingState", string.Empty);
		}
		else
		{
			this.Call("Consume", (productId == null) ? string.Empty : productId);
		}
	}
	public void SetNewTotal(string productId)
	{
		UnityEngine.Debug.LogError("韩国 AD 完成充值:" + productId);
		RechargeListItem item = GamePayManager.Instance().getRechargeInfo(productId);
		if (item != null)
		{
			UnityEngine.Debug.LogError("韩国 AD 完成充值 金额:" + item.needMoney);
			SocketManager.instance.SendBuyer((float)item.needMoney);
		}
		else
		{
			UnityEngine.Debug.LogError("韩国 AD null");
		}
	}
	/// <summary>
	/// "true" restarts the single 120 second reset timer, stopping any earlier one by name; "false"
	/// consumes the head of the queue if it holds a non-empty id.
	/// </summary>
	public void SetConsumeState(string content)
	{
		if (content == "true")
		{
			base.StopCoroutine("ResetConsumeState");
			base.StartCoroutine("ResetConsumeState");
		}
		else if (content == "false" && this._googleConsumeS != null && this._googleConsumeS.Count > 0 && !string.IsNullOrEmpty(this._googleConsumeS[0]))
		{
			this.Call("Consume", this._googleConsumeS[0]);
		}
	}
	private IEnumerator ResetConsumeState()
	{
		yield return new WaitForSeconds(120f);
		this.Call("ResetConsumeState", string.Empty);
		yield break;
	}
	/// <summary>
	/// Removes the finished id and moves on to the next queued id, so the queue drains one item at
	/// a time until empty.
	/// </summary>
	public void OnConsumeEnd(string productId)
	{
		if (this._googleConsumeS == null)
		{
			return;
		}
		if (this._googleConsumeS.Contains(productId))
		{
			this._googleConsumeS.Remove(productId);
		}
		this.SetConsumeState("false");
	}
	/// <summary>
	/// Chooses the platform type and token or user id from the channel recorded at login success;
	/// null account or password become empty strings.
	/// </summary>
	public void Reconnect()
	{
		string CID = MyPlayerInfo.Instance().Account;
		if (CID == null)
		{
			CID = string.Empty;
		}
		string PWD = MyPlayerInfo.Instance().Password;
		if (PWD == null)
		{
			PWD = string.Empty;
		}
		this.PrintLog("开始重连...start");
		this.PrintLog("开始重连:" + CID);
		this.PrintLog("开始重连:" + this.currentLogin.ToString());
		if (this.currentLogin == KoreaLogin.Facebook)
		{
			this.PrintLog("开始重连:" + this.FacekbookUserId);
			MComm.CommIns.StartLoginProcedure(CID, PWD, EPlatformType.E_PT_FACEBOOK, this.FacebookToken, this.FacekbookUserId);
		}
		else if (this.currentLogin == KoreaLogin.Google)
		{
			this.PrintLog("开始重连:" + this.GoogleUserId);
			MComm.CommIns.StartLoginProcedure(CID, PWD, EPlatformType.E_PT_GOOGLEPLAY, this.GoogleAuthCode, this.GoogleUserId);
		}
		else if (this.currentLogin == KoreaLogin.N_Store)
		{
			this.PrintLog("开始重连:" + KoreaLogin.N_Store.ToString());
			MComm.CommIns.StartLoginProcedure(CID, PWD, EPlatformType.E_PT_NSTORE_NAVER, this.NStoreLoginAccessToken, string.Empty);
		}
		else if (this.currentLogin == KoreaLogin.Kakao)
		{
			MComm.CommIns.StartLoginProcedure(CID, PWD, EPlatformType.E_PT_KAKAO, string.Empty, this.KakaoId);
		}
		else if (this.currentLogin == KoreaLogin.Guest)
		{
			MComm.CommIns.StartLoginProcedure(CID, PWD, EPlatformType.E_PT_NULL, string.Empty, string.Empty);
		}
		this.PrintLog("开始重连...end");
	}
	/// <summary>
	/// Maps a login channel to the server platform type; channels without a case, including Guest,
	/// map to E_PT_NULL.
	/// </summary>
	public static EPlatformType GetPlatformType(KoreaLogin loginType)
	{
		if (loginType == KoreaLogin.IOS)
		{
			return EPlatformType.E_PT_KOREA_IOS;
		}
		if (loginType == KoreaLogin.Facebook)
		{
			return EPlatformType.E_PT_FACEBOOK;
		}
		if (loginType == KoreaLogin.Google)
		{
			return EPlatformType.E_PT_GOOGLEPLAY;
		}
		if (loginType == KoreaLogin.N_Store)
		{
			return EPlatformType.E_PT_NSTORE_NAVER;
		}
		if (loginType == KoreaLogin.Kakao)
		{
			return EPlatformType.E_PT_KAKAO;
		}
		return EPlatformType.E_PT_NULL;
	}
	private void PrintLog(string content)
	{
		Logger.Log(content);
	}
	/// <summary>
	/// Sends the receipt as CGOneStorePayReceipt messages of at most 250 UTF-8 bytes each, in
	/// order.
	/// </summary>
	public void CutMsg(string receipt)
	{
		byte[] receiptBuffer = Encoding.UTF8.GetBytes(receipt);
		int length = receiptBuffer.Length;
		if (length <= 250)
		{
			CGOneStorePayReceipt req = new CGOneStorePayReceipt();
			req.receipt = receipt;
			NetworkProxy.SendMsg(req, false, true);
		}
		else
		{
			// Example: 600 bytes gives count 2 and remainder 100, so count becomes 3 with chunks
			// of 250, 250 and 100; 500 bytes gives remainder 0, so the last of two chunks is a
			// full 250.
			int count = length / 250;
			int remainder = length % 250;
			if (remainder != 0)
			{
				count++;
			}
			else
			{
				remainder = 250;
			}
			for (int i = 0; i < count; i++)
			{
				if (i == count - 1)
				{
					byte[] buffer_temp2 = new byte[remainder];
					Array.Copy(receiptBuffer, i * 250, buffer_temp2, 0, remainder);
					string temp2 = Encoding.UTF8.GetString(buffer_temp2);
					CGOneStorePayReceipt req2 = new CGOneStorePayReceipt();
					req2.receipt = temp2;
					NetworkProxy.SendMsg(req2, false, true);
				}
				else
				{
					byte[] buffer_temp = new byte[250];
					Array.Copy(receiptBuffer, i * 250, buffer_temp, 0, 250);
					string temp = Encoding.UTF8.GetString(buffer_temp);
					CGOneStorePayReceipt req3 = new CGOneStorePayReceipt();
					req3.receipt = temp;
					NetworkProxy.SendMsg(req3, false, true);
				}
			}
		}
	}
	public void postErrorLog(string err)
	{
		GameDirector.Instance().PostErrorLog(0, "Exception", err, true);
	}
	/// <summary>
	/// Passes the stored version number, which PlayerPrefs returns as 0 when missing, the account
	/// and a level label to the native setGameParams method.
	/// </summary>
	public void setGameParams()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		activityObject.Call<string>("setGameParams", new object[]
		{
			PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString()).ToString(),
			MyPlayerInfo.Instance().Account,
			" Level:" + GameInfo.Instance().LevelID
		});
	}
	public void informUnity(string content)
	{
	}
	/// <summary>
	/// Empty or null content is ignored; otherwise the Kakao id is stored for Reconnect.
	/// </summary>
	public void LoginSuccessKakao(string content)
	{
		if (!string.IsNullOrEmpty(content))
		{
			this.KakaoId = content;
			if (this.LoginSuccessDelegate != null)
			{
				this.currentLogin = KoreaLogin.Kakao;
				this.LoginSuccessDelegate(KoreaLogin.Kakao);
			}
		}
	}
	public void UnRegister()
	{
		this.Call("UnRegister", string.Empty);
	}
	/// <summary>
	/// Clears the Kakao id and the clause cache before the game restarts.
	/// </summary>
	public void RestartGame(string content)
	{
		this.KakaoId = null;
		ClauseDataUI.ResetCache();
		GameDirector.Instance().Restart();
	}
	public void StartLiveOpsIos(string content)
	{
	}
	public void initIgaworksIos(string content)
	{
	}
	public void upgradeAdbrixIos(int type, string content)
	{
	}
	/// <summary>
	/// The string argument is not used; both methods only switch the global logger flag.
	/// </summary>
	public void enableLog(string content)
	{
		Logger.ms_bEnabled = true;
	}
	public void disableLog(string content)
	{
		Logger.ms_bEnabled = false;
	}
}
