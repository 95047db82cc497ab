/*
 * Holds the scene references that SettingUI works through: tab toggles, the panel each tab shows,
 * a slider, thumb sprite and event relay for every switch, the feedback input and the account
 * controls. SettingUI reaches tabs 2, 3 and 4 by index and lays out visible tabs in array order.
 * On Start only the music panel is shown; the other panels and the extra exit button are hidden.
 */
using UnityEngine;

public class SettingUIAccessor : UIAccessorBase
{
	//toggle tab
	public TogglePlus[] toggles;
	public UILabel[] toggleTabs;

	public GameObject MusicTransform;
	public GameObject QualityTranform;
	public GameObject PushTransform;
	public GameObject ExitTransform;
	public GameObject EvaluationTrans;
	public GameObject EvaluationText;
    public UISprite EvalautionTip;

	public UISlider soundSlider;
	public UISprite soundSliderThumb;
	public SettingUIEventJudge soundEvent;

	public UISlider musicSlider;
	public UISprite musicSliderThumb;
	public SettingUIEventJudge musicEvent;

	public UISlider voiceSlider;
	public UISprite voiceSliderThumb;
	public SettingUIEventJudge voiceEvent;

	public UISlider qualitySlider;
	public UISprite qualitySliderThumb;
	public SettingUIEventJudge qualityEvent;

	public UISlider showPlayerSlider;
	public UISprite showPlayerSliderThumb;
	public SettingUIEventJudge showPlayerEvent;

    public UISlider uiAnimationSlider;
    public UISprite uiAnimationSliderThumb;
    public SettingUIEventJudge uiAnimationEvent;

//submit feedback
	public UIInput Input;

    public Transform btn_bindFacebook;
    public Transform btn_bindGoogle;
    public Transform btn_logout;

    public UILabel lb_loginTitle;
    public UILabel lb_accountTitle;
    public UILabel lb_loginType;
    public UILabel lb_account;
    public Transform KakaoExitBtn;





	void Start()
	{
		MusicTransform.SetActive(true);
		QualityTranform.SetActive(false);
		PushTransform.SetActive(false);
		ExitTransform.SetActive(false);
		EvaluationTrans.SetActive(false);
		PlayStartAnimation(MusicTransform);
        KakaoExitBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fades the object in from alpha 0 to 1 over 0.35 seconds, but only when it has a UIPanel;
	/// other objects are left as they are.
	/// </summary>
	public void PlayStartAnimation(GameObject go)
	{
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = 0f;
			TweenAlpha.Begin(go, 0.35f, 1f).from = 0f;
		}
	}


}
