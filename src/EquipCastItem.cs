/*
 * One selectable equipment entry that shows an item's background, icon, quality and level, reports
 * clicks through callback, and can switch to an empty placeholder look.
 */
using System;
using UnityEngine;

public class EquipCastItem : MonoBehaviour
{
    public UISprite                 bgSprite;
    public UISprite                 iconSprite;
    public UISprite                 qualitySprite;
    public UILabel                  levelLabel;
    public UISprite                 defaultSprite;
    
    public EquipCastConfigForUI     data;
    public Action<EquipCastItem>    callback;

    /// <summary>
    /// Fires callback only when both a callback and data are set.
    /// </summary>
    public void OnClick()
    {
        if (callback != null && data != null)
        {
            callback(this);
        }
    }

    /// <summary>
    /// true shows only defaultSprite, and false shows the item visuals.
    /// </summary>
    public void SetState(bool isEmpty)
    {
        defaultSprite.enabled = isEmpty;
        bgSprite.enabled      = !isEmpty;
        iconSprite.enabled    = !isEmpty;
        qualitySprite.enabled = !isEmpty;
        levelLabel.enabled    = !isEmpty;
    }
}
