/*
 * Holds label, sprite and button references for a detail panel: property and condition labels,
 * three name and value label pairs, the left-side name and icon, and an activate button with its
 * text label.
 */
using UnityEngine;

public class RoleTitleSecondView : MonoBehaviour  
{
    ////属性
    public UILabel PropertyText;
    ////条件
    public UILabel ConditionLabel;
    ////对骑宠
    public UILabel TextLabel1;
    public UILabel TextLabel2;
    public UILabel TextLabel3;
    public UILabel PropertyLabel1;
    public UILabel PropertyLabel2;
    public UILabel PropertyLabel3;
    //左侧名字
    public UILabel NameLabel;
    //左侧icon
    public UISprite IconSprite;
    //左侧名字
    public UILabel LeftNameText;
    public UILabel LeftNameLabel;

    public UIButton ActiveBtn;
    public UILabel ActiveBtnTextLabel;
}
