using UnityEngine;

/// <summary>What the newbie arrow box points at: the widget (by name) or an equipment region,
/// how it is to be used (click or drag), the arrow's side, the hint, the frame and what runs
/// when the player does it.</summary>
public class NewbieParms
{
    public string targetName;
    public NewbieUI.E_ClickType clickType;
    public NewbieUI.E_OperationMode operaionMode;
    public NewbieUI.E_ArrowDir dir;
    public NewbieUI.E_EquipRegion equipRegion;
    public string msg;
    public Vector2 size;
    public Vector2 _offset;
    public Vector2 frameOffset;
    public System.Action callback;
}
