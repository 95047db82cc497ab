using UnityEngine;

/// <summary>
/// The fighting-power evaluation screen. Its colour scale runs from red (no power) through yellow
/// (half) to green (full), also used by the main screen's power gauge.
/// </summary>
public class FightEvaluationUI : UILogicBase<FightEvaluationUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuFightEvaluation; }
    }

    public static Color GetColorByPercent(float percent)
    {
        percent = Mathf.Clamp01(percent);
        if (percent < 0.5f)
        {
            return Color.red + (Color.yellow - Color.red) * (percent * 2f);
        }
        return Color.yellow + (Color.green - Color.yellow) * ((percent - 0.5f) * 2f);
    }
}
