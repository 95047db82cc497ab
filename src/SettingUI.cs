/*
 * Runs the game settings menu: six on/off switches for sound, music, voice, art quality, showing
 * players and UI animation, plus tabs that swap panels, a feedback box, a rating tab and account
 * controls. InitMenuProc gets the SettingUIAccessor, wires the switch callbacks through InitEvent,
 * picks the visible tabs from world config values and player state, lines them up and hooks them
 * to RadioBtEvent. Each switch keeps a bool field that is mirrored to its slider value and thumb
 * sprite. Clicks and drags change that field and send the new value through GUIGlobalEventHandler,
 * while GUIGlobalEvent notifications update it without sending anything back.
 */
using System;
using UnityEngine;


public class SettingUI : UILogicBase<SettingUI>
{
	private SettingUIAccessor m_accessor;

	/// <summary>
	/// Switch states, true meaning on, shown as slider value 1 versus 0. They stay false until a
	/// GUIGlobalEvent notification or a user action sets them.
	/// </summary>
	private bool _soundState = false;
	private bool _musicState = false;
	private bool _voiceState = false;
	private bool _artQualityState = false;
	private bool _showPlayerState = false;
    private bool _uiAnimationState = false;
	private UISprite[] _radioSprites = new UISprite[4];

	private URLType urlType;
	
	static Action btm;

	/// <summary>
	/// Horizontal spacing, in local units, between neighbouring visible tabs in InitMenuProc's
	/// layout.
	/// </summary>
	private const float toggleIntervale = 130;	

	public SettingUI ()
	{
	}
	#region 菜单生命周期

	/// <summary>
	/// Runs the set-up steps in order: hide or show tabs from server config (initBindUI has the
	/// last word on tab 2), lay out the visible tabs, then hook only the visible ones to
	/// RadioBtEvent.
	/// </summary>
	protected override void InitMenuProc ()
	{
		base.InitMenuProc ();

		// Only the accessor work depends on the control object; the global event subscriptions at
		// the end run either way.
		if (uiCtrlObj != null) {
			m_accessor = uiCtrlObj.GetComponent<SettingUIAccessor> ();
			InitEvent ();
            
			// Tab 2 is shown when config 297 is non-zero, unless initBindUI below decides it. The
			// result is not null-checked, so a missing entry throws here.
			uint ShowRegist = WorldParConfigManager.Instance().getParConfig(297).parValue;
			if (ShowRegist == 0)
			{
				m_accessor.toggles[2].gameObject.SetActive(false);
			}
			else
			{
				m_accessor.toggles[2].gameObject.SetActive(true);
			}

			// Tab 3 follows config 320 the same way: zero hides it and any other value shows it.
			uint ShowArchievement = WorldParConfigManager.Instance().getParConfig(320).parValue;
			if (ShowArchievement == 0)
			{
				m_accessor.toggles[3].gameObject.SetActive(false);
			}
			else
			{
				m_accessor.toggles[3].gameObject.SetActive(true);
			}

			//评价相关
			if (m_accessor != null &&m_accessor.toggles.Length>4 && m_accessor.toggles[4]!= null)
			{
				bool isOpen=true;

				//是否开启评价
				WorldParConfig openEvaluation = WorldParConfigManager.Instance().getParConfig(334);
				if (openEvaluation == null || openEvaluation.parValue == 0)
				{
					isOpen = false;
				}

				//是否达到等级要求
				WorldParConfig needLv = WorldParConfigManager.Instance().getParConfig(335);
				if (needLv == null || needLv.parValue > MyPlayerInfo.Instance().Level)
				{
					isOpen = false;
				}

				//开启评价toggle(此时玩家还没评价)
				if (MyPlayerInfo.Instance().IsEvaluation == false && isOpen)
				{
					m_accessor.toggles[4].gameObject.SetActive(true);
				}
				else
				{
					m_accessor.toggles[4].gameObject.SetActive(false);
				}
			}
			// Must stay before the layout loop; if it ran later, a tab it hides or shows would
			// keep a stale position and callback.
			initBindUI();
	
			if (m_accessor != null &&m_accessor.toggles!=null)
			{
				// Visible tabs are packed from x = 0 in steps of toggleIntervale, skipping hidden
				// ones: if tabs 0, 1 and 3 are visible they land at 0, 130 and 260. Hidden tabs
				// keep their old positions.
				int index = 0;
				for (int i = 0; i < m_accessor.toggles.Length; ++i)
				{
					if (m_accessor.toggles[i].gameObject.activeSelf)
					{
						m_accessor.toggles[i].transform.localPosition = new Vector3(toggleIntervale * index, 0, 0);
						index++;
					}
				}
			}

			if (m_accessor != null && m_accessor.toggles != null)
			{
				for (int indx = 0; indx < m_accessor.toggles.Length; indx++)
				{

					if (!m_accessor.toggles[indx].gameObject.activeSelf) continue;
				
			
					m_accessor.toggles[indx].callback = RadioBtEvent;
					
				}
			}
		}

		// Each of these six subscriptions is paired with a removal in DestroyMenuProc; without it,
		// the global instance would keep calling this menu after it is gone.
		GUIGlobalEvent.Instance ().OnSoundToggleDelegate += SettingUI_OnSoundToggleDelegate;
		GUIGlobalEvent.Instance ().OnMusicToggleDelegate += SettingUI_OnMusicToggleDelegate;
		GUIGlobalEvent.Instance ().OnVoiceToggleDelegate += SettingUI_OnVoiceToggleDelegate;
		GUIGlobalEvent.Instance ().OnArtQualityToggleDelegate += SettingUI_OnArtQualityToggleDelegate;
		GUIGlobalEvent.Instance ().OnShowPlayerToggleDelegate += SettingUI_OnShowPlayerToggleDelegate;
        GUIGlobalEvent.Instance().OnUIAnimationToggleDelegate += SettingUI_OnUIAnimationToggleDelegate;
        
	}

