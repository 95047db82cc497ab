/*
 * Drives one voice-message chat bubble. SetData fills in the duration label and turns on the red
 * unread hint, and a global chat-voice click event hides that hint when the event carries this
 * bubble's gotyemsgID. The handler is attached in Start and detached in OnDestroy, while
 * PlayWifiAnimation and EndPlayWifiAnimation switch a sprite animation on and off.
 */
using UnityEngine;

public class ChatVoice : MonoBehaviour
{
    public UILabel timelabel;
    public UISprite redhint;
    public long gotyemsgID = 0;
    public UISprite m_yuyinSprite;
    public MUGotyeSendTarget sendType;

    UISpriteAnimation yuyinSpriteAnim;

    private bool registedEvent;
    private void RegistClickEvent()
    {
        // Keeps the click handler from being attached twice when SetData runs again on the same
        // bubble.
        if (registedEvent) return;
        registedEvent = true;
        UIEventListener.Get(gameObject).onClick = ClickEvent;
    }
    private void Start()
    {
        GUIGlobalEvent.Instance().OnClickChatVoiceCallback += new GUIGlobalEvent.ClickChatVoiceCallbackDelegate(OnPlayChatVoice);
    }
    private void OnPlayChatVoice(long msgID)
    {
        if (msgID != gotyemsgID)
        {
            return;
        }
        redhint.enabled = false;
    }

    private void OnDestroy()
    {
        GUIGlobalEvent.Instance().OnClickChatVoiceCallback -= new GUIGlobalEvent.ClickChatVoiceCallbackDelegate(OnPlayChatVoice);
    }

    public void SetData(int time, long msgID, MUGotyeSendTarget type, UIPanel panel, bool simpleChat = false)
    {
        sendType = type;
        gotyemsgID = msgID;
        // A time of 7 shows as "7s".
        timelabel.text = time.ToString() + "s";   
        redhint.enabled = true;
		if(!simpleChat)
        	RegistClickEvent();

        // In simple chat the collider is turned off, so the bubble takes no clicks at all.
        collider.enabled = !simpleChat;
    }
	void ClickEvent(GameObject go)
    {
        if (gotyemsgID == 0)
        {
            redhint.enabled = false;
        }
    }

    public void PlayWifiAnimation()
    {
        if (yuyinSpriteAnim == null)
        {
            // The animation component is added on first use only and reused afterwards, at 4
            // frames per second over sprites named with the prefix.
            yuyinSpriteAnim = m_yuyinSprite.gameObject.AddComponent<UISpriteAnimation>();
            yuyinSpriteAnim.framesPerSecond = 4;
            yuyinSpriteAnim.namePrefix = "yuyin_";
        }
        yuyinSpriteAnim.enabled = true;
    }

    public void EndPlayWifiAnimation()
    {
        if (yuyinSpriteAnim != null)
        {
            yuyinSpriteAnim.enabled = false;
        }
        // Stopping leaves the sprite on one fixed frame rather than wherever the animation
        // stopped.
        m_yuyinSprite.spriteName = "yuyin_3";
    }
}
