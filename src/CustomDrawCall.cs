/*
 * Creates NGUI atlas materials and builds quad sprites that render with them. Each static
 * CreateCustomDrawCall call makes a new draw-call GameObject under one of two shared roots, one of
 * which is kept across scene loads. It then looks up the atlas by name and copies the atlas's
 * sprite material, with a shader picked from the depth type. CreateSprite adds a CustomSprite
 * under a given parent, registers it in CustomSpriteList and hands it this draw call's material
 * through SubmitSprite. Sprites take themselves out of that list when they are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
public class CustomDrawCall : MonoBehaviour
{
    public static string HPAtlasName = "MUHPAtlasRef";

    private static Transform CustomDrawCallRoot;
    private static Transform CustomDontDestroyDCRoot;

    public CustomFontDrawCall.DepthType depthType { get { return m_depthType; } }
    public UIAtlas atlas;
    public string AtlasName = string.Empty;
    public Material material;
    public List<CustomSprite> CustomSpriteList = new List<CustomSprite>();
    CustomFontDrawCall.DepthType m_depthType;
    bool m_softclipping;
    /// <summary>
    /// Stops early in two cases. If the atlas name is unknown, atlas stays null, which is how
    /// callers detect failure. If the atlas has no sprite material, the old material is kept. Depth
    /// types None and CustomDepth_10 share one fixed shader, which is looked up by name only when
    /// the copy's shader differs. Every other depth type takes its shader from GUIHelper, together
    /// with the soft-clipping flag.
    /// </summary>
    void CreateMaterial()
    {
        atlas = UIAtlasManager.Ins.GetAtlas(AtlasName);
        if (null == atlas)
            return;

        if (null == atlas.spriteMaterial)
            return;

        material = Instantiate(atlas.spriteMaterial) as Material;
        if (m_depthType == CustomFontDrawCall.DepthType.None || m_depthType == CustomFontDrawCall.DepthType.CustomDepth_10)
        {
            if (material.shader.name != "Unlit/Transparent Colored MUHP")
                material.shader = Shader.Find("Unlit/Transparent Colored MUHP");
        }
        else
        {
            material.shader = GUIHelper.FindCutomSpriteShader(m_depthType, m_softclipping);
        }
    }

    public CustomSprite CreateSprite(Transform parent)
    {
        GameObject go = new GameObject("CustomSprite");
        NGUITools.SetLayer(go, 8);
        Transform t = go.transform;
        t.parent = parent;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;

        if (null == go)
            return null;

        CustomSprite sp = go.GetComponent<CustomSprite>();
        if (null == sp)
            sp = go.AddComponent<CustomSprite>();

        if (!CustomSpriteList.Contains(sp))
            CustomSpriteList.Add(sp);
        sp.SubmitSprite(this);

        return sp;
    }

    /// <summary>
    /// Sprites already submitted keep the material they were given, because only this field is
    /// replaced.
    /// </summary>
    public void RebuildMaterial(string atlasName)
    {
        AtlasName = atlasName;
        CreateMaterial();
    }

    public void DeleteAllSprites()
    {
        // Walks the list from its end with a count taken once. Unity's Destroy is deferred, so
        // each sprite's OnDestroy removes it from the list only later, and the indexes used here
        // stay valid during the loop.
        if (CustomSpriteList.Count > 0)
        {
            int count = CustomSpriteList.Count;
            while (count > 0)
            {
                Destroy(CustomSpriteList[--count].gameObject);
            }
        }
    }

    /// <summary>
    /// Never reuses an existing object: every call creates a new GameObject named after the atlas,
    /// so the returned component always starts with no atlas. Both roots are created on first need,
    /// and the dontDestroy root is passed to DontDestroyOnLoad so its draw calls survive scene
    /// changes.
    /// </summary>
    static CustomDrawCall GetCustomDrawcall(string atlasName, bool dontDestroy)
    {
        GameObject goDc = new GameObject(atlasName + "_CustomDrawcall");
        if (dontDestroy)
        {
            if (CustomDontDestroyDCRoot == null)
            {
                GameObject root = new GameObject("CustomDontDestroyDCRoot");
                CustomDontDestroyDCRoot = root.transform;
                DontDestroyOnLoad(root);
            }
            goDc.transform.parent = CustomDontDestroyDCRoot;
        }
        else
        {
            if (CustomDrawCallRoot == null)
            {
                GameObject root = new GameObject("CustomDrawCallRoot");
                CustomDrawCallRoot = root.transform;
            }
            goDc.transform.parent = CustomDrawCallRoot;
        }
        CustomDrawCall cdcall = goDc.GetComponent<CustomDrawCall>();
        if (cdcall == null)
            cdcall = goDc.AddComponent<CustomDrawCall>();

        return cdcall;
    }
    public static CustomDrawCall CreateCustomDrawCall(string atlasName, bool dontDestroy = false)
    {
        CustomDrawCall cdcall = GetCustomDrawcall(atlasName, dontDestroy);
        if (null == cdcall.atlas)
        {
            cdcall.AtlasName = atlasName;
            cdcall.CreateMaterial();
        }

        if (null == cdcall.atlas)
        {
            Logger.LogError("CustomHpDrawCall create material error, atlas is null!! gameobject name : " + cdcall.name);
            return null;
        }
        return cdcall;
    }

    /// <summary>
    /// Depth type and soft clipping are stored before CreateMaterial because it reads them to pick
    /// the shader. The other overload leaves both at their field defaults.
    /// </summary>
    public static CustomDrawCall CreateCustomDrawCall(string atlasName, CustomFontDrawCall.DepthType depthType, bool softclipping, bool dontDestroy = false)
    {
        CustomDrawCall cdcall = GetCustomDrawcall(atlasName, dontDestroy);
        if (null == cdcall.atlas)
        {
            cdcall.AtlasName = atlasName;
            cdcall.m_depthType = depthType;
            cdcall.m_softclipping = softclipping;
            cdcall.CreateMaterial();
        }

        if (null == cdcall.atlas)
        {
            Logger.LogError("CustomHpDrawCall create material error, atlas is null!! gameobject name : " + cdcall.name);
            return null;
        }
        return cdcall;
    }

    /// <summary>
    /// Returns null for a null or empty atlas name, or when the atlas cannot be found. Each call
    /// creates its own draw call, so sprites made here never share one.
    /// </summary>
    public static CustomSprite CreateCustomSprite(GameObject parent, string atlasName)
    {
        if (string.IsNullOrEmpty(atlasName))
            return null;
        CustomDrawCall cdcall = CreateCustomDrawCall(atlasName);
        if (null == cdcall)
            return null;
        CustomSprite sprite = cdcall.CreateSprite(parent.transform);

        return sprite;
    }
}
