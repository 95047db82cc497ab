/// <summary>
/// The text and layout of one kind of opening event (ActivityText_mobile), keyed by activityType.
/// </summary>
public class ActivityTextConfig
{
    public int ID;
    public OperateActionTaskType activityType;
    public int style;
    public string text;
}
