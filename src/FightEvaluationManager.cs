/// <summary>
/// The fight evaluation: for each system (guardian, wing, pet, gem, refine) the most power it
/// can give at the role's level, and how far the role's power is along their total.
/// </summary>
public class FightEvaluationManager
{
    // E_FIGHTEVALUATION_TYPE runs 1..5; slot 0 is unused.
    public const int SYSTEMLENGTH = (int)E_FIGHTEVALUATION_TYPE.REFINED + 1;

    private static FightEvaluationManager ms_Instance;

    private int[] m_arrMaxPower = new int[SYSTEMLENGTH];

    public static FightEvaluationManager Instance()
    {
        if (ms_Instance == null)
            ms_Instance = new FightEvaluationManager();
        return ms_Instance;
    }

    public int TotalMaxPower { get; private set; }

    /// <summary>The role's power as a part of TotalMaxPower (0..1).</summary>
    public float Percent { get; private set; }

    public int GetMaxPower(E_FIGHTEVALUATION_TYPE eType)
    {
        return m_arrMaxPower[(int)eType];
    }

    public void CalculateTotalMaxPower()
    {
        TotalMaxPower = 0;
        for (int i = 1; i < SYSTEMLENGTH; ++i)
        {
            FightEvaluationConfig cfg = FightEvaluationConfigManager.Instance().GetConfig((E_FIGHTEVALUATION_TYPE)i);
            m_arrMaxPower[i] = cfg != null ? cfg.MaxPower : 0;
            TotalMaxPower += m_arrMaxPower[i];
        }
        ResetMainUIPercent();
    }

    public void ResetMainUIPercent()
    {
        Percent = TotalMaxPower > 0 ? UnityEngine.Mathf.Clamp01(MyPlayerInfo.Instance().Power / TotalMaxPower) : 0f;
    }

    public void Print()
    {
        for (int i = 1; i < SYSTEMLENGTH; ++i)
        {
            Logger.Log("FightEvaluation " + (E_FIGHTEVALUATION_TYPE)i + " max power:" + m_arrMaxPower[i]);
        }
        Logger.Log("FightEvaluation total:" + TotalMaxPower + " percent:" + Percent);
    }
}
