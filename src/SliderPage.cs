using UnityEngine;

/// <summary>
/// Pages laid side by side under this object, one shown at a time: dragging or the arrows turn
/// to the next (MoveLeft) or previous (MoveRight) page, an optional bar marks the page, and the
/// arrows hide at the ends.
/// </summary>
public class SliderPage : MonoBehaviour
{
    public delegate void MoveEndDelegate();

    // How far a drag must go before it turns the page.
    private const float DRAG_TURN = 10f;

    public Transform[] m_members;
    public int curIndex;
    public float delayDur = 0.3f;
    public bool arrowsGoActive;
    // A GameObject or a Transform.
    public Object m_leftArrow;
    public Object m_rightArrow;

    public MoveEndDelegate OnMoveLeft;
    public MoveEndDelegate OnMoveRight;
    public MoveEndDelegate OnMoveLeftEnd;
    public MoveEndDelegate OnMoveRightEnd;
    public MoveEndDelegate OnMoveEnd;

    private UITableEX m_barTable;
    private Transform m_barThumb;
    private Transform m_barRoot;
    private Vector3 m_origin;
    private bool m_dragTurned;

    public static SliderPage InitSliderPage(GameObject go, Transform[] members, UITableEX barTable = null, Transform barThumb = null, Transform barRoot = null)
    {
        SliderPage page = go.GetComponent<SliderPage>();
        if (page == null)
        {
            page = go.AddComponent<SliderPage>();
        }
        page.Init(members, barTable, barThumb, barRoot);
        return page;
    }

    public void Init(Transform[] members, UITableEX barTable = null, Transform barThumb = null, Transform barRoot = null)
    {
        m_origin = transform.localPosition;
        m_members = members;
        m_barTable = barTable;
        m_barThumb = barThumb;
        m_barRoot = barRoot;
        curIndex = 0;
        Refresh();
        ListenToMembers();
    }

    // Pages a prefab sets turn by a drag too.
    void Start()
    {
        ListenToMembers();
    }

    // A drag on a page turns it; a press begins a new drag.
    void ListenToMembers()
    {
        if (m_members == null)
        {
            return;
        }
        foreach (Transform member in m_members)
        {
            if (member != null)
            {
                UIEventListener listener = UIEventListener.Get(member.gameObject);
                listener.onDrag -= OnSliderPageDragEvent;
                listener.onDrag += OnSliderPageDragEvent;
                listener.onPress -= OnMemberPress;
                listener.onPress += OnMemberPress;
            }
        }
    }

    void OnMemberPress(GameObject go, bool pressed)
    {
        m_dragTurned = false;
    }

    public void Clear()
    {
        m_members = null;
        curIndex = 0;
    }

    public void Reset()
    {
        curIndex = 0;
        transform.localPosition = m_origin;
        Refresh();
    }

    int Count
    {
        get { return m_members != null ? m_members.Length : 0; }
    }

    public void SetCurIndex(int index, bool immediately = false)
    {
        if (Count == 0)
        {
            return;
        }
        curIndex = Mathf.Clamp(index, 0, Count - 1);
        Refresh();
    }

    // The member slot places after the current one; wrap: counted round the members.
    public int GetMemberIndex(int slot, bool wrap)
    {
        int index = curIndex + slot;
        if (wrap && Count > 0)
        {
            index = ((index % Count) + Count) % Count;
        }
        return index;
    }

    // Shows the next page.
    public void MoveLeft()
    {
        if (curIndex >= Count - 1)
        {
            return;
        }
        curIndex++;
        Refresh();
        if (OnMoveLeft != null)
        {
            OnMoveLeft();
        }
        if (OnMoveLeftEnd != null)
        {
            OnMoveLeftEnd();
        }
        if (OnMoveEnd != null)
        {
            OnMoveEnd();
        }
    }

    // Shows the previous page.
    public void MoveRight()
    {
        if (curIndex <= 0)
        {
            return;
        }
        curIndex--;
        Refresh();
        if (OnMoveRight != null)
        {
            OnMoveRight();
        }
        if (OnMoveRightEnd != null)
        {
            OnMoveRightEnd();
        }
        if (OnMoveEnd != null)
        {
            OnMoveEnd();
        }
    }

    // The left arrow brings the page on the left, the previous one.
    public void OnLeftClickEvent(GameObject go)
    {
        MoveRight();
    }

    public void OnRightClickEvent(GameObject go)
    {
        MoveLeft();
    }

    // One turn a drag: dragging left shows the next page.
    public void OnSliderPageDragEvent(GameObject go, Vector2 delta)
    {
        if (Mathf.Abs(delta.x) < DRAG_TURN)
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

    // The content moves so the current page sits where the first one started.
    void Refresh()
    {
        if (Count > 0 && m_members[curIndex] != null && m_members[0] != null)
        {
            float offset = m_members[curIndex].localPosition.x - m_members[0].localPosition.x;
            transform.localPosition = new Vector3(m_origin.x - offset, m_origin.y, m_origin.z);
        }
        if (m_barThumb != null && m_barTable != null && m_barTable.transform.childCount > curIndex)
        {
            m_barThumb.localPosition = m_barTable.transform.GetChild(curIndex).localPosition;
        }
        if (m_barRoot != null)
        {
            m_barRoot.gameObject.SetActive(Count > 1);
        }
        if (arrowsGoActive)
        {
            SetActive(m_leftArrow, curIndex > 0);
            SetActive(m_rightArrow, curIndex < Count - 1);
        }
    }

    public static void SetActive(Object arrow, bool active)
    {
        GameObject go = arrow as GameObject;
        if (go == null && arrow is Component)
        {
            go = ((Component)arrow).gameObject;
        }
        if (go != null)
        {
            go.SetActive(active);
        }
    }
}