	protected override void DestroyMenuProc() 
	{
		GUIGlobalEvent.Instance ().OnSoundToggleDelegate -= SettingUI_OnSoundToggleDelegate;
		GUIGlobalEvent.Instance ().OnMusicToggleDelegate -= SettingUI_OnMusicToggleDelegate;
		GUIGlobalEvent.Instance ().OnVoiceToggleDelegate -= SettingUI_OnVoiceToggleDelegate;
		GUIGlobalEvent.Instance ().OnArtQualityToggleDelegate -= SettingUI_OnArtQualityToggleDelegate;
		GUIGlobalEvent.Instance ().OnShowPlayerToggleDelegate -= SettingUI_OnShowPlayerToggleDelegate;
        GUIGlobalEvent.Instance().OnUIAnimationToggleDelegate -= SettingUI_OnUIAnimationToggleDelegate;
	}

	/// <summary>
	/// t1 maps to the music panel, t2 to quality, t3 to the push panel and t4 to the exit panel.
	/// The rating panel is optional; when it exists, choosing t5 shows it and refreshes its text
	/// and tip each time.
	/// </summary>
	private void RadioBtEvent(TogglePlus.EToggle type)
	{
		m_accessor.MusicTransform.SetActive(type == TogglePlus.EToggle.t1);
		m_accessor.QualityTranform.SetActive(type == TogglePlus.EToggle.t2);
		m_accessor.ExitTransform.SetActive(type == TogglePlus.EToggle.t4);
		m_accessor.PushTransform.SetActive(type == TogglePlus.EToggle.t3);

		if (m_accessor.EvaluationTrans != null)
		{
			if (type == TogglePlus.EToggle.t5)
			{
				m_accessor.EvaluationTrans.SetActive(true);
				SetEvaluationText();
                SetEvaluationTip();
				
			}
			else
			{
				m_accessor.EvaluationTrans.SetActive(false);
			}
		}
	}

    private void SetEvaluationTip()
    {
        if (m_accessor != null && m_accessor.EvalautionTip != null)
        {
            m_accessor.EvalautionTip.enabled = false;
        }
    }

	/// <summary>
	/// Fills the label from share info entry 16; a missing entry sets it to an empty string, while
	/// a missing text object or UILabel leaves it unchanged.
	/// </summary>
	private void SetEvaluationText()
	{
		if (m_accessor.EvaluationText == null)
		{
			return;
		}

		UILabel uiLabel = m_accessor.EvaluationText.GetComponent<UILabel>();
		if ( uiLabel == null)
		{
			return;
		}
		ShareInfoConfig shareInfoConfig = ShareInfoConfigManager.Instance ().GetSharenInfoConfigFromCSV(16);
		
		string EvaluationStr = string.Empty;
		if (shareInfoConfig != null)
		{
			EvaluationStr = shareInfoConfig.ShareInfo;
		}
		uiLabel.text = EvaluationStr;
    }

	private void Archievement()
	{
	}

	protected override GUIMenuConfig.E_UINameType MyMenuType {
		get {
			return GUIMenuConfig.E_UINameType.MenuSetting;
		}
	}

	protected override bool GameCameraMark { 
		get {
			return true;
		}
	}
	#endregion

