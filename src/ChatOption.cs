/*
 * Drives a small popup over a name with two modes: SetData shows the private chat and add friend
 * buttons for a role, and SetUnionData shows only the join union button. SetPanelDepth must run
 * first, because it records the option type, wires the click handlers and hides the menu. Every
 * handler hides the menu before it acts, then passes the stored role or union id to ChatUI,
 * GUIGlobalEventHandler or UnionManager.
 */
using UnityEngine;

/// <summary>
/// The small menu over another player's name: chat privately or add as a friend; over a union's
/// name: ask to join it.
/// </summary>
public class ChatOption : MonoBehaviour
{
    public enum E_OptionType
    {
        Chat,
        ForceRank,
    }

    public UIPanel m_panel;
    public Transform m_root;
    public UIButton m_privateChatBtn;
    public UIButton m_addFriendBtn;
    public UIButton m_joinUnionBtn;

    /// <summary>
    /// Set only in SetPanelDepth; it decides whether a private chat click also opens ChatUI.
    /// </summary>
    private E_OptionType m_type;
    private ulong m_roleID;
    private string m_roleName;
    private int m_unionID;

    // depth: the panel's depth; z: how far in front of its parent it sits.
    public void SetPanelDepth(int depth, float z, E_OptionType type)
    {
        m_type = type;
        if (m_panel != null)
        {
            m_panel.depth = depth;
        }
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, pos.y, z);
        if (m_privateChatBtn != null)
        {
            // onClick is assigned, not added to, so calling SetPanelDepth again does not stack
            // handlers.
            UIEventListener.Get(m_privateChatBtn.gameObject).onClick = PrivateChatOnClick;
        }
        if (m_addFriendBtn != null)
        {
            UIEventListener.Get(m_addFriendBtn.gameObject).onClick = AddFriendOnClick;
        }
        if (m_joinUnionBtn != null)
        {
            UIEventListener.Get(m_joinUnionBtn.gameObject).onClick = JoinUnionOnClick;
        }
        HideChatOption();
    }

    public void SetData(ulong roleID, string roleName)
    {
        m_roleID = roleID;
        m_roleName = roleName;
        // false selects role mode: chat and friend buttons on, union button off.
        Show(false);
    }

    public void SetUnionData(int unionID)
    {
        // m_roleID and m_roleName keep whatever SetData stored last; union mode does not use them.
        m_unionID = unionID;
        Show(true);
    }

    void Show(bool union)
    {
        // The two modes show complementary buttons, so only one set is visible at a time.
        SetActive(m_privateChatBtn, !union);
        SetActive(m_addFriendBtn, !union);
        SetActive(m_joinUnionBtn, union);
        if (m_root != null)
        {
            m_root.gameObject.SetActive(true);
        }
    }

    static void SetActive(UIButton button, bool active)
    {
        if (button != null)
        {
            button.gameObject.SetActive(active);
        }
    }

    public void HideChatOption()
    {
        if (m_root != null)
        {
            m_root.gameObject.SetActive(false);
        }
    }

    void PrivateChatOnClick(GameObject go)
    {
        HideChatOption();
        if (m_type == E_OptionType.Chat)
        {
            ComponentSingleton<ChatUI>.Ins.GoToPrivateChat(m_roleID, m_roleName);
        }
        else
        {
            // For ForceRank the chat window is shown first before switching to the private tab;
            // Chat mode calls GoToPrivateChat directly.
            ComponentSingleton<ChatUI>.Ins.Show();
            ComponentSingleton<ChatUI>.Ins.GoToPrivateChat(m_roleID, m_roleName);
        }
    }

    void AddFriendOnClick(GameObject go)
    {
        HideChatOption();
        GUIGlobalEventHandler.Instance().SetCGAddFriendReq(m_roleID);
    }

    void JoinUnionOnClick(GameObject go)
    {
        HideChatOption();
        UnionManager.Instance().HandleOnRequestJoinUnion(m_unionID);
    }
}
