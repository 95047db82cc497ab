/*
 * A clickable server entry that passes its stored server index to the Callback LoginUI assigned.
 * It does nothing when no callback is set.
 */
using UnityEngine;

public class LoginUIBasicItem : MonoBehaviour {
    public int index;
    public UISprite IsNewSprite;
    public UILabel NameLabel;
    public UILabel StateLabel;
    public UISprite bgSprite;
    public System.Action<int> Callback;
    private void OnClick()
    {
        if (Callback != null)
        {
            Callback(index);
        }
    }
}
