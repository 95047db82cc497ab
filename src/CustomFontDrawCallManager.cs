/*
 * Caches font draw calls and face draw calls so that text and faces sharing the same settings
 * reuse one material. Font entries are matched on font, color, depth type and soft clipping flag,
 * and face entries on atlas name plus face depth. A new font entry gets a cloned font material
 * with a shader picked from its depth type, and both new kinds are adjusted to the chat region if
 * the chat UI is showing. ChangeChatCustomDepth swaps shaders on every cached entry for a region,
 * then raises the rebuild event so subscribers can regenerate their meshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomFontDrawCallManager
{
    public delegate void RebuildCustomFontMeshDelegate();
    /// <summary>
    /// Raised by RebuidCustomFont after shader swaps so listeners can rebuild meshes that use the
    /// changed materials.
    /// </summary>
    public event RebuildCustomFontMeshDelegate OnRebuildCustomFontMesh;

    /// <summary>
    /// Searched linearly by GetCustomFontMaterial; in this class only CreateFontDrawCall adds to
    /// it, and nothing removes from it.
    /// </summary>
    public List<CustomFontDrawCall> fontDrawCallPool = new List<CustomFontDrawCall>();

    private static CustomFontDrawCallManager m_instance;
    /// <summary>
    /// Parent of every pooled font draw call object; it is created once and marked
    /// DontDestroyOnLoad, so pooled objects outlive scene loads.
    /// </summary>
    private static Transform customFontDCRoot;

    /// <summary>
    /// Created lazily on the first face request; keys are the atlas name joined directly to the
    /// FaceDepth name.
    /// </summary>
    private Dictionary<string, CustomDrawCall> faceDrawcalls;

    public static CustomFontDrawCallManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new CustomFontDrawCallManager();
        }
        return m_instance;
    }

    /// <summary>
    /// All four fields must match; List.Find returns the first match, or null when none does.
    /// </summary>
    public CustomFontDrawCall GetCustomFontMaterial(Font font, Color color, CustomFontDrawCall.DepthType type, bool softClipping)
    {
        CustomFontDrawCall customfontdc = fontDrawCallPool.Find(x =>
        {
            return x.color == color && x.font == (Object) font && x.depthType == type && softClipping == x.softClipping;
        });
        return customfontdc;
    }

    public CustomFontDrawCall CreateFontDrawCall(Font font, Color c, CustomFontDrawCall.DepthType type, bool softClipping)
    {
        CustomFontDrawCall customfontdc = GetCustomFontMaterial(font, c, type, softClipping);
        if (customfontdc == null)
        {
            if (customFontDCRoot == null)
            {
                GameObject root = new GameObject("CustomFontDCRoot");
                customFontDCRoot = root.transform;
                GameObject.DontDestroyOnLoad(root);
            }

            GameObject go = new GameObject("CustomFontDC");
            go.transform.parent = customFontDCRoot;
            // A freshly created GameObject carries only a Transform, so in practice the
            // AddComponent branch supplies the component.
            customfontdc = go.GetComponent<CustomFontDrawCall>();
            if (customfontdc == null)
            {
                customfontdc = go.AddComponent<CustomFontDrawCall>();
            }

            // Cloning the material lets this entry change color and shader without touching the
            // font's own material.
            customfontdc.material = Object.Instantiate(font.material) as Material;
            var chatui = ComponentSingleton<ChatUI>.Ins;
            // GetShader gives null for Default, None and UnSet, leaving the cloned font shader in
            // place.
            Shader shader = GetShader(type, softClipping);
            if (shader != null)
            {
                customfontdc.material.shader = shader;
            }
            customfontdc.color = c;
            customfontdc.font = font;
            customfontdc.material.color = c;
            customfontdc.depthType = type;
            customfontdc.softClipping = softClipping;
            // A region switch already applied to the pool missed this new entry, so it is brought
            // into line here.
            if (chatui.IsShowAndActive())
            {
                ChangeCustomFontDepth(chatui.CurRegion, customfontdc);
            }
            fontDrawCallPool.Add(customfontdc);
        }
        return customfontdc;
    }

    /// <summary>
    /// Example: CustomDepth_70 with soft clipping yields "Font/CustomFont(SoftClipping)_2", and
    /// without it "Font/CustomFont_2".
    /// </summary>
    private Shader GetShader(CustomFontDrawCall.DepthType type, bool softClipping)
    {
        if (type == CustomFontDrawCall.DepthType.CustomDepth_60)
        {
            if (softClipping)
                return Shader.Find("Font/CustomFont(SoftClipping)");
            else
                return Shader.Find("Font/CustomFont");
        }
        else if (type == CustomFontDrawCall.DepthType.CustomDepth_70)
        {
            if (softClipping)
                return Shader.Find("Font/CustomFont(SoftClipping)_2");
            else
                return Shader.Find("Font/CustomFont_2");
        }
        else if (type == CustomFontDrawCall.DepthType.CustomDepth_10)
        {
            if (softClipping)
                return Shader.Find("Font/CustomFont(SoftClipping)_3");
            else
                return Shader.Find("Font/CustomFont_3");
        }
        return null; 
    }

    /// <summary>
    /// Builds a standalone entry with a cloned material; it is not pooled, parented or adjusted for
    /// the chat region.
    /// </summary>
    public CustomFontDrawCall ApplyIndieCustomFontMaterial(Font font, Color c)
    {
        CustomFontDrawCall indiedc = new CustomFontDrawCall();
        indiedc.material = Object.Instantiate(font.material) as Material;
        indiedc.color = c;
        indiedc.font = font;
        indiedc.material.color = c;

        return indiedc;
    }

    #region 表情绘制

    public CustomDrawCall GetFaceDrawcall(string FaceAtlasName, CustomFontDrawCall.DepthType depthType, bool softclipping)
    {
        FaceDepth face_depth = ConvertDepthType(depthType);
        if (face_depth == FaceDepth.size)
            return null;

        if (faceDrawcalls == null)
            faceDrawcalls = new Dictionary<string, CustomDrawCall>();

        // Example: atlas "Emoji" with CustomDepth_70 gives the key "Emojiface_grid".
        string id = FaceAtlasName + face_depth.ToString();
        CustomDrawCall dc;
        // A cached entry is returned at once, without the region adjustment below.
        if (faceDrawcalls.TryGetValue(id, out dc))
            return dc;

        if (dc == null)
        {
            dc = CustomDrawCall.CreateCustomDrawCall(FaceAtlasName, true);
            // The soft clipping flag is not part of the key, so the first request for an atlas and
            // depth fixes the shader for later requests.
            dc.material.shader = GUIHelper.FindFaceShader(face_depth, softclipping);
            faceDrawcalls[id] = dc;
        }

        var chatui = ComponentSingleton<ChatUI>.Ins;
        if (chatui.IsShowAndActive())
        {
            ChangeCustromFaceDepth(chatui.CurRegion, dc);
        }

        return dc;
    }

    /// <summary>
    /// Only CustomDepth_70 maps to face_grid; every other value, None and UnSet included, maps to
    /// chat_0.
    /// </summary>
    private FaceDepth ConvertDepthType(CustomFontDrawCall.DepthType depthType)
    {
        if (depthType == CustomFontDrawCall.DepthType.CustomDepth_70)
            return FaceDepth.face_grid;

        return FaceDepth.chat_0;
    }

    #endregion 表情绘制

    #region 层级替换

    /// <summary>
    /// 当进入聊天界面时修改字体和表情的材质。
    /// </summary>
    public void ChangeChatCustomDepth(E_Chat_Region region)
    {
        if (fontDrawCallPool.Count > 0)
        {
            for (int i = 0; i < fontDrawCallPool.Count; i++)
            {
                ChangeCustomFontDepth(region, fontDrawCallPool[i]);
            }
        }

        if ( faceDrawcalls!=null && faceDrawcalls.Count > 0)
        {
            foreach(var obj in faceDrawcalls)
            {
                ChangeCustromFaceDepth(region, obj.Value);
            }
        }

        // The event fires even when no shader was actually swapped.
        RebuidCustomFont();
    }

    /// <summary>
    /// Swaps by exact shader name between three pairs of soft clipping shaders: Manor regions move
    /// forward (for example "_2" to "_230") and City moves back. Non soft clipping shaders and
    /// other regions leave the material unchanged.
    /// </summary>
    private void ChangeCustomFontDepth(E_Chat_Region region, CustomFontDrawCall cfdc)
    {
        if (cfdc==null)
        {
            return;
        }
        if (cfdc.material == null)
        {
            return;
        }
        Shader shader = null;
        // Because the current name selects the target, repeating a call for the same region
        // changes nothing; after a Manor swap the name ends in "_230", which the Manor branch does
        // not match.
        string name = cfdc.material.shader.name;
        if (region == E_Chat_Region.City)
        {
            if (name == "Font/CustomFont(SoftClipping)_230")
            {
                shader = Shader.Find("Font/CustomFont(SoftClipping)_2");
            }
            else if (name == "Font/CustomFont(SoftClipping)_210")
            {
                shader = Shader.Find("Font/CustomFont(SoftClipping)");
            }
            else if (name == "Font/CustomFont(SoftClipping)_200")
            {
                shader = Shader.Find("Font/CustomFont(SoftClipping)_3");
            }
        }
        else if (region == E_Chat_Region.Manor_Fight || region == E_Chat_Region.Manor_Wait)
        {
            if (name == "Font/CustomFont(SoftClipping)_2")
            {
                shader = Shader.Find("Font/CustomFont(SoftClipping)_230");
            }
            else if (name == "Font/CustomFont(SoftClipping)")
            {
                shader = Shader.Find("Font/CustomFont(SoftClipping)_210");
            }
            else if (name == "Font/CustomFont(SoftClipping)_3")
            {
                shader = Shader.Find("Font/CustomFont(SoftClipping)_200");
            }
        }
        // Shader.Find returns null for an unknown name, and this guard then keeps the existing
        // shader.
        if (shader != null)
        {
            cfdc.material.shader = shader;
        }
    }

    /// <summary>
    /// Same name-driven swap as for fonts, with two face shader pairs; Manor regions move "_66" to
    /// "_230" and the "_65" soft clipping shader to the "_210" one, and City reverses both.
    /// </summary>
    private void ChangeCustromFaceDepth(E_Chat_Region region,CustomDrawCall cdc)
    {
        if (cdc == null)
        {
            return;
        }
        if (cdc.material == null)
        {
            return;
        }

        Shader shader = null;
        string name = cdc.material.shader.name;
        if (region == E_Chat_Region.City)
        {
            if (name == "Custom/Sprite/Transparent Colored _230")
            {
                shader = Shader.Find("Custom/Sprite/Transparent Colored _66");
            }
            else if (name == "Custom/Sprite/Transparent Colored _210(softclipping)")
            {
                shader = Shader.Find("Custom/Sprite/Transparent Colored _65(softclipping)");
            }
        }
        else if (region == E_Chat_Region.Manor_Fight || region == E_Chat_Region.Manor_Wait)
        {
            if (name == "Custom/Sprite/Transparent Colored _66")
            {
                shader = Shader.Find("Custom/Sprite/Transparent Colored _230");
            }
            else if (name == "Custom/Sprite/Transparent Colored _65(softclipping)")
            {
                shader = Shader.Find("Custom/Sprite/Transparent Colored _210(softclipping)");
            }
        }
        if (shader != null)
        {
            cdc.material.shader = shader;
        }
    }

    #endregion 层级替换

    /// <summary>
    /// 通知customchat刷新
    /// </summary>
    public void RebuidCustomFont()
    {
        // With no subscribers the event field is null, so invoking it unchecked would throw.
        if (OnRebuildCustomFontMesh != null)
        {
            OnRebuildCustomFontMesh();
        }
    }
}
