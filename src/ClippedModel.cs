using UnityEngine;

/// <summary>
/// A 3D effect drawn inside a clipped UI panel; it keeps its own copy of the material the clipping
/// is applied to.
/// </summary>
public class ClippedModel : MonoBehaviour
{
    public Material _material;
}
