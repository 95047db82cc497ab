/*
 * Holds the scene references LoginUI gets through GetComponent on its control object: inputs,
 * panel roots toggled by GUIHelper.ShowActive, register-form tags and messages, and the
 * server-list parts.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginUIAccessor
    : UIAccessorBase
{
    // UI Code

    public UITableEX                    m_serverListEx;
    /// <summary>
    /// Read through LoginUI's name and password properties on every access.
    /// </summary>
    public UIInput                      m_NameInput;
    public UIInput                      m_PasswordInput;
    public UILabel                      m_curseverName;
	public UIInput						m_VerifyCodeInput;
	public UILabel						m_VerifyCodeResultLabel;
	
	public GameObject					InputUI;
	public GameObject					EnterGameUI;
	public GameObject					ServersUI;
	public GameObject					VerifyUI;
	public GameObject					RegisterUI;
	public GameObject					TencentUI;
	public GameObject					ServersEntranceUI;
	
	// RegisterUI
	public UIInput						register_User;
	public UIInput						register_Pwd;
	public UIInput						register_RePwd;
	
	public UISprite						register_User_Tag;
	public UISprite						register_Pwd_Tag;
	public UISprite						register_RePwd_Tag;
	
	public UILabel						register_User_Des;
	public UILabel						register_Pwd_Des;
	public UILabel						register_RePwd_Des;
    // InputUI
    public UIInput inputUI_User;
    public UIInput inputUI_Pwd;
    public UILabel inputUI_currServer;
    // EnterGameUI
    public LoginUIBasicItem RecommondServer;
    /// <summary>
    /// Filled only on the first valid selection.
    /// </summary>
    public LoginUIBasicItem RecentlyServer;
    // ServerUI
    public List<LoginUIBasicItem> basicItems;
    /// <summary>
    /// Cloned once per block by RefreshServerList, which keeps the template itself hidden.
    /// </summary>
    public LoginUIScrollItem blockTemplate;
    public GameObject blockParent;
    public UILabel serverRangeLabel;
    // 昵称、版本
    public UILabel nickNameLabel;
    public UILabel verLabel;
    public GameObject enterGameLogout;
    // korea
    public Transform korea_google_onestoreTs;
    public Transform korea_nstoreTs;
    public Transform korea_kakao;
    // TW
    public GameObject ClauseUI;
    public Transform Thailand_FB;
    // Account Center
    public Transform btn_enterGame;
    public Transform btn_gameCenter;
    public Transform btn_gcGuest;
    public Transform btn_gcLogout;
    public UILabel lb_loginType;
}