	public void SubmitOnClick()
	{
		// Empty input sends nothing; after a send the field is cleared, so a second click does not
		// resend the same text.
		if (m_accessor == null || m_accessor.Input.value == string.Empty)
		{
			return;
		}

        GUIGlobalEventHandler.Instance().RequestSubmitSuggestion(m_accessor.Input.value);

		m_accessor.Input.value = string.Empty;
	}

	public void ReturnSelectRoleOnClick()
	{
		// Marks the return request in the handler before asking the server to go back to role
		// selection.
		GUIGlobalEventHandler.Instance().SetRequestReturnRoleUI();
		NetworkProxy.SendReturnToRoleSelect();
	}

	private void CloseChatOnClick()
	{
		m_accessor.PushTransform.SetActive(false);
	}

	private void CloseOnClick()
	{
		SettingManager.Instance().OnExit();

	}

	private void InitEvent()
	{
		// Assigns rather than adds each callback, replacing any handler already set. All six event
		// objects must be assigned in the accessor.
		if (m_accessor == null)
			return;

		m_accessor.soundEvent.Me_Click = sound_Me_Click;
		m_accessor.musicEvent.Me_Click = music_Me_Click;
		m_accessor.voiceEvent.Me_Click = voice_Me_Click;
		m_accessor.qualityEvent.Me_Click = quality_Me_Click;
		m_accessor.showPlayerEvent.Me_Click = showPlayer_Me_Click;
		m_accessor.uiAnimationEvent.Me_Click = uiAnimation_Me_Click;

		m_accessor.soundEvent.Me_OnDragEnd = sound_Me_DragEnd;
		m_accessor.musicEvent.Me_OnDragEnd = music_Me_DragEnd;
		m_accessor.voiceEvent.Me_OnDragEnd = voice_Me_DragEnd;
		m_accessor.qualityEvent.Me_OnDragEnd = quality_Me_DragEnd;
		m_accessor.showPlayerEvent.Me_OnDragEnd = showPlayer_Me_DragEnd;
		m_accessor.uiAnimationEvent.Me_OnDragEnd = uiAnimation_Me_DragEnd;


		m_accessor.soundEvent.Me_OnDragIng = sound_Me_DragIng;
		m_accessor.musicEvent.Me_OnDragIng = music_Me_DragIng;
		m_accessor.voiceEvent.Me_OnDragIng = voice_Me_DragIng;
		m_accessor.qualityEvent.Me_OnDragIng = quality_Me_DragIng;
		m_accessor.showPlayerEvent.Me_OnDragIng = showPlayer_Me_DragIng;
        m_accessor.uiAnimationEvent.Me_OnDragIng = uiAnimation_Me_DragIng;
	}

	#region 对toggle触发的回调值用来设置按钮（显示开关按键）
	/// <summary>
	/// Each click handler flips its state through the matching toggle delegate, which also moves
	/// the slider and swaps the thumb, and only then sends the new value. Example: with _soundState
	/// false, a click sets it true and the slider to 1, then requests sound on.
	/// </summary>
	protected void sound_Me_Click()
	{
        SettingUI_OnSoundToggleDelegate(!_soundState);
        GUIGlobalEventHandler.Instance().SetRequestSetSound(_soundState);
	}

	protected void music_Me_Click()
	{
		SettingUI_OnMusicToggleDelegate(!_musicState);

		GUIGlobalEventHandler.Instance().SetRequestSetMusic(_musicState);
	}

	protected void voice_Me_Click()
	{
		SettingUI_OnVoiceToggleDelegate(!_voiceState);
		GUIGlobalEventHandler.Instance().SetRequestSetVoice(_voiceState);
	}

	protected void quality_Me_Click()
	{
		SettingUI_OnArtQualityToggleDelegate(!_artQualityState);
		GUIGlobalEventHandler.Instance().SetRequestSetQuality(_artQualityState);
	}

	protected void showPlayer_Me_Click()
	{
		SettingUI_OnShowPlayerToggleDelegate(!_showPlayerState);
		GUIGlobalEventHandler.Instance().SetRequestShowPlayer(_showPlayerState);
	}

    protected void uiAnimation_Me_Click()
    {
        SettingUI_OnUIAnimationToggleDelegate(!_uiAnimationState);
        GUIGlobalEventHandler.Instance().SetUIAnimationState(_uiAnimationState);
    }
	#endregion

