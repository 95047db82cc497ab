/*
 * Shows a short failure hint. PlayLevelFail shows the menu, fills both labels from string-table
 * entries plus the given numbers, shifts the root, and then a coroutine hides the menu 2.75
 * seconds later. The menu is kept out of the UI list.
 */
using UnityEngine;
using System.Collections;

public class LevelFailHintAccessor : UIAccessorBase
{
    public UILabel Label_hint1;
    public UILabel Label_hint2;
    public GameObject m_levelFailRoot;
}

public class LevelFailHintUI : UILogicBase<LevelFailHintUI> 
{
    public LevelFailHintAccessor m_accessor;

	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
        get { return GUIMenuConfig.E_UINameType.MenuLevelFailHint;}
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
            m_accessor = uiCtrlObj.GetComponent<LevelFailHintAccessor>();
        }
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
    }

    public void PlayLevelFail(int success_prab, int soulback)
    {
        Show();

        SetLabel_hint(success_prab, soulback);

        // The offset is added to the root's current position rather than assigned, so it moves the
        // root relative to wherever it sits at this call.
        m_accessor.m_levelFailRoot.transform.localPosition += new Vector3(40, 100, 0);

        PlayLevelFailAnim();
    }

    void PlayLevelFailAnim()
    {
        StartCoroutine(HandleLevelFailAnim());
    }

    /// <summary>
    /// Waits 0.75 s and then dur (2 s), 2.75 s in all, before Hide(true).
    /// </summary>
    IEnumerator HandleLevelFailAnim()
    {
        yield return new WaitForSeconds(0.75f);

        float dur = 2f;

        yield return new WaitForSeconds(dur);

        Hide(true);
    }

    /// <summary>
    /// hint1 is built as table text, then soulback, then table text, then success_prab and a
    /// percent sign. For example, soulback 30 and success_prab 45 put 30 after the first text and
    /// end with 45%.
    /// </summary>
    public void SetLabel_hint(int success_prab, int soulback)
    {
        m_accessor.Label_hint1.text = GUIHelper.ParseStringTable(1050507) + soulback+
            GUIHelper.ParseStringTable(1050508)+success_prab+"%";
        m_accessor.Label_hint2.text = GUIHelper.ParseStringTable(1050509);
    }
}
