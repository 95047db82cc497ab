using UnityEngine;

/// <summary>
/// Widgets of the naming screen that ends the newbie level.
/// </summary>
public class CreateNameAccessor : UIAccessorBase
{
    public UIInput m_NameInput;
    public GameObject m_CreateBtn;
    public GameObject m_RollBtn;
    public UILabel m_FeedbackLabel;
}
