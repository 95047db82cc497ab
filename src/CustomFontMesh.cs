/*
 * Draws a text string as a mesh built from a Unity dynamic font. Face images are mixed in wherever
 * the text holds "/u" plus three digits, and the colour changes at "[rrggbb]" and "[-]" tags.
 * Property setters only raise the dirty flag, and LateUpdate then calls RebuildMesh. RebuildMesh
 * uses ParseStr to split the text into FontMeshEntry runs, each with a draw call for its colour.
 * It lays out glyph quads and face sprites, wrapping at Width, and then either assigns the single
 * run's mesh or merges all runs through Combine. SetPanel decides the soft clipping flag, and
 * ParseStr and SetFaceSprite read that flag when they pick draw calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CustomFontMesh : MonoBehaviour {
    private string m_Text;
    public string Text {
        get { return m_Text; }
        set {
            if (value != m_Text) {
                m_Text = value;
                m_bDirty = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds the mesh inside this call instead of waiting for LateUpdate. It fetches the
    /// components itself because it may run before Start has cached them.
    /// </summary>
    public string TextImmediately {
        set {
            if (value != m_Text) {
                m_Text = value;
                if (m_MeshFilter == null) {
                    m_MeshFilter = GetComponent<MeshFilter>();
                }
                if (m_Renderer == null) {
                    m_Renderer = GetComponent<MeshRenderer>();
                }

                RebuildMesh();
            }
        }
    }

    /// <summary>
    /// Width and height of each face sprite, and the horizontal advance a face takes up in a line.
    /// </summary>
    public int faceSize = 40;
    /// <summary>
    /// Font size passed to RequestCharactersInTexture and GetCharacterInfo; wrapping is also active
    /// only when Width is at least this value.
    /// </summary>
    private int m_iSize = 12;
    public int Size {
        get { return m_iSize; }
        set {
            if (value != m_iSize) {
                m_iSize = value;
                m_bDirty = true;
            }
        }
    }

    private Color m_textColor = Color.white;
    public Color TextColor {
        get { return m_textColor; }
        set {
            if (m_textColor != value) {
                m_textColor = value;
                m_bDirty = true;
            }
        }
    }

    private int mHeight;
    /// <summary>
    /// Written only by RebuildMesh as the depth of the last line plus one line spacing; for
    /// example, two lines with spacing 12 end at y = -12, which gives 24.
    /// </summary>
    public int Height { get { return mHeight; } }

    private int mWidth;
    /// <summary>
    /// Wrap limit in local units; any value below Size, such as 0, turns wrapping off. The setter
    /// marks the mesh dirty even when the value is unchanged.
    /// </summary>
    public int Width {
        get { return mWidth; }
        set {
            mWidth = value;
            m_bDirty = true;
        }
    }

    private int spacingHeight;
    public int SpacingHeight {
        // Never smaller than the font size: a stored 10 with Size 12 reads as 12. Setting it does
        // not mark the mesh dirty.
        get { return spacingHeight > m_iSize ? spacingHeight : m_iSize; }
        set {
            spacingHeight = value;
        }
    }

    private int curWidth;
    /// <summary>
    /// Largest pen x reached on any line during the last rebuild, floored.
    /// </summary>
    public int CurWidth {
        get { return curWidth; }
    }
    private int lastLinewidth;
    /// <summary>
    /// Pen x at the end of the current or last line; it is reset to 0 at each line break.
    /// </summary>
    public int LastLineWidth {
        get { return lastLinewidth; }

    }

    public Font Font { get; set; }
    protected bool m_bDirty = true;    //是否需要重建mesh
    /// <summary>
    /// Buffer reused by worldCorners, so every caller receives the same array and it is overwritten
    /// on each read.
    /// </summary>
    protected Vector3[] mCorners = new Vector3[4];
    /// <summary>
    /// Passed to the draw call manager; while it is UnSet, SetPanel never turns soft clipping on.
    /// </summary>
    public CustomFontDrawCall.DepthType depthType;
    public CustomSoftClipping customSoftClipping;
    public UIWidget widget;
    private UIPanel mpanel;
    public UIPanel mPanel { get { return mpanel; } }
    private Transform m_Trans;
    public Transform cachedTransform {
        get {
            if (m_Trans == null) {
                m_Trans = transform;
            }

            return m_Trans;
        }
    }
    protected MeshFilter m_MeshFilter;    //需要渲染的mesh
    protected MeshRenderer m_Renderer;
    public MeshRenderer mRenderer { get { return m_Renderer; } }
    /// <summary>
    /// Keeps MarkDirty from being added to textureRebuildCallback a second time when Start has
    /// already subscribed it.
    /// </summary>
    private bool initTextureRebuildCallback;
    /// <summary>
    /// Subscribes only if a font is already assigned here; a font set later gets its texture
    /// callback subscribed by RebuildMesh, but the manager event is not subscribed then.
    /// </summary>
    void Start() {
        if (m_MeshFilter == null) {
            m_MeshFilter = GetComponent<MeshFilter>();
        }
        if (m_Renderer == null) {
            m_Renderer = GetComponent<MeshRenderer>();
        }
        if (Font) {
            initTextureRebuildCallback = true;
            // A rebuild of the font atlas moves glyph UVs, so the mesh has to be rebuilt.
            Font.textureRebuildCallback += MarkDirty;

            CustomFontDrawCallManager.Instance().OnRebuildCustomFontMesh += MarkDirty;
        }
    }

    public void MarkDirty() {
        m_bDirty = true;
    }

    private bool softclipping;
    /// <summary>
    /// Soft clipping is turned on only when the panel uses SoftClip and depthType is not UnSet. In
    /// that case a CustomSoftClipping and a zero-size top-left UIWidget are added if missing. A
    /// null panel leaves the current flag unchanged, and nothing here marks the mesh dirty.
    /// </summary>
    public void SetPanel(UIPanel panel) {
        mpanel = panel;
        if (mpanel != null) {
            if (mpanel.clipping == UIDrawCall.Clipping.SoftClip && depthType != CustomFontDrawCall.DepthType.UnSet) {
                if (customSoftClipping == null) {
                    customSoftClipping = gameObject.AddComponent<CustomSoftClipping>();
                }
                customSoftClipping._panel = mpanel;
                if (widget == null) {
                    widget = gameObject.AddComponent<UIWidget>();
                    widget.rawPivot = UIWidget.Pivot.TopLeft;
                    widget.width = 0;
                    widget.height = 0;
                }
                softclipping = true;
            } else {
                softclipping = false;
            }
        }

    }

    /// <summary>
    /// After any rebuild, the glyphs are requested again every frame so they stay in the dynamic
    /// font atlas.
    /// </summary>
    void LateUpdate() {
        if (m_bDirty) {
            RebuildMesh();
        }

        if (Font) {
            Font.RequestCharactersInTexture(m_Text, m_iSize);
        }
    }
    public void RebuildMesh() {
        // Clearing the flag first means that a MarkDirty raised during the rebuild survives until
        // the next LateUpdate.
        m_bDirty = false;

        if (Font == null) {
            Logger.LogError("No font .");
            return;
        }
        if (!initTextureRebuildCallback) {
            initTextureRebuildCallback = true;
            Font.textureRebuildCallback += MarkDirty;
        }

        // Face sprites are recreated from scratch on each rebuild by SetFaceSprite.
        ClearFaceSprites();

        if (m_MeshFilter != null && m_MeshFilter.mesh != null) {
            DestroyImmediate(m_MeshFilter.mesh);
        }
        // Null text leaves no mesh and zeroes all metrics.
        if (m_Text == null) {
            lastLinewidth = 0;
            curWidth = 0;
            mHeight = 0;
            return;
        }

        ParseStr();
        if (fontMeshs.Count == 0) {
            return;
        }

        // startPos is the pen; each new line moves it back to x 0 and down by SpacingHeight, so y
        // becomes more negative.
        Vector3 startPos = Vector3.zero;
        curWidth = 0;
        lastLinewidth = 0;

        for (int i = 0, imax = fontMeshs.Count; i < imax; i++) {
            FontMeshEntry fontMesh = fontMeshs[i];
            string text = fontMesh.text;


            if (!fontMesh.textOrImge) {
                // A face wraps before it is placed when wrapping is active, the line is not empty
                // and the face would overflow; for example, Width 100, pen 70 and faceSize 40 give
                // 110 > 100, so it moves to a new line.
                bool lineEnd = mWidth >= m_iSize && lastLinewidth > 0 && (lastLinewidth + (faceSize)) > mWidth;
                if (lineEnd) {
                    startPos = new Vector3(0, startPos.y - (SpacingHeight), 0);
                    lastLinewidth = 0;
                }

                SetFaceSprite(fontMesh, startPos);
                startPos += new Vector3(faceSize, 0, 0);
                lastLinewidth = (int)startPos.x;

                if (Mathf.FloorToInt(startPos.x) > curWidth) {
                    curWidth = Mathf.FloorToInt(startPos.x);
                }

                // After placing a face, the line breaks at once if the pen has reached the wrap
                // limit.
                if (mWidth >= m_iSize) {
                    if (startPos.x >= mWidth) {
                        startPos = new Vector3(0, startPos.y - (SpacingHeight), 0);
                        lastLinewidth = 0;
                    }
                }

            } else {

                // Newline marker entries hold no text and only move the pen.
                if (fontMesh.markLine) {
                    startPos = new Vector3(0, startPos.y - (SpacingHeight), 0);
                    lastLinewidth = 0;
                    continue; 
                } else if (string.IsNullOrEmpty(text)) {
                    continue;
                }
                // The glyphs must be in the atlas before GetCharacterInfo returns valid metrics
                // for them.
                Font.RequestCharactersInTexture(text, m_iSize);

                // This field is replaced for every text run, so after layout it holds only the
                // last run's quads, which GetCharacterIndex searches.
                vertices = new Vector3[text.Length * 4];
                int[] triangles = new int[text.Length * 6];
                Vector2[] uv = new Vector2[text.Length * 4];

                for (int j = 0; j < text.Length; j++) {
                    CharacterInfo characterinfo;
                    Font.GetCharacterInfo(text[j], out characterinfo, m_iSize);

                    // Corners are stored as top-left, top-right, bottom-right, bottom-left, offset
                    // from the pen by the glyph's vert rectangle.
                    vertices[4 * j + 0] = startPos + new Vector3(characterinfo.vert.xMin, characterinfo.vert.yMax, 0);
                    vertices[4 * j + 1] = startPos + new Vector3(characterinfo.vert.xMax, characterinfo.vert.yMax, 0);
                    vertices[4 * j + 2] = startPos + new Vector3(characterinfo.vert.xMax, characterinfo.vert.yMin, 0);
                    vertices[4 * j + 3] = startPos + new Vector3(characterinfo.vert.xMin, characterinfo.vert.yMin, 0);

                    // Flipped glyphs are stored rotated in the atlas, so their UV corners are
                    // assigned in a different order to map onto the same quad.
                    if (!characterinfo.flipped) {
                        uv[4 * j + 0] = new Vector2(characterinfo.uv.xMin, characterinfo.uv.yMin);
                        uv[4 * j + 1] = new Vector2(characterinfo.uv.xMax, characterinfo.uv.yMin);
                        uv[4 * j + 2] = new Vector2(characterinfo.uv.xMax, characterinfo.uv.yMax);
                        uv[4 * j + 3] = new Vector2(characterinfo.uv.xMin, characterinfo.uv.yMax);
                    } else {
                        uv[4 * j + 0] = new Vector2(characterinfo.uv.xMin, characterinfo.uv.yMin);
                        uv[4 * j + 1] = new Vector2(characterinfo.uv.xMin, characterinfo.uv.yMax);
                        uv[4 * j + 2] = new Vector2(characterinfo.uv.xMax, characterinfo.uv.yMax);
                        uv[4 * j + 3] = new Vector2(characterinfo.uv.xMax, characterinfo.uv.yMin);
                    }

                    // Each quad becomes the two triangles 0-1-2 and 0-2-3, so it uses six indices.
                    triangles[6 * j + 0] = 4 * j + 0;
                    triangles[6 * j + 1] = 4 * j + 1;
                    triangles[6 * j + 2] = 4 * j + 2;

                    triangles[6 * j + 3] = 4 * j + 0;
                    triangles[6 * j + 4] = 4 * j + 2;
                    triangles[6 * j + 5] = 4 * j + 3;

                    startPos += new Vector3(characterinfo.width, 0, 0);
                    lastLinewidth = (int)startPos.x;
                    if (Mathf.FloorToInt(startPos.x) > curWidth) {
                        curWidth = Mathf.FloorToInt(startPos.x);
                    }
                    if (mWidth >= m_iSize) {
                        if (startPos.x >= mWidth) {
                            // The line breaks after a glyph that crosses Width, but not after the
                            // last glyph of a run; the next run then starts where this one ended.
                            // For example, with Width 100, a glyph ending at 104 in mid-run sends
                            // the next glyph to x 0 on the line below.
                            if (j != text.Length - 1) {
                                startPos = new Vector3(0, startPos.y - (SpacingHeight), 0);
                                lastLinewidth = 0;
                            }
                        }
                    }

                }
                // Each run keeps its own mesh; these are merged below or assigned directly.
                fontMesh.mesh = new Mesh();
                fontMesh.mesh.vertices = vertices;
                fontMesh.mesh.triangles = triangles;
                fontMesh.mesh.uv = uv;
            }
        }

        mHeight = Mathf.FloorToInt(Mathf.Abs(startPos.y) + SpacingHeight);
        if (fontMeshs.Count > 1) {
            //如果有多个FontMeshEntry就要合并起来，因为可以有各FontMEshEntry有不同的DrawCall
            Combine();
        } else {
            //否则直接赋值
            if (fontMeshs[0] != null && fontMeshs[0].mesh != null) {
                m_MeshFilter.mesh = fontMeshs[0].mesh;
                // Runs only when the single entry has a mesh; a text made of one face gets no mesh
                // and keeps the renderer's materials. AddUsedFont registers this component with
                // the run's draw call.
                m_Renderer.renderer.materials = new Material[] { fontMeshs[0].fontDrawcall.material };
                fontMeshs[0].fontDrawcall.AddUsedFont(this);
            }
        }

        //更新softclipping;
        if (softclipping) {
            if (customSoftClipping != null) {
                // The soft clipping component receives the same material array the renderer now
                // uses.
                customSoftClipping._materials = m_Renderer.renderer.materials;
            }
        }

        // Sizes the NGUI widget to the laid-out extents: the widest line and the computed height.
        if (widget != null) {
            widget.height = Height;
            widget.width = curWidth;
        }
        gameObject.name = m_Text;
    }

    /// <summary>
    /// Places one face sprite with its top-left at the pen, raised by faceSize - Size; with 40 and
    /// 12 it sits 28 units higher. Animated faces get a CustomSpriteAnimation at 6 fps using the
    /// prefix. Each sprite is given soft clipping bound to the current panel, plus a face-sized
    /// widget, and is recorded in faceSprites.
    /// </summary>
    void SetFaceSprite(FontMeshEntry fm, Vector3 pos) {
        CustomDrawCall drawcall = CustomFontDrawCallManager.Instance().GetFaceDrawcall(fm.faceCfg.FaceAtlas, depthType, softclipping);
        if (drawcall == null) {
            return;
        }
        CustomSprite sp = drawcall.CreateSprite(transform);
        if (sp != null) {
            sp.transform.localPosition = pos + new Vector3(0, faceSize - m_iSize, 0);
            sp.transform.localScale = Vector3.one;
            sp.SetSprite(UIWidget.Pivot.TopLeft, fm.spriteName, faceSize, faceSize);

            if (fm.dynamic) {
                CustomSpriteAnimation faceAni = sp.gameObject.AddComponent<CustomSpriteAnimation>();
                faceAni.mFPS = 6;
                faceAni.mPrefix = fm.spriteName;
            }

            if (sp.customSoftClipping == null) {
                sp.customSoftClipping = sp.gameObject.AddComponent<CustomSoftClipping>();
            }
            sp.customSoftClipping._panel = mpanel;
            if (sp.widget == null) {
                sp.widget = sp.gameObject.AddComponent<UIWidget>();
                sp.widget.rawPivot = UIWidget.Pivot.TopLeft;
                sp.widget.width = faceSize;
                sp.widget.height = faceSize;
            }

            if (faceSprites == null) {
                faceSprites = new List<CustomSprite>();
            }
            faceSprites.Add(sp);
        }
    }

    /// <summary>
    /// Object.Destroy is deferred, so the old sprites remain until the end of the frame.
    /// </summary>
    void ClearFaceSprites() {
        if (faceSprites != null && faceSprites.Count > 0) {
            for (int i = 0, imax = faceSprites.Count; i < imax; i++) {
                if (faceSprites[i] != null) {
                    UnityEngine.Object.Destroy(faceSprites[i].gameObject);
                }
            }
            faceSprites.Clear();
        }

    }

    /// <summary>
    /// 合并每个FontMeshEntry的Mesh
    /// </summary>
    List<CombineInstance> combineInstances = new List<CombineInstance>();
    /// <summary>
    /// Reused lists, cleared at the start of each Combine call.
    /// </summary>
    List<Material> materials = new List<Material>();
    /// <summary>
    /// Each run that has a mesh adds one material and its submeshes in the same order, so material
    /// i draws submesh i. Passing mergeSubMeshes false keeps the submeshes separate, and
    /// useMatrices false keeps vertices in local space. Face entries have no mesh and are skipped.
    /// </summary>
    void Combine() {
        combineInstances.Clear();
        materials.Clear();

        if (fontMeshs.Count == 0) {
            return;
        }
        for (int i = 0; i < fontMeshs.Count; i++) {
            FontMeshEntry fm = fontMeshs[i];
            if (fm.mesh == null) {
                continue;
            }
            fm.fontDrawcall.AddUsedFont(this);
            materials.Add(fm.fontDrawcall.material);

            for (int j = 0; j < fm.mesh.subMeshCount; j++) {
                CombineInstance ci = new CombineInstance();
                ci.mesh = fm.mesh;
                ci.subMeshIndex = j;

                combineInstances.Add(ci);
            }
        }
        m_MeshFilter.mesh = new Mesh();
        m_MeshFilter.mesh.CombineMeshes(combineInstances.ToArray(), false, false);

        m_Renderer.renderer.materials = materials.ToArray();
    }

    FontMeshEntry curFontMeshEntry;
    /// <summary>
    /// Starts an empty run whose draw call matches the current lastColor.
    /// </summary>
    void CreateNewFontMeshEntry() {
        curFontMeshEntry = new FontMeshEntry();
        curFontMeshEntry.text = null;
        curFontMeshEntry.fontDrawcall = CustomFontDrawCallManager.Instance().CreateFontDrawCall(Font, lastColor, depthType, softclipping);
    }
    /// <summary>
    /// Runs with no text are not added to the list.
    /// </summary>
    void AddMeshEntryToMeshs() {
        if (!string.IsNullOrEmpty(curFontMeshEntry.text)) {
            fontMeshs.Add(curFontMeshEntry);
        }
    }
    /// <summary>
    /// Destroys every run's mesh, unregisters this component from each draw call and empties the
    /// list.
    /// </summary>
    void ClearFontMeshEntrys() {
        for (int i = 0, imax = fontMeshs.Count; i < imax; i++) {
            FontMeshEntry tmp = fontMeshs[i];
            if (tmp != null && tmp.mesh != null) {
                DestroyImmediate(tmp.mesh);
            }
            if (tmp == null || tmp.fontDrawcall == null) {
                continue;
            }
            tmp.fontDrawcall.RemoveUsedFont(this);
        }
        fontMeshs.Clear();
    }

    /// <summary>
    /// One layout item: a run of text in one colour, a newline marker (markLine) or a face
    /// (textOrImge false with faceCfg set). dynamic and spriteName read faceCfg, so they require a
    /// face entry.
    /// </summary>
    public class FontMeshEntry {
        public string text;
        public Mesh mesh;
        public CustomFontDrawCall fontDrawcall;
        public bool markLine;

        public FaceConfig faceCfg;
        public bool textOrImge = true;

        public bool dynamic {
            get {
                return faceCfg.Dynamic;
            }
        }

        public string spriteName {
            get {
                if (faceCfg.Dynamic) {
                    return faceCfg.DynamicSpritePrefix;
                } else {
                    return faceCfg.StaticSpriteName;
                }
            }
        }
    }

    List<FontMeshEntry> fontMeshs = new List<FontMeshEntry>();
    List<CustomSprite> faceSprites;
    /// <summary>
    /// Turns literal backslash-n pairs into newlines; this also changes m_Text, so Text then
    /// returns the converted string. Each character either closes the run at a newline, consumes a
    /// colour tag, consumes a face token, or is appended to the current run. The final run is
    /// flushed after the loop.
    /// </summary>
    void ParseStr() {
        ClearFontMeshEntrys();

        m_Text = m_Text.Replace("\\n", "\n");
        int textIndex = 0;
        int textLength = m_Text.Length;

        lastColor = m_textColor;

        curFontMeshEntry = new FontMeshEntry();
        curFontMeshEntry.fontDrawcall = CustomFontDrawCallManager.Instance().CreateFontDrawCall(Font, lastColor, depthType, softclipping);
        for (; textIndex < textLength; textIndex++) {
            char c = m_Text[textIndex];
            // This increment and the decrement below cancel out, so a newline advances the index
            // by one, through the loop, like any other character.
            if (c == '\n') {
                textIndex++;
                if (!string.IsNullOrEmpty(curFontMeshEntry.text)) {
                    fontMeshs.Add(curFontMeshEntry);
                    CreateNewFontMeshEntry();
                }
                curFontMeshEntry.markLine = true;
                fontMeshs.Add(curFontMeshEntry);
                CreateNewFontMeshEntry();

                textIndex--;
            } else if (ParseSymbol(m_Text, ref textIndex)) {
                //因为每个循环都会加上1，这样就可以抵消了
                textIndex--;
                continue;
            } else {
                FaceConfig fc = null;
                if (ParseFace(m_Text, ref textIndex, out fc)) {
                    if (fc != null) {
                        //如果有表情，就变成faceMeshEntry,并且用表情占位符替换掉表情字符串
                        AddMeshEntryToMeshs();

                        curFontMeshEntry = new FontMeshEntry();
                        curFontMeshEntry.text = string.Empty;
                        curFontMeshEntry.textOrImge = false;
                        curFontMeshEntry.faceCfg = fc;
                        fontMeshs.Add(curFontMeshEntry);


                        CreateNewFontMeshEntry();
                    }

                    // ParseFace has already advanced the index by 5, and the loop adds one more,
                    // hence the step back.
                    textIndex--;
                } else {
                    curFontMeshEntry.text += c;
                }
            }
        }
        AddMeshEntryToMeshs();

    }

    Color lastColor;
    /// <summary>
    /// A colour tag starts a new run only when its colour differs from the current one; a repeated
    /// colour is skipped without a split. "[-]" always starts a new run in m_textColor.
    /// </summary>
    bool ParseSymbol(string text, ref int index) {
        int l = ParseSymbol(text, index);
        if (l == 8 && lastColor != parseColor) {
            lastColor = parseColor;

            AddMeshEntryToMeshs();
            CreateNewFontMeshEntry();
        } else if (l == 3) {
            lastColor = m_textColor;

            AddMeshEntryToMeshs();
            CreateNewFontMeshEntry();
        }

        if (l != 0) {
            index += l;
            return true;
        }
        return false;
    }

    Color parseColor;
    /// <summary>
    /// Returns the tag length (3 for "[-]", 8 for "[rrggbb]") or 0 if there is no tag, and stores
    /// any parsed colour in parseColor. A colour counts only if re-encoding it gives back the six
    /// characters uppercased, which rejects text that is not hex.
    /// </summary>
    int ParseSymbol(string text, int index) {
        //最小的长度 [-]//3个字符
        //另一种 [af89fe]  //8个字符
        int length = text.Length;
        if (index + 2 < length && text[index] == '[') {
            if (text[index + 1] == '-') {
                //以[-]格式的，这个是恢复成原来的颜色
                if (text[index + 2] == ']') {
                    return 3;
                }
            } else {
                if (index + 7 < length && text[index + 7] == ']') {
                    parseColor = NGUIText.ParseColor(text, index + 1);
                    if (NGUIText.EncodeColor(parseColor) == text.Substring(index + 1, 6).ToUpper()) {
                        return 8;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Moves the index past a recognised face token and reports whether one was found.
    /// </summary>
    bool ParseFace(string text, ref int index, out FaceConfig faceCfg) {
        int l = ParseFace(text, index, out faceCfg);
        if (l != 0) {
            index += l;
            return true;
        }
        return false;
    }

    // /u001
    int ParseFace(string text, int index, out FaceConfig faceCfg) {
        // A token is "/u" plus three digits, 5 characters in all; the index + 4 check ensures the
        // third digit exists.
        int length = text.Length;
        if (index + 2 < length && text[index] == '/' && text[index + 1] == 'u') {
            if (index + 2 + 2 < length) {
                faceCfg = EncodingFace(text, index + 2);
                if (faceCfg != null) {
                    return 5;
                }
            }
        }
        faceCfg = null;
        return 0;
    }

    /// <summary>
    /// Builds the face number from three single-digit characters, for example "012" gives 0*100 +
    /// 1*10 + 2 = 12, and looks up its config. Any non-digit rejects the token.
    /// </summary>
    FaceConfig EncodingFace(string text, int offset) {
        FaceConfig faceCfg = null;

        int unit, ten, hundred;
        if (!int.TryParse(text[offset].ToString(), out hundred)) {
            return null;
        }
        if (!int.TryParse(text[offset + 1].ToString(), out ten)) {
            return null;
        }
        if (!int.TryParse(text[offset + 2].ToString(), out unit)) {
            return null;
        }

        int faceIndex = hundred * 100 + ten * 10 + unit;
        faceCfg = FaceConfigManager.Instance().GetFaceConfig(faceIndex);
        return faceCfg;
    }
    /// <summary>
    /// Unsubscribes only when a font is set, matching Start, and releases all run meshes and draw
    /// call registrations.
    /// </summary>
    void OnDestroy() {
        if (Font) {
            Font.textureRebuildCallback -= MarkDirty;
            CustomFontDrawCallManager.Instance().OnRebuildCustomFontMesh -= MarkDirty;
        }

        ClearFontMeshEntrys();
    }
    /// <summary>
    /// Pivot (0,1) puts the origin at the top-left, so the corners span x from 0 to Width and y
    /// from -Height to 0. They are returned in the order bottom-left, top-left, top-right,
    /// bottom-right. The width used is the wrap limit, not CurWidth.
    /// </summary>
    public Vector3[] worldCorners {
        get {

            Vector2 pivot = new Vector2(0, 1);
            float x0 = -pivot.x * mWidth;
            float y0 = -pivot.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            Transform t = cachedTransform;

            mCorners[0] = t.TransformPoint(x0, y0, 0f);
            mCorners[1] = t.TransformPoint(x0, y1, 0f);
            mCorners[2] = t.TransformPoint(x1, y1, 0f);
            mCorners[3] = t.TransformPoint(x1, y0, 0f);
            return mCorners;
        }
    }

    Vector3[] vertices;
    /// <summary>
    /// Converts a world position into this transform's local space before searching.
    /// </summary>
    public int GetCharacterIndex(Vector3 worldPos) {
        Vector2 pos = (Vector2)cachedTransform.InverseTransformPoint(worldPos);
        return GetCharacterIndex(pos);
    }

    /// <summary>
    /// The index is counted within the last text run, since vertices holds only that run; it
    /// returns 0 when there is no font, no text or no vertices.
    /// </summary>
    public int GetCharacterIndex(Vector2 localPos) {
        if (Font != null && vertices != null) {
            string text = Text;
            if (string.IsNullOrEmpty(text)) {
                return 0;
            }
            if (vertices.Length > 0) {
                int indx = GetClosestCharacter(vertices, localPos);
                return indx;
            }

        }
        return 0;
    }

    /// <summary>
    /// Keeps the vertex closest vertically and breaks ties by horizontal distance. The vertex index
    /// is divided by 4 because each glyph has four vertices, so vertex 9 gives character 2.
    /// </summary>
    int GetClosestCharacter(Vector3[] verts, Vector2 pos) {
        float shortestDist = float.MaxValue;

        float closestY = float.MaxValue;
        int closestIndx = 0;

        for (int i = 0; i < verts.Length; i++) {

            float dy = Mathf.Abs(pos.y - verts[i].y);
            if (dy > closestY) continue;

            float dx = Mathf.Abs(pos.x - verts[i].x);
            if (dy < closestY) {

                closestY = dy;
                shortestDist = dx;
                closestIndx = i;
            }
            else if (dx < shortestDist) {
                shortestDist = dx;
                closestIndx = i;
            }
        }

        return Mathf.FloorToInt(closestIndx / 4);
    }

    /// <summary>
    /// Up and Home jump to 0, Down and End jump to the text length, and any other key keeps the
    /// current index.
    /// </summary>
    public int GetCharacterIndex(int currentIndex, KeyCode key) {
        if (Font != null) {
            string text = Text;
            if (string.IsNullOrEmpty(text)) {
                return 0;
            }
            if (key == KeyCode.UpArrow || key == KeyCode.Home) {
                return 0;
            }
            if (key == KeyCode.DownArrow || key == KeyCode.End) {
                return text.Length;
            }
        }
        return currentIndex;
    }


}
