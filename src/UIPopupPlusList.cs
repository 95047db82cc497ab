using System;

/// <summary>
/// A popup list whose items are codes (numbers as strings); the owner turns a code into the text
/// shown for it through OnSetItemText.
/// </summary>
public class UIPopupPlusList : UIPopupList
{
    public Func<int, string> OnSetItemText;

    /// <summary>
    /// The text shown for the item at that place in the list.
    /// </summary>
    public string GetItemText(int index)
    {
        if (index < 0 || index >= items.Count)
        {
            return string.Empty;
        }
        int code;
        if (OnSetItemText != null && int.TryParse(items[index], out code))
        {
            return OnSetItemText(code);
        }
        return items[index];
    }
}
