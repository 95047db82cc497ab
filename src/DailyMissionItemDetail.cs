using UnityEngine;

/// <summary>
/// One item cell of a list entry: its icon, quality frame, background, name and count labels.
/// </summary>
public class DailyMissionItemDetail : MonoBehaviour
{
    public UISprite iconSprite;
    public UISprite qualitySprite;
    public UISprite backgroundSprite;
    public UILabel nameLabel;
    public UILabel countLabel;
}
