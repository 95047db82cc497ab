/*
 * Lays out a row of transforms so that member m_first sits at x 0 and each following member,
 * counted round the array, sits one step further right. InitSliderPage attaches the component and
 * takes the spacing from the first two members. Arrow clicks and drags call MoveLeft or MoveRight,
 * which shift m_first by one, re-place every member through Refresh and run the before, move and
 * end delegates in that order. Without looping, m_first stays within the limits and each arrow
 * shows only while a move that way is possible.
 */
using UnityEngine;

/// <summary>
/// A strip of members seen through a window of slots: moving left brings the next member into
/// the last slot, moving right the previous one into the first. Without looping the first slot
/// stays between the left and right limits.
/// </summary>
public class LoopSliderPage : MonoBehaviour
{
    public delegate void MoveDelegate();

    public Transform[] m_members;
    // A GameObject or a Transform.
    public Object m_leftArrow;
    public Object m_rightArrow;

    public MoveDelegate OnMoveLeftBefore;
    public MoveDelegate OnMoveLeft;
    public MoveDelegate OnMoveLeftEnd;
    public MoveDelegate OnMoveRightBefore;
    public MoveDelegate OnMoveRight;
    public MoveDelegate OnMoveRightEnd;

    // the member in the first slot
    private int m_first;
    private bool m_loop = true;
    private int m_leftLimit;
    private int m_rightLimit;
    private float m_step;
    private Vector3 m_origin;
    private bool m_dragTurned;

    /// <summary>
    /// Reuses a component already on go. Spacing is members[1].x minus members[0].x, or 0 with
    /// fewer than two members; the right limit starts at the last index, while the left limit keeps
    /// its current value, which is 0 on a new component.
    /// </summary>
    public static LoopSliderPage InitSliderPage(GameObject go, Transform[] members)
    {
        LoopSliderPage page = go.GetComponent<LoopSliderPage>();
        if (page == null)
        {
            page = go.AddComponent<LoopSliderPage>();
        }
        page.m_members = members;
        page.m_origin = go.transform.localPosition;
        page.m_step = members.Length > 1 ? members[1].localPosition.x - members[0].localPosition.x : 0f;
        page.m_first = 0;
        page.m_rightLimit = members.Length - 1;
        return page;
    }

    int Count
    {
        get { return m_members != null ? m_members.Length : 0; }
    }

    public void SetLoopCondition(bool loop, int leftLimit, int rightLimit)
    {
        m_loop = loop;
        m_leftLimit = leftLimit;
        m_rightLimit = rightLimit;
        Refresh();
    }

    // The member shown in slot; wrap: counted round the strip.
    public int GetMemberIndex(int slot, bool wrap)
    {
        int index = m_first + slot;
        if (wrap && Count > 0)
        {
            // The double modulo keeps negative indices in range: with 5 members, first 0 and slot
            // -1, -1 % 5 is -1, so (-1 + 5) % 5 gives 4.
            index = ((index % Count) + Count) % Count;
        }
        return index;
    }

    public void SetCurIndex(int index)
    {
        m_first = m_loop ? index : Mathf.Clamp(index, m_leftLimit, m_rightLimit);
        Refresh();
    }

    public void MoveLeft()
    {
        // At the right limit a non-looping strip stays put and runs no delegates.
        if (!m_loop && m_first >= m_rightLimit)
        {
            return;
        }
        Call(OnMoveLeftBefore);
        m_first = GetMemberIndex(1, m_loop);
        Refresh();
        Call(OnMoveLeft);
        Call(OnMoveLeftEnd);
    }

    public void MoveRight()
    {
        if (!m_loop && m_first <= m_leftLimit)
        {
            return;
        }
        Call(OnMoveRightBefore);
        m_first = GetMemberIndex(-1, m_loop);
        Refresh();
        Call(OnMoveRight);
        Call(OnMoveRightEnd);
    }

    /// <summary>
    /// The left arrow brings the previous member into view, so it moves the strip right.
    /// </summary>
    public void OnLeftClickEvent(GameObject go)
    {
        MoveRight();
    }

    public void OnRightClickEvent(GameObject go)
    {
        MoveLeft();
    }

    public void OnSliderPageDragEvent(GameObject go, Vector2 delta)
    {
        // A drag turns the strip only once: later events are ignored until one under 10 units
        // along x resets the flag. A drag toward negative x moves left.
        if (Mathf.Abs(delta.x) < 10f)
        {
            m_dragTurned = false;
            return;
        }
        if (m_dragTurned)
        {
            return;
        }
        m_dragTurned = true;
        if (delta.x < 0)
        {
            MoveLeft();
        }
        else
        {
            MoveRight();
        }
    }

    void Call(MoveDelegate d)
    {
        if (d != null)
        {
            d();
        }
    }

    // Members are placed round the strip from the first slot on.
    void Refresh()
    {
        // Every member is placed, not only those in the window, and y and z are kept. With step
        // 100, four members and first 2, members 2, 3, 0 and 1 land at x 0, 100, 200 and 300.
        for (int slot = 0; slot < Count; slot++)
        {
            Transform member = m_members[GetMemberIndex(slot, true)];
            if (member != null)
            {
                Vector3 pos = member.localPosition;
                member.localPosition = new Vector3(slot * m_step, pos.y, pos.z);
            }
        }
        if (!m_loop)
        {
            SliderPage.SetActive(m_leftArrow, m_first > m_leftLimit);
            SliderPage.SetActive(m_rightArrow, m_first < m_rightLimit);
        }
    }
}
