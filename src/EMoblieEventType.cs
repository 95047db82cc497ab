/// <summary>
/// Event type values: eMBET_Cheng_SSoulExp 0, eMBET_Cheng_SSoulGold 1.
/// </summary>
public enum EMoblieEventType
{
    eMBET_Cheng_SSoulExp = 0,
    eMBET_Cheng_SSoulGold = 1,
}
