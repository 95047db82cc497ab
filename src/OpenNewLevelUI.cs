/*
 * Plays a short banner that announces a newly opened world area. Menu initialization takes the
 * accessor from the control object, makes the title art transparent and shrinks the bottom group
 * to zero scale. Play shows the menu and looks up the world's name config. If the config exists,
 * Play fills the label and starts a coroutine. The coroutine fades, moves and scales the elements
 * in, plays a flash effect, waits, fades everything out and hides the menu.
 */
using UnityEngine;
using System.Collections;

public class OpenNewLevelAccessor : UIAccessorBase
{
    public GameObject m_artFont;
    public GameObject m_bottomRoot;
    public UILabel m_bigworldName;
    public GameObject m_bottomBG;
    public AnimationCurve m_animCurve;
    public Transform m_rotationTrans;
}

public class OpenNewLevelUI : UILogicBase<OpenNewLevelUI>
{
    public OpenNewLevelAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuOpenNewLevel;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<OpenNewLevelAccessor>();
        }

        InitUI();
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
    }

    private void InitUI()
    {
        // A near-instant fade to zero alpha means the title starts invisible until HandlePlayAnim
        // tweens it back to 1.
        TweenAlpha.Begin(m_accessor.m_artFont.gameObject, 0.01f, 0.0f);
        m_accessor.m_bottomRoot.transform.localScale = Vector3.zero;
    }

    public void Play(int bigWorldId)
    {
        this.Show();
        WorldMapNameConfig worldMapNameCfg = WorldMapConfigManager.Instance().GetWorldMapNameConfig(bigWorldId);
        // When no config exists, the menu that Show just opened is hidden again and no animation
        // starts.
        if(worldMapNameCfg == null)
        {
            this.Hide(true);
            return;
        }
        m_accessor.m_bigworldName.text = worldMapNameCfg.Name;
        // play anim
        StartCoroutine(HandlePlayAnim());
    }

    IEnumerator HandlePlayAnim()
    {
        // This wait holds the tweens until the end of the frame in which the menu was shown.
        yield return new WaitForEndOfFrame();        

        TweenAlpha.Begin(m_accessor.m_artFont, 0.45f, 1.0f);
        TweenPosition.Begin(m_accessor.m_artFont, 0.45f, new Vector3(0.0f, 100.0f, 0.0f));
        TweenScale.Begin(m_accessor.m_bottomRoot, 0.45f, Vector3.one).animationCurve = m_accessor.m_animCurve;

        yield return new WaitForSeconds(0.25f);

        GUIHelper.PlayVFXByName("ui_flash_12", m_accessor.transform, new Vector3(500.0f, 500.0f, 1.0f), Vector3.zero,2f);

        GUIHelper.ShowActive(m_accessor.m_rotationTrans, true);

        yield return new WaitForSeconds(1.5f);

        TweenAlpha.Begin(m_accessor.m_artFont, 0.45f, 0.0f);
        TweenScale.Begin(m_accessor.m_bottomRoot, 0.45f, new Vector3(3.0f, 3.0f, 3.0f));
        TweenAlpha.Begin(m_accessor.m_bottomBG, 0.4f, 0.0f);
        TweenAlpha.Begin(m_accessor.m_bigworldName.gameObject, 0.4f, 0.0f);

        // Counting the waits, the menu hides about 0.25 + 1.5 + 0.45 = 2.2 seconds after the first
        // frame ends.
        yield return new WaitForSeconds(0.45f);

        Hide(true);
    }
}
