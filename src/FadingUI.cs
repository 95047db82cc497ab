using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen fades of the level scripts: fade to black or white and back with a caption, a
/// cut-scene picture with a caption, flickering, and the safety box. The screen closes itself when
/// a fade out and in has run.
/// </summary>
public class FadingUI : UILogicBase<FadingUI>
{
    public FadingUIAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuFading; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<FadingUIAccessor>();
        }
        m_accessor.m_Mask.alpha = 0f;
        m_accessor.m_CutSceneBG.alpha = 0f;
        m_accessor.m_MsgLabel.text = string.Empty;
        GUIHelper.ShowActive(m_accessor.m_SafetyBox.transform, false);
    }

    protected override void DestroyMenuProc()
    {
        StopAllCoroutines();
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Fades to black (or white) in fOut, holds fBlack with the caption, fades back in fIn.
    /// </summary>
    public void FadeOutIn(bool blackOrWhite, float fOut, float fIn, float fBlack, FadingFontTypeParm parm, int iFont)
    {
        ShowFading();
        m_accessor.m_Mask.color = blackOrWhite ? Color.black : Color.white;
        StopAllCoroutines();
        StartCoroutine(FadeOutInIE(fOut, fIn, fBlack, parm, iFont));
    }

    private IEnumerator FadeOutInIE(float fOut, float fIn, float fBlack, FadingFontTypeParm parm, int iFont)
    {
        TweenAlpha.Begin(m_accessor.m_Mask.gameObject, fOut, 1f);
        yield return new WaitForSeconds(fOut);
        SetCaption(parm, iFont);
        yield return new WaitForSeconds(fBlack);
        m_accessor.m_MsgLabel.text = string.Empty;
        TweenAlpha.Begin(m_accessor.m_Mask.gameObject, fIn, 0f);
        yield return new WaitForSeconds(fIn);
        Hide(true);
    }

    /// <summary>
    /// The cut-scene picture fades in over fOut and holds its caption for fBlack; it stays until
    /// the screen is closed.
    /// </summary>
    public void ShowCutSceneBG(float fOut, float fBlack, FadingFontTypeParm parm, int iFont)
    {
        ShowFading();
        StopAllCoroutines();
        StartCoroutine(CutSceneIE(fOut, fBlack, parm, iFont));
    }

    private IEnumerator CutSceneIE(float fOut, float fBlack, FadingFontTypeParm parm, int iFont)
    {
        TweenAlpha.Begin(m_accessor.m_CutSceneBG.gameObject, fOut, 1f);
        yield return new WaitForSeconds(fOut);
        SetCaption(parm, iFont);
        yield return new WaitForSeconds(fBlack);
        m_accessor.m_MsgLabel.text = string.Empty;
    }

    public void ScaleCutSceneBG(Vector3 from, Vector3 to, float dur)
    {
        if (!IsShow)
        {
            return;
        }
        TweenScale.Begin(m_accessor.m_CutSceneBG.gameObject, dur, to).from = from;
    }

    public void ShowSafetyBox(bool show)
    {
        if (show)
        {
            ShowFading();
        }
        if (IsShow)
        {
            GUIHelper.ShowActive(m_accessor.m_SafetyBox.transform, show);
        }
    }

    /// <summary>
    /// The mask blinks iCount times, each blink lasting fDuration, fInterval apart.
    /// </summary>
    public void Flickering(float fInterval, float fDuration, int iCount)
    {
        ShowFading();
        m_accessor.m_Mask.color = Color.white;
        StopAllCoroutines();
        StartCoroutine(FlickeringIE(fInterval, fDuration, iCount));
    }

    private IEnumerator FlickeringIE(float fInterval, float fDuration, int iCount)
    {
        for (int i = 0; i < iCount; i++)
        {
            m_accessor.m_Mask.alpha = 1f;
            yield return new WaitForSeconds(fDuration);
            m_accessor.m_Mask.alpha = 0f;
            yield return new WaitForSeconds(fInterval);
        }
    }

    private void ShowFading()
    {
        if (!IsShowAndActive())
        {
            Show();
        }
    }

    private void SetCaption(FadingFontTypeParm parm, int iFont)
    {
        if (parm == null)
        {
            return;
        }
        UILabel label = m_accessor.m_MsgLabel;
        label.text = parm.msg;
        label.fontSize = iFont;
        label.color = parm.fontColor;
        label.spacingX = parm.spacingX;
        label.spacingY = parm.spacingY;
        label.effectStyle = parm.useEffect ? UILabel.Effect.Outline : UILabel.Effect.None;
        label.effectDistance = new Vector2(parm.effectFontSize, parm.effectFontSize);
    }
}
