using UnityEngine;

/// <summary>
/// A line of the gold tree's record list: who shook the tree, a note, and what it cost and gave.
/// </summary>
public class GoldTreeRightItemMono : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel TextLabel;
    public UILabel GemLabel;
}
