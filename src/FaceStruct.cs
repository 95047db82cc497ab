using UnityEngine;

/// <summary>
/// An emote sprite to show inside a label: where (pos, in the label's space), which sprite of
/// which atlas, and the GameObject GUIHelper.CreateFace made for it.
/// </summary>
public class FaceStruct
{
    public Vector3 pos;
    public UIAtlas atlas;
    public string faceName;
    public GameObject go;

    public FaceStruct(int x, int y, UIAtlas atlas, string faceName)
    {
        this.pos = new Vector3(x, y, 0);
        this.atlas = atlas;
        this.faceName = faceName;
    }
}
