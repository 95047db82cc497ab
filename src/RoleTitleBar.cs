/*
 * Draws a row of markers cloned from a template, shifts the row back by half its length and moves
 * an index tag onto the selected marker. Init reuses cached markers before cloning new ones under
 * a shared "offset" child. Calling it again with a larger count only adds objects, and markers
 * beyond the count are hidden rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleTitleBar : MonoBehaviour 
{
    /// <summary>
    /// Spacing between neighbouring markers, in local units.
    /// </summary>
    [HideInInspector]
    public Vector3 _interval = new Vector3(50, 0, 0);

    public GameObject _template;
    public GameObject _IndexTag;

    /// <summary>
    /// Created on demand by GetOffset; all markers and the index tag are parented here, so moving
    /// it moves the whole row.
    /// </summary>
    GameObject _offset;

    List<GameObject> _cache;

    void Start()
    {
        if (_template != null)
            _template.SetActive(false);
    }

    GameObject GetOffset()
    {
        if (_offset == null)
        {
            _offset = new GameObject();
            _offset.name = "offset";
            _offset.transform.parent = transform;
            ResetObject(_offset);
        }
        return _offset;
    }

    public void Init(int Num,int SelectDefault = 0)
    {
        if (_template == null) return;
        GameObject offset = GetOffset();
        if (offset == null) return;

        if (_cache == null)
            _cache = new List<GameObject>();

        // 隐藏所有状态标示
        for (int i = 0; i < _cache.Count; i++)
        {
            if (_cache[i] != null)
                _cache[i].SetActive(false);
        }

        // 生成或者重置所有标示
        for (int i = 0; i < Num; i++)
        {
            GameObject go = null;
            if (i < _cache.Count)
            {
                go = _cache[i];
            }
            else
            {
                go = Instantiate(_template) as GameObject;
                go.transform.parent = offset.transform;
                ResetObject(go);
                _cache.Add(go);
            }

            // Marker i sits at i times the interval: with 50, markers 0 to 3 land at x = 0, 50,
            // 100 and 150.
            go.SetActive(true);
            // 偏移
            go.transform.localPosition = i * _interval;
        }

        // 控制最终位置
        // 先拿到总高度
        Vector3 total = Num * _interval;
        // Shifts the row back by half of Num intervals: with 4 markers at 50 the offset moves to x
        // = -100, placing the markers from -100 to 50.
        offset.transform.localPosition = -total/2;

        SetSelect(SelectDefault);
    }

    public void SetSelect(int index)
    {
        if (_cache == null) return;
        // An out-of-range index leaves the tag where it is; the bound is the cache size, which can
        // exceed the current Num.
        if (index < 0 || index >= _cache.Count)
            return;

        if (_cache[index] != null)
        {
            Vector3 target = _cache[index].transform.localPosition;
            // Reparenting puts the tag in the same space as the markers, so copying a marker's
            // local position places the tag on it.
            _IndexTag.transform.parent = GetOffset().transform;
            _IndexTag.transform.localPosition = target;
        }
    }

    void ResetObject(GameObject go)
    {
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }
}
