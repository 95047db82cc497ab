/// <summary>
/// Local control modes: manual 0, hybrid 1, AI 2.
/// </summary>
public enum ELocalCtrlType
{
    Manual = 0,
    Hybrid = 1,
    AI = 2,
}
