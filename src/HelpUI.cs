/*
 * Shows the help window: a menu of topic buttons built from help configs, plus the text of the
 * selected topic. ShowUI stores the requested topic, creates a new button list, shows the window
 * and builds the menu. InitUI then clicks the button whose UIVisitor.Index equals the requested
 * topic and scrolls the menu toward it. Every menu click assigns m_curBtn, which restyles the old
 * and new buttons. The click then sets m_menuType from the button's Index and rebuilds the content
 * from GetHelpConfigsByID. Bracketed color tags are stripped from titles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

public class HelpUI : UILogicBase<HelpUI>
{
    private HelpUIAccessor m_accessor = null;
    private HelpMenuType m_menuType = HelpMenuType.None;
    private GameObject m_lastBtn = null;

    private List<GameObject> m_lstMenuGo = null;

    private HelpConfig[] m_helpCfgs;

    /// <summary>
    /// The numeric values are matched against help config IDs. Buttons store helps[i].ID in their
    /// Index, and a clicked Index is cast back to this enum.
    /// </summary>
    public enum HelpMenuType
    {
        None = 0,
        Qualifying = 1,
        Tower = 2,
        WorldBoss = 3,
        Abyss = 4,
        BigMap = 5,
        Pet = 6,
        Skill = 7,
        Astrology = 8,
        Strength = 9,
        Force = 10,
        Inlay = 11,
        Union = 12, //联盟
        Maya = 13,
        EquipTemple = 14,
        ItemMall = 15, //商城
        Sale = 16, //特惠活动
        SignIn = 17, //签到活动
        Equip = 18,
        BloodCastle = 19, //血色城堡
        DevilSquare = 20, //恶魔广场
        OneVOne = 21,    // 1V1竞技
        UnionFight = 22, // 军团战
        GoldTemple = 23, //黄金神庙
        Escort = 24,    // 护送美女
        LocalPvp = 25,  //当前地图排行榜
        CrystalLand = 26,//水晶岛
        Artifact = 27,   // 神器系统
        TransSystem = 28, // 随身系统
        Pray = 29,
        Len = 30,
    }

    /// <summary>
    /// Assigning the current button again does nothing. A different button unselects the previous
    /// one (a null previous is skipped) and then selects the new one.
    /// </summary>
    private GameObject m_curBtn
    {
        get
        {
            return m_lastBtn;
        }
        set
        {
            if (value != m_lastBtn)
            {
                SwitchMenuButtonState(false, m_lastBtn);
                m_lastBtn = value;
                SwitchMenuButtonState(true, m_lastBtn);
            }
        }
    }

    private void SwitchMenuButtonState(bool _bSelected, GameObject _go)
    {
        if (_go != null)
        {
            UIVisitor btnVisitor = _go.GetComponent<UIVisitor>();
            // Only buttons with a UIVisitor whose first sprite and first label are set get
            // restyled.
            if (btnVisitor != null && btnVisitor.sprites[0] != null && btnVisitor.labels[0] != null)
            {
                // When selected, the sprite shifts 6 units right, the label returns to its origin
                // and the text turns white. When unselected, the reverse applies and the label
                // gets the color (163, 139, 118).
                btnVisitor.sprites[0].spriteName = _bSelected ? "cemianbiaoqian1" : "cemianbiaoqian2";
                btnVisitor.sprites[0].MakePixelPerfect();
                btnVisitor.sprites[0].transform.localPosition = _bSelected ? new Vector3(6, 0, 0) : Vector3.zero;
                btnVisitor.labels[0].transform.localPosition = _bSelected ? Vector3.zero : new Vector3(6, 0, 0);
                btnVisitor.labels[0].color = _bSelected ? Color.white : GUIHelper.MakeColor(163, 139, 118);
            }
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<HelpUIAccessor>();
        }
    }

    protected override void DestroyMenuProc()
    {
        // m_lstMenuGo is created in ShowUI, so this cleanup expects ShowUI to have run.
        m_lstMenuGo.Clear();

        base.DestroyMenuProc();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuHelp; }
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitUI()
    {
        HelpConfig[] helps = HelpConfigManager.Instance().GetHelpCfgsFromTopToBottom();
            
        // At most 29 buttons are made. Indexes at or beyond helps.Length are skipped, so 10
        // configs give 10 buttons.
        for (int i = 0; i < 29; ++i)
        {
            if (i >= helps.Length)
                continue;
                
            Transform t = m_accessor.m_menuTableEx.Add(string.Empty, false, false);
            m_lstMenuGo.Add(t.gameObject);
                        
            var visitor = t.GetComponent<UIVisitor>();
            // The button's Index stores the config ID, which MenuButtonOnClick later turns into
            // m_menuType.
            visitor.Index = helps[i].ID;

            t.GetComponent<UIVisitor>().labels[0].text = ReplaceHelpColorFlag(helps[i].Title);
            UIEventListener.Get(t.gameObject).onClick = MenuButtonOnClick;
        }

        // Asks the table to lay out the newly added rows.
        m_accessor.m_menuTableEx.repositionNow = true;

        // FindIndex gives -1 when no button's Index equals the requested type. In that case no
        // button is selected and the content is left as it was.
        int index = m_lstMenuGo.FindIndex(x => x != null && x.GetComponent<UIVisitor>().Index == (int)m_menuType);

        if (index != -1)
        {
            MenuButtonOnClick(m_lstMenuGo[index]);
        }

        // The scroll adjustment runs even when index is -1, which resets the menu to the top.
        StartCoroutine_Auto(AdjustScrollViewer(index));
    }

    IEnumerator AdjustScrollViewer(int _index)
    {
        // With UI animation on, the coroutine waits 0.1 s, plays the popup animation and waits 0.2
        // s more. Otherwise it waits until the end of the frame. Either way, scrolling happens
        // only after the delay.
        if (IsUIAnimOpen)
        {
            yield return new WaitForSeconds(0.1f);
            if (m_accessor.m_popupUIAnim)
            {
                m_accessor.m_popupUIAnim.PlayAnim();
            }
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }

        // Indexes up to 4, including -1, reset the menu to the top. Larger indexes set the
        // scrollbar to index / 27. For example, index 10 gives about 0.37 and index 27 gives 1.
        if (_index <= 4)
        {
            m_accessor.m_menuScrollView.ResetPosition();
        }
        else
        {
            float scrollValue = _index / 27f;

            m_accessor.m_menuScrollView.verticalScrollBar.value = scrollValue;
        }

        if (Logger.ms_bEnabled)
            Logger.Log("m_accessor.m_menuScrollView.verticalScrollBar.value：" + m_accessor.m_menuScrollView.verticalScrollBar.value);
    }

    private void GenerateContent()
    {
        // When the selected ID has no configs, the title and content keep their previous text.
        m_helpCfgs = HelpConfigManager.Instance().GetHelpConfigsByID((int)m_menuType);
        if (m_helpCfgs.Length > 0)
        {
            var stringBuilder = new System.Text.StringBuilder();
            // The title is wrapped in an NGUI color tag, which "[-]" closes, after its own tags
            // are removed.
            m_accessor.m_lblTitle.text = "[231005]" + ReplaceHelpColorFlag(m_helpCfgs[0].Title) + "[-]";
            try
            {
                for (int i = 0; i < m_helpCfgs.Length; i++)
                {
                    // The non-greedy pattern counts bracketed tags. Content with exactly two tags,
                    // such as "[482b2b]abc[-]", is appended unchanged. Any other count, including
                    // none, is wrapped in the default color tags.
                    Regex regex = new Regex(@"\[.+?]"); // 格式：[482b2b] 或 ['482b2b']
                    if (regex.Matches(m_helpCfgs[i].Content).Count == 2)
                        stringBuilder.Append(m_helpCfgs[i].Content + "\n");
                    else
                        stringBuilder.Append("[342409]" + m_helpCfgs[i].Content + "[342409]\n");
                }
            }
            catch (System.Exception ex)
            {
                if (Logger.ms_bEnabled)
                    Logger.LogException(ex);
            }

            m_accessor.m_lblContent.text = stringBuilder.ToString();
            // The content view scrolls back to the top for each new topic.
            m_accessor.m_contentScrollView.ResetPosition();
        }
    }

    public void ShowUI(HelpMenuType menuType)
    {
        this.m_menuType = menuType;
        // A new list is made on every ShowUI call, and InitUI fills it.
        m_lstMenuGo = new List<GameObject>();



        Show();
        InitUI();
    }

    private void BtnCloseOnClick()
    {
        Hide(true);
    }

    /// <summary>
    /// 格式：[482b2b] 或 ['482b2b']，替换掉
    /// </summary>
    string ReplaceHelpColorFlag(string tile)
    {
        // Removes every bracketed run. For example, "[482b2b]Tower[-]" becomes "Tower". Any other
        // bracketed text in the title is also removed.
        return System.Text.RegularExpressions.Regex.Replace(tile, @"(\[.+?])", string.Empty);
    }

    void MenuButtonOnClick(GameObject go)
    {
        // Restyling happens first. If the clicked object has no UIVisitor, only the highlight
        // changes and the content is not rebuilt.
        m_curBtn = go;

        var visitor = go.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            this.m_menuType = (HelpMenuType)visitor.Index;
            GenerateContent();
        }
    }
}
