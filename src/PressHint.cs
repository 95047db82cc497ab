using System;
using UnityEngine;

/// <summary>
/// Press and hold on an object: once the press has lasted the wait, the hint (a root object, or
/// the press-down action) shows; releasing hides it again (or runs the press-up action).
/// </summary>
public class PressHint : MonoBehaviour
{
    private float m_waitDur = 0.3f;
    private bool m_active = true;
    private bool m_shown;
    private Transform m_hintRoot;
    private Action m_onPressDown;
    private Action m_onPressUp;

    static PressHint Attach(GameObject go)
    {
        PressHint hint = go.GetComponent<PressHint>();
        if (hint == null)
        {
            hint = go.AddComponent<PressHint>();
        }
        return hint;
    }

    public static PressHint Get(GameObject go, Action onPressUp, Action onPressDown)
    {
        PressHint hint = Attach(go);
        hint.m_onPressUp = onPressUp;
        hint.m_onPressDown = onPressDown;
        return hint;
    }

    // hintWidget: the panel or visitor the hint is drawn with; hintRoot shows while pressed.
    public static PressHint Get(GameObject go, Component hintWidget, Transform hintRoot, Action onPress)
    {
        PressHint hint = Attach(go);
        hint.m_hintRoot = hintRoot;
        hint.m_onPressDown = onPress;
        if (hintRoot != null)
        {
            hintRoot.gameObject.SetActive(false);
        }
        return hint;
    }

    public void SetPressWaitDur(float dur)
    {
        m_waitDur = dur;
    }

    public void PressHintActive(bool active)
    {
        m_active = active;
        if (!active)
        {
            Release();
        }
    }

    public void OnPressEvent(GameObject go, bool isPress)
    {
        if (!m_active)
        {
            return;
        }
        if (isPress)
        {
            CancelInvoke("ShowHint");
            Invoke("ShowHint", m_waitDur);
        }
        else
        {
            Release();
        }
    }

    void ShowHint()
    {
        m_shown = true;
        if (m_hintRoot != null)
        {
            m_hintRoot.gameObject.SetActive(true);
        }
        if (m_onPressDown != null)
        {
            m_onPressDown();
        }
    }

    void Release()
    {
        CancelInvoke("ShowHint");
        if (!m_shown)
        {
            return;
        }
        m_shown = false;
        if (m_hintRoot != null)
        {
            m_hintRoot.gameObject.SetActive(false);
        }
        if (m_onPressUp != null)
        {
            m_onPressUp();
        }
    }
}
