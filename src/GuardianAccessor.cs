using UnityEngine;

/// <summary>
/// Widgets of the Guardian screen's prefab, as its screen logic reads them.
/// </summary>
public class GuardianAccessor : UIAccessorBase
{
    public UIVisitor m_angleVisitor;
    public UIVisitor m_devilVisitor;
    public UIVisitor m_specialGuardians;
    public SliderPage sliderPage;

    /// <summary>
    /// The page's buttons report to receiver's "NameOnClick" methods; onMoveEnd runs when the card
    /// slider stops.
    /// </summary>
    public void RegistButtonReciever(GameObject receiver, SliderPage.MoveEndDelegate onMoveEnd)
    {
        GUIHelper.RegistUIEvents(receiver, gameObject);
        sliderPage.OnMoveEnd = onMoveEnd;
    }

    /// <summary>
    /// With a guardian active, the slider turns to that guardian's card.
    /// </summary>
    public void RefreshMenu(bool active, int curType)
    {
        if (!active || sliderPage.m_members == null)
        {
            return;
        }
        for (int i = 0; i < sliderPage.m_members.Length; i++)
        {
            UIVisitor visitor = sliderPage.m_members[i].GetComponent<UIVisitor>();
            if (visitor != null && visitor.Index == curType)
            {
                sliderPage.SetCurIndex(i, true);
                return;
            }
        }
    }
}
