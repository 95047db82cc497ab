/*
 * Mall slot that shows item details after a press is held longer than 0.3 seconds. Every slot
 * shares one ItemInfo panel, created lazily from a prefab under the mall UI's info root and set to
 * Show mode. The press coroutine builds a temporary UIItem from cfg, shows it and fades the info
 * root in.
 */
using UnityEngine;
using System.Collections;

public class ItemMallSlot : MonoBehaviour {
    public UIItem m_UIItem;
    public ItemConfig cfg;

    /// <summary>
    /// Static, so shared by every slot; Unity's null check also rebuilds the panel after its object
    /// is destroyed.
    /// </summary>
    static ItemInfo _itemInfo;
    public static ItemInfo mItemInfo
    {
        get 
        {
            if (_itemInfo == null)
            {
                GameObject prefab = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                GameObject go = Instantiate(prefab.gameObject) as GameObject;
                if (go != null)
                {
                    Transform trans = go.transform;
                    trans.parent = ComponentSingleton<ItemMallUI>.Ins.m_accessor.m_itemInfoRoot;
                    trans.localPosition = Vector3.zero;
                    trans.localRotation = Quaternion.identity;
                    trans.localScale = Vector3.one;
                    _itemInfo = go.GetComponent<ItemInfo>();
                    // Show mode keeps the use and sell buttons hidden for mall previews.
                    _itemInfo.SetType(ItemInfo.Type.Show);
                }
            }
            return _itemInfo; 
        }
        set { _itemInfo = value; }
    }

    bool pressed;
    /// <summary>
    /// A press starts the timer coroutine, and releasing clears pressed, which ends the coroutine
    /// before the threshold.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            pressed = true;
            StartCoroutine(PressWait());
        }
        else
        {
            pressed = false;
        }
    }

    UIItem CreateUIItem(ItemConfig cfg)
    {
        return new UIItem() { Cfg = cfg };
    }

    /// <summary>
    /// Adds frame time while the press is held. Once past 0.3 s it clears pressed, which ends the
    /// loop, then shows the item and starts the fade.
    /// </summary>
    IEnumerator PressWait()
    {
        float time = 0;
        while (pressed)
        {
            if (time > .3f)
            {
                pressed = false;
                mItemInfo.ShowItemInfo(CreateUIItem(cfg));
                StartCoroutine(ShowAnim(ComponentSingleton<ItemMallUI>.Ins.m_accessor.m_itemInfoRoot.gameObject));
            }
            else
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        yield return null;
    }

    IEnumerator ShowAnim(GameObject obj)
    {
        // Snaps alpha to 0, then fades to 1 over half a second.
        TweenAlpha.Begin(obj, 0, 0);
        TweenAlpha.Begin(obj, 0.5f, 1);
        yield return null;
    }

    IEnumerator HideAnim(GameObject obj)
    {
        TweenAlpha.Begin(obj, 0.5f, 0);
        yield return null;
    }
}
