using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The name boards over the city's NPCs, kept per NPC while the city lasts.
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
    }
}
