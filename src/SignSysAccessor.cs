/*
 * Holds the sign-in window's widget references: the title, the reward cells, the flip-over second
 * view and its parts, the tip and help roots, and the open tweens. Start plays the popup animation
 * from time 0, but only when an animation is assigned and the player's UI-animation setting is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignSysAccessor : UIAccessorBase 
{
    public UILabel titile;
    public List<SignSysItem> items;
    public GameObject SecondView;  //第二面
    public GameObject SecondRotateRoot;  //第二面动画翻转根节点
    public SignSysItem showResult;  //2面显示翻牌结果
    public GameObject fbx;         //发光动画节点
    public GameObject desGoParent;   //第二面说明文字父节点
    public GameObject desGo; //第二面说明文字父节点
    public UILabel vipDesLabel;  //第二面说明文字
    public GameObject tipRoot;   //tip节点
    public Transform helpRoot;
    public PopupUIAnim ani;

    public TweenAlpha mainTa;
    public TweenScale mainTs;

    void Start()
    {
        bool isAniOpen = MyPlayerInfo.Instance().GetUIAnimationIsOpen();

        if (ani != null && isAniOpen)
        {
            ani.PlayAnim(0.0f);
        }
    }
}
