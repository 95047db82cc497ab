using UnityEngine;

/// <summary>
/// Widgets of the role renaming screen: the new name's input.
/// </summary>
public class ModifyRoleNameAccessor : UIAccessorBase
{
    public UIInput m_nameInput;
}
