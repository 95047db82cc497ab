/*
 * A clickable server-block tab that passes its group index to the assigned Callback when one is
 * set.
 */
using UnityEngine;
public class LoginUIScrollItem : MonoBehaviour {
    public int iGroupIndex;
    public UISprite IsNewSprite;
    public UILabel NameLabel;
    public System.Action<int> Callback;
    private void OnClick()
    {
        if (Callback != null)
        {
            Callback(iGroupIndex);
        }
    }
}
