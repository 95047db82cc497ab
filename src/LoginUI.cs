/*
 * Runs the login screen. It binds to the LoginUIAccessor on its control object, resets the panels
 * and subscribes to global GUI events, and it enters the game at once when the login game state
 * asks for auto login. Server lists arrive through the RefreshServerList event and are split into
 * blocks of ten, with one tab per block. The chosen block fills a pool of reusable server items,
 * and their clicks flow back through SelectSever into the SelectIndex setter. Login, register and
 * enter-game actions go to GUIGlobalEventHandler, and each is blocked by a maintenance flag taken
 * from the selected server. DestroyMenuProc removes every handler added at init.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class LoginUI : UILogicBase <LoginUI> {

	/// <summary>
	/// Credentials given to ShowRegisterUI. RegisterUI_LoginOnClick compares the form against them
	/// to choose between changing the account and logging in, and AlterAccountFailure puts the
	/// username back from here.
	/// </summary>
	private string RegisterUSer = string.Empty;
	private string RegisterPwd = string.Empty;
    /// <summary>
    /// Servers per block. caidanOnClick also uses it as the number of taps that turns logging on.
    /// </summary>
    private const int maxCount = 10;
    /// <summary>
    /// Number of taps on the GM entry needed before cheats are shown.
    /// </summary>
    private const int maxgmCount = 10;
    /// <summary>
    /// First server list received. While it is non-null, later RefreshServerList calls are ignored.
    /// _stateArray and _maintainArray are indexed in step with it.
    /// </summary>
    private string[] _serverNames;
    private string[] _stateArray;
    private bool[] _maintainArray;
    /// <summary>
    /// Copied from _maintainArray for the selected server. When true, each login and enter-game
    /// click shows message 1000025 and stops.
    /// </summary>
    private bool _isMaintaining;
    private int _selectIndex;
    /// <summary>
    /// Tap counters are compared with ==, so each unlock fires once, on exactly the tenth tap.
    /// curCount is cleared in DestroyMenuProc.
    /// </summary>
    private int curCount = 0;
    private int curgmCount = 0;
    public LoginUIAccessor m_UIAccessor;
    
    /// <summary>
    /// Read live from the accessor inputs on every access.
    /// </summary>
    private string m_NameInput { get { return m_UIAccessor.m_NameInput.value; } }
    
    private string m_PasswordInput { get { return m_UIAccessor.m_PasswordInput.value; } }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuLogin;
        }
    }
	protected override void InitMenuProc()
	{
        base.InitMenuProc();
        
        // The accessor must be fetched first, because InitUI and every later step dereference it.
        if (uiCtrlObj != null)
        {
            m_UIAccessor = uiCtrlObj.GetComponent<LoginUIAccessor>();
        }
        
        InitUI();
        InitUIData();

        // Each handler added here has a matching removal in DestroyMenuProc. Without it, the
        // global event singleton would keep holding delegates to this destroyed menu.
        GUIGlobalEvent.Instance().OnRefreshServerList += RefreshServerList;
        GUIGlobalEvent.Instance().OnAcquireActiveCode += OnAcquireActiveCode;
        GUIGlobalEvent.Instance().OnVerifyActiveCodeRst += OnVerifyActiveCodeRst;
        GUIGlobalEvent.Instance().OnSetInputData += InputUI_OnSetInputData;
        GUIGlobalEvent.Instance().OnTencentLoginSuccessDelegate += OnTencentLoginSuccess;
        GUIGlobalEvent.Instance().OnTencentLoginOutDelegate += OnTencentLoginOut;
        GUIGlobalEvent.Instance().OnTencentUserInfoDelegate += OnTencentUserInfo;
        GUIGlobalEvent.Instance().OnShowRegisterUI += ShowRegisterUI;
      	GUIGlobalEvent.Instance().OnAlterAccountFailure += AlterAccountFailure;
        GUIGlobalEvent.Instance().OnLoginUIHideKoreaDelegate += OnHideKoreaLoginUI;
        RefreshVerLabel();

        // Auto login goes through EnterGameOnClick, so the maintenance guard still applies.
        // _isMaintaining stays false until a selected server's flag sets it.
        GameStateLogin gameStateLogin = GameDirector.Instance().GetGameState(EGameState.Login) as GameStateLogin;
        if (gameStateLogin != null && gameStateLogin.AutoLogin)
        {
            EnterGameOnClick();
        }
        
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Korean)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the terms panel is shown unless
            // the stored value is exactly 1. In that case its OK button triggers OnKoreaAutoLogin;
            // otherwise OnKoreaAutoLogin runs directly.
            int value = PlayerPrefs.GetInt("ShowAndConfirm");
            if (value != 1)
            {
                GUIHelper.ShowActive(m_UIAccessor.ClauseUI.transform, true);
                ClauseDataUI cdUI = m_UIAccessor.ClauseUI.GetComponent<ClauseDataUI>();
                if (cdUI != null)
                {
                    cdUI.OnOkayDelegate = OnKoreaAutoLogin;
                }
            }
            else
            {
                OnKoreaAutoLogin();
            }
        }
	}

	protected override void DestroyMenuProc()
	{
        curCount = 0;
        GUIGlobalEvent.Instance().OnRefreshServerList -= RefreshServerList;
        GUIGlobalEvent.Instance().OnAcquireActiveCode -= OnAcquireActiveCode;
        GUIGlobalEvent.Instance().OnVerifyActiveCodeRst -= OnVerifyActiveCodeRst;
        GUIGlobalEvent.Instance().OnSetInputData -= InputUI_OnSetInputData;
        GUIGlobalEvent.Instance().OnTencentLoginSuccessDelegate -= OnTencentLoginSuccess;
        GUIGlobalEvent.Instance().OnTencentLoginOutDelegate -= OnTencentLoginOut;
        GUIGlobalEvent.Instance().OnTencentUserInfoDelegate -= OnTencentUserInfo;
        GUIGlobalEvent.Instance().OnShowRegisterUI -= ShowRegisterUI;
      	GUIGlobalEvent.Instance().OnAlterAccountFailure -= AlterAccountFailure;
        GUIGlobalEvent.Instance().OnLoginUIHideKoreaDelegate -= OnHideKoreaLoginUI;

        base.DestroyMenuProc();
        
        // Cancels the two time-span checks held by TimeCoolDown when the menu is destroyed.
        TimeCoolDown.cancelCheckTimeSpan(TimeCoolDown.ETimeSpanCheckType.GUEST_LOGIN_IOS);
        TimeCoolDown.cancelCheckTimeSpan(TimeCoolDown.ETimeSpanCheckType.GAMECENTER_LOGIN_IOS);
	}

    /// <summary>
    /// Sets the starting layout: only the enter-game panel and the server entrance are visible. The
    /// input, register, server, verify and region-specific parts stay hidden until events or clicks
    /// open them.
    /// </summary>
    private void InitUI()
    {
        GUIHelper.ShowActive(m_UIAccessor.ClauseUI.transform, false);
        GUIHelper.HideTransform(m_UIAccessor.korea_google_onestoreTs);
        GUIHelper.HideTransform(m_UIAccessor.korea_nstoreTs);
        GUIHelper.HideTransform(m_UIAccessor.korea_kakao);
        GUIHelper.ShowActive(m_UIAccessor.InputUI.transform, false);
        GUIHelper.ShowActive(m_UIAccessor.EnterGameUI.transform, true);
        GUIHelper.ShowActive(m_UIAccessor.ServersUI.transform, false);
        GUIHelper.ShowActive(m_UIAccessor.VerifyUI.transform, false);
        GUIHelper.ShowActive(m_UIAccessor.RegisterUI.transform, false);
        GUIHelper.ShowActive(m_UIAccessor.TencentUI.transform, false);
        GUIHelper.ShowActive(m_UIAccessor.ServersEntranceUI.transform, true);
        GUIHelper.ShowActive(m_UIAccessor.Thailand_FB.transform, false);
        GUIHelper.ShowActive(m_UIAccessor.enterGameLogout.transform, false);
    }

    void OnTencentLoginSuccess()
    {
    }

    void OnTencentLoginOut()
    {
    }
    
    void OnTencentUserInfo(string nickName)
    {
        // Null and empty names both clear the label.
        if (string.IsNullOrEmpty(nickName))
        {
            m_UIAccessor.nickNameLabel.text = string.Empty;
        }
        else
        {
            m_UIAccessor.nickNameLabel.text = nickName;
        }
    }

    private void TencentLoginoutOnClick()
    {
    }
    
    void shgLogoutCallback()
    {
    }
    
	private void InitUIData()
	{
		// Clearing the list lets RefreshServerList accept the next one.
		_serverNames = null;
		_selectIndex = 0;
	}

    /// <summary>
    /// The setter stores any index. Labels and the maintenance flag change only for an index inside
    /// the list, but the SelectServer global event fires either way. The recent-server entry is
    /// filled only while its Callback is still null, so it keeps showing the first valid selection.
    /// </summary>
    private int SelectIndex
    {
        get { return _selectIndex; }
        set
        {
            _selectIndex = value;
            if (_serverNames != null && _selectIndex >= 0 && _selectIndex < _serverNames.Length)
            {
                if (m_UIAccessor.RecentlyServer.Callback == null)
                {
                    m_UIAccessor.RecentlyServer.NameLabel.text = _serverNames[_selectIndex];
                    m_UIAccessor.RecentlyServer.index = _selectIndex;
                    m_UIAccessor.RecentlyServer.Callback = SelectSever;
                }
                m_UIAccessor.inputUI_currServer.text = _serverNames[_selectIndex];
				_isMaintaining = _maintainArray[_selectIndex];
            }
            GUIGlobalEvent.Instance().SelectServer(_selectIndex);
        }
    }

    /// <summary>
    /// Example with 23 names: count is 2 plus 1 for the remainder, giving 3 blocks. Tabs are built
    /// for i = 2 down to 0 at y = 0, -80 and -160, so the newest block sits on top, carries the new
    /// marker and starts toggled on. SetBlock then fills that last block, SelectIndex applies the
    /// supplied selection, and the last name becomes the recommended server.
    /// </summary>
    private void RefreshServerList(string[] serverNames, string[] stateArray, bool[] maintainArray, int selectIndex)
    {
        if (serverNames == null)
        {
            return;
        }

        if (_serverNames != null)
        {
            return;
        }
		
        _serverNames = serverNames;
        _stateArray = stateArray;
		_maintainArray = maintainArray;
        // Ceiling division, so a partly filled last block still gets its own tab.
        int count = serverNames.Length/maxCount;
        if (serverNames.Length%maxCount > 0)
        {
            ++count;
        }
        // The template stays hidden; only its clones are shown.
        m_UIAccessor.blockTemplate.gameObject.SetActive(false);
        for (int i = count - 1; i >= 0; --i)
        {
            GameObject obj = Instantiate(m_UIAccessor.blockTemplate.gameObject) as GameObject;
            obj.SetActive(true);
            obj.transform.parent = m_UIAccessor.blockParent.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localPosition = new Vector3(0, -80*(count - 1 - i), 0);

            LoginUIScrollItem tmpScriptUI = obj.GetComponent<LoginUIScrollItem>();
            if (tmpScriptUI != null)
            {
                tmpScriptUI.iGroupIndex = i;
                tmpScriptUI.IsNewSprite.enabled = i == count - 1;
                // A string-table format filled with the block's one-based first and last numbers,
                // e.g. 11 and 20 for i = 1. The last block shows its full range even when it holds
                // fewer servers.
                tmpScriptUI.NameLabel.text = string.Format(GUIHelper.ParseStringTable(1050516), i*maxCount + 1, (i + 1)*maxCount);
                tmpScriptUI.Callback = SelectBlock;
            }
            if (i == count - 1)
            {
                UIToggle tmpToggle = obj.GetComponent<UIToggle>();
                if (tmpToggle != null)
                {
                    tmpToggle.value = true;
                }
            }
        }

        SetBlock(serverNames, stateArray, count - 1);

        SelectIndex = selectIndex;

        m_UIAccessor.RecommondServer.NameLabel.text = serverNames[serverNames.Length - 1];
        m_UIAccessor.RecommondServer.index = serverNames.Length - 1;
        m_UIAccessor.RecommondServer.Callback = SelectSever;
    }

    private void SelectBlock(int iGroupIndex)
    {
        if (_serverNames != null)
        {
            SetBlock(_serverNames, _stateArray, iGroupIndex);
        }
    }
    
    /// <summary>
    /// Shared click path for the recommended, recent and list entries: it updates the selection,
    /// repaints the list backgrounds, then closes the server panel.
    /// </summary>
    private void SelectSever(int index)
    {
        SelectIndex = index;
        SetSelectSever(index);

        GUIHelper.ShowActive(m_UIAccessor.ServersUI.transform, false);
    }

    private void SetSelectSever(int index)
    {
        // Only active items are repainted. The one whose index equals the selection gets the
        // highlighted background, and the rest get the plain one.
        for (int i = 0; i < m_UIAccessor.basicItems.Count; ++i)
        {
            if (m_UIAccessor.basicItems[i].gameObject.activeSelf)
            {
                LoginUIBasicItem _script = m_UIAccessor.basicItems[i];
                _script.bgSprite.spriteName = index == _script.index ? "fanhuidiex" : "fanhuidi";
            }
        }
    }

    /// <summary>
    /// Example: index 2 gives startIndex 20, endIndex 30 and a range label ending "21-30". Every
    /// pooled item is hidden, then i runs from 29 down to 20, skipping indexes past the array. Each
    /// remaining server claims the first inactive item, so with 23 servers items 0, 1 and 2 show
    /// servers 22, 21 and 20. Servers beyond the pool size are left out.
    /// </summary>
    private void SetBlock(string[] serverNames, string[] stateArray, int index)
    {
        if(serverNames == null)
        {
            return;
        }
        
        int startIndex = index*maxCount;
        int endIndex = (index + 1)*maxCount;
        
        string rangeStr = GUIHelper.ParseStringTable(1050517) + ((startIndex + 1)).ToString() + "-" + endIndex.ToString();
        
        m_UIAccessor.serverRangeLabel.text = rangeStr;
        
        foreach(LoginUIBasicItem basicItem in m_UIAccessor.basicItems)
        {
            basicItem.gameObject.SetActive(false);
        }
        
        for(int i = endIndex - 1; i >= startIndex; --i)
        {
            if (i >= serverNames.Length || i < 0)
            {
                continue;
            }
            for (int j = 0; j < m_UIAccessor.basicItems.Count; ++j)
            {
                if (!m_UIAccessor.basicItems[j].gameObject.activeSelf)
                {
                    m_UIAccessor.basicItems[j].gameObject.SetActive(true);
                    m_UIAccessor.basicItems[j].index = i;
                    m_UIAccessor.basicItems[j].IsNewSprite.enabled = i == serverNames.Length - 1;
                    m_UIAccessor.basicItems[j].NameLabel.text = serverNames[i];
                    // A null state entry is shown as "hot".
                    m_UIAccessor.basicItems[j].StateLabel.text = (stateArray[i] == null) ? "hot" : stateArray[i];
                    m_UIAccessor.basicItems[j].Callback = SelectSever;
                    // Reads SelectIndex, so the current selection is highlighted when a block is
                    // opened.
                    m_UIAccessor.basicItems[j].bgSprite.spriteName = i == SelectIndex ? "fanhuidiex" : "fanhuidi";
                    break;
                }
            }
        }
    }

	private void VerifyBtOnClick()
	{
		string activecode = m_UIAccessor.m_VerifyCodeInput.value;

		// An empty code sends nothing. After sending, the input is cleared for the next code.
		if (activecode != string.Empty)
		{
			GUIGlobalEventHandler.Instance().VerifyBtOnClick(activecode);
			m_UIAccessor.m_VerifyCodeInput.value = string.Empty;
		}
	}
	
	private void OnAcquireActiveCode()
	{

	}
	
	private void OnVerifyActiveCodeRst(int errorCode)
	{

	}
	
	private void StartBtnOnClick()
	{
	}
	
	private void LoginBtnOnClick()
	{
		
	}

    private void SetCurServerName(string name)
    {
        m_UIAccessor.m_curseverName.text = name;
    }
    
	private void LoginButtonOnClick()
	{
        GUIGlobalEventHandler.Instance().LoginAccount(m_NameInput, m_PasswordInput);
	}
    
	private void RegistButtonOnClick()
	{
        GUIGlobalEventHandler.Instance().RegistAccount(m_NameInput, m_PasswordInput);
	}

    private void LoginOnClick()
    {
        GUIGlobalEventHandler.Instance().ShowInputUI();
    }

    private void InputUI_OnSetInputData(string name, string pwd, string url)
    {
        // Ignores its arguments and shows only the selected server's name. It indexes _serverNames
        // directly, so a list must have arrived first.
        m_UIAccessor.inputUI_currServer.text = _serverNames[_selectIndex];
    }
    
    private void InputUI_LoginOnClick()
    {
		if (_isMaintaining)
		{
			Helper.showOpMsgWithOK(1000025, null);
			return;
		}
        string user = m_UIAccessor.inputUI_User.value;
        string pwd = m_UIAccessor.inputUI_Pwd.value;
        GUIGlobalEventHandler.Instance().StartBtnOnClick(user, pwd);
    }
    
    private void InputUI_RegisterOnClick()
    {
        GUIGlobalEventHandler.Instance().RegisterAccountRet(LOGINUISTATE.REGISTER);
    }
    
    private void InputUI_GUESTOnClick()
    {
        GUIGlobalEventHandler.Instance().RegisterAccountRet(LOGINUISTATE.GUEST);
    }
    
	/// <summary>
	/// Swaps the input panel for the register form. The form is pre-filled with the given username,
	/// its password fields are emptied, and the original pair is kept for comparison on submit.
	/// </summary>
	private void ShowRegisterUI(string username,string Password)
	{
		GUIHelper.ShowActive(m_UIAccessor.InputUI.transform,false);
		GUIHelper.ShowActive(m_UIAccessor.RegisterUI.transform,true);

		RegisterReset();

		m_UIAccessor.register_User.value = username;

		m_UIAccessor.register_Pwd.value = string.Empty;
		m_UIAccessor.register_RePwd.value = string.Empty;

		RegisterUSer = username;
		RegisterPwd = Password;
	}

    private void InputUIReset()
    {
        m_UIAccessor.inputUI_User.value = string.Empty;
        m_UIAccessor.inputUI_Pwd.value = string.Empty;
    }

    /// <summary>
    /// Also called from InitMenuProc for auto login.
    /// </summary>
    void EnterGameOnClick()
    {
		if (_isMaintaining)
		{
			Helper.showOpMsgWithOK(1000025, null);
			return;
		}
		GUIGlobalEventHandler.Instance().SDKEnterGame();
    }

    void OnHideKoreaLoginUI()
    {
        GUIHelper.HideTransform(m_UIAccessor.korea_google_onestoreTs);
        GUIHelper.HideTransform(m_UIAccessor.korea_nstoreTs);
        GUIHelper.HideTransform(m_UIAccessor.korea_kakao);
    }

    private void GoogleLoginOnClick()
    {
    }
    
    void FBLoginOnClick()
    {
    }

    void NStoreLoginOnClick()
    {

    }

    void KakaoLoginOnClick()
    {

    }

    void GuestLoginOnClick()
    {
    }
    
    void QQEnterGameOnClick()
    {
    }
    
    void WxEnterGameOnClick()
    {
    }

    void ServersUI_SelectOnClick(GameObject go)
    {
        int index;
        if (int.TryParse(go.name, out index))
        {
        }
    }

    void ServersUI_CloseOnClick()
    {
        GUIHelper.ShowActive(m_UIAccessor.ServersUI.transform, false);
    }
    
    void ServerUI_ScreenOnClick()
    {
        GUIHelper.ShowActive(m_UIAccessor.ServersUI.transform, false);
    }

    void RegisterUI_BackOnClick()
    {
        RegisterReset();
        GUIHelper.ShowActive(m_UIAccessor.RegisterUI.transform,false);
        GUIHelper.ShowActive(m_UIAccessor.InputUI.transform,true);
    }

    /// <summary>
    /// Empties all three fields, hides their tags and clears their messages.
    /// </summary>
    private void RegisterReset()
    {
        m_UIAccessor.register_User.value = string.Empty;
        m_UIAccessor.register_Pwd.value = string.Empty;
        m_UIAccessor.register_RePwd.value = string.Empty;
        m_UIAccessor.register_User_Tag.enabled = false;
        m_UIAccessor.register_Pwd_Tag.enabled = false;
        m_UIAccessor.register_RePwd_Tag.enabled = false;
        m_UIAccessor.register_User_Des.text = string.Empty;
        m_UIAccessor.register_Pwd_Des.text = string.Empty;
        m_UIAccessor.register_RePwd_Des.text = string.Empty;
    }
    
    /// <summary>
    /// Each press re-checks all three fields and marks each with the error or check sprite and a
    /// message. A request is sent only when all three pass. If the typed username or password
    /// differs from the pair stored by ShowRegisterUI, AlterAccountRet gets both old and new
    /// values; otherwise the stored pair is used to log in.
    /// </summary>
    void RegisterUI_LoginOnClick()
    {
		if (_isMaintaining)
		{
			Helper.showOpMsgWithOK(1000025, null);
			return;
		}
        m_UIAccessor.register_User_Tag.enabled = true;
        m_UIAccessor.register_Pwd_Tag.enabled = true;
        m_UIAccessor.register_RePwd_Tag.enabled = true;
        bool userFlag = false;
        bool pwdFlag = false;
        bool rePwdFlag = false;

		if (m_UIAccessor.register_User.value == string.Empty)
		{
			m_UIAccessor.register_User_Tag.spriteName = "CUOWU";
			m_UIAccessor.register_User_Des.text = GUIHelper.ParseStringTable(1050518);
		}
		else
		{
			try
			{
				// The pattern is unanchored, so IsMatch succeeds whenever a word character appears
				// anywhere in the value.
				Regex regex = new Regex(@"\w+([-+.]\w+)*");
				bool userPattern = regex.IsMatch(m_UIAccessor.register_User.value);
				if (!userPattern)
				{
					m_UIAccessor.register_User_Tag.spriteName = "CUOWU";
					m_UIAccessor.register_User_Des.text = GUIHelper.ParseStringTable(1050519);
				}
				else
				{
					userFlag = true;
					m_UIAccessor.register_User_Tag.spriteName = "gou";
					m_UIAccessor.register_User_Des.text = string.Empty;
				}
			}
			catch (Exception _e)
			{
				if ( Logger.ms_bEnabled )
				{
					Logger.LogException(_e);
				}
			}
		}


        // Both password fields report independently. For example, "abc" with an empty confirmation
        // marks the first as mismatched and the second as empty.
        if (m_UIAccessor.register_Pwd.value == string.Empty)
        {
            m_UIAccessor.register_Pwd_Tag.spriteName = "CUOWU";
            m_UIAccessor.register_Pwd_Des.text = GUIHelper.ParseStringTable(1050520);
        }
        else if (m_UIAccessor.register_Pwd.value != m_UIAccessor.register_RePwd.value)
        {
            m_UIAccessor.register_Pwd_Tag.spriteName = "CUOWU";
            m_UIAccessor.register_Pwd_Des.text = GUIHelper.ParseStringTable(1050521);
        }
        else
        {
            pwdFlag = true;
            m_UIAccessor.register_Pwd_Tag.spriteName = "gou";
            m_UIAccessor.register_Pwd_Des.text = string.Empty;
        }
        
        if (m_UIAccessor.register_RePwd.value == string.Empty)
        {
            m_UIAccessor.register_RePwd_Tag.spriteName = "CUOWU";
            m_UIAccessor.register_RePwd_Des.text = GUIHelper.ParseStringTable(1050520);
        }
        else if (m_UIAccessor.register_Pwd.value != m_UIAccessor.register_RePwd.value)
        {
            m_UIAccessor.register_RePwd_Tag.spriteName = "CUOWU";
            m_UIAccessor.register_RePwd_Des.text = GUIHelper.ParseStringTable(1050521);
        }
        else
        {
            rePwdFlag = true;
            m_UIAccessor.register_RePwd_Tag.spriteName = "gou";
            m_UIAccessor.register_RePwd_Des.text = string.Empty;
        }

		if (userFlag && pwdFlag && rePwdFlag)
        {
            Debug.LogWarning( "向服务器发送注册请求" );

			if ( m_UIAccessor.register_User.value != RegisterUSer || m_UIAccessor.register_Pwd.value != RegisterPwd )
			{
				GUIGlobalEventHandler.Instance().AlterAccountRet(true,RegisterUSer,RegisterPwd,m_UIAccessor.register_User.value,m_UIAccessor.register_Pwd.value);
			}
			else 
			{
				GUIGlobalEventHandler.Instance().LoginAccount(RegisterUSer, RegisterPwd);
			}
        }
		
	}

	/// <summary>
	/// Acts only when ShowRegisterUI stored a non-empty username: it resets the form and puts that
	/// username back.
	/// </summary>
	private void AlterAccountFailure()
	{
		if (!string.IsNullOrEmpty(RegisterUSer))
		{
			RegisterReset();
			m_UIAccessor.register_User.value = RegisterUSer;
		}
	}
    
    private void UserNameCallback()
    {
        try
        {
            // Shows the check sprite when the username matches an address-shaped pattern.
            // Otherwise it shows the error sprite and a string-table message.
            Regex regex = new Regex(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w)*");
            bool userPattern = regex.IsMatch(m_UIAccessor.register_User.value);
            m_UIAccessor.register_User_Tag.enabled = true;
            m_UIAccessor.register_User_Tag.spriteName = userPattern ? "gou" : "CUOWU" ;
            m_UIAccessor.register_User_Des.text = userPattern ? string.Empty : GUIHelper.ParseStringTable(1050522);
        }
        catch (Exception _e)
        {
            if ( Logger.ms_bEnabled )
            {
                Logger.LogException(_e);
            }
        }
    }
    
    private void PasswordWordCallback()
    {

    }
    
    private void RePasswordCallback()
    {

    }

    private void ServersEntranceOnClick()
    {
        GUIHelper.ShowActive(m_UIAccessor.ServersUI.transform, true);
    }

    void RefreshVerLabel()
    {
        // The label is left unchanged when no version is stored.
        if (PlayerPrefs.HasKey(E_LOCAL_DATA.ver.ToString()))
        {
            m_UIAccessor.verLabel.text = "ver:" + PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString()).ToString();
        }
    }
    
    /// <summary>
    /// The tenth tap switches Logger on for the rest of the session.
    /// </summary>
    private void caidanOnClick()
    {
        ++curCount;
        if (curCount == maxCount)
        {
            Logger.ms_bEnabled = true;

            if ( Logger.ms_bEnabled )
            {
                Logger.Log( "Open Logger!!", null );
            }
        }
    }

    /// <summary>
    /// The tenth tap sets Defines.CHEAT_SHOW.
    /// </summary>
    private void opengmOnClick()
    {
        ++curgmCount;
        if (curgmCount == maxgmCount)
        {
            Defines.CHEAT_SHOW = true;

            if (Logger.ms_bEnabled)
            {
                Logger.Log("Open GM!!", null);
            }
        }
    }

    void OnKoreaAutoLogin()
    {
    }
}
