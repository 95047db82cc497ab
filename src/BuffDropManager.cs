/*
 * Shows queued buff drops one at a time in a single popup widget. AddItem only enqueues. Update
 * starts BuffDropAnim whenever the queue is non-empty and m_bCheck is true. The coroutine clears
 * m_bCheck at once, so only one animation runs at a time. It fills the icon and texts, drops the
 * widget in from 50 units above, bounces it, holds it, then sends it to the item's Pos while
 * fading out, and finally sets m_bCheck back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One queued popup: the item whose config supplies icon, name and intro, and the local position
/// the widget flies to as it fades out.
/// </summary>
public class BuffDropData
{
    public UIItem Item;
    public Vector3 Pos;
}

public class BuffDropManager : MonoBehaviour 
{
    public UIVisitor m_visitor;
    public UIWidget m_wgt;

    private Queue<BuffDropData> m_queue = new Queue<BuffDropData>();

    public void AddItem(BuffDropData item)
    {
        m_queue.Enqueue(item);
    }

    /// <summary>
    /// Gate between Update and the coroutine: true only while no animation is running.
    /// </summary>
    private bool m_bCheck;
    void Start () 
    {
        m_bCheck = true;
        // The widget starts invisible and only becomes visible through the fade-in tween in
        // BuffDropAnim.
        m_wgt.alpha = 0;
    }
	
    // Update is called once per frame
    void Update () 
    {
        if (m_queue != null && m_queue.Count > 0 && m_bCheck)
        {
            StartCoroutine(BuffDropAnim());
        }
    }

    IEnumerator BuffDropAnim()
    {
        m_bCheck = false;
        BuffDropData data = m_queue.Dequeue();
        // If no BuffConfig matches script_par1, the icon keeps whatever sprite the previous popup
        // set.
        BuffConfig bc = BuffConfigManager.Instance().GetBuffConfig(data.Item.Cfg.script_par1);
        if (bc != null)
        {
            m_visitor.sprites[0].spriteName = bc.m_Icon;
        }
        m_visitor.labels[0].text = data.Item.Cfg.name;
        m_visitor.labels[1].text = data.Item.Cfg.intro;
        Vector3 upVec = new Vector3(0, 50, 0);
        m_wgt.transform.localPosition = upVec;
        TweenPosition.Begin(m_wgt.gameObject, 0.2f, Vector3.zero);
        TweenAlpha.Begin(m_wgt.gameObject, 0.2f, 1);
        // Timeline per item: 0.2s drop and fade in, 0.1s up to 25 units, 1.5s hold after returning
        // to zero, 0.5s fly out; 2.3s in total.
        yield return new WaitForSeconds(0.2f);
        TweenPosition.Begin(m_wgt.gameObject, 0.1f, upVec / 2);
        yield return new WaitForSeconds(0.1f);
        TweenPosition.Begin(m_wgt.gameObject, 0.1f, Vector3.zero);
        yield return new WaitForSeconds(1.5f);
        TweenPosition.Begin(m_wgt.gameObject, 0.5f, data.Pos);
        TweenAlpha.Begin(m_wgt.gameObject, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        m_bCheck = true;
    }
}
