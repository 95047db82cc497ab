using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wing preview: a request to open it shows the preview screen with the first wing of the
/// wing table (its name and what it adds) and the time left until the free wing can be activated;
/// a request to close it, or leaving, closes the screen.
/// </summary>
public class WingPreviewManager
{
    private static WingPreviewManager ms_Instance;

    public static WingPreviewManager Instance()
    {
        if (ms_Instance == null)
            ms_Instance = new WingPreviewManager();
        return ms_Instance;
    }

    private WingPreviewManager()
    {
        GUIGlobalEventHandler.Instance().OnWingPreviewOpenDelegate += OnEnter;
        GUIGlobalEventHandler.Instance().OnWingPreviewCloseDelegate += OnExit;
    }

    public void OnEnter()
    {
        ComponentSingleton<WingPreviewUI>.Ins.Show();
        WingConfig cfg = GuardianConfigManager.Instance().GetWingConfigByRank(1);
        if (cfg != null)
        {
            // The properties the wing adds, as the bag's wing page shows them (none of 0).
            List<string> names = new List<string>();
            List<float> values = new List<float>();
            for (int i = 0; i < WingConfig.propTypeList.Length && i < cfg.propValueList.Length; i++)
            {
                float value = PropertyForShow.scaleProperty(cfg.propValueList[i], E_PropertyScaleType.WING, (uint)WingConfig.propTypeList[i]);
                if (value == 0.0f)
                {
                    value = cfg.propValueList[i];
                }
                if (value != 0.0f)
                {
                    names.Add(GUIHelper.ConvertProperty(WingConfig.propTypeList[i]));
                    values.Add(Mathf.RoundToInt(value));
                }
            }
            GUIGlobalEvent.Instance().SetWingPreviewPropertyDes(cfg.name, names.ToArray(), values.ToArray());
        }
        bool valid = false;
        double left = MyPlayerInfo.Instance().GetWingLeftTime(ref valid);
        GUIGlobalEvent.Instance().SetWingPreviewCoolDown(valid && left > 0 ? left : 0);
    }

    public void OnExit()
    {
        ComponentSingleton<WingPreviewUI>.Ins.Hide(true);
    }
}
