using UnityEngine;

/// <summary>
/// The escort progress ruler: a bar for today's escort progress and the progress reward's box,
/// lit while the reward can be picked.
/// </summary>
public class EscortRuler : MonoBehaviour
{
    public UISlider m_progress;
    public UILabel m_progressLabel;
    public UISprite m_rewardBox;

    private uint m_rewardId;

    /// <summary>
    /// progress is in percent.
    /// </summary>
    public void setCurEscortLevel(int progress, bool canPickReward, uint rewardId)
    {
        m_rewardId = rewardId;
        m_progress.value = Mathf.Clamp01(progress / 100f);
        m_progressLabel.text = progress + "%";
        m_rewardBox.color = canPickReward ? Color.white : Color.gray;
        m_rewardBox.name = "EscortReward_" + m_rewardId;
    }
}
