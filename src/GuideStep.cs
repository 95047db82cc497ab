using UnityEngine;

/// <summary>
/// One step of a newbie guide (a row of the guide table): when it triggers, what it points at
/// (a button on a screen, with an arrow and text), what completes it, and its reward.
/// </summary>
public class GuideStep
{
    public int Index;
    public int Level;
    public int SkipLevel;
    public int CityOrBattleOrPetBattle;
    public EGuideStep StepType;
    public GUIMenuConfig.E_UINameType UIPage;
    public GUIMenuConfig.E_UINameType[] ConflictUIPage;
    public string ButtonName;
    public EShowButtonType ShowButtonType;
    public EGuideTriggerCond TriggerCond;
    public int TriggerParam;
    public int TriggerParamNum;
    public EGuideCompleteCond CompleteCond;
    public int CompleteParam;
    public NewbieUI.E_ArrowDir ArrowDir;
    public Vector2 ArrowOffset;
    public Vector2 FrameOffset;
    public string ArrowText;
    public int DialogID;
    public bool LockScreen;
    public int GoldPrize;
    public string Voice;
}
