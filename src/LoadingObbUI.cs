/*
 * Awake stores the latest instance in Ins. Other code can then move the slider through
 * forceSetLoadingText or hide the view through Hide.
 */
using UnityEngine;

public class LoadingObbUI : MonoBehaviour
{

    public static LoadingObbUI Ins = null;

	public UISlider m_londingSlider;
	public UIPanel m_panel;
	public GameObject m_IconBackGO;
    public UILabel m_hintTxt;
    public UILabel m_loadingTxt;

    void Awake()
    {
        Ins = this;
    }

    public void Hide()
    {
		GUIHelper.HideTransform(this.transform);
    }

    public void forceSetLoadingText(float progress, string text)
    {
        m_londingSlider.value = progress;
    }

}
