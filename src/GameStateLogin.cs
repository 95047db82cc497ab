/*
 * Runs the login screen state and carries it from server choice through connection to the online
 * result. OnEnter subscribes to network and UI events, restores the last chosen server and shows
 * the login UI, and OnExit removes the same handlers. UI and SDK handlers set the credentials and
 * m_LoginUIState, then call _TryConnect, which starts the clock that Update watches for a timeout.
 * HandleConnectedHandler then either starts the login procedure or asks the server to register an
 * account, and HandleOnOnlineRst saves credentials for the current mode or sends failures into
 * OnConnectFailed. OnConnectFailed retries twice on its own with a longer timeout each time, then
 * asks the player.
 */
using System.Collections;
using UnityEngine;

public class GameStateLogin : GameStateBase
{
    /// <summary>
    /// Seconds Update waits for an answer before it treats the attempt as failed. OnEnter sets it
    /// back to 5, and each automatic retry in OnConnectFailed adds 2 up to a cap of 10. Across one
    /// entry it goes 5, 7, 9, then 10.
    /// </summary>
    private int LOGIN_TIMEOUT = 5;

    public bool AutoLogin = true;
    private string m_strUserName;
    private string m_strPassWord;
    /// <summary>
    /// Output of MsgHead.hash_passwd for the current name and password. HandleOnRandomStrCheck
    /// encrypts it against the server's random strings, so a hash must be set before that exchange.
    /// </summary>
    private string m_hashedPwd;

    //server list
    private ServerListItemConfig[] m_serverList;
    private int m_curServerIdx;
    /// <summary>
    /// Set from the OnEnter parameter. True means the state was re-entered to retry, so the
    /// billboard is skipped and a direct start is tried with the stored name and password.
    /// </summary>
    private bool m_bRetry;
    private bool m_bConnectFailed;
    private float m_fConnectFailedElapsed;
    /// <summary>
    /// Automatic retries used so far. OnEnter resets it, and _RetryConnect resets it when the
    /// player confirms a manual retry.
    /// </summary>
    private int m_iFailedCount;
    /// <summary>
    /// Login mode: LOGIN, REGISTER, GUEST or GUESTLogin. It decides what HandleConnectedHandler
    /// sends after connecting and which PlayerPrefs keys HandleOnOnlineRst writes credentials to.
    /// </summary>
    private LOGINUISTATE m_LoginUIState;
    /// <summary>
    /// m_token and m_openId are passed to StartLoginProcedure with every login. The SDK handlers
    /// fill them, and they stay empty for plain account logins.
    /// </summary>
    private string m_token = string.Empty;
    private string m_openId = string.Empty;

    /// <summary>
    /// Login clock in seconds. A negative value means it is stopped. _TryConnect sets it to 0,
    /// Update advances it, and every path that gets a reply or gives up sets it to -1 so Update
    /// stops counting.
    /// </summary>
    private float m_loginElapsedTime = -10;

    private EPlatformType m_platformType;
    /// <summary>
    /// Gate for OnSDKEnterGame so only one SDK-driven attempt runs at a time. It closes when a
    /// connect call returns true and reopens in HandleOnOnlineRst or OnEnter.
    /// </summary>
    private bool m_IsLoginMsgBack = true;

    /// <summary>
    /// Last login type passed to OnKoreaLogin or OnKoreaLoginSuccess.
    /// </summary>
    private KoreaLogin _koreaLogin;


    public GameStateLogin()
    {
    }

    public override EGameState GetGameState()
    {
        return EGameState.Login;
    }

