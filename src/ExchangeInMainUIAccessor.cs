/*
 * Holds the exchange panel's tip anchor, row template and row parent, and hides the template on
 * Start.
 */
using UnityEngine;

public class ExchangeInMainUIAccessor : UIAccessorBase
{
    void Start()
    {
        GUIHelper.HideTransform(ConvertTemplate.transform);
    }

    public Transform           TipRoot;
    public GameObject          ConvertTemplateParent;      // 子项的父类容器 
    public GameObject          ConvertTemplate;            // 子项的模板
}
