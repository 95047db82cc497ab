/*
 * Plays a staged intro animation when the object starts, using coroutine waits to order the steps.
 */
using System.Collections;
using UnityEngine;

public class TotalLoginAccessor : UIAccessorBase
{
    public TotalLoginUpItem[] UpItems;
    public TotalLoginDownItem[] DownItems;
    public UILabel LoginDesLabel;
    public UILabel GiftDesLabel;
    public UIButton GetButton;
    public GameObject OneDay;
    public GameObject FourDay;
    public GameObject ShiPinBox;
    public UIModleView ModelRoot;
    public float sliderValue;
    public GameObject ModelBackGround;
    
    public GameObject TipRoot;
    public GameObject Tween000;
    public GameObject Tween111;
    public GameObject Tween222;
    public GameObject Tween333;
    public GameObject Tween444;
    /// <summary>
    /// Timeline: Tween000 shrinks in at 0 s, a fading echo copy appears at 0.2 s, the slider, flash
    /// effect and Tween111 start at 0.3 s, Tween222 fades in from 0.5 s, and Tween333 appears at
    /// 0.8 s.
    /// </summary>
    private IEnumerator Start()
    {
        UIWidget widget1 = Tween222.GetComponent<UIWidget>();
        if (widget1 != null)
        {
            widget1.alpha =0;
        }
        Tween111.SetActive(false);
        Tween333.SetActive(false);

        TweenScale ts = TweenScale.Begin(Tween000, 0.4f, Vector3.one);
        ts.from = Vector3.one * 6;
        Tween000.transform.localScale = Vector3.one * 6;
        // The curve reaches full progress at 40% of the tween, eases back to 95% at 70%, then
        // settles at 100%. At 70% the scale is 6 + (1 − 6) × 0.95 = 1.25.
        AnimationCurve customCurve = new AnimationCurve();
        customCurve.AddKey(new Keyframe(0f, 0f));
        customCurve.AddKey(new Keyframe(0.4f, 1f));
        customCurve.AddKey(new Keyframe(0.7f, 0.95f));
        customCurve.AddKey(new Keyframe(1f, 1f));
        ts.animationCurve = customCurve;

        yield return new WaitForSeconds(0.2f);
        // The copy starts at normal size on Tween000's spot, then grows to 4× while fading out,
        // which gives an expanding echo.
        var newObj = Instantiate(Tween000) as GameObject;
        if (newObj != null)
        {
            newObj.SetActive(true);
            newObj.transform.parent = Tween000.transform.parent;
            newObj.transform.localScale = Vector3.one;
            newObj.transform.localRotation = Quaternion.identity;
            newObj.transform.localPosition = Tween000.transform.localPosition;

            TweenScale.Begin(newObj, 0.35f, Vector3.one * 4);
            TweenAlpha.Begin(newObj, 0.35f, 0);
        }

        yield return new WaitForSeconds(0.1f);

        TweenSlider.Begin(Tween444, 0.45f, sliderValue);

        GUIHelper.PlayVFXByName("ui_flash_12", transform, Vector3.one * 500, Vector3.zero, 0);
        Tween111.SetActive(true);
        // Tween222 was set to alpha 0 at the start, and from is forced to 0 so the fade begins
        // from invisible after a 0.2 s delay.
        var widget = TweenAlpha.Begin(Tween222, 0.35f, 1);
        widget.from = 0;
        widget.delay = 0.2f;
        yield return new WaitForSeconds(0.5f);
        Tween333.SetActive(true);
    }

}
