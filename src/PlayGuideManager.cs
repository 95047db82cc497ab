/// <summary>The gameplay guide (the "how to play" pages that can jump to a system): leaving the
/// city closes it.</summary>
public class PlayGuideManager
{
    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().PlayGuideExit();
    }
}
