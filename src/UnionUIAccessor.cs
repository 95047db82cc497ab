using UnityEngine;

/// <summary>
/// Widgets of the union screen: its main page and the second-level page opened from it.
/// </summary>
public class UnionUIAccessor : UIAccessorBase
{
    public Transform m_MainPage;
    public Transform m_SecondPage;
}
