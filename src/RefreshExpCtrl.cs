/*
 * Drives the experience bar, its percentage label, and floating "EXP+" texts. RefreshExp either
 * sets the bar at once or queues a target for ExpSliderUpdate, which tweens to each queued value
 * in turn. It also queues gain data for ExpUpdate, which shows the difference between totals. Both
 * coroutines start in OnEnable. OnDisable clears the queues and resets lastExp and lastValue so
 * the next enable starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class RefreshExpCtrl : MonoBehaviour
{
    /// <summary>
    /// 经验条
    /// </summary>
    public UISlider m_ExpProgress;
    /// <summary>
    /// 经验百分比文本
    /// </summary>
    public UILabel m_ExpLabel;
    /// <summary>
    /// 经验条方格容器
    /// </summary>
    public UIGrid m_EXP_Frame_Grid;
    /// <summary>
    /// 经验增加动画文本
    /// </summary>
    public HUDText m_ExpHudText;
    /// <summary>
    /// 满级提示框
    /// </summary>
    public Transform m_tranMaxLevelHint;

    /// <summary>
    /// Experience from the latest RefreshExp call. ExpUpdate copies it into lastExp once its queue
    /// is empty.
    /// </summary>
    private int mlastCurExp;

    private TweenSlider mExpSlider;

    private int curExpCache;
    private int maxExpCache;
    private float valueCache;

    private bool stopExpSlider = false;

    class ExpAnimaData
    {
        public int exp;
        public float value;
    }

    /// <summary>
    /// 最后一次的经验值
    /// </summary>
    private int lastExp = int.MaxValue;
    /// <summary>
    /// Experience totals waiting for ExpUpdate to show their gain text.
    /// </summary>
    Queue<ExpAnimaData> m_queue = new Queue<ExpAnimaData>();
    Queue<float> m_expSliderQueue = new Queue<float>();
    /// <summary>
    /// -1 means no value has been tweened yet, so the first target is never treated as a drop.
    /// </summary>
    private float lastValue = -1;

    private Color EXPCOLOR = Color.white;
    void Start()
    {
        // Each grid cell is one tenth of the real screen width.
        m_EXP_Frame_Grid.cellWidth = GUIHelper.GetRealScreenSize().x * 0.1f; 
        m_EXP_Frame_Grid.repositionNow = true;
    }

    void OnEnable()
    {
        StartCoroutine(ExpUpdate());
        StartCoroutine(ExpSliderUpdate());
    }

    void OnDisable()
    {
        StopCoroutine("ExpUpdate");
        StopCoroutine("ExpSliderUpdate");
        lastExp = int.MaxValue;
        m_queue.Clear();
        m_expSliderQueue.Clear();
        lastValue = -1;
    }

    System.Collections.IEnumerator ExpSliderUpdate()
    {
        while (true)
        {
            while(m_expSliderQueue.Count > 0)
            {
                // If the target is lower than the last one, for example 0.9 then 0.1, the bar
                // snaps to 0 and tweens up without waiting. A rising target waits 0.2 seconds
                // first.
                float temp = m_expSliderQueue.Dequeue();
                //经验条将要刷新的值比现在的值小的时候，使它让进度条先到底部，再从底部到新的值(目前看来只有当等级更高的时候，经验可能变比较小)
                if(lastValue != -1 && lastValue > temp)
                {
                    if(mExpSlider != null)
                    {
                        mExpSlider.enabled = false;
                    }
                    m_ExpProgress.value = 0;
                }
                else
                {
                    yield return new WaitForSeconds(.2f);
                }
                // RefreshExp without the effect sets this flag while this loop may be waiting. The
                // queued value is then dropped, and the bar keeps the value set directly.
                if(stopExpSlider)
                {
                    continue;
                }

                lastValue = temp;
                mExpSlider = TweenSlider.Begin(m_ExpProgress, .2f, temp);
            }
            yield return null;
        }
    }

    System.Collections.IEnumerator ExpUpdate()
    {
        while(true)
        {
            while (m_queue.Count>0)
            {
                var data = m_queue.Dequeue();
                // lastExp starts at int.MaxValue, so the first total after enabling gives a
                // negative difference and shows no text.
                var temp = data.exp - lastExp;
                lastExp = data.exp;
                if(temp > 0)
                {
                    // Each gain text is followed by a 0.25-second pause, so several gains appear
                    // one after another.
                    m_ExpHudText.Add("EXP+"+ temp, EXPCOLOR, .4f);
                    yield return new WaitForSeconds(.25f);
                }
            }
            if (mlastCurExp != lastExp)
            {
                // Keeps the baseline in step with direct refreshes, so a later gain is measured
                // from the latest total.
                lastExp = mlastCurExp;
            }
            yield return null;
        }
    }

    public void RefreshExp(int curExp, int maxExp, bool showAddExpEffect)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("curExp : " + curExp + " maxExp : " + maxExp + " showAddExpEffect : " + showAddExpEffect, null);
        // For example, 250 / 1000 gives 0.25, which the label shows as 25.00%.
        float value = (float)curExp / maxExp;
        valueCache = value;
        curExpCache = curExp;
        maxExpCache = maxExp;
        SetExpPressDownLabel();
        //剩余经验条
        if(!showAddExpEffect)
        {
            // A direct refresh drops any queued targets, stops the running tween, and sets the bar
            // at once.
            stopExpSlider = true;
            m_expSliderQueue.Clear();
            if(mExpSlider != null)
            {
                mExpSlider.enabled = false;
            }
            m_ExpProgress.value = value;
        }
        else
        {
            stopExpSlider = false;
            m_expSliderQueue.Enqueue(value);
        }
        if (showAddExpEffect)
        {
            AddExpAnim(curExp, value);
        }
        mlastCurExp = curExp;
    }

    public void SetMaxLevelTipAnim(bool showMaximumLevelTipAnim)
    {
        if (showMaximumLevelTipAnim)
        {
            GUIHelper.ShowTransform(m_tranMaxLevelHint);
        }
        else
        {
            GUIHelper.HideTransform(m_tranMaxLevelHint);
        }
    }

    void AddExpAnim(int exp, float value)
    {
        m_queue.Enqueue(new ExpAnimaData{exp = exp, value =  value});
    }

    #region pressHint

    void InitExpPressEvent()
    {
        PressHint pressHint = PressHint.Get(m_ExpLabel.gameObject, SetExpPressUpLabel, SetExpPressDownLabel);
        UIEventListener listener = UIEventListener.Get(m_ExpLabel.gameObject);
        listener.onPress = pressHint.OnPressEvent;
    }

    void SetExpPressDownLabel()
    {
        if (m_ExpLabel != null)
        {
            // Shows current/max followed by the percentage to two decimals, using the values
            // cached by RefreshExp.
            m_ExpLabel.text = GUIHelper.ParseStringTable(1050563) + curExpCache + "[FFFF00]/" + maxExpCache+ "[-] (" + string.Format("{0:N2}", valueCache * 100).ToString() + "%)";
        }
    }

    void SetExpPressUpLabel()
    {
        if (m_ExpLabel != null)
        {
            m_ExpLabel.text = GUIHelper.ParseStringTable(1050564) + string.Format("{0:N2}", valueCache * 100).ToString() + "%";
        }
    }
    #endregion
}
