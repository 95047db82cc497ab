using UnityEngine;

/// <summary>
/// The tip of a Maya body part: which part it describes and the quality now active on it.
/// </summary>
public class MayaTip : MonoBehaviour
{
    public MayaBodyPartData bodyPartData;
    public MayaQuality activeQuality;
}
