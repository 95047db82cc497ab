/*
 * Builds the world boss list window from data pushed by a global event. HandleOnInitWorldBossData
 * stores the list and calls InitUI. InitUI destroys the previous rows and adds one row per boss,
 * shown locked or open by the player's level and, for open bosses, by battle state.
 * SwitchBossState makes a row enterable and stores the boss id in the button name; EnterLevelBtn
 * parses that name and sends the enter request. The event is subscribed in InitMenuProc and
 * removed in DestroyMenuProc.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossBuff
{
    public string buffName;
    public string buffDesc;
}

public class WorldBossBuffCost
{
    public int goldCost;
    public int crystalCost;
}

/// <summary>
/// One row of boss data: eBattle picks an open row's state, and leftEnterSeconds feeds the
/// Preparing countdown.
/// </summary>
public class WorldBossLevelData
{
    public int bossId;
    public string atlas;
    public string icon;
    public int levelId;
    public string bossName;
    public int needLevel;
    public string startTime;
    public string endTime;
    public int leftEnterSeconds;
    public E_WorldBossBattle eBattle;
};

public class WorldBossUI : UILogicBase<WorldBossUI>
{
    public WorldBossUIAccessor m_accessor;

    /// <summary>
    /// Row transforms created by the last InitUI, kept so that the next call can destroy them.
    /// </summary>
    private List<Transform> m_lstItemTrans = new List<Transform>();

    List<WorldBossLevelData> m_lstLevelData = new List<WorldBossLevelData>();

    #region
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuWorldBoss;
        }
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<WorldBossUIAccessor>();
        }

        GUIGlobalEvent.Instance().OnInitWorldBossData += HandleOnInitWorldBossData;

        GUIHelper.RegisterHelpButton(m_accessor.m_helpButtonRoot, HelpUI.HelpMenuType.WorldBoss, 30, -20);

    }

    protected override void DestroyMenuProc()
    {
        // Only the tracked list is cleared here; the event handler is removed after the base
        // teardown.
        DestroyUIData();
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnInitWorldBossData -= HandleOnInitWorldBossData;
    }
    #endregion

    #region methods
    void HandleOnInitWorldBossData(List<WorldBossLevelData> lstLevelData)
    {
        // The caller's list is kept by reference and read later by SwitchBossState through each
        // row's Index.
        m_lstLevelData = lstLevelData;
        InitUI();
        bool isOpen = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
        if (m_accessor.m_popupUIAnim != null && isOpen)
        {
            m_accessor.m_popupUIAnim.PlayAnim(0);
        }
    }
    void InitUI()
    {


        // Rows from an earlier call are removed before new rows are added to m_itemEx.
        foreach (Transform oldTran in m_lstItemTrans)
        {
            if (oldTran != null)
            {
                // Destroy takes effect only at the end of the frame, so the row is detached first
                // to keep it out of the table's next layout.
                oldTran.parent = null;
                Object.Destroy(oldTran.gameObject);
            }
        }
        m_lstItemTrans.Clear();
        /// 实例化新的数据项
        for (int i = 0; i < m_lstLevelData.Count; i++)
        {
            Transform tempTran = m_accessor.m_itemEx.Add(string.Empty, false, false);
            m_lstItemTrans.Add(tempTran);

            UIVisitor visitor = tempTran.GetComponent<UIVisitor>();
            // SwitchBossState finds the row's data through this index, including from a countdown
            // callback that fires later.
            visitor.Index = i;
            // labels[7] lives in the locked group and labels[0] in the open group, so their
            // parents switch between the two layouts.
            Transform lockTran = visitor.labels[7].transform.parent;
            Transform openTran = visitor.labels[0].transform.parent;
            string bossName;
            string time;
            bossName = m_lstLevelData[i].bossName;
            time = "" + m_lstLevelData[i].startTime + "~" + m_lstLevelData[i].endTime;
            // Only the first two rows get a fixed portrait sprite; later rows keep the prefab's
            // sprite.
            if (i <= 1)
            {
                if (i == 0)
                {
                    visitor.sprites[0].spriteName = "shijieboss2";
                }
                if (i == 1)
                {
                    visitor.sprites[0].spriteName = "shijieboss1";
                }
            }
            // A boss opens once the player's level reaches needLevel: at level 30, a boss with
            // needLevel 30 is open.
            bool isOpen = (MyPlayerInfo.Instance().Level >= m_lstLevelData[i].needLevel);
            if (isOpen)
            {
                GUIHelper.ShowActive(lockTran, false);
                GUIHelper.ShowActive(openTran, true);

                visitor.sprites[0].color = Color.white;
                visitor.sprites[1].enabled = false;
                visitor.labels[0].text = bossName;
                visitor.labels[1].enabled = false;
                visitor.labels[3].text = time;

                if (m_lstLevelData[i].eBattle == E_WorldBossBattle.Fighting)
                {
                    //进行时
                    SwitchBossState(E_WorldBossBattle.Fighting, visitor);

                }
                else if (m_lstLevelData[i].eBattle == E_WorldBossBattle.Preparing)
                {
                    SwitchBossState(E_WorldBossBattle.Preparing, visitor);
                    // The countdown runs on the row object; when leftEnterSeconds runs out, the
                    // row switches to Fighting with no new data push.
                    TimeCoolDown t = TimeCoolDown.Begin(tempTran.gameObject, (float)m_lstLevelData[i].leftEnterSeconds);

                    t.OnFinish = delegate()
                    {
                        SwitchBossState(E_WorldBossBattle.Fighting, visitor);
                    };
                }
                else
                {
                    //未开启
                    visitor.labels[4].enabled = false;
                    // Any other state leaves the row open but not clickable, with a black portrait
                    // and a string-table text in labels[9].
                    visitor.labels[8].enabled = false;

                    visitor.buttons[0].GetComponent<BoxCollider>().enabled = false;

                    visitor.sprites[0].color = Color.black;

                    visitor.labels[9].text = GUIHelper.ParseStringTable(1050862);
                }
            }
            else
            {
                GUIHelper.ShowActive(lockTran, true);
                GUIHelper.ShowActive(openTran, false);

                visitor.sprites[0].color = GUIHelper.DisableColor;
                visitor.sprites[1].enabled = true;
                visitor.labels[4].enabled = false;
                visitor.labels[7].text = bossName;
                // The required level comes first, followed by a string-table suffix.
                visitor.labels[5].text = m_lstLevelData[i].needLevel + GUIHelper.ParseStringTable(1050863);
                visitor.labels[6].text = time;
            }
        }
        // Asks the table to lay out the new rows.
        m_accessor.m_itemEx.repositionNow = true;
        if (m_lstItemTrans.Count == 0)
            return;
    }
    void SwitchBossState(E_WorldBossBattle state, UIVisitor visitor)
    {

        WorldBossLevelData data = m_lstLevelData[visitor.Index];
        // Fighting and Preparing share the same enterable layout and differ only in the labels[8]
        // text; any other state only hides sprites[2].
        if (state == E_WorldBossBattle.Fighting || state == E_WorldBossBattle.Preparing)
        {
            // The button name holds the boss id for EnterLevelBtn to read back.
            visitor.buttons[0].name = data.bossId.ToString();
            UIEventListener.Get(visitor.buttons[0].gameObject).onClick = EnterLevelBtn;
            GUIHelper.ShowActive(visitor.labels[3].transform, false);
            GUIHelper.ShowActive(visitor.labels[9].transform, false);
            visitor.labels[4].enabled = true;
            visitor.labels[8].enabled = true;
            visitor.labels[9].enabled = false;

            visitor.buttons[0].GetComponent<BoxCollider>().enabled = true;

            visitor.sprites[0].color = Color.white;

            GUIHelper.ShowActive(visitor.sprites[2].transform, true);

            if (state == E_WorldBossBattle.Fighting)
            {
                visitor.labels[8].text = GUIHelper.ParseStringTable(1050864);
            }
            if (state == E_WorldBossBattle.Preparing)
            {
                visitor.labels[8].text = GUIHelper.ParseStringTable(1050865);
            }

        }
        else
        {
            GUIHelper.ShowActive(visitor.sprites[2].transform, false);
        }




    }

    void EnterLevelBtn(GameObject go)
    {
        int levelId;

        // A name that is not a whole number sends no request.
        if (int.TryParse(go.name, out levelId))
        {
            GUIGlobalEventHandler.Instance().EnterWorldBossLevelReq(levelId);

        }
    }
    #endregion

    #region tool methods
    void DestroyUIData()
    {
        m_lstItemTrans.Clear();
    }
    #endregion

    #region button resposeMethod
    void CloseBtnOnClick()
    {
        // Hiding the window also refreshes the routine tasks UI.
        Hide(true);
        GUIHelper.RefreshopenRoutineTasksUI();
    }
    #endregion
}
