/*
 * Loads the guide table into guide definitions keyed by ID, each holding its steps in file order.
 * The constructor does all the parsing, so every lookup afterwards reads finished data.
 * Consecutive rows that share an ID form one guide, and each row becomes one step. Missing cells
 * get defaults that keep a step usable: the skip level goes above the step's level, the trigger
 * count is at least 1, and the completion condition becomes a tap. While loading, it also records
 * the UI page of the first step of each guide whose ID is above 10000.
 */
using System;
using System.Collections.Generic;
using System.Security;
public class GuideConfigManager : TSingleton<GuideConfigManager>
{
    private const string LEVEL_CONFIG = "Guide_mobile";

    /// <summary>
    /// Keyed by guide ID. The Steps list keeps the table's row order.
    /// </summary>
    private Dictionary<int, GuideConfig> m_Dict = new Dictionary<int, GuideConfig>();

    /// <summary>
    /// Filled only while loading. It holds the UIPage of each step with Index 1 whose guide ID is
    /// above 10000, with duplicates merged by the set.
    /// </summary>
    public HashSet<GUIMenuConfig.E_UINameType> m_BranchGuideUI = new HashSet<GUIMenuConfig.E_UINameType>();

    public GuideConfigManager()
    {
        _Init();
    }
    public Dictionary<int, GuideConfig> Dict
    {
        get
        {
            return m_Dict;
        }
    }

