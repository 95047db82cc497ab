/*
 * Holds the label and icon references for one row of the golden hand result list.
 */
using UnityEngine;

public class GoldenHandTemplate : MonoBehaviour
{
    public UILabel gemLabel;
    public UILabel goldLabel;
    public UILabel critLabel;
    
    public  UISprite IocnSprite;
   
}
