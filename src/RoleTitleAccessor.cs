/*
 * At start, hides the second view and makes the unused-titles page fully transparent, so neither
 * is visible when the window opens.
 */
using UnityEngine;

public class RoleTitleAccessor : UIAccessorBase 
{
    public RoleTitlePage usePage;
    public RoleTitlePage unUsePage;
    public RoleTitleSecondView scdView;
    public RoleTitleBar bar;

    void Start()
    {
        GUIHelper.HideTransform(scdView.transform);

        UIWidget widget = unUsePage.GetComponent<UIWidget>();
        if (widget != null) widget.alpha = 0;
    }
}
