/*
 * Scrolls a label to the left at Playspeed units per second in an endless loop. SetText stops any
 * running scroll, sets the text, records the label's width, resets the time and position, and
 * starts RunText again. StopRun and OnDestroy stop the scroll. Both starting and stopping use the
 * coroutine's name, which Unity needs in order to stop a coroutine that was started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextLooRunning : MonoBehaviour 
{  
    public UILabel m_Labal;
    private int TextLength;
    public  int RunWidth = 460;
    public int FontSize = 20;
    public float  Playspeed = 150;

    float PlayTime = 1.0f;

    public void SetText(string shareInfo)
    {
       StopCoroutine("RunText");
       if (m_Labal == null)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("文本未赋值");
            return;
        }

        m_Labal.text = shareInfo;
        TextLength = GetWidth();
        //计算字符串长度
        if (Logger.ms_bEnabled)
            Logger.Log("TextWidth:" + TextLength);

        //重置滚动时间
        PlayTime = 0;
        if (Logger.ms_bEnabled)
            Logger.Log("PlayTime:" + PlayTime);

        //重置坐标
        m_Labal.transform.localPosition = Vector3.zero;
        StartCoroutine("RunText");
    }

    //获得文本宽度
    public  int GetWidth() 
    { 
        return m_Labal.width;
    }

    //使用协程
    IEnumerator RunText()
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            // The position is derived from accumulated time, so the offset equals Playspeed
            // multiplied by the time since the last reset.
            PlayTime += Time.deltaTime;//增加此次播放时间

            float labelX = -(Playspeed * PlayTime); //计算滚动的长度

            Vector3 labelPos = new Vector3(labelX, 0, 0);   //滚动坐标
            m_Labal.transform.localPosition = labelPos;

            //当循环到了边界就重置播放时间
            if (labelX + TextLength + RunWidth + 10 < 0)
            {
                // Restarts from x 0 once the label has moved left by its own width plus RunWidth
                // plus 10. With a width of 300, RunWidth 460 and speed 150, that happens past
                // -770, after about 5.1 s.
                PlayTime = 0;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public void StopRun()
    {
        StopCoroutine("RunText");
    }

    private void OnDestroy()
    {
        StopCoroutine("RunText");
    }
}
