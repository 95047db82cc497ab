using UnityEngine;

/// <summary>
/// The battle screen's row of pet heads: one visitor per pet slot with the pet's evolution rank;
/// the current pet sits first.
/// </summary>
public class UIGridPetMain : UIGrid
{
    public UIVisitor[] m_visitorList;
    private uint[] m_ranks = new uint[0];

    /// <summary>
    /// One evolution rank per visitor slot.
    /// </summary>
    public uint[] m_rankList
    {
        get
        {
            int count = m_visitorList == null ? 0 : m_visitorList.Length;
            if (m_ranks.Length < count)
            {
                System.Array.Resize(ref m_ranks, count);
            }
            return m_ranks;
        }
    }

    public int CurIndex { get; set; }

    public void SetCurIndex(int index)
    {
        CurIndex = index;
        Reposition();
    }

    /// <summary>
    /// The current pet's head goes to the first cell, the others follow in slot order.
    /// </summary>
    public override void Reposition()
    {
        if (m_visitorList == null)
        {
            base.Reposition();
            return;
        }
        int cell = 1;
        for (int i = 0; i < m_visitorList.Length; i++)
        {
            if (m_visitorList[i] == null)
            {
                continue;
            }
            int pos = i == CurIndex ? 0 : cell++;
            Transform t = m_visitorList[i].transform;
            t.localPosition = arrangement == Arrangement.Horizontal ?
                new Vector3(cellWidth * pos, 0f, t.localPosition.z) :
                new Vector3(0f, -cellHeight * pos, t.localPosition.z);
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