	#region 拖动条事件
	/// <summary>
	/// On release after a drag, only a slider value of exactly 1 counts as on, so 0.99 counts as
	/// off. The request is sent and the field updated only when that differs from the current
	/// state, so a drag that ends where it began sends nothing.
	/// </summary>
	protected void sound_Me_DragEnd()
	{
		bool detalState = m_accessor.soundSlider.value == 1f ? true : false;
        if (_soundState != detalState)
        {
            GUIGlobalEventHandler.Instance().SetRequestSetSound(detalState);
            _soundState = detalState;
        }
	}

	protected void music_Me_DragEnd()
	{
		bool detalState = m_accessor.musicSlider.value == 1f ? true : false; 
        if (_musicState != detalState)
        {
                GUIGlobalEventHandler.Instance().SetRequestSetMusic(detalState);
                _musicState = detalState;
        }
	}

	protected void voice_Me_DragEnd()
	{
		bool detalState = m_accessor.voiceSlider.value == 1f ? true : false;
        if (_voiceState != detalState)
        {
             GUIGlobalEventHandler.Instance().SetRequestSetVoice(detalState);
             _voiceState = detalState;
        }
	}

	protected void quality_Me_DragEnd()
	{
		bool detalState = m_accessor.qualitySlider.value == 1f ? true : false;
        if (_artQualityState != detalState)
        {
		        GUIGlobalEventHandler.Instance().SetRequestSetQuality(detalState);
                _artQualityState = detalState;
        }
	}

	protected void showPlayer_Me_DragEnd()
	{
		bool detalState = m_accessor.showPlayerSlider.value == 1f ? true : false;
        if (_showPlayerState != detalState)
        {
	        	GUIGlobalEventHandler.Instance().SetRequestShowPlayer(detalState);
                _showPlayerState = detalState;
        }
	}

	protected void uiAnimation_Me_DragEnd()
	{
	    bool detalState = m_accessor.uiAnimationSlider.value == 1f ? true : false;
	    if (_uiAnimationState != detalState)
	    {
	        GUIGlobalEventHandler.Instance().SetUIAnimationState(detalState);
	        _uiAnimationState = detalState;
	    }
	}

	/// <summary>
	/// While dragging, the thumb sprite uses the same exactly-1 test, so the on sprite shows only
	/// at the slider's maximum.
	/// </summary>
	private void sound_Me_DragIng()
	{
		m_accessor.soundSliderThumb.spriteName = m_accessor.soundSlider.value == 1f ? "youbian" : "zuobian";
	}
	
	private void music_Me_DragIng()
	{
		m_accessor.musicSliderThumb.spriteName = m_accessor.musicSlider.value == 1f ? "youbian" : "zuobian"; 
	}
	
	private void voice_Me_DragIng()
	{
		m_accessor.voiceSliderThumb.spriteName = m_accessor.voiceSlider.value == 1f ? "youbian" : "zuobian";
	}
	
	private void quality_Me_DragIng()
	{
		m_accessor.qualitySliderThumb.spriteName = m_accessor.qualitySlider.value == 1f ? "youbian" : "zuobian";
	}
	
	private void showPlayer_Me_DragIng()
	{
		m_accessor.showPlayerSliderThumb.spriteName = m_accessor.showPlayerSlider.value == 1f ? "youbian" : "zuobian";
	}

	private void uiAnimation_Me_DragIng()
	{
	    m_accessor.uiAnimationSliderThumb.spriteName = m_accessor.uiAnimationSlider.value == 1f ? "youbian" : "zuobian";
	}
	#endregion

	#region 点击消息事件
	/// <summary>
	/// Sets field, slider value and thumb sprite together. GUIGlobalEvent notifications and the
	/// click handlers both call it; it sends no request, so a notification is not echoed back.
	/// </summary>
	private void SettingUI_OnSoundToggleDelegate(bool on)
	{
		_soundState = on;
		m_accessor.soundSlider.value = _soundState ? 1f : 0f;
		m_accessor.soundSliderThumb.spriteName = _soundState ? "youbian" : "zuobian";
	}

	private void SettingUI_OnMusicToggleDelegate(bool on)
	{
		_musicState = on;
		m_accessor.musicSlider.value = _musicState ? 1f : 0f;
		m_accessor.musicSliderThumb.spriteName = _musicState ? "youbian" : "zuobian";
	}

	private void SettingUI_OnVoiceToggleDelegate(bool on)
	{
		_voiceState = on;
		m_accessor.voiceSlider.value = _voiceState ? 1f : 0f;
		m_accessor.voiceSliderThumb.spriteName = _voiceState ? "youbian" : "zuobian";
	}

