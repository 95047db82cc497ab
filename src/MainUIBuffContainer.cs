/*
 * Keeps the on-screen buff icons in a row-wrapped grid, cloning them from a template or reusing
 * hidden ones from a pool. AddBuff and RemoveBuff move icons between the active list and the pool,
 * then lay the active icons out again. Every change, and every press on the container, sends the
 * active list through BuffChangeDelegate, which the tip view listens to. Update calls each active
 * icon once per frame so it can start its expiry flash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a container class for buff
/// </summary>
public class MainUIBuffContainer : MonoBehaviour
{
    /// <summary>
    /// Icons per row. Each further icon wraps onto a new row.
    /// </summary>
    private const int max = 5;
    private const float intervalWidth = 25;
    /// <summary>
    /// Negative, so each new row sits below the one before it.
    /// </summary>
    private const float intervalHeight = -25;

    /// <summary>
    /// the tip view
    /// </summary>
    public MainUIBuffTipContainer buffTips;

    /// <summary>
    /// Active icons in display order. Removed icons move to _poolBuff, hidden, for AddBuff to
    /// reuse.
    /// </summary>
    private List<MainUIBuff> _nowBuff;
    private List<MainUIBuff> _poolBuff;
    /// <summary>
    /// the template of the buff
    /// </summary>
    public GameObject buffTemplate;

    /// <summary>
    /// delegate that called when the buff change
    /// </summary>
    public event Action<List<MainUIBuff>> BuffChangeDelegate;

    void Start()
    {
        if (buffTemplate != null)
        {
            // Clones inherit this inactive state. AddBuffByDelegate activates each one when it is
            // used.
            buffTemplate.SetActive(false);
        }
    }
    /// <summary>
    /// add one buff
    /// </summary>
    /// <param name="index">index</param>
    /// <param name="buffId">
    /// id of the buff
    /// </param>
    /// <param name="leftTime">left time</param>
    /// <param name="isBuff">whether the buff or debuff</param>
    public void AddBuff(int index,int buffId,float leftTime,bool isBuff)
    {
        if(_poolBuff!=null && _poolBuff.Count>0)
        {
            // Reuses the first pooled icon. If that slot holds null, control falls through and a
            // new clone is made from the template.
            var buff = _poolBuff[0];
            if(buff!=null)
            {
                buff.SetInfo(index, buffId, leftTime, isBuff);
                AddBuffByDelegate(buff);
                // Layout runs after the list changes, so the new icon gets the last grid slot.
                ResetPosition();
                return;
            }
        }
        if(buffTemplate!=null)
        {
            // Clones start inactive because the template was hidden in Start. AddBuffByDelegate
            // turns them on.
            var go = Instantiate(buffTemplate) as GameObject;
            if(go!=null)
            {
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                var buff = go.GetComponent<MainUIBuff>();
                if(buff!=null)
                {
                    buff.SetInfo(index, buffId, leftTime, isBuff);
                    AddBuffByDelegate(buff);
                    ResetPosition();
                }
            }
        }
    }

    /// <summary>
    /// remove a buff
    /// </summary>
    /// <param name="index"></param>
    public void RemoveBuff(int index)
    {
        // Only the first active icon whose Index matches is removed. Icons after it move up one
        // slot in the grid.
        DelBuffByDelegate(index);
        ResetPosition();
    }

    /// <summary>
    /// remove all the buff
    /// </summary>
    public void RemoveAll()
    {
        if(_nowBuff==null)
        {
            return;
        }
        foreach (var mainUiBuff in _nowBuff)
        {
            // Icons are hidden and pooled rather than destroyed, so later AddBuff calls can reuse
            // them.
            mainUiBuff.gameObject.SetActive(false);
            if(_poolBuff==null)
            {
                _poolBuff = new List<MainUIBuff>();
            }
            _poolBuff.Add(mainUiBuff);
        }
        _nowBuff.Clear();
        if (BuffChangeDelegate != null)
        {
            BuffChangeDelegate(_nowBuff);
        }
    }

    private void ResetPosition()
    {
        if(_nowBuff==null)
        {
            return;
        }
        for (int i = 0; i < _nowBuff.Count;i++ )
        {
            // Slot i sits at column i % 5 and row i / 5. For example, i = 7 gives x = 2*25 = 50
            // and y = 1*(-25) = -25.
            _nowBuff[i].transform.localPosition = new Vector3(i%max*intervalWidth, i/max*intervalHeight);
        }
    }

    private void AddBuffByDelegate(MainUIBuff target)
    {
        if(_nowBuff==null)
        {
            _nowBuff = new List<MainUIBuff>();
        }
        target.gameObject.SetActive(true);
        // A reused icon leaves the pool here, so it is never both pooled and active.
        if(_poolBuff!=null && _poolBuff.Contains(target))
        {
            _poolBuff.Remove(target);
        }
        _nowBuff.Add(target);
        if (BuffChangeDelegate != null)
        {
            BuffChangeDelegate(_nowBuff);
        }
    }

    private void DelBuffByDelegate(int index)
    {
        if(_nowBuff!=null)
        {
            for (int i = 0; i < _nowBuff.Count;i++ )
            {
                if(_nowBuff[i].Index==index)
                {
                    if(_poolBuff==null)
                    {
                        _poolBuff = new List<MainUIBuff>();
                    }
                    _nowBuff[i].gameObject.SetActive(false);
                    _poolBuff.Add(_nowBuff[i]);
                    _nowBuff.RemoveAt(i);
                    break;
                }
            }
        }
        // Listeners are notified even when no icon matched the index.
        if (BuffChangeDelegate != null)
        {
            BuffChangeDelegate(_nowBuff);
        }
    }

    private void OnPress(bool press)
    {
        // The tips are shown before the delegate fires, because the tip view ignores changes while
        // it is inactive.
        buffTips.SetVisible(press);
        if(press && BuffChangeDelegate!=null)
        {
            BuffChangeDelegate(_nowBuff);
        }
    }

    void Update()
    {
        if(_nowBuff!=null)
        {
            foreach (var buff in _nowBuff)
            {
                // Each icon checks its own remaining time and starts fading when it is close to
                // expiring.
                buff.BuffUpdate();
            }
        }
    }
}
