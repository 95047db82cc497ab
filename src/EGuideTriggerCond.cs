// The guide table's TriggerCondition column; 0 is no condition.
public enum EGuideTriggerCond
{
    Unknow = 0,
}
