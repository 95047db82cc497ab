/*
 * Shows a render texture as a full menu layer that is kept out of the UI list. The texture is
 * stored even before the menu exists. InitMenuProc reapplies it once the accessor is found.
 */
using UnityEngine;

/// <summary>
/// 用于显示场景贴图
/// </summary>
public class SceneTextureUI : UILogicBase<SceneTextureUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSceneTextureUI; }
    }

    protected override bool NeedInUIList
    {
        get
        {
            return false;
        }
    }


    public SceneTextureAccessor m_accessor;

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if(uiCtrlObj!=null)
            m_accessor = uiCtrlObj.GetComponent<SceneTextureAccessor>();
        // Applies a texture that was set before the menu was created.
        SetSceneTexture(m_SceneTex);
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
    }
    private RenderTexture m_SceneTex;

	public void SetSceneTexture(RenderTexture tex)
	{
        m_SceneTex = tex;
        // Without an accessor, the texture is only stored, for InitMenuProc to apply later.
        if (m_accessor == null)
            return;
		if(tex != null)
		{
			m_accessor.SceneTexture.mainTexture = tex;
            m_accessor.SceneTexture.gameObject.SetActive(true);
            // Low depths for the texture and its panel keep them beneath widgets with higher
            // depth.
            m_accessor.SceneTexture.depth = -5;
            m_accessor.gameObject.GetComponent<UIPanel>().depth = -4;
		}
		else
		{
            m_accessor.SceneTexture.mainTexture = null;
            m_accessor.SceneTexture.gameObject.SetActive(false);
		}
	}
}
