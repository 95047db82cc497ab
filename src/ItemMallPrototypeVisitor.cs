/*
 * Holds inspector references to the item mall's table widgets, drag collider and scroll bar
 * transforms.
 */
using UnityEngine;

public class ItemMallPrototypeVisitor : MonoBehaviour
{
    public UITableEX m_itemSliderEx;
    public UITableEX m_itemEx;
    public GameObject m_dragCollider;
    public UITableEX m_barBgEx;
    public Transform m_barRoot;
    public Transform m_barThumb;
}
