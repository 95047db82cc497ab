using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The name boards over the city's NPCs, kept per NPC while the city lasts, and over the players
/// (AddPlayerBillboard) while the boards are shown; the city's leaving drops them all.
/// </summary>
public class NPCBillboardUI : UILogicBase<NPCBillboardUI>
{
    private Dictionary<uint, GameObject> m_npcBoards = new Dictionary<uint, GameObject>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuNPCBillboard; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    // The players' boards: a name label a player, kept over its head on the screen.
    private Dictionary<Transform, UILabel> m_playerBoards = new Dictionary<Transform, UILabel>();
    private Camera m_gameCamera;

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        GUIGlobalEvent.Instance().OnAddPlayerBillboard += AddPlayerBillboard;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnAddPlayerBillboard -= AddPlayerBillboard;
        m_playerBoards.Clear();
        base.DestroyMenuProc();
    }

    /// <summary>
    /// The player's name (under its union's, when it has one) over its head; a board already
    /// there is rewritten.
    /// </summary>
    private void AddPlayerBillboard(Camera gameCamera, Transform target, string unionName, string playerName, string vipSprite, int titleId)
    {
        if (target == null || string.IsNullOrEmpty(playerName))
        {
            return;
        }
        UILabel board;
        if (!m_playerBoards.TryGetValue(target, out board) || board == null)
        {
            board = NGUITools.AddChild(uiCtrlObj).AddComponent<UILabel>();
            m_playerBoards[target] = board;
        }
        m_gameCamera = gameCamera;
        board.text = string.IsNullOrEmpty(unionName) ? playerName : unionName + "\n" + playerName;
    }

    void LateUpdate()
    {
        Camera uiCamera = MenuPlatform.Ins.m_MenuCamera;
        if (m_gameCamera == null || uiCamera == null)
        {
            return;
        }
        foreach (KeyValuePair<Transform, UILabel> board in m_playerBoards)
        {
            if (board.Key != null && board.Value != null)
            {
                Vector3 ui = uiCamera.ScreenToWorldPoint(m_gameCamera.WorldToScreenPoint(board.Key.position));
                ui.z = 0f;
                board.Value.transform.position = ui;
            }
        }
    }

    /// <summary>
    /// Drops every board, when the city is left.
    /// </summary>
    public void ClearNPCCache()
    {
        foreach (GameObject board in m_npcBoards.Values)
        {
            if (board != null)
            {
                Destroy(board);
            }
        }
        m_npcBoards.Clear();
        foreach (UILabel board in m_playerBoards.Values)
        {
            if (board != null)
            {
                Destroy(board.gameObject);
            }
        }
        m_playerBoards.Clear();
    }
}
