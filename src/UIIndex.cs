using UnityEngine;

/// <summary>
/// A list element that knows its place in the list; on Awake it takes the number that ends its
/// object's name (e.g. "Pet_03" is 3), which the list may overwrite.
/// </summary>
public class UIIndex : MonoBehaviour
{
    public int Index { get; set; }

    protected virtual void Awake()
    {
        string objName = gameObject.name;
        int start = objName.Length;
        while (start > 0 && char.IsDigit(objName[start - 1]))
        {
            start--;
        }
        int index;
        if (start < objName.Length && int.TryParse(objName.Substring(start), out index))
        {
            Index = index;
        }
    }
}
