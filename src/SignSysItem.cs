/*
 * Represents one reward cell of the sign-in grid along with its display widgets. SetInfo stores a
 * callback that OnClick runs. Passing null makes the cell ignore clicks, which SignSysUI uses to
 * keep only the claimable cell active.
 */
using UnityEngine;
using System;

public class SignSysItem : MonoBehaviour {
    public UILabel nameLabel;
    public UISprite iconSprite;
    public UISprite qualitySprite;
    public UISprite bgSprite;
    public UILabel lvLabel;
    public UILabel countLabel;
    public UISprite okSprite;
    public GameObject vipRoot;
    [HideInInspector]
    public VipImage vipImage;
    public UISprite vipMutliSprite;
    public UISprite selectSprite;

    public GameObject m_animation;

    private Action _callBack;

    public void SetInfo(Action callback)
    {
        _callBack = callback;
    }

    void OnClick()
    {
        if (_callBack != null)
        {
            _callBack();
        }
    }
}
