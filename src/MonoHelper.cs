using UnityEngine;

/// <summary>
/// Object helpers usable where no MonoBehaviour is at hand.
/// </summary>
public static class MonoHelper
{
    public static void Destroy(Object obj, float delay)
    {
        Object.Destroy(obj, delay);
    }
}
