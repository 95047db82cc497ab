/*
 * Decides which buttons on a UI page are unlocked by guide progress. At construction it scans
 * every guide config for ShowButton steps and groups them by UI page as UIPageButton records.
 * GetUIPageButtonOpenClose then sorts one page's records into open and closed button names, using
 * the player's level, the achieved guide ID and step, and the branch-guide state. The guide config
 * manager must therefore be loaded before this singleton is first created.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One button unlocked by a guide step; once the player's level reaches SkipLevel the button opens
/// whatever the guide progress.
/// </summary>
class UIPageButton
{
    public UIPageButton(int iGuideID, int iStep, int iSkipLevel, string strButton)
    {
        GuideID = iGuideID;
        StepIndex = iStep;
        SkipLevel = iSkipLevel;
        ButtonName = strButton;
    }

    public int GuideID { get; set; }

    public int StepIndex { get; set; }

    public int SkipLevel { get; set; }

    public string ButtonName { get; set; }
}

public class FuncOpeningHandler : TSingleton<FuncOpeningHandler>
{
    /// <summary>
    /// Filled once by _Init; pages that have no ShowButton steps get no entry.
    /// </summary>
    private Dictionary<GUIMenuConfig.E_UINameType, List<UIPageButton>> m_dictPageButtons;

    /// <summary>
    /// Scratch lists reused from call to call; they are copied to arrays and cleared before
    /// GetUIPageButtonOpenClose returns.
    /// </summary>
    private List<string> m_listOpen;

    private List<string> m_listClose;

    public FuncOpeningHandler()
    {
        m_dictPageButtons = new Dictionary<GUIMenuConfig.E_UINameType, List<UIPageButton>>();
        m_listOpen = new List<string>();
        m_listClose = new List<string>();
        _Init();
    }

    /// <summary>
    /// Returns false with both arrays null for a page with no entry. Otherwise it returns true and
    /// puts every record of the page into exactly one of the two arrays; a name can repeat if
    /// several steps show the same button.
    /// </summary>
    public bool GetUIPageButtonOpenClose(GUIMenuConfig.E_UINameType eUIPage, out string[] arrButtonsOpen, out string[] arrButtonsClose)
    {
        List<UIPageButton> listPageButtonDatas = null;
        m_dictPageButtons.TryGetValue(eUIPage, out listPageButtonDatas);
        if (null == listPageButtonDatas)
        {
            arrButtonsOpen = null;
            arrButtonsClose = null;
            return false;
        }

        int nAchievedGuideID = TSingleton<GuideHandler>.Instance(true, false).GuideAchievedID;
        int nAchievedGuideStep = TSingleton<GuideHandler>.Instance(true, false).AchievedStep;
        int nLevel = MyPlayerInfo.Instance().Level;
        for (int i = 0; i < listPageButtonDatas.Count; ++i)
        {
            UIPageButton cPageButton = listPageButtonDatas[i];
            // Guide IDs below 10000 follow the system-guide rules and all others follow the
            // branch-guide rules.
            if (cPageButton.GuideID < 10000)
            {
                // NOTE: system guide
                if (cPageButton.GuideID <= nAchievedGuideID ||
                    cPageButton.SkipLevel <= nLevel ||
                    (cPageButton.GuideID == nAchievedGuideID + 1 && cPageButton.StepIndex <= nAchievedGuideStep))
                {// achieved
                    // A button opens when its guide is already achieved, the level reaches
                    // SkipLevel, or it is the next guide and its step is at or below the achieved
                    // step. Example: achieved guide 5, step 3, level 10; guide 6 step 2 with skip
                    // level 20 opens, while guide 6 step 4 stays closed.
                    m_listOpen.Add(cPageButton.ButtonName);
                }
                else
                {
                    m_listClose.Add(cPageButton.ButtonName);
                }
            }
            else
            {
                // NOTE: branch guide
                if (cPageButton.SkipLevel <= nLevel ||
                    TSingleton<ClientSpaceInfo>.Instance(true, false).IsBranchGuideAchieved(cPageButton.GuideID) ||
                    (TSingleton<GuideHandler>.Instance(true, false).InGuide &&
                     TSingleton<GuideHandler>.Instance(true, false).GuideCfg.ID == cPageButton.GuideID &&
                     cPageButton.StepIndex <= nAchievedGuideStep))
                {// achieved
                    // Opens by level, by the branch guide being recorded as achieved, or while
                    // that same guide is running and the step is at or below the achieved step.
                    m_listOpen.Add(cPageButton.ButtonName);
                }
                else
                {
                    m_listClose.Add(cPageButton.ButtonName);
                }
            }
        }

        // The arrays are copies, so clearing the scratch lists leaves the returned values intact.
        arrButtonsOpen = m_listOpen.ToArray();
        arrButtonsClose = m_listClose.ToArray();
        m_listOpen.Clear();
        m_listClose.Clear();
        return true;
    }

    private void _Init()
    {
        foreach (GuideConfig cGuideCfg in TSingleton<GuideConfigManager>.Instance(true, false).Dict.Values)
        {
            for (int i = 0; i < cGuideCfg.Steps.Count; ++i)
            {
                GuideStep cStep = cGuideCfg.Steps[i];
                // Only ShowButton steps create records, and each one stores the step's own Index
                // rather than the loop position i.
                if (cStep.StepType == EGuideStep.ShowButton)
                {
                    _AddButtonOpen(cStep.UIPage, cGuideCfg.ID, cStep.Index, cStep.SkipLevel, cStep.ButtonName);
                }
            }
        }
    }

    /// <summary>
    /// Creates the page's list on first use, then appends to it, so records keep the order in which
    /// configs are scanned.
    /// </summary>
    private void _AddButtonOpen(GUIMenuConfig.E_UINameType eUIPage, int iGuideID, int iStepIdx, int iSkipLevel, string strButton)
    {
        List<UIPageButton> listPageButtonDatas = null;
        m_dictPageButtons.TryGetValue(eUIPage, out listPageButtonDatas);
        if (null == listPageButtonDatas)
        {
            listPageButtonDatas = new List<UIPageButton>();
            m_dictPageButtons.Add(eUIPage, listPageButtonDatas);
        }

        listPageButtonDatas.Add(new UIPageButton(iGuideID, iStepIdx, iSkipLevel, strButton));
    }
}
