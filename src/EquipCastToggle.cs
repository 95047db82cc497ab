using System;
using UnityEngine;

/// <summary>
/// A tab of a ranking board: clicking it reports its board type.
/// </summary>
public class EquipCastToggle : MonoBehaviour
{
    public ForceRankManager.EType type;
    public UIToggle toggle;
    public Action<ForceRankManager.EType> callback;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = go =>
        {
            if (callback != null)
            {
                callback(type);
            }
        };
    }
}
