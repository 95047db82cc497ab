/*
 * Renders one atlas sprite as a single quad mesh, using the material of the CustomDrawCall it was
 * submitted to. SubmitSprite has to come first, because it sets the draw-call link that FillSprite
 * needs to find the sprite in the atlas and work out its texture coordinates. Setters that change
 * size, pivot or sprite only set a dirty flag. The next Update then rebuilds the mesh from pivot,
 * size, padding and UVs.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CustomSprite : MonoBehaviour
{
    public Mesh mesh;
    public MeshFilter meshFilter;
    public MeshRenderer meshRender;
    public CustomDrawCall cdrawcall;
    public bool isDirty;
    public CustomSoftClipping customSoftClipping;
    public UIWidget widget;
    public UIWidget.Pivot mPivot = UIWidget.Pivot.Center;
    UISprite.Type mType;
    public int mWidth = 100;
    public int mHeight = 100;
    Rect mInnerUV = new Rect();
    Rect mOuterUV = new Rect();
    Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);
    Vector2[] uvs;
    Vector3[] verts;
    float mAlpha = 1.0f;
    private bool isInit;
    private UISpriteData mSprite;
    private bool pixelPerfect;
    private string mspriteName;

    /// <summary>
    /// Null until a draw call is submitted; FillSprite proceeds only when this is non-null.
    /// </summary>
    Texture mainTexture
    {
        get
        {
            if (cdrawcall != null)
            {
                return cdrawcall.material.mainTexture;
            }
            return null;
        }
    }

    Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    /// <summary>
    /// Final alpha used to render the texture.
    /// </summary>

    public float alpha
    {
        get
        {
            return mAlpha;
        }

        // Clamps to the range 0..1 (for example, 1.5 becomes 1) and writes the result into the
        // alpha of the renderer's material color, keeping its RGB.
        set
        {
            if (value > 1f)
                mAlpha = 1f;
            else if (value < 0f)
                mAlpha = 0f;
            else
                mAlpha = value;
            Color c = GetComponent<Renderer>().material.color;
            c.a = mAlpha;
            GetComponent<Renderer>().material.color = c;
        }
    }

    #region tool function
    public Color color
    {
        get
        {
            return GetComponent<Renderer>().material.color;
        }
        set
        {
            GetComponent<Renderer>().material.color = value;
        }
    }
    public string spriteName
    {
        get
        {
            return mspriteName;
        }
        // Unlike SetSprite, this also requests a pixel-perfect size, so the next rebuild resets
        // width and height to the sprite's pixel size.
        set
        {
            mspriteName = value;

            FillSprite();
            MakePixelPerfect();
        }
    }

    public UIWidget.Pivot pivot
    {
        get
        {
            return mPivot;
        }
        set
        {
            mPivot = value;
            MarkAsDirty();
        }
    }

    #endregion

    #region control function
    void Init()
    {
        meshFilter = GetComponent<MeshFilter>();
        meshRender = GetComponent<MeshRenderer>();
        if (meshRender != null)
        {
            meshRender.castShadows = false;
            meshRender.receiveShadows = false;
        }
    }

    /// <summary>
    /// Keeps the given width and height, since this does not request a pixel-perfect size.
    /// </summary>
    public void SetSprite(UIWidget.Pivot pivot, string spriteName, int width, int height)
    {
        mPivot = pivot;
        mspriteName = spriteName;
        mWidth = width;
        mHeight = height;
        FillSprite();
        MarkAsDirty();
    }
    public void SetSprite(string spriteName)
    {
        mspriteName = spriteName;
        FillSprite();
        MarkAsDirty();
    }


    public Vector2 GetSpriteDataRect()
    {
        if (mSprite == null)
            return Vector2.zero;
        return new Vector2(mSprite.width,mSprite.height);
    }
    public int Width
    {
        get
        {
            return mWidth;
        }
        set
        {
            mWidth = value;
            MarkAsDirty();
        }
    }

    public int Height
    {
        get
        {
            return mHeight;
        }
        set
        {
            mHeight = value;
            MarkAsDirty();
        }
    }

    public void MakePixelPerfect()
    {
        pixelPerfect = true;
        MarkAsDirty();
    }

    /// <summary>
    /// Init runs only on the first submit, to cache the mesh components and turn off shadows. The
    /// renderer gets the draw call's current material, so a later RebuildMaterial on the draw call
    /// reaches this renderer only if SubmitSprite is called again.
    /// </summary>
    public void SubmitSprite(CustomDrawCall dc)
    {
        if (dc == null)
            return;
        if (!isInit)
        {
            isInit = true;
            Init();
        }

        cdrawcall = dc;
        meshRender.sharedMaterials = new Material[] { cdrawcall.material };
    }

    /// <summary>
    /// Returns early when no draw call, no texture or no sprite of that name exists, keeping the
    /// earlier mSprite and UVs. The outer rect is the sprite's full pixel rect, and the inner rect
    /// removes the border on each side. Both are then divided by the texture size, so a sprite at x
    /// 64 on a 256-pixel texture starts at u 0.25.
    /// </summary>
    private void FillSprite()
    {
        if (cdrawcall == null)
            return;
        Texture tex = mainTexture;

        if (tex != null)
        {
            mSprite = cdrawcall.atlas.GetSprite(mspriteName);
            if (mSprite == null)
                return;

            mOuterUV.Set(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
            mInnerUV.Set(mSprite.x + mSprite.borderLeft,
                mSprite.y + mSprite.borderTop,
                mSprite.width - mSprite.borderLeft - mSprite.borderRight,
                mSprite.height - mSprite.borderBottom - mSprite.borderTop);
            mOuterUV = NGUIMath.ConvertToTexCoords(mOuterUV, tex.width, tex.height);
            mInnerUV = NGUIMath.ConvertToTexCoords(mInnerUV, tex.width, tex.height);
        }
    }

    /// <summary>
    /// Keeps the draw call's list free of destroyed sprites.
    /// </summary>
    void OnDestroy()
    {
        if (cdrawcall != null)
        {
            if (cdrawcall.CustomSpriteList.Contains(this))
                cdrawcall.CustomSpriteList.Remove(this);
        }
    }
    #endregion
    #region  Mesh Generate
    /// <summary>
    /// Non-zero only for the Sliced and Advanced types, ordered left, bottom, right, top.
    /// </summary>
    public Vector4 border
    {
        get
        {
            if (mType == UISprite.Type.Sliced || mType == UISprite.Type.Advanced)
            {
                UISpriteData sp = mSprite;
                if (sp == null) return Vector2.zero;
                return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
            }
            return Vector4.zero;
        }
    }

    /// <summary>
    /// Starts from a width by height rect placed by the pivot (a centred 100 by 100 sprite spans
    /// -50 to 50), then trims the sprite's padding. For Simple and Filled types, padding is scaled
    /// by widget size over padded frame size, and an odd frame dimension adds one to the right or
    /// top padding. Example: a 30-pixel sprite with padding 1 left and 2 right has a frame of 33,
    /// so padRight becomes 3; at width 66 the scale is 2 and x runs from -31 to 27.
    /// </summary>
    public Vector4 drawingDimensions
    {
        get
        {
            Vector2 po = pivotOffset;

            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;

            if (mSprite != null)
            {
                int padLeft = mSprite.paddingLeft;
                int padBottom = mSprite.paddingBottom;
                int padRight = mSprite.paddingRight;
                int padTop = mSprite.paddingTop;
                int fw = mSprite.width + padLeft + padRight;
                int fh = mSprite.height + padBottom + padTop;

                if (mType == UISprite.Type.Simple || mType == UISprite.Type.Filled)
                {
                    if ((fw & 1) != 0) ++padRight;
                    if ((fh & 1) != 0) ++padTop;
                    float invW = 1 / (float)fw * mWidth;
                    float invH = 1 / (float)fh * mHeight;
                    x0 += padLeft * invW;
                    x1 -= padRight * invW;
                    y0 += padBottom * invH;
                    y1 -= padTop * invH;
                }
                else
                {
                    x0 += padLeft;
                    x1 -= padRight;
                    y0 += padBottom;
                    y1 -= padTop;
                }
            }

            Vector4 br = border * cdrawcall.atlas.pixelSize;

            float fw2 = br.x + br.z;
            float fh2 = br.y + br.w;

            // The border is scaled by the atlas pixel size. With mDrawRegion at its initial
            // 0,0,1,1, these lerps return the padded rect unchanged.
            float vx0 = Mathf.Lerp(x0, x1 - fw2, mDrawRegion.x);
            float vy0 = Mathf.Lerp(y0, y1 - fh2, mDrawRegion.y);
            float vx1 = Mathf.Lerp(x0 + fw2, x1, mDrawRegion.z);
            float vy1 = Mathf.Lerp(y0 + fh2, y1, mDrawRegion.w);

            return new Vector4(vx0, vy0, vx1, vy1);
        }
    }

    public void MarkAsDirty()
    {
        isDirty = true;
    }

    /// <summary>
    /// Rebuilds at most once per frame, however many setters ran since the last rebuild.
    /// </summary>
    void Update()
    {
        if (isDirty)
        {
            SimpleFill();
            isDirty = false;
        }
    }

    /// <summary>
    /// Needs sprite data from FillSprite; without it the mesh stays as it was. A pending
    /// pixel-perfect request is used up here, replacing width and height with the sprite's pixel
    /// size before the rect is computed.
    /// </summary>
    void SimpleFill()
    {
        if (mSprite == null)
        {
            return;
        }

        if (pixelPerfect)
        {
            mWidth = mSprite.width;
            mHeight = mSprite.height;
            pixelPerfect = false;
        }

        Vector2 outer0 = new Vector2(mOuterUV.xMin, mOuterUV.yMin);
        Vector2 outer1 = new Vector2(mOuterUV.xMax, mOuterUV.yMax);

        Vector4 v = drawingDimensions;
        // Vertices go bottom-left, top-left, top-right, bottom-right, each paired with the
        // matching corner of the outer UV rect. Indices 0-1-2 and 0-2-3 split the quad into two
        // triangles.
        verts = new Vector3[4];
        verts[0] = new Vector3(v.x, v.y);
        verts[1] = new Vector3(v.x, v.w);
        verts[2] = new Vector3(v.z, v.w);
        verts[3] = new Vector3(v.z, v.y);
        uvs = new Vector2[4];
        uvs[0] = outer0;
        uvs[1] = new Vector2(outer0.x, outer1.y);
        uvs[2] = outer1;
        uvs[3] = new Vector2(outer1.x, outer0.y);
        int[] indices = new int[6];
        indices[0] = 0;
        indices[1] = 1;
        indices[2] = 2;
        indices[3] = 0;
        indices[4] = 2;
        indices[5] = 3;
        if (mesh == null)
            mesh = new Mesh();
        mesh.vertices = verts;
        mesh.triangles = indices;
        mesh.uv = uvs;
        // Bounds are set by hand from the quad's centre and size, with zero depth.
        mesh.bounds = new Bounds(new Vector3((v.x + v.z) / 2, (v.y + v.w) / 2, 0),
        new Vector3(Mathf.Abs(v.x - v.z), Mathf.Abs(v.y - v.w), 0));
        meshFilter.mesh = mesh;
        // Renames the GameObject to the sprite name on every rebuild.
        name = mspriteName;

    }

    #endregion
}
