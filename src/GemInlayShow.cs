using UnityEngine;
using System.Collections;

/// <summary>
/// The gem synthesis stage of the forging page: the gem put in and the gem it becomes; with
/// playFX the change plays for a moment (isPlaying) before the result shows. The batch toggle
/// makes one synthesis use all the gems of the kind.
/// </summary>
public class GemInlayShow : MonoBehaviour
{
    private const float FX_TIME = 1f;

    public UISprite m_fromIcon;
    public UISprite m_toIcon;
    public UILabel m_fromName;
    public UILabel m_toName;
    /// <summary>
    /// Synthesise in batch: all the gems of the kind at once.
    /// </summary>
    public UIToggle m_BathToggle;

    public bool isPlaying { get; private set; }

    public void SetInfo(UIItem item, UIItem aim, bool playFX)
    {
        StopAllCoroutines();
        isPlaying = false;
        SetGem(m_fromIcon, m_fromName, item);
        if (playFX && gameObject.activeInHierarchy)
        {
            StartCoroutine(PlayIE(aim));
        }
        else
        {
            SetGem(m_toIcon, m_toName, aim);
        }
    }

    public void BathToggleOnClick(GameObject go)
    {
        m_BathToggle.value = !m_BathToggle.value;
    }

    private IEnumerator PlayIE(UIItem aim)
    {
        isPlaying = true;
        GUIHelper.PlayVFXByName("ui_flash_13", transform, new Vector3(200, 200, 200), Vector3.zero, FX_TIME);
        yield return new WaitForSeconds(FX_TIME);
        SetGem(m_toIcon, m_toName, aim);
        isPlaying = false;
    }

    private static void SetGem(UISprite icon, UILabel nameLabel, UIItem item)
    {
        bool has = item != null && item.Cfg != null;
        icon.enabled = has;
        nameLabel.text = has ? item.GetItemName() : string.Empty;
        if (has)
        {
            GUIHelper.FormatEquipView(icon, item.Cfg, null, true);
        }
    }
}
