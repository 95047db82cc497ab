/*
 * Feeds a panel's soft-clip rectangle to the materials of this object's renderer each time it is
 * about to render, so the shader can fade the sprite at the panel's edges. The clip rectangle is
 * converted from virtual-screen units to fractions of the virtual screen's width and height. It is
 * also shifted by the offset that the panel's CustomSoftClippingOffset records.
 */
using UnityEngine;

public class CustomSoftClipping : MonoBehaviour {
    public UIPanel _panel;
    public CustomSoftClippingOffset _softOffset;
    private Material[] mMaterials;
    /// <summary>
    /// Calls Init on first read, then fetches the renderer's material array again on every read, so
    /// a value given to the setter is replaced by the next get.
    /// </summary>
    public Material[] _materials
    {
        get
        {
            if (!init)
                Init();
            mMaterials = renderer.materials;
            return mMaterials;
        }

        set
        {
            mMaterials = value;
        }
    }

    private bool init;
    private int _panelSizeXProperty = 0;
    private int _panelSizeYProperty = 0;
    private int _panelOffsetAndSharpnessProperty = 0;
    private float _virtualScreenWidth = 0;
    private float _virtualScreenHeight = 0;
    private Transform _panelTrans;
    private Transform panelTrans
    {
        get
        {
            if (_panelTrans == null)
            {
                _panelTrans = _panel.transform;
            }
            return _panelTrans;
        }
    }

    private CustomSoftClippingOffset softOffset
    {
        get
        {
            if (_softOffset == null && _panel != null)
            {
                _softOffset = _panel.GetComponent<CustomSoftClippingOffset>();
                if (_softOffset == null)
                {
                    _softOffset = _panel.gameObject.AddComponent<CustomSoftClippingOffset>();
                }
            }
            return _softOffset;
        }
    }

    /// <summary>
    /// While no panel is assigned this does nothing and leaves init false, so every later read of
    /// _materials tries again. Once a panel exists, the shader property IDs and the virtual screen
    /// size are cached, and _panel is replaced by the panel found from this transform.
    /// </summary>
    void Init()
    {
        if (_panel == null)
            return;

        init = true;

        _virtualScreenWidth = MenuPlatform.Ins._virtualScreenWidth;
        _virtualScreenHeight = MenuPlatform.Ins._virualScreeenHeight;
        _panelSizeXProperty = Shader.PropertyToID("_PanelSizeX");
        _panelSizeYProperty = Shader.PropertyToID("_PanelSizeY");
        _panelOffsetAndSharpnessProperty = Shader.PropertyToID("_PanelOffsetAndSharpness");

        _panel = UIPanel.Find(transform);
      
    }
    /// <summary>
    /// Skips panels without soft clipping. Worked example on a 1280 by 720 virtual screen: a clip
    /// region centred at x 0, width 400, softness 20 and offsetX 0 gives offset x (640 + 0 - 200) /
    /// 1280 = 0.34375. The same region gives size x 400 / 1280 = 0.3125 and sharpness 400 / 20 =
    /// 20. A softness of 0 leaves sharpness at 1000.
    /// </summary>
    void OnWillRenderObject()
    {
        if (_panel == null || _materials == null)
            return;

        if (_panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            Vector2 soft = _panel.clipSoftness;
            Vector2 b = new Vector2(1000f, 1000f);
            if (soft.x > 0f) b.x = _panel.baseClipRegion.z / soft.x;
            if (soft.y > 0f) b.y = _panel.baseClipRegion.w / soft.y;
            Vector4 PanelOffsetAndSharpness;
            PanelOffsetAndSharpness.x = (_virtualScreenWidth * 0.5f + softOffset.offsetX + _panel.baseClipRegion.x -  _panel.baseClipRegion.z * 0.5f) / _virtualScreenWidth;
            PanelOffsetAndSharpness.y = (_virtualScreenHeight * 0.5f + softOffset.offsetY + _panel.baseClipRegion.y - _panel.baseClipRegion.w * 0.5f) / _virtualScreenHeight;
            
           
            PanelOffsetAndSharpness.z = b.x;
            PanelOffsetAndSharpness.w = b.y;
            for (int i = 0, imax = _materials.Length; i < imax; ++i)
            {
                Material material = _materials[i];
                if (material == null)
                    continue;

                material.SetFloat(_panelSizeXProperty, _panel.baseClipRegion.z / _virtualScreenWidth);
                material.SetFloat(_panelSizeYProperty, _panel.baseClipRegion.w / _virtualScreenHeight);
                material.SetVector(_panelOffsetAndSharpnessProperty, PanelOffsetAndSharpness);
            }
        }
    }
}
