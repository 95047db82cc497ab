using UnityEngine;

/// <summary>
/// a logic of buff icon
/// </summary>
public class MainUIBuff : MonoBehaviour
{
    /// <summary>
    /// Seconds of remaining time at which the icon starts blinking.
    /// </summary>
    private const float _warnTime = 5;

    /// <summary>
    /// 图标显示sprite
    /// </summary>
    public UISprite m_buffIcon;
    /// <summary>
    /// index
    /// </summary>
    [HideInInspector]
    public int Index;
    /// <summary>
    /// buffid
    /// </summary>
    [HideInInspector]
    public int BuffId;
    /// <summary>
    /// whether it is a debuff or buff
    /// </summary>
    [HideInInspector]
    public bool IsBuff;

    /// <summary>
    /// Remaining time as given at SetInfo; BuffUpdate compares it with the real time that has
    /// passed since then.
    /// </summary>
    private float _leftTime;
    private float _remmberTime;

    private bool IsPlay;

    /// <summary>
    /// Replaces any icon assigned in the inspector with this object's own UISprite.
    /// </summary>
    void Start()
    {
        m_buffIcon = GetComponent<UISprite>();
    }
    /// <summary>
    /// set info about the buff
    /// </summary>
    /// <param name="index">index of all buff</param>
    /// <param name="buffId">id of the buff</param>
    /// <param name="leftTime">remain time</param>
    /// <param name="isBuff">whether is a buff or debuff</param>
    public void SetInfo(int index, int buffId, float leftTime, bool isBuff)
    {
        Index = index;
        BuffId = buffId;
        var b = BuffConfigManager.Instance().GetBuffConfig(buffId);
        if (b != null)
        {
            m_buffIcon.spriteName = b.m_Icon;
        }
        IsBuff = isBuff;
        _leftTime = leftTime;
        // Real time is used so the countdown ignores Time.timeScale; pausing the game does not
        // stop the blink timer.
        _remmberTime = Time.realtimeSinceStartup;
        IsPlay = false;
        m_buffIcon.color = Color.white;
        // A pooled icon may still carry a ping-pong tween from its last use; removing it and
        // resetting the colour keeps it from blinking at once.
        var tweenAlpha = GetComponent<TweenAlpha>();
        if(tweenAlpha!=null)
            Destroy(tweenAlpha);
    }

    /// <summary>
    /// buff update logic
    /// </summary>
    public void BuffUpdate()
    {
        var leftTimeNow = Time.realtimeSinceStartup - _remmberTime;
        if(!IsPlay && _leftTime-leftTimeNow<_warnTime)
        {
            IsPlay = true;
            var tween = TweenAlpha.Begin(m_buffIcon.gameObject,0.5f, 0.5f);
            tween.style = UITweener.Style.PingPong;
            tween.from = 1f;
        }
    }
}
