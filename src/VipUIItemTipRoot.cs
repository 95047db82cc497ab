/*
 * Tooltip panel that lays out one tile per known item in a row, reusing tiles by index, then
 * centres the row and sizes a background around it. VipUI.AwardBtnPress calls SetData on each
 * press.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipUIItemTipRoot : MonoBehaviour
{
    public VipUIItemTip template;
    public Transform templateParent;
    public UISprite bgSprite;
    private List<VipUIItemTip> _cache = new List<VipUIItemTip>();

    public Vector3 itemInterval = new Vector3(0, 0, 0);
    /// <summary>
    /// Background grows 30 units past the tiles' bounds on each axis and sits 11 units lower.
    /// </summary>
    Vector3 bgExpand = new Vector3(30f, 30f, 0f);
    Vector3 bgOffset = new Vector3(0f, -11f, 0f);

	void Start () 
    {
        template.gameObject.SetActive(false);
	}

    /// <summary>
    /// Tiles sit at index times (width plus itemInterval.x); maxLen sums the same spans minus one
    /// trailing interval, and the parent moves left by half of it plus half a tile. E.g. three
    /// tiles 80 wide with interval 10 give maxLen 260, parent x -90, tiles at -90, 0 and 90. Counts
    /// pass through FormatCoinStr.
    /// </summary>
    public void SetData(Dictionary<int, int> items)
    {
        int index = 0;
        for (int i = 0; i < _cache.Count; i++)
        {
            _cache[i].gameObject.SetActive(false);
        }
        float maxLen =0;
        float itemWid = 0;
        foreach (KeyValuePair<int,int> kvp in items)
        {
            
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)kvp.Key);
            if (null == cfg)
            {
                continue;
            }
            VipUIItemTip itemTip = null;
            if (index < _cache.Count && null != _cache[index])
            {
                itemTip = _cache[index];
            }
            else
            {
                itemTip = CreateTempalte();

            }
            itemTip.gameObject.SetActive(true);
            if (null == itemTip)
            {
                return;
            }
            GUIHelper.FormatEquipView(itemTip.iconSprite, cfg, itemTip.qualitySprite);
            itemTip.nameLabel.text = GUIHelper.GetItemName(cfg);
            itemTip.numLabel.text = GUIHelper.FormatCoinStr(kvp.Value);

                itemWid = itemTip.iconBgSprite.width;
                itemTip.transform.localPosition = new Vector3(index * (itemWid + itemInterval.x), 0, 0);

                index++;
             maxLen += itemTip.iconBgSprite.width + itemInterval.x;

            
        }
        maxLen -= itemInterval.x;
        templateParent.transform.localPosition = new Vector3(-maxLen / 2 + itemWid/2, 0, 0);
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(templateParent);
        bgSprite.width = (int)(b.size.x + bgExpand.x);
        bgSprite.height = (int)(b.size.y + bgExpand.y);
        bgSprite.transform.localPosition = bgOffset;
        

    }

    /// <summary>
    /// Same clone pattern as VipUI.CreateScdItem: identity local transform under templateParent,
    /// and only clones with VipUIItemTip are cached.
    /// </summary>
    VipUIItemTip CreateTempalte()
    {
        if (null == template || null == templateParent)
        {
            return null;
        }

        GameObject go = GameObject.Instantiate(template.gameObject) as GameObject;
        if (go == null)
        {
            return null;
        }

        go.SetActive(true);
        go.transform.parent = templateParent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        VipUIItemTip script = go.GetComponent<VipUIItemTip>();
        if (null != script)
        {
            _cache.Add(script);
        }
        return script;
    }
}
