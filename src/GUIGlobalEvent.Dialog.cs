/// <summary>
/// The dialog screen's notifier, in the pattern of the hub's other notifiers.
/// </summary>
public partial class GUIGlobalEvent
{
    public void RefreshDialogInfo(DialogSection dialog, bool isEND, float waitTime, int perChar, bool writerEffect = false)
    {
        if (OnRefreshDialogInfo != null)
        {
            OnRefreshDialogInfo(dialog, isEND, waitTime, perChar, writerEffect);
        }
    }
}
