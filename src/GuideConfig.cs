using System.Collections.Generic;

/// <summary>
/// One guide of the newbie guide table: its steps in order.
/// </summary>
public class GuideConfig
{
    public int ID;
    public List<GuideStep> Steps;
}
