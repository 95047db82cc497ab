using UnityEngine;

/// <summary>
/// A star of the star-sign tower with its animation state: ready to play, or playing.
/// </summary>
public class UIAnimVisitor : MonoBehaviour
{
    public enum Type
    {
        Ready,
        Playing,
    }

    public Type mType;
}
