/*
 * Builds and lays out a vertical list of chat rows under this object, reusing a ring of at most
 * MaxCount slots. AddChatLabel moves to the next slot and reuses the row already holding that slot
 * index, or instantiates one from a lazily loaded shared prefab. It fills the row through
 * ChatLabel.SetData and marks the list dirty. LateUpdate then runs a single layout pass that sorts
 * rows newest first and stacks them downward by their measured heights. Quick-chat rows take a
 * separate path that shifts existing rows by a fixed offset instead of relaying out. The prefab
 * caches are static, so every grid shares them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatGrid : MonoBehaviour
{
    //聊天以及速聊UI列表可能利用到的属性
    private static GameObject s_ChatLabel;          //聊天条
    private static GameObject s_ChatSpeedyLabel;       // 速聊条
    private static GameObject s_ChatLink;           //聊天道具连接
    private static GameObject s_ChatGrid;           //聊天列表
    private static GameObject s_ChatVoice;          //聊天语音
    /// <summary>
    /// Size of the slot ring: once this many rows exist, a new message refills the oldest slot
    /// instead of creating another row.
    /// </summary>
    public static int MaxCount = 20;                //聊天条数

    /// <summary>
    /// Each prefab getter loads on first access and keeps the result in its static field; Unity's
    /// overloaded null check makes it reload if the cached object was destroyed.
    /// </summary>
    private static GameObject sChatLabel
    {
        get
        {
            if (s_ChatLabel == null)
            {
                s_ChatLabel = GUIHelper.LoadMenuPrefab("ChatLabel");
            }
            return s_ChatLabel;
        }
    }

    private static GameObject sChatSpeedyLabel
    {
        get
        {
            if (s_ChatSpeedyLabel == null)
            {
                s_ChatSpeedyLabel = GUIHelper.LoadMenuPrefab("ChatSpeedyLabel");
            }
            return s_ChatSpeedyLabel;
        }
    }

    public static GameObject sChatLink
    {
        get
        {
            if (s_ChatLink == null)
            {
                s_ChatLink = GUIHelper.LoadMenuPrefab("ChatLink");
            }
            return s_ChatLink;
        }
    }

    public static GameObject sChatGrid
    {
        get
        {
            if (s_ChatGrid == null)
            {
                s_ChatGrid = GUIHelper.LoadMenuPrefab("ChatGrid");
            }
            return s_ChatGrid;
        }
    }
    public static GameObject sChatVoice
    {
        get
        {
            if (s_ChatVoice == null)
            {
                s_ChatVoice = GUIHelper.LoadMenuPrefab("ChatVoice");
            }
            return s_ChatVoice;
        }
    }

    public enum GridRegion
    {
        Unknow,     //未知区域
        Chat_0,     //聊天区域
        Chat_Speed, //速聊区域
    }

    /// <summary>
    /// Slot number of the most recently filled row, kept in 1..MaxCount by AddChatLabel; 0 means no
    /// chat row has been added yet.
    /// </summary>
    private int curIndex = 0;                                    //聊天条的索引
    private UIScrollView m_scrollview;                         
    private List<ChatLabel> m_chatLabelList = new List<ChatLabel>();
    /// <summary>
    /// Lets several AddChatLabel calls in one frame share one reposition in LateUpdate.
    /// </summary>
    private bool markAsChange = false;
    /// <summary>
    /// Keeps growing across calls and is not wrapped with curIndex, so a refilled slot still sorts
    /// as the newest row.
    /// </summary>
    private uint sortIndex = 0;
    public GridRegion gridRegion = GridRegion.Chat_0;

    /// <summary>
    /// Returns the first row holding that slot index, or null while the slot has not been created.
    /// </summary>
    public ChatLabel GetChatLabel(int _index)
    {
        return m_chatLabelList.Find((x) => (x.index == _index));
    }

    public void AddChatLabel(ChatData data, bool isChatUI = true)//对聊天条进行添加，且可以刷新当前的数据
    {
        if (curIndex < 0)
        {
            curIndex = 0;
        }

        // Example with MaxCount 20: after 20 messages curIndex is 20, the 21st call raises it to
        // 21 which wraps to 1, so the row in slot 1 is overwritten.
        curIndex++;
        if (curIndex > MaxCount)
        {
            curIndex = 1;
        }

        ChatLabel t_label = GetChatLabel(curIndex);
        if (t_label == null)
        {
            //创捷一个聊天条
            GameObject go = Instantiate(sChatLabel) as GameObject;
            //设置属性
            Transform tr = go.transform;
            tr.parent = this.transform;
            tr.localPosition = Vector3.zero;
            tr.localRotation = Quaternion.identity;
            tr.localScale = Vector3.one;
            if (go == null)
            {
                return;
            }
            //设置ChatLabel参数
            t_label = go.GetComponent<ChatLabel>();
            t_label.m_cachePos = Vector3.zero;
            m_chatLabelList.Add(t_label);
        }
        else
        {
            // A reused row is parked at the origin; its real place is written by the next
            // reposition.
            t_label.transform.localPosition = Vector3.zero;
            t_label.m_cachePos = Vector3.zero;
        }

        if (t_label == null)
        {
            return;
        }

        // Post-increment, so the first message gets sort index 0 and each later one is one higher.
        t_label.m_sortIndex = sortIndex++;
        t_label.SetData(data, curIndex, gridRegion, isChatUI);
        markAsChange = true;//是否需要刷新
    }

    /// <summary>
    /// Runs the pending layout once per frame, after all rows added this frame have their data set.
    /// </summary>
    void LateUpdate()
    {
        if (markAsChange)
        {
            markAsChange = false;
            RepositionChatLabel();
        }
    }

    //重新安排聊天条的UI列表
    private void RepositionChatLabel()
    {
        if (m_chatLabelList.Count > 0)
        {
            // Sorting first makes the newest row sit at y = 0, with older rows stacked below it.
            m_chatLabelList.Sort(labelsSort);
            Vector3 pos = Vector3.zero;
            // First pass only computes targets: each row starts where the previous one's height
            // ends. Example: heights 60 and 90 give y = 0, -60 and -150 for three rows. The second
            // pass then applies them.
            for (int i = 0, imax = m_chatLabelList.Count; i < imax; i++)
            {
                ChatLabel t_label = m_chatLabelList[i];
                t_label.m_cachePos = pos;
                pos.y -= t_label.CalculateHeight();
            }

            for (int i = 0, imax = m_chatLabelList.Count; i < imax; i++)
            {
                ChatLabel t_label = m_chatLabelList[i];
                t_label.transform.localPosition = t_label.m_cachePos;
            }
        }
    }
    //从大到小排序
    private int labelsSort(ChatLabel left, ChatLabel right)
    {
        if (left.m_sortIndex > right.m_sortIndex)
        {
            return -1;
        }
        else if (left.m_sortIndex < right.m_sortIndex)
        {
            return 1;
        }
        return 0;
    }


    /// <summary>
    /// Quick-chat rows skip the slot ring: each call instantiates a new row, appends it and shifts
    /// rows by the offset that SetSpeedyChat writes back, which is 70.
    /// </summary>
    public void AddChatSpeedyLabel(string msg, int index, UIEventListener.VoidDelegate onClick, UIEventListener.BoolDelegate pressEvent)
    {
        //创建速聊条
        GameObject go = Instantiate(sChatSpeedyLabel) as GameObject;
        Transform tr = go.transform;
        tr.parent = this.transform;
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        if (go == null)
        {
            return;
        }

        ChatLabel t_label = go.GetComponent<ChatLabel>();
        if (t_label == null)
        {
            return;
        }

        m_chatLabelList.Add(t_label);
        int offset = 0;
        t_label.SetSpeedyChat(msg, index, ref offset, onClick, pressEvent, gridRegion);
        TweenChatLabel(offset);
    }

    //对聊天条不是当前条目的聊天条进行重新定位
    private void TweenChatLabel(int offset)
    {
        // Moves each listed row down by offset, skipping rows whose index equals curIndex; with
        // offset 70 a row at y = -70 ends at y = -140. The new row is moved too unless its index
        // matches curIndex.
        if (m_chatLabelList.Count > 0)
        {
            foreach (ChatLabel t_label in m_chatLabelList)
            {
                if (t_label.index == curIndex)
                {
                    continue;
                }
                Vector3 tempPos = t_label.transform.localPosition;
                tempPos.y -= offset;
                t_label.transform.localPosition = tempPos;
            }
        }
    }

    public void RepositionScrollView()
    {
        // Looks for a UIScrollView on the parent only until one is found; with none present the
        // call does nothing.
        if (m_scrollview == null)
        {
            m_scrollview = this.transform.parent.GetComponent<UIScrollView>();
        }
        if (m_scrollview != null)
        {
            m_scrollview.ResetPosition();
        }
    }

    //标记对应队伍的组队邀请消息失效
    public void HideWorldAndUnionInviteChat(int teamID)
    {
        // Only the first row whose link is a team-join invite for this team id is greyed; any
        // later match for the same team is left as is.
        ChatLabel t_label = m_chatLabelList.Find((x) => x.chatLink != null && x.chatLink.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY && x.chatLink.cci.additionInfo1.teamID == teamID);
        if (t_label != null)
        {
            t_label.SetHideChatLabel();
        }
    }
}
