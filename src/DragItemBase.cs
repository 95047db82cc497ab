/*
 * Abstract draggable item exposing its icon atlas, sprite name, tint colour and an overridable
 * index.
 */
using UnityEngine;
using System;

public abstract class DragItemBase
{
    public abstract UIAtlas IconAtlas { get; }

    public abstract string IconName { get; }

    public abstract Color ItemColor { get; }


    public virtual int Index
    {
        get;
        set;
	}
	
	
}
