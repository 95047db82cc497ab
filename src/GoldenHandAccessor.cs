/*
 * Holds the inspector-wired references for the golden hand window and builds result rows from a
 * template object. The owning logic class reads these labels, sprites, views and animations
 * directly. It calls InitTemplate once per result row, which clones the template under Parent at
 * local origin with identity rotation and unit scale.
 */
using UnityEngine;

public class GoldenHandAccessor : UIAccessorBase 
{

    public  Transform SecondView;
    public Transform ShowInfo;
    public Transform Parent;
    public GameObject template;

    public UILabel GemLabel;
    public UILabel GoldLabl;
    public UILabel DesLabel;
    public UILabel TimesLabel;
    public UILabel VipDesLabel;

    
    public UILabel seTimesLabel;
    public UILabel seGemLabel;
    public UILabel seGoldLabel;

    public GameObject effectParent;
    public GameObject effectTemplate;
    public UISprite IconSprite;
    public PopupUIAnim m_RootAnim;
    public PopupUIAnim m_SecondViewAnim;
    /// <summary>
    /// Returns null when no template is assigned, or when the clone carries no GoldenHandTemplate
    /// component.
    /// </summary>
    public GoldenHandTemplate InitTemplate() 
    {
        if (template == null) 
        {
            return null;
        }
        GameObject t = Instantiate(template) as GameObject;
        if (t != null) 
        {
            t.SetActive(true);
            // Setting transform.parent keeps the world position, so the local position, rotation
            // and scale are reset afterwards to place the row at Parent's origin.
            t.transform.parent = Parent;
            t.transform.localPosition = Vector3.zero;
            t.transform.localRotation = Quaternion.identity;
            t.transform.localScale = Vector3.one;
            GoldenHandTemplate gt=t.GetComponent<GoldenHandTemplate>();
            if (gt != null) 
            {
                return gt;
            }
        }
        return null;
    }

    
	void Start ()
	{
		if(m_RootAnim != null)
		{
			m_RootAnim.PlayAnim();
		}
	}
}
