using UnityEngine;

/// <summary>
/// Widgets of the daily task board's screen: the dice left and the roll button, the die's steps,
/// the round's progress and its boxes, the task of the player's square with its buttons (go to
/// it, abandon, complete at once, take its gift), and a random square's and the fixed awards.
/// </summary>
public class DailyTasksAccessor : UIAccessorBase
{
    public UILabel m_diceCountLabel;
    public UIButton m_diceBtn;
    public UILabel m_stepLabel;
    public UISlider m_progress;
    public UIButton[] m_boxBtns;
    public UILabel m_taskLabel;
    public UIButton m_goBtn;
    public UIButton m_abandonBtn;
    public UIButton m_completeBtn;
    public UIButton m_giftBtn;
    public UISprite m_randomAwardIcon;
    public UILabel m_randomAwardLabel;
    public UILabel m_fixedCoinLabel;
    public UILabel m_fixedExpLabel;
}
