/*
 * One flippable reward card. SetItemIcon fills the item face, and TurnSide either snaps back to
 * the card's back at once or plays the rotation tweens to reveal the face. A revealed card the
 * player earned gets a delayed glow, while a revealed card that was not earned is tinted dark.
 */
using UnityEngine;
using System.Collections;

public class ClearingDrawCard : MonoBehaviour
{
    public int cardIndex;
    public GameObject m_backSide;
    public GameObject m_itemSide;
    public UIVisitor m_itemVisitor;
    public UISprite m_light_frame;
    public TweenAlpha m_light_TA;
    public TweenRotation m_backTR;
    public TweenRotation m_itemTR;

    /// <summary>
    /// Cards start face down; the draw screen reads this flag through IsCardBack to decide which
    /// cards can still be clicked.
    /// </summary>
    private bool isCardBack = true;
    

    #region Public Function
    public bool IsCardBack
    {
        get { return isCardBack; }
    }

    public void SetItemIcon(ItemConfig cfg, int count)
    {
        if (cfg != null)
        {
            GUIHelper.FormatEquipView(m_itemVisitor.sprites[0], cfg, m_itemVisitor.sprites[1], true);
            // A count of zero or less leaves the count label blank.
            m_itemVisitor.labels[0].text = count > 0 ? count.ToString() : string.Empty;
            m_itemVisitor.labels[1].text = GUIHelper.SetQulityItemColor(cfg.name, (int)cfg.quality);
        }
    }

    public void TurnSide(bool backSide, bool isget)
    {
       
        // Asking for the side already shown does nothing, so the sound and tweens never replay.
        if (backSide == isCardBack)
            return;

        GUISFXHelper.PlaySFX(E_SfxType.kaipaiflop);
        isCardBack = backSide;
        GameObject show = backSide ? m_backSide : m_itemSide;
        GameObject hide = backSide ? m_itemSide : m_backSide;
        if (backSide)
        {
            // Returning to the back is instant: the face is turned 90 degrees on Y, edge-on, and
            // the back is set flat with no tween.
            hide.transform.localRotation = Quaternion.Euler(0,90,0);
            show.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            m_backTR.PlayForward();
            m_itemTR.PlayForward();
            if (isget)
            {
                StartCoroutine(PlayTurnSideAnim());
            }
            else
            {
                // Missed items are shown with black sprites and labels in the disabled colour.
                for (int i = 0; i < m_itemVisitor.sprites.Length; i++)
                {
                    m_itemVisitor.sprites[i].color = Color.black;
                }
                for (int i = 0; i < m_itemVisitor.labels.Length; i++)
                {
                    m_itemVisitor.labels[i].color = GUIHelper.DisableColor;
                }
            }
        }
    }

    IEnumerator PlayTurnSideAnim()
    {
        // The glow starts a quarter second after the flip tweens begin.
        yield return new WaitForSeconds(0.25f);
        m_light_frame.enabled = true;
        m_light_TA.enabled = true;
    }

    #endregion
#region Test Function
    [ContextMenu("Test")]
    void TestDraw()
    {
        TurnSide(false, true);
}
    #endregion
}