    /// <summary>
    /// Each += here has a matching -= in OnExit. The event sources are singletons that outlive this
    /// state, so a handler added here without its removal in OnExit would run once more for every
    /// later entry.
    /// </summary>
    public override void OnEnter(object param = null)
    {
        GlobalEvent.Instance().OnLoginAcquireActiveCode += new GlobalEvent.OnLoginAcquireActiveCodeHandler(OnLoginAcquireActiveCodeRst);
        GlobalEvent.Instance().OnLoginVerifyActiveCode += new GlobalEvent.OnLoginVerifyActiveCodeHandler(OnLoginVerifyActiveCodeRst);
        GlobalEvent.Instance().OnOnlineRst += HandleOnOnlineRst;
        GlobalEvent.Instance().OnLoginQueue += GameStateLogin_OnLoginQueue;
        GlobalEvent.Instance().OnRegisterAccountRst += RegisterAccountRst;
        MComm.CommIns.ConnectedHandler += HandleConnectedHandler;
        GUIGlobalEvent.Instance().OnSelectServer += HandleOnSelectedServer;
        GUIGlobalEventHandler.Instance().OnLoginAccount += new GUIGlobalEventHandler.LoginAccountDelegate(HandleOnLoginAccount);
        GUIGlobalEventHandler.Instance().OnRegistAccount += new GUIGlobalEventHandler.RegistAccountDelegate(this.HandleOnRegistAccount);
        GUIGlobalEventHandler.Instance().OnStartBtnClick += new GUIGlobalEventHandler.StartBtnClickDelegate(this.HandleOnDirectStart);
        GUIGlobalEventHandler.Instance().OnVerifyBtOnClick += new GUIGlobalEventHandler.VerifyBtOnClickDelegate(this.HandleOnVerifyBtOnClick);
        GUIGlobalEventHandler.Instance().OnShowInputUI += new GUIGlobalEventHandler.ShowInputUIDelegate(this.HandleOnShowInputUI);
        GUIGlobalEventHandler.Instance().OnSDKEnterGameDelegate += new System.Action(OnSDKEnterGame);

        GUIGlobalEventHandler.Instance().OnTencentLoginDelegate += OnTencentLogin;
        GUIGlobalEventHandler.Instance().OnTencentLoginOutEventDelegate += OnTencentLoginout;

        //注册帐号
        GUIGlobalEventHandler.Instance().OnRegisterAccountRet += new GUIGlobalEventHandler.RegisterAccountRetDelegate(OnRegisterAccountRet);
        //更新帐号和密码

        GUIGlobalEventHandler.Instance().OnAlterAccountRet += new GUIGlobalEventHandler.AlterAccountRetDelegate(OnAlterAccountReq);
        GlobalEvent.Instance().OnAlterAccountRst += new GlobalEvent.AlterAccountRstdelegate(OnAlterAccountRst);

        // Closes any message box left over from an earlier attempt, such as the queue or failure
        // dialog.
        ComponentSingleton<MSGBoxUI>.Ins.Hide(true);
        ComponentSingleton<LoginUI>.Ins.Show();

        // Resets the timeout, retry flag, failure counter, mode and clock, because a re-entry (for
        // example from _QueueRetryConnect) may run on the same instance with values left from the
        // last attempt.
        LOGIN_TIMEOUT = 5;

        m_bRetry = false;

        m_bConnectFailed = false;
        m_fConnectFailedElapsed = 0f;

        m_iFailedCount = 0;

        m_LoginUIState = LOGINUISTATE.LOGIN;

        m_loginElapsedTime = -1;

        if (param != null)
        {
            // Only a bool parameter is expected. Any other non-null type throws
            // InvalidCastException here. _QueueRetryConnect passes true.
            m_bRetry = (bool)param;
        }

        // The server list is indexed below with no length check. With an empty list,
        // getPrevServerIndex returns -1 and the next line throws.
        m_serverList = AssetBundleDownloader.Instance().serverConfigList;

        //获取上一次的选择的服务器记录
        int selectServerIdx = getPrevServerIndex();
        // HandleOnSelectedServer takes an array position and sets the IP, port and domain globals
        // that _TryConnect reads. The next line stores the server's own index, not the position.
        HandleOnSelectedServer(selectServerIdx);
        GameInfo.Instance().ServerIndex = m_serverList[selectServerIdx].index;

        //变成一个List
        int nServerCount = m_serverList.Length;
        // These three arrays keep the order of m_serverList, so the position the UI reports
        // through OnSelectServer is a valid index into m_serverList.
        string[] serverNames = new string[nServerCount];
        string[] serverStates = new string[nServerCount];
        bool[] maintenanceArray = new bool[nServerCount];

        for (int i = 0; i < nServerCount; i++)
        {
            serverNames[i] = m_serverList[i].name;
            serverStates[i] = m_serverList[i].state;
            maintenanceArray[i] = m_serverList[i].isMaintain;
        }

        GameInfo.Instance().ServerList = m_serverList;
        GUIGlobalEvent.Instance().RefreshServerList(serverNames, serverStates, maintenanceArray, selectServerIdx);

        m_IsLoginMsgBack = true;

        // The billboard is shown only on a normal entry, not when re-entering to retry after a
        // queue or failure.
        if (!m_bRetry)
        {
            showAllServerBillboard();
        }

        HandleOnShowInputUI();
        OnTencentAutoLogin();

        GameInfo.Instance().EnteredGame = false;

        //重试时直接登录
        if (m_bRetry)
        {
            // Uses whatever m_strUserName and m_strPassWord this instance still holds. If the name
            // is empty, HandleOnDirectStart does not connect.
            HandleOnDirectStart(m_strUserName, m_strPassWord);
        }

        // The gamepad UI and UICamera gamepad input are turned on only when joystick config and
        // the simulated cursor are both enabled.
        if (JoystickConfigManager.ms_JoystickEnabled && GlobalJoystickHandler.EnableSimCursor)
        {
            ComponentSingleton<GamepadUI>.Ins.Show();
            UICamera.useGamepad = true;
        }

        GameDirector.CheckBlacklistProcess();

        //检查apk version
        AssetBundleHelper.checkApkVersion();

        //检查是否打开绑定帐号的功能
        WorldParConfig config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ENABLE_BIND_ACCOUNT);
        // Applies only when the ENABLE_BIND_ACCOUNT parameter equals 1. With no saved account but
        // a saved guest account, message 1000029 is shown with the guest account, and OK turns
        // binding on. A saved regular account turns binding off. If neither is saved, the flag is
        // left as it was.
        if (config != null && config.parValue == 1)
        {
            string account = PlayerPrefs.GetString(E_LOCAL_DATA.account.ToString());
            if (string.IsNullOrEmpty(account))
            {
                string guestAcc = PlayerPrefs.GetString(E_LOCAL_DATA.guest_account.ToString());
                if (!string.IsNullOrEmpty(guestAcc))
                {
                    Helper.ShowOpMsgWithOkAndCancel(1000029, delegate ()
                    {
                        GameInfo.ENABLE_BIND_ACCOUNT = true;
                    }, null, guestAcc);
                }
            }
            else
            {
                GameInfo.ENABLE_BIND_ACCOUNT = false;
            }
        }
    }

    /// <summary>
    /// Called when the server places the login in a queue. It shows an OK-only box whose OK cancels
    /// the queue, stops the login clock so Update does not count queue time as a timeout, and
    /// schedules a re-entry after 5 seconds. Both strings fall back to their numeric IDs as text.
    /// </summary>
    private void GameStateLogin_OnLoginQueue()
    {
        string text = StringTable.GetString(EStrCategory.OperationFeedback, 1007027);
        if (text == null)
        {
            text = "1007027";
        }
        string str = StringTable.GetString(EStrCategory.OperationFeedback, 1007028);
        if (str == null)
        {
            str = "1007028";
        }

        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, text);
        ComponentSingleton<MSGBoxUI>.Ins.SetOkText(str);
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = new System.Action(_CancelQueue);

        m_loginElapsedTime = -1;
        // StopAllCoroutines stops every coroutine on GameDirector, not only this state's ones. Any
        // pending _DelayTryConnect is cancelled, so only the queue retry stays scheduled.
        GameDirector.Instance().StopAllCoroutines();
        GameDirector.Instance().StartCoroutine(_QueueRetryConnect());
    }

    /// <summary>
    /// Pressing OK stops the pending _QueueRetryConnect, so the player stays on the login screen
    /// instead of being re-entered.
    /// </summary>
    private static void _CancelQueue()
    {
        ComponentSingleton<MSGBoxUI>.Ins.Hide(true);
        GameDirector.Instance().StopAllCoroutines();
    }

    private static IEnumerator _QueueRetryConnect()
    {
        yield return new WaitForSeconds(5);
        // Re-enters the Login state with true as the parameter, so OnEnter takes the retry path
        // and starts a direct login.
        GameDirector.Instance().ChangeGameState(EGameState.Login, true);
    }

    //获取游戏服务器公告
    private void showAllServerBillboard()
    {
        // The notice data must be parsed before NoticePopUpData is read. With nothing to show,
        // only a log line is written.
        NoticeManager.Instance().parseNotice();
        PopupData[] popDataArray = NoticeManager.Instance().NoticePopUpData;

        if (popDataArray != null && popDataArray.Length > 0)
        {
            ComponentSingleton<PopupUI>.Ins.Show();
            GUIGlobalEvent.Instance().PopupDataToUI(popDataArray, null, true);
        }
        else
        {
            Logger.Log("no pop up data");
        }
    }

    /// <summary>
    /// The UI picks the mode (for example REGISTER or GUEST) and a connection starts at once,
    /// without the 3-second delay. HandleConnectedHandler then acts on that mode.
    /// </summary>
    private void OnRegisterAccountRet(LOGINUISTATE type)
    {
        m_LoginUIState = type;
        _TryConnect();
    }

    private void OnAlterAccountReq(bool alterpasswd, string oldName, string oldpasswd, string newname, string newpasswd)
    {
        NetworkProxy.SendAlterAccountReq(alterpasswd, oldName, oldpasswd, newname, newpasswd);
    }
    /// <summary>
    /// The flag reports whether the change succeeded. On success the player is logged in again with
    /// the new name and password through the normal delayed path.
    /// </summary>
    void OnAlterAccountRst(bool alterpasswd, string newname, string newpasswd)
    {
        if (alterpasswd)
        {
            HandleOnLoginAccount(newname, newpasswd);
        }
        else
        {
            GUIGlobalEvent.Instance().AlterAccountFailure();
        }
    }
    /// <summary>
    /// Returns an array position into m_serverList, not a server index. PlayerPrefs stores
    /// ServerListItemConfig.index, so it is mapped back here. For example, servers with indexes 1,
    /// 2, 3 and a saved 2 give position 1. A missing key reads as 0, which goes to the
    /// recommendation branch.
    /// </summary>
    private int getPrevServerIndex()
    {
        // These two values are read only for the log line below.
        string portString = PlayerPrefs.GetString(E_LOCAL_DATA.server_url.ToString());
        string urlString = PlayerPrefs.GetString(E_LOCAL_DATA.server_port.ToString());
        if (Logger.ms_bEnabled)
        {
            Logger.Log("getPrevServerIndex url:" + portString + " port:" + urlString);
        }
        
        int selectedServerIdx = PlayerPrefs.GetInt(E_LOCAL_DATA.server_idx.ToString());
        if ( selectedServerIdx <= 0 || selectedServerIdx > m_serverList.Length)
        {
            //如果没有缓存 看是否有推荐的
            int recommedID = AssetBundleHelper.getRecommendServerIndex();
            // A recommended server is looked up by its index. If it is absent or not positive,
            // control falls through to the last entry.
            if (AssetBundleHelper.getRecommendServerIndex() > 0)
            {
                ServerListItemConfig scpTmpList = null;
                for (int i = 0; i < m_serverList.Length; i++)
                {
                    scpTmpList = m_serverList[i];
                    if (scpTmpList.index == recommedID)
                    {
                        return i;
                    }
                }
            }

            //没有推荐的话 默认最新的服务器
            return m_serverList.Length - 1;
        }
        else
        {
            ServerListItemConfig scpTmpList = null;
            for (int i = 0; i < m_serverList.Length; i++)
            {
                scpTmpList = m_serverList[i];
                if (scpTmpList.index == selectedServerIdx)
                {
                    return i;
                }
            }
            // A saved index that matches no server also falls back to the last entry in the list.
            return m_serverList.Length - 1;
        }
    }

    /// <summary>
    /// Uses unscaled time so a changed timeScale neither stalls nor speeds up the timeout. The
    /// clock is set to -1 before OnConnectFailed, so one timeout triggers one failure. MComm's
    /// long-operation check can end the wait before LOGIN_TIMEOUT.
    /// </summary>
    public override void Update()
    {
        if (m_loginElapsedTime >= 0)
        {
            m_loginElapsedTime += Time.unscaledDeltaTime;
            if (m_loginElapsedTime >= LOGIN_TIMEOUT || MComm.CommIns.IsAsnycOpTooLongNoReturn())
            {
                Logger.Log("## Login over time. IsAsnycOpTooLongNoReturn:" + MComm.CommIns.IsAsnycOpTooLongNoReturn());
                Logger.Log("m_loginElapsedTime:" + m_loginElapsedTime);
                m_loginElapsedTime = -1;
                OnConnectFailed();
            }
        }
    }

    //检查网络连接
    private void checkConnection()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    break;
                }
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    break;
                }
            default: break;
        }
    }

    /// <summary>
    /// Clears the queue flag and hides the dialogs this state may have opened, so none stays
    /// visible in the next state. The -= calls remove the delegates added in OnEnter. New delegate
    /// instances still match because delegate equality compares target and method.
    /// </summary>
    public override void OnExit()
    {
        AutoLogin = true;
        ComponentSingleton<MSGBoxUI>.Ins.Hide(true);
        ComponentSingleton<LoginUI>.Ins.Hide(true);
        ComponentSingleton<PopupUI>.Ins.Hide(true);

        //解除队列状态
        GameInfo.Instance().Queuing = false;

        GlobalEvent.Instance().OnLoginAcquireActiveCode -= new GlobalEvent.OnLoginAcquireActiveCodeHandler(OnLoginAcquireActiveCodeRst);
        GlobalEvent.Instance().OnLoginVerifyActiveCode -= new GlobalEvent.OnLoginVerifyActiveCodeHandler(OnLoginVerifyActiveCodeRst);
        GlobalEvent.Instance().OnOnlineRst -= HandleOnOnlineRst;
        GlobalEvent.Instance().OnLoginQueue -= GameStateLogin_OnLoginQueue;
        GlobalEvent.Instance().OnRegisterAccountRst -= RegisterAccountRst;
        MComm.CommIns.ConnectedHandler -= HandleConnectedHandler;
        GUIGlobalEvent.Instance().OnSelectServer -= HandleOnSelectedServer;

        GUIGlobalEventHandler.Instance().OnLoginAccount -= new GUIGlobalEventHandler.LoginAccountDelegate(HandleOnLoginAccount);
        GUIGlobalEventHandler.Instance().OnRegistAccount -= new GUIGlobalEventHandler.RegistAccountDelegate(HandleOnRegistAccount);
        GUIGlobalEventHandler.Instance().OnStartBtnClick -= new GUIGlobalEventHandler.StartBtnClickDelegate(HandleOnDirectStart);
        GUIGlobalEventHandler.Instance().OnVerifyBtOnClick -= new GUIGlobalEventHandler.VerifyBtOnClickDelegate(HandleOnVerifyBtOnClick);
        GUIGlobalEventHandler.Instance().OnShowInputUI -= new GUIGlobalEventHandler.ShowInputUIDelegate(HandleOnShowInputUI);
        GUIGlobalEventHandler.Instance().OnSDKEnterGameDelegate -= new System.Action(OnSDKEnterGame);

        GUIGlobalEventHandler.Instance().OnTencentLoginDelegate -= OnTencentLogin;
        GUIGlobalEventHandler.Instance().OnTencentLoginOutEventDelegate -= OnTencentLoginout;

        GUIGlobalEventHandler.Instance().OnRegisterAccountRet -= new GUIGlobalEventHandler.RegisterAccountRetDelegate(OnRegisterAccountRet);
        GUIGlobalEventHandler.Instance().OnAlterAccountRet -= new GUIGlobalEventHandler.AlterAccountRetDelegate(OnAlterAccountReq);
        GlobalEvent.Instance().OnAlterAccountRst -= new GlobalEvent.AlterAccountRstdelegate(OnAlterAccountRst);
    }

    //顺序2
    void HandleOnRandomStrCheck(uint uiPlayerID, byte[] randStr1, byte[] randStr2)
    {
        Logger.Log("HandleOnRandomStrCheck");

        MyPlayerInfo.Instance().ID = uiPlayerID;
        CGChkStr chkStr = new CGChkStr();

        chkStr.visitorAccountToBind = new VisitorInfo();

        // A saved guest account is sent along with bindFlag true. Otherwise empty strings are sent
        // with bindFlag false.
        if (PlayerPrefs.HasKey(E_LOCAL_DATA.guest_account.ToString()))
        {
            chkStr.visitorAccountToBind.visitorAccount = PlayerPrefs.GetString(E_LOCAL_DATA.guest_account.ToString());
            chkStr.visitorAccountToBind.visitorPasswd = PlayerPrefs.GetString(E_LOCAL_DATA.guest_password.ToString());
            chkStr.visitorAccountToBind.bindFlag = true;
        }
        else
        {
            chkStr.visitorAccountToBind.bindFlag = false;
            chkStr.visitorAccountToBind.visitorAccount = string.Empty;
            chkStr.visitorAccountToBind.visitorPasswd = string.Empty;
        }

        byte[] passwdBuff = System.Text.Encoding.ASCII.GetBytes(m_hashedPwd);

        MsgHead.SimpleCrypt(passwdBuff, randStr1, randStr2, ref chkStr.chkStr);

        byte[] magic = new byte[34];
        System.Array.Clear(magic, 0, magic.Length);
        MsgHead.SimpleCrypt(passwdBuff, randStr2, randStr1, ref magic);
        
        GameDirector.Instance().Network.SendMessage(chkStr);
    }

    /// <summary>
    /// The error code is not passed on; the UI is only told that a code was acquired.
    /// </summary>
    private void OnLoginAcquireActiveCodeRst(uint errorCode)
    {
        GUIGlobalEvent.Instance().SetAcquireActiveCode();
    }

    private void OnLoginVerifyActiveCodeRst(int errorCode)
    {
        GUIGlobalEvent.Instance().SetVerifyActiveCodeRst(errorCode);
    }
    //顺序3
    void HandleOnOnlineRst(int onlineRst, int timeZone)
    {
        m_IsLoginMsgBack = true;
        GameInfo.Instance().Queuing = false;
        switch ((OnlineRst)onlineRst)
        {
            case OnlineRst.OnlineSuc:
                MyPlayerInfo.Instance().Account = m_strUserName;
                MyPlayerInfo.Instance().Password = m_strPassWord;
                switch (m_LoginUIState)
                {
                    case LOGINUISTATE.LOGIN:
                        GameInfo.ENABLE_BIND_ACCOUNT = false;
                        MyPlayerInfo.Instance().isGuest = false;
                        PlayerPrefs.SetString(E_LOCAL_DATA.account.ToString(), m_strUserName);
                        PlayerPrefs.SetString(E_LOCAL_DATA.password.ToString(), m_strPassWord);
                        break;
                    case LOGINUISTATE.REGISTER:
                        PlayerPrefs.SetString(E_LOCAL_DATA.account.ToString(), m_strUserName);
                        PlayerPrefs.SetString(E_LOCAL_DATA.password.ToString(), m_strPassWord);
                        break;
                    case LOGINUISTATE.GUEST:
                    case LOGINUISTATE.GUESTLogin:
                        // Guest credentials are kept both in PlayerPrefs and per server group, so
                        // checkGuestAccount can restore them after a server switch.
                        PlayerPrefs.SetString(E_LOCAL_DATA.guest_account.ToString(), m_strUserName);
                        PlayerPrefs.SetString(E_LOCAL_DATA.guest_password.ToString(), m_strPassWord);
                        //本地缓存
                        LocalDataAccessor.saveGuestAccPassByGroupId(GameInfo.Instance().SERVER_GROUP_ID.ToString(), m_strUserName, m_strPassWord);

                        MyPlayerInfo.Instance().isGuest = true;
                        break;
                }
                //无需加锁，因为GlobalEvent.OnOnlineRst上报时，gateway的网络逻辑已经全部处理完了
                SDKManager_Tw.instance.setGameParams();
                break;

            case OnlineRst.DupOnlineOther:
                m_loginElapsedTime = -1;
                OnConnectFailed();
                break;
            case OnlineRst.PlatfromCheckError:
                SDKManager_Tw sdkManageTw = SDKManager_Tw.instance;
                if (sdkManageTw != null)
                {
                    sdkManageTw.Login();
                }
                break;
            case OnlineRst.AccountNotExist:
                m_loginElapsedTime = -1;
                Helper.showOpMsg(onlineRst);
                break;
            case OnlineRst.PasswordError:
                m_loginElapsedTime = -1;
                Helper.showOpMsg(onlineRst);
                break;

            default:
                // In GUEST mode the saved guest account is deleted. The next GUEST connect then
                // finds no guest name in HandleConnectedHandler and requests a new registration
                // instead of reusing it.
                if (m_LoginUIState == LOGINUISTATE.GUEST)
                {
                    PlayerPrefs.DeleteKey(E_LOCAL_DATA.guest_account.ToString());
                }
                m_loginElapsedTime = -1;
                OnConnectFailed();
                break;
        }

        // The time zone is applied for every result, failures included.
        GameInfo.Instance().UpdateTimeZone(timeZone);
    }

    /// <summary>
    /// In REGISTER mode, success shows the new credentials in the UI. In GUEST mode, success
    /// switches to GUESTLogin and logs in with the returned account, so after the 3-second delay
    /// HandleConnectedHandler starts the login procedure. Other modes and failed registrations
    /// change nothing.
    /// </summary>
    void RegisterAccountRst(GCRegisterAccountRst data)
    {
        switch (m_LoginUIState)
        {
            case LOGINUISTATE.REGISTER:
                if (data.registerSucc)
                {
                    GUIGlobalEvent.Instance().ShowRegisterUI(data.account, data.passwd);
                }
                break;
            case LOGINUISTATE.GUEST:
                if (data.registerSucc)
                {
                    m_LoginUIState = LOGINUISTATE.GUESTLogin;
                    HandleOnLoginAccount(data.account, data.passwd);
                }
                break;
        }
    }

    //顺序1
    private void HandleOnSelectedServer(int serverIndex)
    {
        // serverIndex is an array position with no bounds check. The values written here are the
        // globals _TryConnect connects with, and the stored index is what getPrevServerIndex maps
        // back on the next entry.
        ServerListItemConfig itemConfig = m_serverList[serverIndex];
        // valid server info
        Defines.SERVER_IP = itemConfig.ip;
        Defines.SERVER_PORT = itemConfig.port;
        Defines.SERVER_DOMAIN = itemConfig.domain;
        GameConfig.SERVER_URL = itemConfig.ip;
        GameConfig.SERVER_NAME = itemConfig.name;
        PlayerPrefs.SetInt(E_LOCAL_DATA.server_idx.ToString(), itemConfig.index);
        GameInfo.Instance().ServerIndex = itemConfig.index;
        GameInfo.Instance().SERVER_GROUP_ID = itemConfig.srvGroupID;

        //检查有没有本地的guest账号
        checkGuestAccount(itemConfig.srvGroupID.ToString());

        if (!string.IsNullOrEmpty(Defines.SERVER_DOMAIN))
        {
            MComm.CommIns.SetSrvDnsName(Defines.SERVER_DOMAIN);
        }
    }

    //尝试本地guest账号
    private void checkGuestAccount(string gid)
    {
        string[] accpass = LocalDataAccessor.getGuestAccPassByGroupId(gid);
        if (accpass != null)
        {
            // The stored pair is expected as account at [0] and password at [1].
            string gacc = accpass[0];
            string gpass = accpass[1];
            PlayerPrefs.SetString(E_LOCAL_DATA.guest_account.ToString(), gacc);
            PlayerPrefs.SetString(E_LOCAL_DATA.guest_password.ToString(), gpass);
        }
    }

    void HandleOnRegistAccount(string name, string password)
    {

    }

    //顺序0
    void HandleOnLoginAccount(string name, string password)
    {
        m_strUserName = name;
        m_strPassWord = password;

        if (m_LoginUIState == LOGINUISTATE.REGISTER)
        {
            m_LoginUIState = LOGINUISTATE.LOGIN;
        }
        else if (m_LoginUIState == LOGINUISTATE.GUEST || m_LoginUIState == LOGINUISTATE.GUESTLogin)
        {
            m_LoginUIState = LOGINUISTATE.GUESTLogin;
        }

        //计算并保存加密后的密码，之后用密码和随机数加密后的密码比较
        MsgHead.hash_passwd(m_strUserName, m_strPassWord, ref m_hashedPwd);

        if (!string.IsNullOrEmpty(m_strUserName))
        {
            GameDirector.Instance().StartCoroutine(_DelayTryConnect());
        }
        else
        {
            Logger.Log("user name is null");
        }
    }

    /// <summary>
    /// Runs on GameDirector, so GameDirector.StopAllCoroutines cancels it. It resets MComm's stats,
    /// waits 3 seconds of scaled time, then connects. The login clock starts only when _TryConnect
    /// runs, so the wait is not counted toward LOGIN_TIMEOUT.
    /// </summary>
    private IEnumerator _DelayTryConnect()
    {
        //强制显示个Loadingui 使测试小账号的时候效果好点
        ComponentSingleton<UILoadingUI>.Ins.Show();
        MComm.CommIns.ResetCommStat();
        yield return new WaitForSeconds(3);
        _TryConnect();
    }

    /// <summary>
    /// Always forces LOGIN mode and connects at once, without the delay HandleOnLoginAccount uses.
    /// An empty name leaves the hash set but starts no connection.
    /// </summary>
    private void HandleOnDirectStart(string name, string password)
    {
        m_strUserName = name;
        m_strPassWord = password;

        //计算并保存加密后的密码，之后用密码和随机数加密后的密码比较
        MsgHead.hash_passwd(m_strUserName, m_strPassWord, ref m_hashedPwd);

        m_LoginUIState = LOGINUISTATE.LOGIN;

        if (!string.IsNullOrEmpty(m_strUserName))
        {
            _TryConnect();
        }
    }

    private void HandleOnVerifyBtOnClick(string str)
    {
        // Blank or whitespace-only input is ignored, and otherwise the untrimmed string is sent. A
        // null string throws at Trim.
        if (str.Trim() == string.Empty)
            return;
        CGMobileVerifyActiveCodeReq data = new CGMobileVerifyActiveCodeReq();
        data.active_code = str;
        NetworkProxy.SendMsg(data, true, false);
    }

    private void HandleOnShowInputUI()
    {
        string userName = PlayerPrefs.GetString(E_LOCAL_DATA.account.ToString());
        string password = PlayerPrefs.GetString(E_LOCAL_DATA.password.ToString());
        // server_url holds the IP that _TryConnect last saved, shown in the UI as the server name.
        string serverName = PlayerPrefs.GetString(E_LOCAL_DATA.server_url.ToString());
        GUIGlobalEvent.Instance().SetInputData(userName, password, serverName);
    }
    void HandleOnRequestLogin(string strUserName, string strPassWord)
    {

    }

    /// <summary>
    /// Saves credentials under the keys for the current mode, the same way the online-success path
    /// does, then moves to the Loading state with the current LevelID as its parameter.
    /// </summary>
    private void HandleonLoginSucceeded(uint uiPlayerID)
    {
        switch (m_LoginUIState)
        {
            case LOGINUISTATE.LOGIN:
            case LOGINUISTATE.REGISTER:
                PlayerPrefs.SetString(E_LOCAL_DATA.account.ToString(), m_strUserName);
                PlayerPrefs.SetString(E_LOCAL_DATA.password.ToString(), m_strPassWord);
                break;
            case LOGINUISTATE.GUEST:
            case LOGINUISTATE.GUESTLogin:
                PlayerPrefs.SetString(E_LOCAL_DATA.guest_account.ToString(), m_strUserName);
                PlayerPrefs.SetString(E_LOCAL_DATA.guest_password.ToString(), m_strPassWord);
                //本地缓存
                LocalDataAccessor.saveGuestAccPassByGroupId(GameInfo.Instance().SERVER_GROUP_ID.ToString(), m_strUserName, m_strPassWord);
                break;
        }

        int levelID = GameInfo.Instance().LevelID;
        GameDirector.Instance().ChangeGameState(EGameState.Loading, levelID);
    }

    /// <summary>
    /// Connect status msg listener which is callback from MComm underlying myself.
    /// </summary>
    /// <param name="isConnSucceed">Connection result</param>
    private void HandleConnectedHandler(bool isConnSucceed)
    {
        EPlatformType platformType = EPlatformType.E_PT_NULL;

        Logger.Log("HandleConnectedHandler:" + isConnSucceed);
        
        // Name and password fields are cleared before the branches. LOGIN and GUESTLogin therefore
        // start the login procedure with empty strings plus m_token and m_openId, while the GUEST
        // branch refills them from the saved guest account.
        m_strUserName = string.Empty;
        m_strPassWord = string.Empty;

        {
            // The platform type passed to StartLoginProcedure is always E_PT_TW.
            platformType = EPlatformType.E_PT_TW;
        }

        if (isConnSucceed)
        {
            if (m_LoginUIState == LOGINUISTATE.LOGIN || m_LoginUIState == LOGINUISTATE.GUESTLogin)
            {
                GameDirector.Instance().Network.StartLoginProcedure(m_strUserName, m_strPassWord, platformType,m_token,m_openId);
            }
            else if (m_LoginUIState == LOGINUISTATE.GUEST)
            {
                string guestName = PlayerPrefs.GetString(E_LOCAL_DATA.guest_account.ToString());
                string guestWord = PlayerPrefs.GetString(E_LOCAL_DATA.guest_password.ToString());
                // With a saved guest pair the guest logs straight in. Otherwise the clock stops
                // and a new account is requested, and RegisterAccountRst continues the flow.
                if (!string.IsNullOrEmpty(guestName) && !string.IsNullOrEmpty(guestWord))
                {
                    m_strUserName = guestName;
                    m_strPassWord = guestWord;
                    GameDirector.Instance().Network.StartLoginProcedure(m_strUserName, m_strPassWord, platformType, m_token, m_openId);
                }
                else
                {
                    m_loginElapsedTime = -1;//為了讓等待的邏輯停止
                    NetworkProxy.SendRegisterAccount();
                }
            }
            else
            {
                // Covers REGISTER and any other mode: the clock stops and registration is
                // requested.
                m_loginElapsedTime = -1;//為了讓等待的邏輯停止
                NetworkProxy.SendRegisterAccount();
            }
        }
        else
        {
            OnConnectFailed();
        }
    }

    /// <summary>
    /// The first two failures retry automatically after the 3-second delay, each adding 2 seconds
    /// of timeout up to 10. For example, starting at 5 with count 0: a failure gives timeout 7 and
    /// count 1, the next gives 9 and count 2, and the third shows the dialog. The dialog path hides
    /// the loading UI, and its text falls back to an English message when the string is missing.
    /// </summary>
    private void OnConnectFailed()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("### OnConnectFailed");
            Logger.Log(StackTraceUtility.ExtractStackTrace());
        }

        {
            if (m_iFailedCount < 2)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("OnConnectFailed m_iFailedCount:" + m_iFailedCount);
                }

                ++m_iFailedCount;
                //等不到消息那就重连
                LOGIN_TIMEOUT += 2;
                if (LOGIN_TIMEOUT > 10)
                {
                    LOGIN_TIMEOUT = 10;
                }

                GameDirector.Instance().StartCoroutine(_DelayTryConnect());
            }
            else
            {
                ComponentSingleton<UILoadingUI>.Ins.Hide(true);
               
                string temp = StringTable.GetString(EStrCategory.OperationFeedback, 1000006);
                if (string.IsNullOrEmpty(temp))
                {
                    temp = "Connect server failed. Try again?";
                }
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, temp);
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("OnConnectFailed show MSGBoxUI.");
                }
                
                // OK gives two more automatic retries via _RetryConnect. Cancel only hides the box
                // and leaves the player on the login screen.
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = delegate()
                {
                    _RetryConnect();
                };
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = delegate()
                {
                    ComponentSingleton<MSGBoxUI>.Ins.Hide(true);
                };
            }
        }
    }

    /// <summary>
    /// Only the counter is reset, not LOGIN_TIMEOUT, so a manual retry keeps the longer timeout
    /// reached so far (for example 9, then capped at 10).
    /// </summary>
    private void _RetryConnect()
    {
        m_iFailedCount = 0;
        GameDirector.Instance().StartCoroutine(_DelayTryConnect());
    }

    /// <summary>
    /// Shows the loading UI and starts the clock before connecting. The IP and port are saved
    /// whether or not the call succeeds. A false result stops the clock and goes straight to
    /// OnConnectFailed. A true result leaves the outcome to HandleConnectedHandler and the Update
    /// timeout.
    /// </summary>
    private bool _TryConnect()
    {
        ComponentSingleton<UILoadingUI>.Ins.Show();
        m_loginElapsedTime = 0;

        string url = Defines.SERVER_IP;

        int index = url.IndexOf('\r');

        bool result = GameDirector.Instance().Network.Connect(Defines.SERVER_IP, Defines.SERVER_PORT);

        PlayerPrefs.SetString(E_LOCAL_DATA.server_url.ToString(), Defines.SERVER_IP);
        PlayerPrefs.SetString(E_LOCAL_DATA.server_port.ToString(), Defines.SERVER_PORT.ToString());

        if (!result)
        {
            //如果连接不成功
            m_loginElapsedTime = -1;
            Logger.LogWarning("Failed to connect server.", GetType());
            
            OnConnectFailed();
        }
        
        Logger.Log(System.DateTime.Now + " connect result:" + result);
        return result;
    }

    /// <summary>
    /// With no SDK access token, this asks the SDK to log in. With a token, it copies the SDK user
    /// id and token and connects, but only while the gate is open. The gate closes only when
    /// _TryConnect returns true, so repeated taps cannot start overlapping attempts.
    /// </summary>
    private void OnSDKEnterGame()
    {
        {
            SDKManager_Tw sdkManager_Tw = SDKManager_Tw.instance;
            if (sdkManager_Tw != null)
            {
                if (string.IsNullOrEmpty(sdkManager_Tw.accessToken))
                {
                    sdkManager_Tw.Login();
                }
                else
                {
                    if (m_IsLoginMsgBack)
                    {
                        m_openId = sdkManager_Tw.userId;
                        m_token = sdkManager_Tw.accessToken;
                        if (_TryConnect())
                        {
                            m_IsLoginMsgBack = !m_IsLoginMsgBack;
                        }
                    }
                }
            }
        }
    }

    private void OnTencentAutoLogin()
    {
    }

    private void OnTencentLogin(SDKManager_Tencent.LoginTpye obj)
    {
    }

    private void OnTencentLoginout()
    {
    }


    private void LoginTencentCallback()
    {
    }
    private void TencentUserinfoCallback(string nickName)
    {
        // Passes the nickname to the login UI.
        GUIGlobalEvent.Instance().SetOnTencentUserInfo(nickName);
    }

    private void LORVELIX_LoginSuccessCallback()
    {
    }


    #region 韩国oauth部分的登陆
    /// <summary>
    /// Nothing happens while KoreaSdkManager.Instance is null. Guest logs in through the SDK
    /// without registering the success callback, and N_Store with an existing access token only
    /// hides the panel. Every other case registers OnKoreaLoginSuccess and then logs in.
    /// </summary>
    void OnKoreaLogin(KoreaLogin loginType)
    {
        if (KoreaSdkManager.Instance == null)
            return;

        _koreaLogin = loginType;
        if (loginType == KoreaLogin.Guest)
        {
            GUIGlobalEvent.Instance().SetLoginUIHideKoreaUI();
            KoreaSdkManager.Instance.Login(loginType);
        }
        else if (loginType == KoreaLogin.N_Store && !string.IsNullOrEmpty(KoreaSdkManager.Instance.NStoreLoginAccessToken))
        {
            GUIGlobalEvent.Instance().SetLoginUIHideKoreaUI();
        }
        else
        {
            KoreaSdkManager.Instance.LoginSuccessDelegate = new System.Action<KoreaLogin>(OnKoreaLoginSuccess);
            KoreaSdkManager.Instance.Login(loginType);
        }
    }

    /// <summary>
    /// Copies the SDK's id and token for the type into m_openId and m_token, which the next
    /// StartLoginProcedure sends. For N_Store only the token changes and the panel stays, and the
    /// Kakao branch clears the token. No connection starts here; it begins later through
    /// _TryConnect.
    /// </summary>
    void OnKoreaLoginSuccess(KoreaLogin loginType)
    {
        if (KoreaSdkManager.Instance == null)
            return;

        _koreaLogin = loginType;

        if (loginType == KoreaLogin.Facebook)
        {
            m_openId = KoreaSdkManager.Instance.FacekbookUserId;
            m_token = KoreaSdkManager.Instance.FacebookToken;
            GUIGlobalEvent.Instance().SetLoginUIHideKoreaUI();
        }

        if (loginType == KoreaLogin.N_Store)
        {
            m_token = KoreaSdkManager.Instance.NStoreLoginAccessToken;
        }

        if (loginType == KoreaLogin.Google)
        {
            m_openId = KoreaSdkManager.Instance.GoogleUserId;
            m_token = KoreaSdkManager.Instance.GoogleAuthCode;
            GUIGlobalEvent.Instance().SetLoginUIHideKoreaUI();
        }

        if (loginType == KoreaLogin.Kakao)
        {
            m_openId = KoreaSdkManager.Instance.KakaoId;
            m_token = string.Empty;
            GUIGlobalEvent.Instance().SetLoginUIHideKoreaUI();
        }
    }
    #endregion
}
