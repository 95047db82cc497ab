using UnityEngine;

/// <summary>
/// Widgets of the union screen: its main page (founding or joining a union, or the union's own
/// details) and the second-level page opened from it (donating, the shop, the boss, the manors).
/// </summary>
public class UnionUIAccessor : UIAccessorBase
{
    public UnionMainPage m_MainPage;
    public UnionSecondPage m_SecondPage;
}
