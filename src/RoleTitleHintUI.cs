/*
 * Queues title ids and plays one hint animation per id. InitMenuProc starts CheckLook repeating
 * once per second, and DestroyMenuProc cancels it. Each tick hides the menu when the queue is
 * empty, waits while a hint is playing, and otherwise clones the template with the first id's icon
 * and animates it. The last tween clears the playing flag and removes the id, so the next id
 * starts on a later tick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RoleTitleHintUI : UILogicBase<RoleTitleHintUI>
{
    RoleTitleHintAccessor _accessor;

    List<int> _cacheId;

    /// <summary>
    /// True from the start of a hint until its fade tween finishes; while true, CheckLook does not
    /// start a second hint.
    /// </summary>
    private bool IsPlaying;


    /// <summary>
    /// Name passed to both InvokeRepeating and CancelInvoke; it must match the CheckLook method
    /// name.
    /// </summary>
    String Method = "CheckLook";
    float TotalTime = 100;
    float RepeatRate = 1;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuRoleTitleHint; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();


        IsPlaying = false;

        if (uiCtrlObj != null)
        {
            _accessor = uiCtrlObj.GetComponent<RoleTitleHintAccessor>();
        }

        InvokeRepeating(Method, 1f, 1f);

        Debug.LogError("InvokeRepeating！");

    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();

        CancelInvoke(Method);

        Debug.LogError("CancelInvoke！");
    }


    public void SetInvalidTitle(int titleId)
    {
        // Ids may repeat, and each occurrence gets its own hint.
        if (_cacheId == null) _cacheId = new List<int>();
        _cacheId.Add(titleId);
    }


    void CheckLook()
    {
        Debug.LogError("哼哼哈耶！");
        if (_cacheId == null || _cacheId.Count == 0)
        {
            Hide(true);
            return;
        }

        if (_cacheId != null)
        {
            if (IsPlaying) return;


            if (_cacheId.Count > 0)
            {
                IsPlaying = true;

                int targetId = _cacheId[0];

                GameObject newObj = Instantiate(_accessor.Template) as GameObject;


                if (newObj != null)
                {
                    newObj.transform.parent = _accessor.Parent.transform;
                    newObj.transform.localPosition = Vector3.zero;
                    newObj.transform.localRotation = Quaternion.identity;
                    newObj.transform.localScale = Vector3.one;
                    newObj.SetActive(true);
                }

                Transform icon = newObj.transform.FindChild("Icon");
                if (icon != null)
                {
                    UISprite sp = icon.GetComponent<UISprite>();
                    if (sp != null)
                    {
                        List<RoleTitleConfig> configs = RoleTitleConfigManager.Instance().Data;
                        RoleTitleConfig config = configs.Find(x => x.id == targetId);
                        if (config != null)
                        {
                            sp.spriteName = config.icon_ID;
                        }
                    }
                }

                // The hint grows from 0.3 to full scale over 0.25 s; the following tweens start
                // only when this one ends.
                TweenScale service1 = TweenScale.Begin(newObj, 0.25f, Vector3.one);
                service1.from = 0.3f * Vector3.one;


                EventDelegate.Add(service1.onFinished, delegate
                {

                    // After a 0.1 s delay, the hint rises to y = 70 while fading in from alpha 0
                    // to 1, both over 0.25 s.
                    TweenPosition service2 = TweenPosition.Begin(newObj, 0.25f, new Vector3(0, 70, 0));
                    service2.delay = 0.1f;

                    TweenAlpha service3 = TweenAlpha.Begin(newObj, 0.25f, 1f);
                    service3.from = 0;
                    service3.delay = 0.1f;
                    EventDelegate.Add(service3.onFinished, delegate
                    {
                        IsPlaying = false;
                        newObj.SetActive(false);
                        // Removes the first occurrence of this id, so a duplicate later in the
                        // queue still plays.
                        _cacheId.Remove(targetId);
                    });

                });

            }
        }
    }
}
