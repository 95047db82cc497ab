/*
 * Drives the arena matching panel. init clears both callbacks and wires the cancel button.
 * StartMatch shows the searching view and runs a countdown coroutine. If the search is still on
 * when time runs out, the coroutine clears the flag and calls OnMatchTimeOver. StopMatch and the
 * cancel button end the search by clearing m_matching and stopping coroutines. SetState always
 * shows exactly one of the three roots. Callbacks have to be assigned after init, because init
 * sets them to null.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The matching panel of the local arena: the player's card, the rival's card once found, and a
/// countdown; when the countdown runs out OnMatchTimeOver runs, the cancel button runs
/// OnCancelMatch.
/// </summary>
public class MatchUI : MonoBehaviour
{
    public UIVisitor m_myInfo;
    public UIVisitor m_rivalInfo;
    public UILabel m_timeLabel;
    public GameObject m_cancelBtn;
    public GameObject m_matchingRoot;
    public GameObject m_matchedRoot;
    public GameObject m_timeOutRoot;

    public Action OnCancelMatch;
    public Action OnMatchTimeOver;

    /// <summary>
    /// True only between StartMatch and the end of a search. It makes the cancel and timeout paths
    /// each fire at most once per search.
    /// </summary>
    private bool m_matching;

    public void init()
    {
        // Stops any countdown left from an earlier use of the panel.
        StopAllCoroutines();
        m_matching = false;
        OnCancelMatch = null;
        OnMatchTimeOver = null;
        GUIHelper.RegistButtonEvent(m_cancelBtn, CancelOnClick);
    }

    /// <summary>
    /// A fresh local-arena match: no rival yet, the searching state shown.
    /// </summary>
    public void InitLocalPvp()
    {
        GUIHelper.ShowActive(m_rivalInfo.transform, false);
        SetState(m_matchingRoot);
    }

    public void SetLocalPvpMyheroinfo(E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession)
    {
        FillCard(m_myInfo, job, heroName, heroLevel, force, winsession);
    }

    public void SetLocalPvpRivalHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession)
    {
        GUIHelper.ShowActive(m_rivalInfo.transform, true);
        FillCard(m_rivalInfo, job, heroName, heroLevel, force, winsession);
    }

    private static void FillCard(UIVisitor card, E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession)
    {
        card.labels[0].text = heroName;
        // Label slots hold name, level, force and win streak in that order. The card needs at
        // least four labels and one sprite.
        card.labels[1].text = "Lv" + heroLevel;
        card.labels[2].text = force.ToString();
        card.labels[3].text = winsession.ToString();
        card.sprites[0].spriteName = GUIHelper.GetJobHeadIconName(job);
    }

    public void StartMatch(float seconds)
    {
        StopAllCoroutines();
        m_matching = true;
        SetState(m_matchingRoot);
        StartCoroutine(CountDown(seconds));
    }

    /// <summary>
    /// Ends the search: found (success), or ran out of time (timeOut).
    /// </summary>
    public void StopMatch(bool success, bool timeOut)
    {
        m_matching = false;
        StopAllCoroutines();
        // success wins over timeOut, and when both are false the searching view stays shown.
        SetState(success ? m_matchedRoot : (timeOut ? m_timeOutRoot : m_matchingRoot));
    }

    private IEnumerator CountDown(float seconds)
    {
        // Uses real time, so the countdown is not affected by the game's time scale.
        float end = Time.realtimeSinceStartup + seconds;
        while (m_matching && Time.realtimeSinceStartup < end)
        {
            // Rounds up. For example, 2.3 seconds left shows 3, and the label changes each time a
            // whole second passes.
            m_timeLabel.text = Mathf.CeilToInt(end - Time.realtimeSinceStartup).ToString();
            yield return null;
        }
        m_timeLabel.text = "0";
        // Only a countdown that ran out while the search was still on fires the timeout. StopMatch
        // stops the coroutine, so a stopped search never gets here.
        if (m_matching)
        {
            m_matching = false;
            if (OnMatchTimeOver != null)
            {
                OnMatchTimeOver();
            }
        }
    }

    private void SetState(GameObject shown)
    {
        // A shown value that is none of the three roots hides them all.
        GUIHelper.ShowActive(m_matchingRoot.transform, m_matchingRoot == shown);
        GUIHelper.ShowActive(m_matchedRoot.transform, m_matchedRoot == shown);
        GUIHelper.ShowActive(m_timeOutRoot.transform, m_timeOutRoot == shown);
    }

    private void CancelOnClick(GameObject go)
    {
        if (!m_matching)
        {
            return;
        }
        // StopMatch clears m_matching before the callback runs, so a second click during the
        // callback does nothing.
        StopMatch(false, false);
        if (OnCancelMatch != null)
        {
            OnCancelMatch();
        }
    }
}
