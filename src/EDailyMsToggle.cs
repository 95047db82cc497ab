// The tabs of the daily mission screen.
public enum EDailyMsToggle
{
    ReachLevel,
    ActionPoint,
    Strength,
}
