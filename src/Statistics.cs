/// <summary>
/// Debug read-outs of the connection that a debug overlay may show.
/// </summary>
public static class Statistics
{
    /// <summary>
    /// The last connection state text MComm wrote (address, local end point, errors).
    /// </summary>
    public static string CommDebugText = string.Empty;

    /// <summary>
    /// Whether the debug text is to be shown.
    /// </summary>
    public static bool ShowDebugText = false;
}
