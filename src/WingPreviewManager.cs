/// <summary>The wing preview: leaving it closes the preview screen.</summary>
public class WingPreviewManager
{
    private static WingPreviewManager ms_Instance;

    public static WingPreviewManager Instance()
    {
        if (ms_Instance == null)
            ms_Instance = new WingPreviewManager();
        return ms_Instance;
    }

    public void OnExit()
    {
        ComponentSingleton<WingPreviewUI>.Ins.Hide(true);
    }
}