	private void SettingUI_OnArtQualityToggleDelegate(bool on)
	{
		_artQualityState = on;
		m_accessor.qualitySlider.value = _artQualityState ? 1f : 0f;
		m_accessor.qualitySliderThumb.spriteName = _artQualityState ? "youbian" : "zuobian";
	}

	private void SettingUI_OnShowPlayerToggleDelegate(bool on)
	{
		_showPlayerState = on;
		m_accessor.showPlayerSlider.value = _showPlayerState ? 1f : 0f;
		m_accessor.showPlayerSliderThumb.spriteName = _showPlayerState ? "youbian" : "zuobian";
	}

	private void SettingUI_OnUIAnimationToggleDelegate(bool on)
	{
	    _uiAnimationState = on;
        m_accessor.uiAnimationSlider.value = _uiAnimationState ? 1f : 0f;
        m_accessor.uiAnimationSliderThumb.spriteName = _uiAnimationState ? "youbian" : "zuobian";
	}

	#endregion

	private void EvaluationOnClick()
	{
		// Once the player has rated, later clicks do nothing. The flag is set before the request
		// goes out, so a quick second click cannot send another.
		if (MyPlayerInfo.Instance().IsEvaluation)
		{
			return;
		}

		MyPlayerInfo.Instance().IsEvaluation = true;

		NetworkProxy.Send5StarReq();

		// The main UI's settings tip is hidden only when the main UI, its accessor and the tip all
		// exist.
		if (ComponentSingleton<MainUI>.Ins != null && ComponentSingleton<MainUI>.Ins.m_accessor != null && ComponentSingleton<MainUI>.Ins.m_accessor.m_SettingTips != null)
		{
			ComponentSingleton<MainUI>.Ins.m_accessor.m_SettingTips.enabled = false;
		}

		if (Logger.ms_bEnabled)
		{
			Logger.Log("五星评价!");
		}
	}

	private void CancelOnClick()
	{
		if (m_accessor.EvaluationTrans != null)
		{
			m_accessor.EvaluationTrans.gameObject.SetActive(false);
		}
	}
	#region 绑定帐号相应的调整
    /// <summary>
    /// Only a SHOW_BIND_TAB value of exactly 1 shows tab 2 and the exit panel, along with the
    /// account name and a guest or account label from the string table; any other value hides both.
    /// </summary>
    private void initBindUI()
    {
        WorldParConfig config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SHOW_BIND_TAB);
        if (config.parValue == 1)
        {
            m_accessor.toggles[2].gameObject.SetActive(true);
            m_accessor.ExitTransform.SetActive(true); 
            m_accessor.lb_account.text = MyPlayerInfo.Instance().Account;
            if (MyPlayerInfo.Instance().isGuest)
            {
                m_accessor.lb_loginType.text = GUIHelper.ParseStringTable(1000031);//"Guest";
            }
            else
            {
                m_accessor.lb_loginType.text = GUIHelper.ParseStringTable(1000030);//"Account";
            }
            // Bind buttons show only while binding is enabled and the account is not yet bound,
            // and each also needs its own config entry present and equal to 1; otherwise both are
            // hidden.
            if (GameInfo.ENABLE_BIND_ACCOUNT && !GameInfo.IS_ACCOUNT_BINDED)
            {
                config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ENABLE_BIND_FACEBOOK);
                m_accessor.btn_bindFacebook.gameObject.SetActive(config != null && config.parValue == 1);
                config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ENABLE_BIND_GOOGLE);
                m_accessor.btn_bindGoogle.gameObject.SetActive(config != null && config.parValue == 1);
            }
            else
            {
                m_accessor.btn_bindFacebook.gameObject.SetActive(false);
                m_accessor.btn_bindGoogle.gameObject.SetActive(false);
            }
        }
        else
        {
            m_accessor.toggles[2].gameObject.SetActive(false);
            m_accessor.ExitTransform.SetActive(false);
        }
    }

    void btn_bindFacebookOnClick()
    {
        GameDirector.Instance().Restart();
    }
    void btn_bindGoogleOnClick()
    {
        GameDirector.Instance().Restart();
    }
    /// <summary>
    /// Marks the return-to-role request before restarting the game.
    /// </summary>
    void btn_logoutOnClick()
    {
        GUIGlobalEventHandler.Instance().SetRequestReturnRoleUI();
        GameDirector.Instance().Restart();
    }

    void btn_exitOnClick()
    {
         Helper.ShowMsgWithOkAndCancelDirect(
            "退出游戏吗？",
            delegate() { },null);
      
    }

    public void BindAccount(string PlatformID, string Account, string psw, string Platform)
    {
    }
    #endregion
}
