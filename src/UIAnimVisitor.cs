using UnityEngine;

public class UIAnimVisitor : MonoBehaviour
{
    public enum Type
    {
        Ready,
        Playing,
    }

    public Type mType;
}
