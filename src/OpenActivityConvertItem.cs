/*
 * Per-row view for one exchange: its source and target slots, button and label, plus the
 * activityId the owning panel sets on each refresh.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class OpenActivityConvertItem : MonoBehaviour
{
    [HideInInspector]
    public ushort                   activityId; // 活动ID，通过这个值，可以反向找到对应的数据

    public Action<ushort>           callback;

    public UIButton                 ConvertButton;
    public UILabel                  ConvertDesLabel;
    public Transform                TipRoot;

    public List<DailyMissionItemDetail>   FromItems = new List<DailyMissionItemDetail>();
    public List<DailyMissionItemDetail>   ToItems   = new List<DailyMissionItemDetail>();    

    /// <summary>
    /// Passes activityId to callback, and does nothing when no callback is set.
    /// </summary>
    public void GetReard()
    {
        if (callback != null)
        {
            callback(activityId);
        }
    }
}
