/*
 * Exposes a title label and a text label for an effect entry prefab.
 */
using UnityEngine;

public class GoldenHandEffctTemplate : MonoBehaviour {

    public UILabel title;
    public UILabel text;
}
