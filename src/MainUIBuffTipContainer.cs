/*
 * Shows a list of name and description tips for the active buffs while the buff container is
 * pressed. It subscribes to the container's BuffChangeDelegate and rebuilds the rows from
 * BuffConfigManager each time the list changes. Rows are cloned from a template only as needed and
 * are never destroyed. Extra rows are just hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a container for buff tip
/// </summary>
public class MainUIBuffTipContainer : MonoBehaviour
{

    /// <summary>
    /// Vertical step between rows. Row i sits at y = i * -40.
    /// </summary>
    private const float intervalHeight = -40;
    /// <summary>
    /// Background height per buff. Three buffs give a 180-unit background.
    /// </summary>
    private const int perHeight = 60;
    /// <summary>
    /// the tip template
    /// </summary>
    public GameObject tipTemplate;

    /// <summary>
    /// the buff container
    /// </summary>
    public MainUIBuffContainer BuffContainer;
    private List<MainUIBuffTip> tips = new List<MainUIBuffTip>(); 
    /// <summary>
    /// the background sprite of the buff
    /// </summary>
    public UISprite backgroundSprite;
    /// <summary>
    /// when start enable the BuffChange
    /// </summary>
    /// <returns></returns>
    IEnumerator Start()
    {
        if (BuffContainer != null)
        {
            BuffContainer.BuffChangeDelegate += BuffChange;
        }
        // The template is hidden so only the clones made by InitTip appear.
        tipTemplate.SetActive(false);
        backgroundSprite.enabled = false;
        // Waits one frame before hiding the whole view, so it stays hidden until SetVisible(true)
        // is called.
        yield return 1;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if(BuffContainer!=null)
        {
            BuffContainer.BuffChangeDelegate -= BuffChange;
        }
    }
    /// <summary>
    /// set whether it is visible
    /// </summary>
    /// <param name="visible"></param>
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    private void BuffChange(List<MainUIBuff> obj)
    {
        // Changes that arrive while the view is hidden are dropped. The container re-sends the
        // list after showing the view on press.
        if(!gameObject.activeSelf || obj==null)
        {
            return;
        }
        backgroundSprite.enabled = obj.Count>0;
        backgroundSprite.height = perHeight*obj.Count;
        if(tips.Count<obj.Count)
        {
            var num = obj.Count - tips.Count;
            // The row pool grows to match the buff count. With 2 rows and 4 buffs, two clones are
            // added.
            for (int i = 0; i < num;i++ )
            {
                InitTip();
            }
        }
        if(tips.Count>=obj.Count)
        {
            for (int i = 0; i < tips.Count;i++ )
            {
                if(i<obj.Count)
                {
                    tips[i].gameObject.SetActive(true);
                    // If a buff has no config, its row is still shown but keeps whatever text and
                    // position it had before.
                    var buff = BuffConfigManager.Instance().GetBuffConfig(obj[i].BuffId);
                    if(buff!=null)
                    {
                        tips[i].icon.spriteName = buff.m_Icon;
                        tips[i].des.text = buff.m_strDesc;
                        tips[i].m_name.text = buff.m_strName;
                        tips[i].SetBuffType(obj[i].IsBuff);
                        tips[i].transform.localPosition = new Vector3(0,i*intervalHeight,0);
                    }
                }
                else
                {
                    // Rows beyond the buff count are hidden, not destroyed, so they can be reused
                    // later.
                    tips[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private MainUIBuffTip InitTip()
    {
        if(tipTemplate==null)
        {
            return null;
        }
        // Clones are added only to this view's list. Their position is set later in BuffChange.
        var go = Instantiate(tipTemplate) as GameObject;
        if(go!=null)
        {
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            var tip = go.GetComponent<MainUIBuffTip>();
            if(tip!=null)
            {
                tips.Add(tip);
                return tip;
            }
        }
        return null;
    }
}