    private void _Init()
    {
        // Starts at -1 so that the first row always opens a new guide.
        int iLastID = -1;
        GuideConfig cLevelCfg = null;

        SingleContent[] SCS = CSVHelper.ReadConfigFromCSV(LEVEL_CONFIG, true);
        foreach (SingleContent ent in SCS)
        {
            int iID = int.Parse(ent["ID"]);
            // Rows are grouped only while they are adjacent. If an ID shows up again after a
            // different ID, Dictionary.Add throws, so all rows of one guide must be contiguous in
            // the table.
            if (iID != iLastID)
            {
                cLevelCfg = new GuideConfig();
                cLevelCfg.ID = iID;
                cLevelCfg.Steps = new List<GuideStep>();
                m_Dict.Add(iID, cLevelCfg);
                iLastID = iID;
            }

            GuideStep cLevelData = new GuideStep();

            if (!string.IsNullOrEmpty(ent["Level"]))
            {
                cLevelData.Level = int.Parse(ent["Level"]);
            }

            if (!string.IsNullOrEmpty(ent["SkipLevel"]))
            {
                cLevelData.SkipLevel = int.Parse(ent["SkipLevel"]);
            }

            // This forces SkipLevel above Level. For example, Level 5 with an empty SkipLevel cell
            // (0) gives SkipLevel 6, and Level 5 with SkipLevel 3 also gives 6.
            if(cLevelData.SkipLevel <= cLevelData.Level)
            {
                cLevelData.SkipLevel = cLevelData.Level + 1;
            }

            if (!string.IsNullOrEmpty(ent["Index"]))
            {
                cLevelData.Index = int.Parse(ent["Index"]);
            }

            if (!string.IsNullOrEmpty(ent["UINameType"]))
            {
                cLevelData.UIPage = (GUIMenuConfig.E_UINameType)(int.Parse(ent["UINameType"]));
            }

            if (!string.IsNullOrEmpty(ent["ConflictUI"]))
            {
                // Splits the cell into parts and converts each one to a UI page type. If the split
                // returns null, ConflictUIPage keeps its default.
                string[] strConflictUIs = CSVHelper.ConvertToArrayData(ent["ConflictUI"]);
                if (strConflictUIs != null)
                    cLevelData.ConflictUIPage = CSVHelper.ArrayDataConvertToType<GUIMenuConfig.E_UINameType>(strConflictUIs);
            }

            if (!string.IsNullOrEmpty(ent["CityOrBattle"]))
            {
                cLevelData.CityOrBattleOrPetBattle = int.Parse(ent["CityOrBattle"]);
            }

            if (!string.IsNullOrEmpty(ent["TriggerCondition"]))
            {
                cLevelData.TriggerCond = (EGuideTriggerCond)(int.Parse(ent["TriggerCondition"]));
            }

            if (!string.IsNullOrEmpty(ent["TriggerParam"]))
            {
                cLevelData.TriggerParam = int.Parse(ent["TriggerParam"]);
            }

            if (!string.IsNullOrEmpty(ent["TriggerParamNum"]))
            {
                cLevelData.TriggerParamNum = int.Parse(ent["TriggerParamNum"]);
            }

            // An empty, zero or negative count becomes 1, so the trigger needs at least one
            // occurrence.
            if(cLevelData.TriggerParamNum<=0)
            {
                cLevelData.TriggerParamNum = 1;
            }

            if (!string.IsNullOrEmpty(ent["CompleteCondition"]))
            {
                cLevelData.CompleteCond = (EGuideCompleteCond)(int.Parse(ent["CompleteCondition"]));
            }

            // An unset or unknown completion condition falls back to AnyTap, so a step with no
            // condition can still finish.
            if (cLevelData.CompleteCond == EGuideCompleteCond.Unknow || cLevelData.CompleteCond == EGuideCompleteCond.Null)
            {
                cLevelData.CompleteCond = EGuideCompleteCond.AnyTap;
            }

            if (!string.IsNullOrEmpty(ent["CompleteParam"]))
            {
                cLevelData.CompleteParam = int.Parse(ent["CompleteParam"]);
            }

            if (!string.IsNullOrEmpty(ent["StepType"]))
            {
                cLevelData.StepType = (EGuideStep)(int.Parse(ent["StepType"]));
            }

            if (!string.IsNullOrEmpty(ent["Dialog"]))
            {
                cLevelData.DialogID = int.Parse(ent["Dialog"]);
            }

            if (!string.IsNullOrEmpty(ent["ButtonName"]))
            {
                cLevelData.ButtonName = ent["ButtonName"];
            }

            if (!string.IsNullOrEmpty(ent["ShowButtonType"]))
            {
                cLevelData.ShowButtonType = (EShowButtonType)(int.Parse(ent["ShowButtonType"]));
            }

            if (!string.IsNullOrEmpty(ent["ArrowDirection"]))
            {
                cLevelData.ArrowDir = (NewbieUI.E_ArrowDir)(int.Parse(ent["ArrowDirection"]));
            }

            if (!string.IsNullOrEmpty(ent["ArrowText"]))
            {
                cLevelData.ArrowText = ent["ArrowText"];
            }
            
            if (!string.IsNullOrEmpty(ent["ArrowOffset"]))
            {
                string[] splitArray = CSVHelper.ConvertToArrayData(ent["ArrowOffset"]);
                // The offset is used only when the cell splits into exactly two parts, read as x
                // then y. The parts are parsed with the invariant culture so that "." is the
                // decimal separator on every device locale.
                if (splitArray != null && splitArray.Length == 2)
                {
                    cLevelData.ArrowOffset = new UnityEngine.Vector2(float.Parse(splitArray[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(splitArray[1], System.Globalization.CultureInfo.InvariantCulture));
                }
            }

            if (!string.IsNullOrEmpty(ent["FrameOffset"]))
            {
                string[] splitArray = CSVHelper.ConvertToArrayData(ent["FrameOffset"]);
                if (splitArray != null && splitArray.Length == 2)
                {
                    cLevelData.FrameOffset = new UnityEngine.Vector2(float.Parse(splitArray[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(splitArray[1], System.Globalization.CultureInfo.InvariantCulture));
                }
            }

            if (!string.IsNullOrEmpty(ent["LockScreen"]))
            {
                // Any positive number locks the screen. Zero, negative numbers and empty cells do
                // not.
                cLevelData.LockScreen = int.Parse(ent["LockScreen"]) > 0;
            }
            else
            {
                cLevelData.LockScreen = false;
            }

            if (!string.IsNullOrEmpty(ent["GoldPrize"]))
            {
                cLevelData.GoldPrize = int.Parse(ent["GoldPrize"]);
            }

            // Assigned without an emptiness check, so Voice holds whatever the row gives,
            // including an empty value.
            cLevelData.Voice = ent["Voice"];
            
            cLevelCfg.Steps.Add(cLevelData);
            // Uses the step's Index after parsing. A guide whose ID is above 10000 contributes
            // only the page of its Index 1 step.
            if (cLevelCfg.ID > 10000 && cLevelData.Index == 1)
            {
                m_BranchGuideUI.Add(cLevelData.UIPage);
            }
        }        
    }

    /// <summary>
    /// Returns null when no guide has this ID.
    /// </summary>
    public GuideConfig GetGuideConfig(int iID)
    {
        GuideConfig cVal = null;
        m_Dict.TryGetValue(iID, out cVal);
        return cVal;
    }
    
}
