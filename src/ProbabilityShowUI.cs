/*
 * Shows a list of item names, counts and per-mille probabilities for a chosen draw type.
 * ShowWithType stores the type and shows the shared instance. InitMenuProc then fetches the
 * accessor, and InitUI rebuilds m_itemList and hands it to a wrap-content helper that calls
 * SetInfo for each row. Only WONDER and DECORATE fill the list; CASTLE and the default case leave
 * it empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProbabilityShowUI : UILogicBase<ProbabilityShowUI>
{
    class ProbabilityItemData
    {
        public string name;
        public int count;
        public int probability;
    }

    public enum EProbabilityType
    {
        WONDER = 0,
        DECORATE = 1,
        CASTLE = 2,
        BAPTIZE = 3,
        // The lottery box's names for its two papers: paper 1 (pet) and paper 2 (kingdom).
        Pet = WONDER,
        Kingdom = DECORATE,
    }

    private EProbabilityType curType = EProbabilityType.WONDER;
    private ProbabilityShowUIAccessor m_accessor;
    List<ProbabilityItemData> m_itemList = new List<ProbabilityItemData>();

    public void ShowWithType(EProbabilityType type){
        curType = type;
        ComponentSingleton<ProbabilityShowUI>.Ins.Show();
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ProbabilityShowUIAccessor>();
        }
        InitUI();
    }

    void InitUI(){
        // The list is cleared so each opening shows only the current type.
        m_itemList.Clear();
        switch (curType)
        {
            case EProbabilityType.WONDER://奇物
            case EProbabilityType.DECORATE:
                // WONDER (0) reads paper 1, and DECORATE (1) reads paper 2.
                int paper = (int)curType == 0 ? 1 : 2;
                // The entries offered depend on the player's current level.
                var info = OpenValueableboxConfigManager.Instance().getShowitemInfolist(MyPlayerInfo.Instance().Level);
                for (int i = 0; i < info.Length; i++)
                {
                    if (info[i].paper == paper)
                    {
                        ItemConfig ic = ItemConfigManager.Instance().GetItemConfigFromCSV(info[i].itemId);
                        // Entries whose item has no config are skipped.
                        if (ic != null)
                        {
                            ProbabilityItemData data = new ProbabilityItemData();
                            data.name = ic.name;
                            data.count = info[i].itemNum;
                            data.probability = info[i].showProbability;
                            m_itemList.Add(data);
                        }
                    }

                }
                break;
            case EProbabilityType.CASTLE:// 绝版城堡

                break;
            default:// 宝器内化
                break;
        }

        // At most 7 row objects are created for any count. For example, 3 items give 3 rows, while
        // 20 items reuse 7 rows over a total of 20.
        m_accessor.m_itemWrapAssist.Create(m_itemList.Count >= 7 ? 7 : m_itemList.Count, m_itemList.Count, m_accessor.m_itemTemplate, SetInfo);
    }

    void SetInfo(Transform t, int index)
    {
        GUIHelper.ShowActive(t, true);

        UIVisitor visitor = t.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            // The index supplied by the wrap helper must be below m_itemList.Count.
            ProbabilityItemData data = m_itemList[index];
            visitor.labels[0].text = data.name;
            visitor.labels[1].text = data.count.ToString();
            // The value is shown with a per-mille sign, so 25 appears as "25‰".
            visitor.labels[2].text = data.probability.ToString() + "‰";
        }
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuShowProbability; }
    }

    void BtnCloseOnClick()
    {
        Hide(true);
    }
}
