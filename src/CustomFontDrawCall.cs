/*
 * Holds one shared font draw state (font, color, material, depth kind and soft clipping flag)
 * together with the font meshes registered against it, whose list the add and remove methods keep
 * free of duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomFontDrawCall : MonoBehaviour
{
    public List<CustomFontMesh> usedFonts = new List<CustomFontMesh>();
    public Font font;
    public Color color;
    public Material material;

    public DepthType depthType;

    public bool softClipping;

    public enum DepthType
    {
        Default,
        CustomDepth_10,
        CustomDepth_60,
        CustomDepth_70,
        None,
        UnSet,
    }

    public void AddUsedFont(CustomFontMesh fontMesh)
    {
        // The Contains check means registering the same mesh twice leaves a single entry.
        if (!usedFonts.Contains(fontMesh))
        {
            usedFonts.Add(fontMesh);
        }
    }

    public void RemoveUsedFont(CustomFontMesh fontMesh)
    {
        if (usedFonts.Contains(fontMesh))
        {
            usedFonts.Remove(fontMesh);
        }
    }
}
