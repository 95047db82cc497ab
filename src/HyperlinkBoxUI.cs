/*
 * Shows a popup list of numbered links, each gated by player level and optionally showing a count.
 * CreateMsgBox stores the entries and title. If the window is hidden, it shows it with its pop
 * animation and sound; if it is already showing, it rebuilds the rows at once. InitMenuProc sets
 * panel depth and render queue, then also builds from the stored entries. SetMsg reuses or adds
 * row widgets, trims extra rows and picks a short or tall layout. Clicking an enabled row runs
 * that entry's callback and hides the box, and DestroyMenuProc drops the stored state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HyperlinkBoxUI : UILogicBase<HyperlinkBoxUI> {
    /// <summary>
    /// Resolved from uiCtrlObj in InitMenuProc; the rest of the class reads it without null checks,
    /// so it must be set before any row or title is built.
    /// </summary>
    public HyperlinkBoxAccessor m_accessor;
    /// <summary>
    /// Entries from the last CreateMsgBox call; HandleHyperlink indexes into it by a row's Index,
    /// so row order must match this array.
    /// </summary>
    private HyperlinkParm[] m_parms;
    private string titleMsg;
    /// <summary>
    /// Row widgets kept between refreshes; SetMsg finds rows by Index and destroys those past the
    /// new entry count.
    /// </summary>
    private List<UIVisitor> m_msgVisitors = new List<UIVisitor>();
    
    protected override GUIMenuConfig.E_UINameType MyMenuType {
        get { return GUIMenuConfig.E_UINameType.MenuHyperlinkBox; }
    }
	
	/// <summary>
	/// Opts out of both the UI list and the modal handling of the base class.
	/// </summary>
	protected override bool NeedInUIList
	{
        get { return false; }
	}
    protected override bool NeedModal
    {
        get { return false; }
    }

    protected override void InitMenuProc() {
        base.InitMenuProc();
        
        // If uiCtrlObj is null, whatever m_accessor already holds is used below.
        if (uiCtrlObj != null) {
            m_accessor = uiCtrlObj.GetComponent<HyperlinkBoxAccessor>();
        }
        
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_Panel, 4);
        GUIHelper.SetRenderQueue(m_accessor.m_Panel, GUIMenuConfig.E_RenderQueueStartAt.Hyperlink);
        
        // The popup animation's panel is placed one depth above the main panel and given its own
        // fixed starting render queue.
        if (m_accessor.m_popupUIAnim != null){
			UIPanel panel = m_accessor.m_popupUIAnim.MUIPanel;
			panel.depth = m_accessor.m_Panel.depth + 1;
			panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 4003;
		}

        // Builds rows from whatever CreateMsgBox stored; with no stored entries this returns
        // without touching the title.
        ShowMsgBox(m_parms, titleMsg);
    }

    protected override void DestroyMenuProc() {
        // Clearing here keeps a later open from showing stale rows or title.
        m_msgVisitors.Clear();
        m_parms = null;
        titleMsg = string.Empty;
        base.DestroyMenuProc();
    }
    
    private void ShowMsgBox() {
        // A second call while the box is already shown rebuilds the list and title from the newly
        // stored parms.
        if (!IsShow) {
            // First display: show the window, replay the pop animation from its start and play the
            // common dialog sound.
            Show();
            if (m_accessor.m_popupUIAnim != null) {
                m_accessor.m_popupUIAnim.PlayAnim(0f);
            }
            GUISFXHelper.DialogPopCommonSfx();
        } else {
            ShowMsgBox(m_parms, titleMsg);
        }
    }
    
    public void CreateMsgBox(HyperlinkParm[] parms , string hintMsg) {
        // Both display paths read these fields rather than arguments, so they must be stored
        // before ShowMsgBox runs.
        m_parms = parms;
        titleMsg = hintMsg;
        ShowMsgBox();
    }

    /// <summary>
    /// Builds one label per entry, numbered from 1, as "1、text" under the CNS localization or
    /// "1.text" otherwise. CheckLevelOpen then adds colour and status and decides whether the row
    /// is clickable. A null array leaves both rows and title unchanged.
    /// </summary>
    private void ShowMsgBox(HyperlinkParm[] parms , string titlemsg) {
        if(parms == null){
            return;
        }

        int parmsLen = parms.Length;
        string[] msgs = new string[parmsLen];
        bool[] actives = new bool[parmsLen];

        for (int i = 0; i < parmsLen; i++) {
            HyperlinkParm hyper = parms[i];
            if (LocalizationRectiflerBase.CurLocaliztionType == Framework.Data.LocalizationType.Localization_CNS)
            {
                msgs[i] = (i + 1) + "、" + hyper.m_msg;
            }
            else
            {
                msgs[i] = (i + 1) + "." + hyper.m_msg;
            }
            // msgs[i] is passed by ref so CheckLevelOpen can extend or wrap the label in place.
            actives[i] = CheckLevelOpen(ref msgs[i], hyper.m_openLevel, hyper.m_curCount , hyper.m_maxCount , hyper.m_fowardCount);
		}

        if(msgs != null && actives != null){
            SetMsg(msgs,actives);
        }

        // The title is set after the rows on every rebuild.
        m_accessor.m_lblTopTitle.text = titlemsg;
    }

    /// <summary>
    /// Called with the clicked row's Index. Out-of-range indexes and null entries are ignored.
    /// Otherwise the entry's callback runs, then the daily task jump flag is cleared, then the box
    /// hides.
    /// </summary>
    private void HandleHyperlink(int index) {
        if (Logger.ms_bEnabled) {
            Logger.Log("HandleHyperlink : " + index);
        }
        
        if (index < m_parms.Length && index >= 0) {
            HyperlinkParm parm = m_parms[index];
            if (parm != null) {
                if (parm.m_onLinkClick != null) {
                    parm.m_onLinkClick();
                }
                
                GameInfo.Instance().DailyTaskJumpMark = false;
                
                CancelBtnOnClick();
            }
        }
    }

    /// <summary>
    /// Returns true only when the player level reaches openLevel; the counts never affect the
    /// result. A locked row gets a string-table suffix formatted with openLevel. An open row is
    /// wrapped in an NGUI colour tag. When maxCount is positive it also gets a "(cur/max)" suffix,
    /// green if fowardCount and cur &lt; max, or if not fowardCount and cur &gt; 0, and red
    /// otherwise. Example: fowardCount, cur 3, max 3 gives a red "(3/3)".
    /// </summary>
    private bool CheckLevelOpen(ref string msg , int openLevel , int curCount , int maxCount , bool fowardCount)
    {
        bool ret = false;
        ret = MyPlayerInfo.Instance().Level >= openLevel;
        if (!ret)
        {
            msg += string.Format(GUIHelper.ParseStringTable(1050488), openLevel);
        }
        else
        {
            msg = "[FFC766]" + msg + "[-]";
            if (maxCount > 0)
            {
                bool active = fowardCount ? curCount < maxCount : curCount > 0;
                msg += (active ? "[00FF00]" : "[FF0000]") + string.Format("({0}/{1})", curCount, maxCount);
            }
        }
        return ret;
    }

    /// <summary>
    /// Brings the row widgets in line with msgs. Rows past msgs.Length are destroyed and removed.
    /// Each entry's row is then found by Index or added to the m_msgEX table, and its text, colour,
    /// button visibility and click handler are set.
    /// </summary>
    private void SetMsg(string[] msgs,bool[] actives)
    {
        if (msgs != null && actives != null)
        {
             int len = msgs.Length;
             if (len < m_msgVisitors.Count)
             {
                 int remove_len = m_msgVisitors.Count - len;
                 for (int i = len, j = m_msgVisitors.Count; i < j; i++)
                 {
                     if (m_msgVisitors[i] != null)
                     {
                         UnityEngine.Object.Destroy(m_msgVisitors[i].gameObject);
                     }
                 }
                 m_msgVisitors.RemoveRange(len, remove_len);
             }

             UIGrid uiGridEx = m_accessor.m_msgEX.transform.GetComponent<UIGrid>();
             // Four or more rows switch to 50-unit cells and the tall layout; fewer rows use
             // 80-unit cells and the short layout.
             bool isBig = len >= 4;
             uiGridEx.cellHeight = isBig ? 50 : 80;
             SetElementPostions(isBig);
             // Rows are only filled when both arrays have the same length; layout and grid
             // position are updated either way.
             if (len == actives.Length)
             {
                 for (int i = 0; i < len; i++)
                 {
                     var visitor = m_msgVisitors.Find(x => x.Index == i);
                     if (visitor == null)
                     {
                         Transform tr = m_accessor.m_msgEX.Add(string.Empty, true);
                         visitor = tr.GetComponent<UIVisitor>();
                         visitor.indexStr = "Hyperlink_";
                         visitor.Index = i;
                     }
                     visitor.labels[0].text = msgs[i];
                     visitor.labels[0].color = actives[i] ? Color.white : Color.grey;
                     GUIHelper.ShowActive(visitor.buttons[0].transform, actives[i]);
                     // Only enabled rows get the click handler; disabled rows also have their
                     // button hidden.
                     if (actives[i])
                     {
                         GUIHelper.RegistButtonEvent(visitor.buttons[0].gameObject, OnLinkBtnClick);
                     }
                 }
             }
            // Shifts the grid up by half the distance between the first and last row centres.
            // Example: 3 rows at 80 gives y = 80, 5 rows at 50 gives y = 100, and 1 row gives 0.
            m_accessor.m_msgEX.transform.localPosition = new Vector3(0f, uiGridEx.cellHeight * 0.5f * (len - 1), 0f);
        }
    }

    private void OnLinkBtnClick(GameObject go)
    {
        // The UIVisitor sits on the button's parent, and its Index maps back to m_parms.
        UIVisitor visitor = go.transform.parent.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            HandleHyperlink(visitor.Index);
        }
    }

    /// <summary>
    /// Fixed positions and background heights for the tall layout (four or more rows) and the short
    /// one; both branches move the same set of elements.
    /// </summary>
    private void SetElementPostions(bool big)
    {
        m_accessor.m_TopRoot.localPosition = big ? new Vector3(7.8f, 210f, 0f) : new Vector3(7.8f, 121f, 0f);
        m_accessor.m_cancelbtn.localPosition = big ? new Vector3(281f, 210f, 0f) : new Vector3(281f, 121f, 0f);
        m_accessor.m_top_nall.localPosition = big ? new Vector3(0f, 180f, 0f) : new Vector3(0f, 93f, 0f);
        m_accessor.m_bottom_nall.localPosition = big ? new Vector3(0f, -180f, 0f) : new Vector3(0f, -93f, 0f);
        m_accessor.m_bkg_top.height = big ? 384 : 210;
        m_accessor.m_bkg_under.height = big ? 410 : 242;
    }


    private void CancelBtnOnClick() {
        Hide(true);
    }
    

}
