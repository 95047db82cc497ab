/*
 * Static helper layer for an NGUI-based Unity client, shared by many menus. It turns config data
 * into display text: quality colour tags, property values, time spans, money amounts, chat channel
 * prefixes and server message keys. It also loads and parents GUI prefabs, pooled effects and
 * monster models, decorates item icons with level, pet-chip and time-limit children, and measures
 * text for layout. Few calls depend on each other, but three pieces of state are shared: the
 * button cooldown frame set by ToggleGCD and read by InGCD, LastLoadingMaxDepth recorded by
 * SetSepicelDepth, and the numeral tables filled from the string table when the class is first
 * used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;


/// <summary>
/// Declared static because ShowActive is an extension method on Transform, and C# allows extension
/// methods only in a top-level non-generic static class.
/// </summary>
public static class GUIHelper
{
    public const float showDur = 0.05f;
    public const float hideDur = 0.05f;
    public const int faceFrame = 6;

    /// <summary>
    /// These keys are searched for by AnalysisMailAndAnnouncementPrefix in a fixed order. A message
    /// is expected to look like key_id, for example "itemid_1001", and the text after the first
    /// underscore is parsed as the config id.
    /// </summary>
    public const string MARKBOSS = "worldbosstypeid";
    public const string UNIONBOSS = "unionbossid";
    public const string ITEMID = "itemid";
    public const string MANORID = "manorid";
    public const string PETSOUL = "petsoulfrag";
    public const string MONSTER = "monsterid";

    public static uint ButtonCDTime = 1;
    public static float ButtonGCD = 0.2f;
    /// <summary>
    /// Number of rendered frames that ToggleGCD blocks further button presses for. InGCD compares
    /// it against Time.frameCount, so the block depends on frame count, not on seconds.
    /// </summary>
    public static int ButtonGCDFrame = 10;

    /// <summary>
    /// Prefix joined to short effect names by LoadGUIVFX and PlayVFXByName, so a name "a" loads
    /// "Prefabs/VFX/ui/a".
    /// </summary>
    private const string UIPATH = "Prefabs/VFX/ui/";

    /// <summary>
    /// Child name shared by FormatEquipView and ClearIconPetChip. Both find the pet level sprite
    /// under the icon by this name, so they must agree on it.
    /// </summary>
    private static string PET_LEVEL_ICON = "petLevel";

    public static string m_helpButton = "GUIPrefabs/HelpButton";
    public static string m_petIconTemplatePath = "GUIPrefabs/PetIconTemplate";

    public static string CHAT_OPTION_PATH = "GUIPrefabs/ChatOption";
    public static string EquipLevelName = "EquipLevel";
    /// <summary>
    /// Used both to create the time-limit label in FormatEquipView and to find it again there and
    /// in ClearIconTimeLimitLabel. The exact spelling is the lookup key, so renaming it strands
    /// labels created earlier.
    /// </summary>
    public static string TimeLimitLabelName = "TimeLimitLabal";

	public static string DUNGEON_PATH = "GUIPrefabs/DungeonPrefab";

    public static float SPF = 1.0f / 30f;

    /// <summary>
    /// Frame number until which InGCD reports true. It is static, so one press anywhere blocks
    /// every caller that checks InGCD.
    /// </summary>
    public static int s_gcdEndFrame = 0;

    /// <summary>
    /// Written by SetSepicelDepth only when it is called with depth 13. It is read back as the base
    /// panel depth whenever the loading UI is shown and active.
    /// </summary>
    public static int LastLoadingMaxDepth = 0;

    /// <summary>
    /// Filled from the string table when GUIHelper is first used, because static field initializers
    /// run then. The table must be loaded before that point, or each entry holds whatever
    /// ParseStringTable returns for a failed lookup, which is the id as text. Index n is used for
    /// digit n; ParseNumToChinese also uses index 0 for the number 10 and for a leading 1 in
    /// two-digit numbers.
    /// </summary>
    private static string[] chineseNums = new string[10]{
        ParseStringTable(1050825), ParseStringTable(1050826), ParseStringTable(1050827), 
        ParseStringTable(1050828), ParseStringTable(1050829), ParseStringTable(1050830), 
        ParseStringTable(1050831), ParseStringTable(1050832), ParseStringTable(1050833),
        ParseStringTable(1050834)};

    /// <summary>
    /// Indexed 1 to 7 by ParseWeekToChinese. Index 0 reuses the same table id as chineseNums[0],
    /// but ParseWeekToChinese never reads it because a zero input returns empty first.
    /// </summary>
    private static string[] chineseDayNums = new string[8]{
        ParseStringTable(1050825), ParseStringTable(1050835), ParseStringTable(1050836), 
        ParseStringTable(1050837), ParseStringTable(1050838), ParseStringTable(1050839), 
        ParseStringTable(1050840), ParseStringTable(1050841),
    };

    /// <summary>
    /// Clip that GetLoadedNotPlayerModle cross-fades to, and the only clip ReleaseAnims keeps.
    /// </summary>
    public static string DefaultAnim = "idle";

    public static string m_lineVFXPath_Clipping = "GUIPrefabs/LineVFX_Clipping";
    public static string m_lineVFXPath_NoClipping = "GUIPrefabs/LineVFX_NoClipping";
    /// <summary>
    /// Local scale that GetLineVFXGo gives every line effect it loads.
    /// </summary>
    public static Vector3 m_lineVFXScale = new Vector3(130f, 130f, 1f);
    public static Vector3 m_lineVFXRectScale = new Vector3(140f, 235f, 1f);
    public static Vector3 m_lineVFXAccessorScale = new Vector3(100f, 100f, 1f);

    /// <summary>
    /// Folder prefix for line textures. GetLineVFXTexByName loads sLineTexPath + name through
    /// PrefabCache, so "ui_line_b" becomes "texture/ui_line_tex/ui_line_b".
    /// </summary>
    private static string sLineTexPath = "texture/ui_line_tex/";

    /// <summary>
    /// Name given to the halo object when it is created. SetItemHaloState later finds the halo
    /// under the parent by this same name.
    /// </summary>
    public static string ItemHaloName = "ItemHalo";

    /// <summary>
    /// Parameter bundle read by CreateUIModleView. The controller index, render-texture size and
    /// camera colour go to the camera controller; the view-plane fields go to CreateViewPlane on
    /// modleview, which is skipped when modleview is null.
    /// </summary>
    public class UIModleViewParm
    {
        public int modlecameraControllerIndex;
        public int renderTexWidth;
        public int renderTexHeight;
 

        public GameObject modle;
        public Vector3 modlePos;
        public Vector3 modleRot;
        public Vector3 modleScale;

        public Color cameraBgColor;

        public UIModleView modleview;
        public Vector3 viewPlanePos;
        public int viewPlaneDepth;
        public Vector2 viewPlaneSize;

        public bool useRTT;
    }

    /// <summary>
    /// Chooses the success effect prefab by the current localization: Vietnamese gets its own
    /// prefab path, every other language gets the plain one. m_failVFXPath below follows the same
    /// rule.
    /// </summary>
    public static string m_successVFXPath
    {
        get
        {
            return LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Vietnamese ? "Prefabs/VFX/ui/ui_success_yuenan" : "Prefabs/VFX/ui/ui_success" ;
        }

    }

    public static string m_failVFXPath
    {
        get
        {
            return LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Vietnamese ? "Prefabs/VFX/ui/ui_fail_yuenan" : "Prefabs/VFX/ui/ui_fail";
        }
    }

    #region 特效路径

    /// <summary>
    /// Each getter builds a new Color through MakeColor on every call. Green, blue, purple and
    /// orange match the hex tags used for qualities 1 to 4 in SetQulityItemColor; for example
    /// 0,152,249 is 0098F9.
    /// </summary>
    public static Color ColorGreen
    {
        get
        {
            return MakeColor(0, 255, 0);
        }
    }


    public static Color ColorBlue
    {
        get
        {
            return MakeColor(0, 152, 249);
        }
    }


    public static Color ColorPurple
    {
        get
        {
            return MakeColor(145, 107, 255);
        }
    }


    public static Color ColorOrange
    {
        get
        {
            return MakeColor(255, 138, 0);
        }
    }

    public static Color ColorVIP
    {
        get
        {
            return MakeColor(255, 232, 0);
        }
    }
    #endregion

    /// <summary>
    /// World space to UI space.
    /// </summary>
    public static Vector3 WorldToUI(Vector3 point)
    {
        // Converts in two steps: the main camera projects the world point to screen pixels, then
        // UICamera.currentCamera unprojects those pixels into UI space. Camera.main must exist,
        // meaning a camera tagged MainCamera.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(point);

        Vector3 ret = UICamera.currentCamera.ScreenToWorldPoint(screenPoint);

        // The screen point keeps the main camera's depth as z, so z is flattened here so the UI
        // element does not sit at a world depth inside the UI.
        ret.z = 0f;
        return ret;
    }

    public static bool InGCD()
    {
        // The check is strictly greater, so the block ends on the frame equal to the stored end
        // frame. After ToggleGCD at frame 100 with ButtonGCDFrame 10, frames 100 to 109 return
        // true and frame 110 returns false.
        if (s_gcdEndFrame > Time.frameCount)
        {
            return true;
        }

        return false;
    }

    public static void ToggleGCD()
    {
        // Each call pushes the end frame out again from the current frame, so repeated toggles
        // extend the block rather than adding to it.
        s_gcdEndFrame = Time.frameCount + ButtonGCDFrame;
    }

    public static void RegistUIEvents(GameObject _receiver)
    {
        // The window is also the receiver, so click messages go to the same object whose children
        // are scanned.
        RegistUIEvents(_receiver, _receiver);
    }

    public static void RegistUIEvents(GameObject _receiver, GameObject _winObjct)
    {
        UIEventListener[] listeners;

        // GetComponentsInChildren without arguments includes the root object itself and skips
        // inactive children. Listeners on objects that are inactive at this moment get no handler.
        listeners = _winObjct.GetComponentsInChildren<UIEventListener>();

        if (listeners.Length > 0)
        {
            foreach (UIEventListener listener in listeners)
            {
                // Handlers are added with +=, so registering the same window twice makes each
                // click send its message twice.
                RegistEvent(listener, _receiver);
            }
        }
    }

    private static void RegistEvent(UIEventListener _listener, GameObject _receiver)
    {
        _listener.onClick += buttonObj =>
            {
                // The click is routed by name: a button named "Close" sends "CloseOnClick" to the
                // receiver, with the listener's object as the argument. DontRequireReceiver makes
                // a missing method a silent no-op instead of a Unity error.
                _receiver.SendMessage(buttonObj.name + "OnClick", _listener.gameObject, SendMessageOptions.DontRequireReceiver);
            };
    }
	/// <summary>
	/// 注册按钮点击事件
	/// </summary>
	/// <param name="_listener"></param>
	/// <param name="_onClick">点击事件</param>
    /// <param name="_addEvent">添加到列表还是重置点击事件</param>
	/// <returns></returns>
    public static UIEventListener RegistButtonEvent(GameObject _listener, UIEventListener.VoidDelegate _onClick,bool _addEvent = false)
	{
		// UIEventListener.Get is NGUI's get-or-add, so the same listener component is reused
		// across calls on one object.
		UIEventListener commonListener = UIEventListener.Get(_listener);
        // With _addEvent true the delegate joins the existing chain. With the default false,
        // assignment replaces every handler already on onClick, including ones added by
        // RegistUIEvents.
        if (_addEvent)
        {
            commonListener.onClick += _onClick;
        }
        else
        {
            commonListener.onClick = _onClick;
        }
		return commonListener;
	}
    public static void ShowTransform(Transform _trans)
    {
        // Showing always snaps back to the local origin, so any earlier position of the transform
        // is lost. HideTransform is its pair.
        _trans.localPosition = Vector3.zero;
    }

    public static void HideTransform(Transform _trans)
    {
        // Hides by moving the object to x = 2000 instead of deactivating it, so its scripts keep
        // running. ShowTransform puts it back at zero.
        _trans.localPosition = new Vector3(2000, 0.0f, 0.0f);
    }

	/// <summary>
	/// 设置激活状态
	/// </summary>
	/// <param name="_trans"></param>
	/// <param name="_show"></param>
    public static void ShowActive(this Transform _trans, bool _show = true)
    {
        // A null transform is ignored, so callers can pass optional children found by name without
        // checking first.
        if (_trans == null)
        {
            return;
        }
        _trans.gameObject.SetActive(_show);
    }

    public static void ShowAndHideTransform(Transform _trans, bool _show)
    {
        if (_show)
        {
            ShowTransform(_trans);
        }
        else
        {
            HideTransform(_trans);
        }
    }

    public static void ShowVecticalTrans(Transform trans, bool show)
    {
        // Vertical variant of show/hide: it parks the object at y = -2000 and resets all axes to
        // zero when shown.
        trans.localPosition = (show ? Vector3.zero : new Vector3(0, -2000, 0f));
    }

    public static void ShowTransformOnlyX(Transform _trans, bool _show)
    {
        // Unlike ShowTransform, only x is changed, so the object keeps its y and z while it is
        // hidden or shown.
        Vector3 pos = _trans.localPosition;
        pos.x = (_show ? 0 : 2000);
        _trans.localPosition = pos;
    }

    public static void UpdatePosition(Transform target, UILabel label, Transform labelTrans, float offset)
    {
        // Places target horizontally past the label's right edge plus offset. The label's bounds
        // width is used as measured, so the code works out how far its right edge is from the
        // label's own x.
        Bounds bottomLabel = label.CalculateBounds();
        float labelHalfWidth = bottomLabel.size.x;

        // Pivot x of 1 keeps the full width, pivot x of 0 uses no width, and anything else uses
        // half. For a label 80 wide with a centre pivot, target.x = label.x + offset + 40.
        if (label.pivotOffset.x == 1.0f)//右边
        {
        }
        else if (label.pivotOffset.x == 0f)//左边
        {
            labelHalfWidth = 0;
        }
        else//中间
        {
            labelHalfWidth *= 0.5f;
        }
       Vector3 pos = target.localPosition;
        pos.x = labelTrans.localPosition.x + offset + labelHalfWidth;
        target.transform.localPosition = pos;
    }
    #region 根据文本修改背景大小
    public static void AdaptionByLabel(Vector3 oriLabelPos, UISprite sprite, UILabel label, int xoffset, int yoffset)
    {
        // Resizes the background sprite to the label's measured bounds plus the padding. A label
        // measuring 100 by 24 with offsets 20 and 10 gives a sprite of 120 by 34; the casts to int
        // drop the fractions first.
        Bounds b = label.CalculateBounds();
        int w = (int)b.size.x;
        int h = (int)b.size.y;
        sprite.width = w + xoffset;
        sprite.height = h + yoffset;
        // The label is left where it is when the sprite's pivot x is 0, or when the label is
        // centred; only the cases below move it.
        if (sprite.pivotOffset.x == 0) //左下角
        {
            return;
        }
        if (label.pivot == UIWidget.Pivot.Center)  //中心
        {
            return;
        }
        if (label.pivotOffset.x != 1) //只有左 and 中
        {
            // The label is reset to its original position before the shift, so repeated calls do
            // not pile up offsets.
            label.transform.localPosition = oriLabelPos;
            Vector3 t = label.transform.localPosition;
            if (label.pivotOffset.x == 0.5f)//中
            {
                // With w 100 and xoffset 20, a middle pivot moves the label left by 50 + 10 = 60,
                // and a left pivot moves it left by 100 + 10 = 110.
                t.x -= (int)(w * 0.5f) + (int)(xoffset * 0.5f);
            }
            else if (label.pivotOffset.x == 0)//左
            {
                t.x -= (w + (int)(xoffset * 0.5f));
            }
            label.transform.localPosition = t;
        }
    }
    #endregion
    public static float GetSliderThumpPos(UISprite forceSprite, float sliderValue)
    {
        return GetSliderThumpPos(forceSprite.drawingDimensions.x, forceSprite.drawingDimensions.z, sliderValue);

    }

    /// <summary>
    /// 滑动条现在位置
    /// </summary>
    /// <param name="drawingDimensionsX"></param>
    /// <param name="drawingDimensionsZ"></param>
    /// <param name="sliderValue"></param>
    /// <returns></returns>
    public static float GetSliderThumpPos(float drawingDimensionsX, float drawingDimensionsZ, float sliderValue)
    {
        // The sprite's drawn width is the distance between its left and right drawing edges, and
        // the slider value scales it. Edges at -50 and 150 with a value of 0.5 give 200 × 0.5 =
        // 100.
        float extendMaxValue = Mathf.Abs(drawingDimensionsX - drawingDimensionsZ);
        return sliderValue * extendMaxValue;
    }

    public static void SetSepicelDepth(Transform trans, UIPanel panel, int depth = 14)
    {
        Vector3 pos = trans.localPosition;
        // z is shifted by MenuPlatform's LastDepth, counted twice when depth is 9, minus twice the
        // requested depth. With the default 14 and LastDepth 40 the z grows by 40 - 28 = 12.
        pos.z += MenuPlatform.Ins.LastDepth * (depth == 9? 2 : 1) - depth * 2 ;
        trans.localPosition = pos;

       
        // Calling with depth 13 records the current top panel depth. Later calls use that recorded
        // value while the loading UI is showing, so panels stay ranked against the state at that
        // moment rather than against the loading screen's own panels.
        if (depth == 13)
        {
            LastLoadingMaxDepth = MenuPlatform.Ins.MaxPanelDepth;
        }
        int baseDepth = ComponentSingleton<LoadingUI>.Ins.IsShowAndActive() ? LastLoadingMaxDepth : MenuPlatform.Ins.MaxPanelDepth ;

        // The panel lands 10 plus depth above the base. With a base of 100 and the default 14 it
        // gets depth 124.
        panel.depth = baseDepth + 10 + depth;
    }

    /// <summary>
    /// 得到屏幕的真实大小解决缩放不正确
    /// </summary>
    /// <returns></returns>
    public static Vector2 GetRealScreenSize()
    {
        // NGUI's root works at activeHeight virtual pixels, so both screen sides are scaled by
        // activeHeight / Screen.height. With activeHeight 720 on a 1920 × 1080 screen the ratio is
        // 0.667, giving 1280 × 720.
        float mutilRadin = (float)MenuPlatform.Ins.mRoot.activeHeight / (float)Screen.height;

        return new Vector2() { x = Screen.width * mutilRadin, y = Screen.height * mutilRadin };
    }

    public static void CalcuteRealScreenSize(ref Vector2 screen)
    {
        // Same calculation as GetRealScreenSize, but written into the caller's vector instead of
        // returning a new one.
        float mutilRadin = (float)MenuPlatform.Ins.mRoot.activeHeight / (float)Screen.height;

        screen.x = Screen.width * mutilRadin;
        screen.y = Screen.height * mutilRadin;
    }

    public static void SetRenderQueue(UIPanel panel, GUIMenuConfig.E_RenderQueueStartAt rq)
    {
        if (panel != null)
        {
            // StartAt mode makes NGUI use startingRenderQueue as given. Without it the panel would
            // ignore the value assigned next.
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = (int)rq;
        }
    }

    public static void SetSpritesColor(Transform _trans, Color _color)
    {
        if (null == _trans)
        {
            return;
        }

        // Colours every sprite under the transform, including one on the transform itself. Labels
        // are not touched; SetTransformColor covers those too.
        UISprite[] sprites = _trans.GetComponentsInChildren<UISprite>();
        foreach (UISprite sprite in sprites)
        {
            sprite.color = _color;
        }
    }

    /// <summary>
    /// 128/255 on each channel gives a mid grey, about 0.502, at full alpha. It is used for
    /// greyed-out buttons and labels elsewhere in this class.
    /// </summary>
    public static Color DisableColor { get {
        return MakeColor(128,128,128);
    } }

    public static void SetSpriteAshy(UISprite _sprite, bool _ashy)
    {
        _sprite.color = _ashy ? DisableColor : Color.white;
    }

    public static void SetVisitorColor(UIVisitor visitor, Color _color)
    {
        // Both arrays may be null or empty, and each is skipped on its own, so a visitor with only
        // labels still gets coloured.
        if (visitor.sprites != null && visitor.sprites.Length > 0)
        { 
            foreach(UISprite sprite in visitor.sprites)
            { 
                sprite.color = _color;          
            }
        }
        if (visitor.labels != null && visitor.labels.Length > 0)
        { 
            foreach(UILabel label in visitor.labels)
            {
                label.color = _color;    
            }
        }
    }

    public static void SetTransformColor(Transform target, Color _color)
    {
        if (null == target)
        {
            return;
        }

        // Setting the button's defaultColor as well keeps NGUI from fading back to the old colour
        // after hover or press.
        UIButton btn = target.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.defaultColor = _color;
        }

        UISprite[] sprites = target.GetComponentsInChildren<UISprite>();
        if (sprites!= null)
        {
            for(int i=0,imax=sprites.Length;i<imax;i++)
            {
                sprites[i].color = _color;
            }
        }
        UILabel[] lables = target.GetComponentsInChildren<UILabel>();
        if (lables != null)
        {
            for(int i=0,imax=lables.Length;i<imax;i++)
            {
                lables[i].color = _color;
            }
        }
    }

    public static Color MakeColor(int r, int g, int b)
    {
        return MakeColor(r,g,b,255);
    }

    /// <summary>
    /// Maps 0–255 channel values to Unity's 0–1 floats. 255 becomes 1.0 and 128 becomes about
    /// 0.502. Values are not clamped, so 510 would give 2.0.
    /// </summary>
    public static Color MakeColor(int r, int g, int b, int a)
    {
        return new Color(
            (float)r / 255.0f,
            (float)g / 255.0f,
            (float)b / 255.0f,
            (float)a / 255.0f
            );
    }

    /// <summary>
    /// 获取带品质颜色的物品名称
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static string GetItemName(ItemConfig cfg)
    {
        // The quality is cast to int and the name is wrapped in that quality's NGUI colour tag by
        // SetQulityItemColor.
        return SetQulityItemColor(cfg.name, (int)cfg.quality);
    }

	/// <summary>
	/// 设置品质字体颜色
	/// </summary>
	/// <param name="msg"></param>
	/// <param name="itemQuality"></param>
	/// <returns></returns>
	public static string SetQulityItemColor(string msg,int itemQuality)
	{
		// Wraps the text in an NGUI colour tag closed by [-]. Quality 2 turns "Sword" into
		// "[0098F9]Sword[-]"; qualities outside 1 to 4, including 0, get the white tag.
		switch(itemQuality)
		{
		case 1:
			return "[00FF00]" + msg + "[-]";
		case 2:
			return "[0098F9]" + msg + "[-]";
		case 3:
			return "[916BFF]" + msg + "[-]";
		case 4:
			return "[FF8A00]" + msg + "[-]";
		}
        return "[FFFFFF]" + msg + "[-]";
	}

    /// <summary>
    /// 根据宝石的孔类型获取显示颜色
    /// </summary>
    /// <param name="subType"></param>
    /// <returns></returns>
    public static Color GetSubTypeGemColor(int subType)
    {
        // The int is cast to the gem subtype enum. An undefined value falls through to white, the
        // same colour the CRIT_ADD case returns.
        switch ((E_ITEM_GEM_SUBTYPE)subType)
        {
            case E_ITEM_GEM_SUBTYPE.HIT: // 运气孔 
                return GUIHelper.MakeColor(253, 255, 128); 
            case E_ITEM_GEM_SUBTYPE.DODGE://闪避孔
                return GUIHelper.MakeColor(0, 255, 255);
            case E_ITEM_GEM_SUBTYPE.HP://生命孔
                return GUIHelper.MakeColor(0, 255, 55);
            case E_ITEM_GEM_SUBTYPE.MP://法力孔
                return GUIHelper.MakeColor(0, 139, 255);
            case E_ITEM_GEM_SUBTYPE.CRIT://暴击孔
                return GUIHelper.MakeColor(252, 41, 255);
            case E_ITEM_GEM_SUBTYPE.CRIT_ADD://暴击伤害孔
                return Color.white;
            case E_ITEM_GEM_SUBTYPE.ATK://攻击孔
                return GUIHelper.MakeColor(255, 54, 54);
            case E_ITEM_GEM_SUBTYPE.DEF://防御孔
                return GUIHelper.MakeColor(255, 100, 0);
        }
        return Color.white;
    }

    /// <summary>
    /// 根据品质获取对应颜色
    /// </summary>
    /// <param name="equipQuality"></param>
    /// <returns></returns>
    public static Color GetQulityEquipColor(int equipQuality)
    {
        // Quality 0 and unknown qualities both give white. The green, purple and orange here
        // differ from the tag colours in SetQulityItemColor, so the two are not interchangeable.
        switch (equipQuality)
        {
            case 0://白色
                return Color.white;
            case 1://绿色
                return GUIHelper.MakeColor(67, 201, 61);
            case 2://蓝色
                return GUIHelper.MakeColor(0, 152, 249);
            case 3://紫色
                return GUIHelper.MakeColor(219, 54, 255);
            case 4://橙色
                return GUIHelper.MakeColor(253, 202, 112);
        }
        return Color.white;
    }

    /// <summary>
    /// 星魂品质背景颜色
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static Color GetQulityAstrologyColor(int quality)
    {
        switch (quality)
        {
            case 0://白色
                return Color.white;
            case 1://绿色
                return GUIHelper.MakeColor(113, 221, 50);
            case 2://蓝色
                return GUIHelper.MakeColor(0, 128, 255);
            case 3://紫色
                return GUIHelper.MakeColor(81, 72, 172);
            case 4://橙色
                return GUIHelper.MakeColor(255, 132, 0);
        }
        // Unknown qualities return fully transparent Color.clear, not white. AttachStarVFX(uint)
        // passes this colour on, so an unknown quality tints its effect with zero RGB.
        return Color.clear;
    }


	/// <summary>
	/// 星魂字体颜色
	/// </summary>
	/// <param name="msg"></param>
	/// <param name="itemQuality"></param>
	/// <returns></returns>
	public static string SetQulityAttrColor(string msg,int itemQuality)
	{
		// Uses exactly the same quality-to-tag mapping as SetQulityItemColor, with white as the
		// fallback.
		switch(itemQuality)
		{
		case 1:
			return "[00FF00]" + msg + "[-]";
		case 2:
			return "[0098F9]" + msg + "[-]";
		case 3:
			return "[916BFF]" + msg + "[-]";
		case 4:
			return "[FF8A00]" + msg + "[-]";
		}
        return "[FFFFFF]" + msg + "[-]";
	}

    /// <summary>
    /// 转换属性显示
    /// </summary>
    /// <param name="pro"></param>
    /// <param name="realValue">是否是真实值还是特殊属性</param>
    /// <returns></returns>
    public static string ConvertProperty(E_PROPERTY pro, bool realValue = false)
    {
        return ConvertProperty((int)pro, realValue);
    }

    public static string ConvertProperty(int type, bool realValue = false)
    {
        // "Real" descriptions sit 1000 ids above the plain ones, so type 5 with realValue true
        // looks up key 1005. If that config is missing, the key itself is returned as text, for
        // example "1005".
        int key = realValue ? (type + 1000) : type;
        PropertyDescConfig cfg = PropertyDescConfigManager.Instance().GetCofig(key);
        if (cfg != null)
        {
            return cfg.GetValue();
        }
        return key.ToString();
    }

    public static string ConvertRealProperty(E_PROPERTY type)
    {
        return ConvertProperty(type, true);
    }

    public static string ConvertRealShowValue(E_PROPERTY type, float _value)
    {
        // The listed flat stats are rounded to whole numbers. Every other property is treated as a
        // fraction and shown as a percentage.
        switch (type)
        {
            case E_PROPERTY.MAX_HP:		        // 最大生命值
            case E_PROPERTY.MAX_MP:		        // 最大法力值
            case E_PROPERTY.ATK_FINAL:         // 攻击力
            case E_PROPERTY.DEF_FINAL:         // 防御力
            case E_PROPERTY.TOUGH:             // 韧性
            case E_PROPERTY.HP:                  // 当前生命值
            case E_PROPERTY.MP:                  // 当前法力值
            case E_PROPERTY.HP_RECOVER:          // 生命恢复
            case E_PROPERTY.MP_RECOVER:          // 法力恢复
            case E_PROPERTY.ATK_MP_RECOVER:      // 攻击获得法力恢复
            case E_PROPERTY.MP_SHIELD_FACTOR:    // 法力转吸收量系数
            case E_PROPERTY.PET_ATK:	        //宠物攻击力
            case E_PROPERTY.PET_HP:		       //宠物生命值
            case E_PROPERTY.ATK:
            case E_PROPERTY.DEF:
                return Mathf.RoundToInt(_value).ToString();
           default:
                // Multiplying by 100000, rounding, then scaling by 0.001 keeps three decimals of
                // the percentage. 0.1234 becomes 12340, then 12.34, shown as "12.34%".
                float tempValue = _value * 100000;
                int roundValue = Mathf.RoundToInt(tempValue);
                float FinalValue = roundValue * 0.001f;                
                return FinalValue.ToString() + "%";
        }
    }

    public static string GetJobIconName(E_JOB_TYPE type)
    {
        // Unknown jobs get an empty name here. The head, portrait and atlas lookups below fall
        // back to the warrior names instead.
        switch (type)
        {
            case E_JOB_TYPE.WARRIOR:
                return "zhanshi";
            case E_JOB_TYPE.MAGICIAN:
                return "fashi";
            case E_JOB_TYPE.ARCHER:
                return "gongjianshou";
            case E_JOB_TYPE.CIKE:
                return "cike";
        }
        return string.Empty;
    }

    public static string GetSquareIconName(E_JOB_TYPE job)
    {
        string ret = string.Empty;
        switch(job)
        { 
            case E_JOB_TYPE.WARRIOR:
                ret = "ZHANSHI"; break;
            case E_JOB_TYPE.MAGICIAN:
                ret = "FASHI"; break;
            case E_JOB_TYPE.ARCHER:
                ret = "GONGJIANSHOU"; break;
            case E_JOB_TYPE.CIKE:
                ret = "CIKE"; break;
			case E_JOB_TYPE.NOTLIMIT:
				break;
            default:
                break;
        };
 

        return ret;
    }

    public static string GetMonsterHeadIconName(int monsterid)
    {
        switch (monsterid)
        {
            case 101:
                return "Trans_lava_Icon";
            case 51:
                return "lava_Icon";
             case 102:
                return "Trans_earthelement_Icon";
            case 52:
                return "earthelement_Icon";
             case 103:
                return "Trans_tempest_Icon";
            case 53:
                return "tempest_Icon";
             case 104:
                return "Trans_frost_Icon";
            case 54:
                return "frost_Icon";
             case 105:
                return "Trans_holylight_Icon";
            case 55:
                return "holylight_Icon";
             case 106:
                return "Trans_shadow_Icon";
            case 56:
                return "shadow_Icon";                    
        }

        return string.Empty;
    }

    // The job's head picture as a texture of its own, named like its head sprite.
    public static Texture GetJobHeadTexture(E_JOB_TYPE job)
    {
        // The texture path is "texture/" plus the head sprite name, for example
        // "texture/mage_Icon". Unknown jobs load the warrior texture through GetJobHeadIconName's
        // fallback. The cast yields null if the loaded object is not a Texture.
        return PrefabCache.Instance().LoadPrefab("texture/" + GetJobHeadIconName(job)) as Texture;
    }

    public static string GetJobHeadIconName(E_JOB_TYPE job)
    {
        switch(job)
        { 
            case E_JOB_TYPE.WARRIOR:
                return "warrior_Icon"; 
            case E_JOB_TYPE.MAGICIAN:
                return "mage_Icon";           
            case E_JOB_TYPE.ARCHER:
                return "archer_Icon";
            case E_JOB_TYPE.CIKE:
                return "cike_Icon"; 
        }

        return "warrior_Icon"; 
    }

    public static string GetJobPortraitIcon(E_JOB_TYPE job)
    {
        switch (job)
        {
            case E_JOB_TYPE.WARRIOR:
                return "Self_Warrior";
            case E_JOB_TYPE.MAGICIAN:
                return "Self_Mage";
            case E_JOB_TYPE.ARCHER:
                return "Self_Archer";
            case E_JOB_TYPE.CIKE:
                return "Self_Cike";
        }

        return "Self_Warrior";
    }

    public static string GetJobPortraitAtlas(E_JOB_TYPE job)
    {
        switch (job)
        {
            case E_JOB_TYPE.WARRIOR:
                return "Self_WarriorRef";
            case E_JOB_TYPE.MAGICIAN:
                return "Self_MageRef";
            case E_JOB_TYPE.ARCHER:
                return "Self_ArcherRef";
            case E_JOB_TYPE.CIKE:
                return "Self_CikeRef";
        }
        return "Self_WarriorRef";
    }

    public static string GetJobStr(E_JOB_TYPE job)
    {
        switch (job)
        {
            case E_JOB_TYPE.ARCHER:
                return ParseStringTable(1050053);
            case E_JOB_TYPE.MAGICIAN:
                return ParseStringTable(1050055);
            case E_JOB_TYPE.WARRIOR:
                return ParseStringTable(1050054);
            case E_JOB_TYPE.CIKE:
                return ParseStringTable(1050056);
        }

        return string.Empty;
    }

    public static string GetOccuSpriteName(E_JOB_TYPE _occu)
    {
        // Only three jobs have a sprite here; CIKE and any other job get an empty string.
        switch(_occu)
        {
            case E_JOB_TYPE.ARCHER:
                return "gongjianshoutubiao";
            case E_JOB_TYPE.MAGICIAN:
                return "fashitubiao";
            case E_JOB_TYPE.WARRIOR:
                return "zhanshitubiao";
        }

        return string.Empty;
    }

    public static string GetOccuWeapon(E_JOB_TYPE _occu)
    {
        switch (_occu)
        {
            case E_JOB_TYPE.ARCHER:
                return "zjmgongjianshougongji";
            case E_JOB_TYPE.MAGICIAN:
                return "zjmfashigongji";
            case E_JOB_TYPE.WARRIOR:
                return "zjmgongji";
            case E_JOB_TYPE.CIKE:
                return "dz0";
        }
        return string.Empty;
    }

    /// <summary>
    /// //获取宝石级数  8 类型 8个等阶   16 个颜色
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static string GetGemLevelStr(ItemConfig cfg)
    {
        return "Lv" + GetGemLevel(cfg).ToString();
    }
    public static int GetGemLevel(ItemConfig cfg)
    {
        // Gem level comes straight from the item id in steps of 8 ids. Id 17 gives ceil(17 / 8) =
        // 3, and ids 1 to 8 all give 1.
        return Mathf.CeilToInt((float)cfg.id / 8);
    }

    /// <summary>
    /// 获取孔类型列表
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static uint[] GetGemTypeList(UIItem item)
    {
        // Expects a hole config for the item's id. The array held by that config is returned
        // directly, so changes by the caller show in the config.
        EquipHoleConfig cfg = EquipConfigManager.Instance().GetEquipHoleConfigFromCSV(item.Cfg.id);
        return cfg.holeStoneTypeList;
    }

    public static UIAtlas GetSkillAtlas(string spriteName)
    {
        // Searches four atlases in a fixed order and returns the first one that has the sprite. A
        // name present in several atlases always resolves to the earliest; null means none of them
        // has it.
        UIAtlas atlas = UIAtlasManager.Ins.GetAtlas("PetSkillIconAtlasRef");
        if (atlas.GetSprite(spriteName) != null)
        {
            return atlas;
        }
        atlas = UIAtlasManager.Ins.GetAtlas("SkillIconsAtlasRef");
        if (atlas.GetSprite(spriteName) != null)
        {
            return atlas;
        }

        atlas = UIAtlasManager.Ins.GetAtlas("SkillIconsAtlasRef2");
        if (atlas.GetSprite(spriteName) != null)
        {
            return atlas;
        }
        atlas = UIAtlasManager.Ins.GetAtlas("PetSkillIconAtlas_1Ref");
        if (atlas.GetSprite(spriteName) != null)
        {
            return atlas;
        }
        return null;
    }
    public static string GetSkillDesc(ReactSkillConfig cfg, string mainColor = "603115", string specColor = "ff0000")
    {
        // A null config returns empty before anything else is read.
        if (cfg == null)
        {
            return string.Empty;
        }
        //mainColor特别处理
        if (string.IsNullOrEmpty(mainColor))
        {
            // Callers may pass an empty or null colour to mean the default; only the spec colour
            // keeps an empty value.
            mainColor = "603115";
        }
        string attrValue = cfg.Desc;
        string[] values;
        string formatString = string.Empty;

        if (string.IsNullOrEmpty(attrValue)) return string.Empty;
        // The whole description is wrapped in the main colour first, and string.Format then runs
        // on the wrapped text. The NGUI tags use square brackets, so they do not clash with the
        // {n} placeholders.
        formatString = "[" + mainColor + "]" + attrValue + "[-]";

        if (string.IsNullOrEmpty(attrValue)) return string.Empty;

        try
        { 
            // Counts single-digit placeholders such as {0} or {3}. A description with two of them
            // is filled from this skill alone; one with four also pulls in the skill referenced by
            // ExtraSkill0.
            Regex r = new Regex(@"{\d}",RegexOptions.ExplicitCapture);
            MatchCollection mc = r.Matches(attrValue);
            if (mc.Count == 4)//有两个技能
            {
                ReactSkillConfig secondCfg = SkillConfigManager.Instance().GetSkillConfig(cfg.ExtraSkill0);
                // Damage factors are shown as percentages, so a factor of 0.25 becomes "25%". The
                // second skill is looked up by id and read without a null check, so any failure
                // lands in the catch below.
                values = new string[4] { cfg.BaseDamage.ToString(), cfg.DamageFactor * 100 + "%",
                    secondCfg.BaseDamage.ToString(), secondCfg.DamageFactor * 100 + "%"};
            }
            else if (mc.Count == 2)
            {
                values = new string[2] { cfg.BaseDamage.ToString(), cfg.DamageFactor * 100 + "%" };
            }
            else 
            {
                values = null;
            }

            if (values != null)
            {
                // Each value gets its own spec-colour tag inside the main-coloured text. Because
                // NGUI tags nest, each value is shown in specColor and the main colour resumes
                // after it.
                AddColor(values, specColor);
                formatString = string.Format(formatString, values);
            }
        }
        catch (Exception e)
        {
            if (Logger.ms_bEnabled)
            {
                // On any failure, such as a placeholder count that does not match the values, the
                // main-coloured description is returned unformatted.
                Logger.LogException(e);
            }
        }

        return formatString;
    }

    //把技能名称包含数字的分开两行显示
    public static string SpliteSkillName(string originStr)
    {
		try
		{
	        // Finds the first digit and inserts a space before it. Replace acts on every copy of
	        // that digit, so "Fire2" gives "Fire 2" and "A1B1" gives "A 1B 1".
	        Match m = Regex.Match(originStr, @"\d");
	        if (m.Success)
	        {
	            return originStr.Replace(m.Value, " " + m.Value);
	        }
	        return originStr;
		}
		catch (Exception e)
		{
			if (Logger.ms_bEnabled)
			{
				Logger.LogException(e);
			}
			return originStr;
		}
    }

    public static string GetSkillName(string originStr){
        try{
            // Returns the text before the first digit. "Fire2" gives "Fire", a name starting with
            // a digit gives an empty string, and a name with no digit is returned whole.
            Match m = Regex.Match(originStr, @"\d");
            int startIndex = m.Index;
            if (m.Success)
            {
                return originStr.Substring(0, startIndex);
            }
            return originStr;
        }
        catch(Exception e){
            if (Logger.ms_bEnabled)
            {
                Logger.LogException(e);
            }
            return originStr;
        }
    }

    private static void AddColor(string[] strs, string color)
    {
        // The array is changed in place. GetSkillDesc relies on this by passing the same array
        // straight to string.Format afterwards.
        for (int i = 0; i < strs.Length; i++)
        {
            strs[i] = "[" + color + "]" + strs[i] + "[-]";
        }
    }

    /// <summary>
    /// 去掉左右颜色字符串
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    public static string CullChatColorString(string msg)
    {
        // Removes the fixed name-colour tag, every ChatUI channel colour and every "[-]" closer,
        // leaving plain text for copying or measuring. Other NGUI tags in the message stay.
        if (string.IsNullOrEmpty(msg))
        {
            return string.Empty;
        }
        string retStr = msg;

        if (retStr.Contains("[FFC766]"))
        {
            retStr = retStr.Replace("[FFC766]", string.Empty);
        }
        if (retStr.Contains(ChatUI.HornColor))
        {
            retStr = retStr.Replace(ChatUI.HornColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.NameColor))
        {
            retStr = retStr.Replace(ChatUI.NameColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.PrivateColor))
        {
            retStr = retStr.Replace(ChatUI.PrivateColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.ServerColor))
        {
            retStr = retStr.Replace(ChatUI.ServerColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.SystemColor))
        {
            retStr = retStr.Replace(ChatUI.SystemColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.TeamColor))
        {
            retStr = retStr.Replace(ChatUI.TeamColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.UnionColor))
        {
            retStr = retStr.Replace(ChatUI.UnionColor, string.Empty);
        }
        if (retStr.Contains(ChatUI.WorldColor))
        {
            retStr = retStr.Replace(ChatUI.WorldColor, string.Empty);
        }
        // Runs last, so closers left behind by the removed opening tags are stripped as well.
        if(retStr.Contains("[-]"))
            retStr = retStr.Replace("[-]", string.Empty);
        return retStr;
    }

    public static string ParseChatContext(CliChatInfo _cci, EChatAdditionTypeMobile _chatAdditionType, ref int msgLength, UILabel label, ref string calcuteMsg, bool isChatUI)
    {
        // Only two addition types produce text; any other type returns empty and leaves msgLength
        // and calcuteMsg untouched.
        string retAdditionStr = string.Empty;
        if (_chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)
        {
            // join mapid
            WorldMapConfig cfg = WorldMapConfigManager.Instance().GetWorldMapConfig((int)_cci.additionInfo1.bigMapID);
            if(cfg != null)
            {
                // The level and the coloured map name are put into a string-table template, with
                // the name on its own line.
                retAdditionStr = string.Format(ParseStringTable(1050824), cfg.Level_Lv.ToString(), "\n[FFC766]" + cfg.Name + "[-]");

                // The chat window shows the text on one line, so the newline is dropped and the
                // full string is measured. Other callers measure only the map name.
                if (isChatUI)
                {
                    retAdditionStr = retAdditionStr.Replace("\n", string.Empty);

                    calcuteMsg = retAdditionStr;
                }
                else
                    calcuteMsg = cfg.Name;
            }
            // If the map config was missing, calcuteMsg still holds whatever the caller passed in,
            // and that is what gets measured.
            if (label != null)
            {
                int width = 0, height = 0;
                if (isChatUI)
                {

                    // Colour tags are removed before measuring so that their characters do not
                    // count towards the width.
                    if (calcuteMsg.Contains("[FFC766]"))
                    {
                        calcuteMsg = calcuteMsg.Replace("[FFC766]", string.Empty);
                    }
                    if (calcuteMsg.Contains("[-]"))
                        calcuteMsg = calcuteMsg.Replace("[-]", string.Empty);

                }
                // Only the width is kept; the height worked out by CalculateTextWidth is discarded
                // here.
                GUIHelper.CalculateTextWidth(label, calcuteMsg, ref width, ref height);
				msgLength = width;
            }
        }
        else if (_chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_BLOODCASTLE)
        {
            // join 血色城堡
            retAdditionStr = ParseStringTable(1017008, _cci.additionInfo1.teamID);
        }
        return retAdditionStr;
    }

    /// <summary>
    /// 计算文字长度
    /// </summary>
    /// <param name="label"></param>
    /// <param name="text"></param>
    /// <param name="TextWidth"></param>
    /// <param name="TextHeight"></param>
    public static void CalculateTextWidth(UILabel label, string text, ref int TextWidth, ref int TextHeight, int limitWidth = 435)
    {
        // Adds up glyph widths at NGUIText.finalSize, a shared NGUI field. The result therefore
        // depends on the size NGUI last left in that field, not on the label's own font size.
        int width = 0;
        int len = string.IsNullOrEmpty(text) ? 0 : text.Length;
        for (int i = 0; i < len; i++)
        {
            char c = text[i];
            bool HasCharacter = label.trueTypeFont.HasCharacter(c);
            CharacterInfo characterInfo;
            // Unlike CalculateFontWidth, no RequestCharactersInTexture call is made first, so
            // characters not already in the font texture add nothing to the width.
            if (label.trueTypeFont.GetCharacterInfo(c, out characterInfo, NGUIText.finalSize))
            {
                width += (int)characterInfo.width;
            }
            // Height is set only when the text has at least one character; for empty text the
            // caller's TextHeight is left as it was.
            if (i == 0)
            {
                TextHeight = NGUIText.finalSize;
            }
        }

        TextWidth = width;
        //至少就得有一个可以开始,所以加5
        if (limitWidth != 0)
        {
            // With the default limit of 435 and a width of 900, num is 2. TextWidth becomes 900 +
            // 5 - 870 = 35, the x where the next line continues, and TextHeight becomes 2 ×
            // (finalSize + 2), the downward shift. Widths under the limit are returned unchanged.
            float limit = (float)width / (float)limitWidth;
            int num = (int)limit;
            if (num > 0)
            {
                TextWidth = TextWidth + 5 - (limitWidth * num); //得到的为下次换行的位置
                TextHeight = num * (NGUIText.finalSize + 2);    //这里为向下偏移量
            }
        }

    }
    public static void CalculateFontWidth(Font font, string msg, int fontSize, ref int width)
    {
        int wd = 0;
        int len = string.IsNullOrEmpty(msg) ? 0 : msg.Length;

        // Requesting the characters first makes sure their glyphs are in the dynamic font texture,
        // so GetCharacterInfo can return metrics for them.
        font.RequestCharactersInTexture(msg, fontSize);
        CharacterInfo info;
        for (int i = 0; i < len; i++)
        {
            char c = msg[i];
            if (font.GetCharacterInfo(c, out info, fontSize))
            {
                wd += (int)info.width;
            }
        }
        width = wd;
    }

    /// <summary>
    /// 截取指定字符宽度的字符串
    /// </summary>
    /// <param name="oriString">原始字符串</param>
    /// <param name="font">Font</param>
    /// <param name="width">指定宽度</param>
    /// <param name="fontSize">字体大小</param>
    /// <returns></returns>
    public static string CutCustomWidthString(string oriString, Font font, int width, int fontSize)
    {
        string ret = string.Empty;
        int wd = 0;
        int len = string.IsNullOrEmpty(oriString) ? 0 : oriString.Length;

        // Builds the result one character at a time from the same measured widths that
        // CalculateFontWidth uses.
        font.RequestCharactersInTexture(oriString, fontSize);
        CharacterInfo info;
        for (int i = 0; i < len; i++)
        {
            char c = oriString[i];
            if (font.GetCharacterInfo(c, out info, fontSize))
            {
                wd += (int)info.width;
                ret += c;
                // The check runs after adding a character, so the character that crosses the
                // threshold is kept. With width 100 and glyphs 30 wide, the totals run 30, 60, 90,
                // and 90 ≥ 80 stops after three characters.
                if (wd >= width - 20) break;
            }
        }
        return ret;
    }


    public static CustomFontMesh AttachMeshFontBillboard(string msg, Transform parent, float heightOffset = 0,int fontSize = 16)
    {
        // Empty text or a missing parent returns null, and nothing is created.
        if (string.IsNullOrEmpty(msg))
        {
            return null;
        }

        if (parent == null)
        {
            return null;
        }

        Font ft = GetDefaultFont();

        CustomFontMesh itemText = Helper.CreateUIText(ft, fontSize, msg);
        GameObject itemTextGo = itemText.gameObject;

        // Puts the text on layer 8, the same layer this class gives to every GUI object it loads.
        itemTextGo.layer = 8;

        int wd = 0;

        CalculateFontWidth(ft, msg, fontSize, ref wd);

        itemTextGo.transform.parent = parent;
        // Shifting left by half the measured width centres the text horizontally on the parent's
        // origin. heightOffset becomes the local y.
        itemTextGo.transform.localPosition = new Vector3(-wd * 0.5f, heightOffset, 0);
        itemTextGo.transform.localScale = Vector3.one;

        return itemText;
    }

    public static CustomFontMesh RefreshMeshFontBillbord(Transform parent, string msg, float heightOffset = 0, int fontSize = 16)
    {
        // Reuses the first CustomFontMesh already under the parent. If none exists, the full
        // create path runs and its result is returned as is.
        CustomFontMesh cfm = parent.GetComponentInChildren<CustomFontMesh>();

        if (cfm == null)
        {
            cfm = GUIHelper.AttachMeshFontBillboard(msg, parent, heightOffset, fontSize);
            return cfm;
        }

        // The width is measured with the default font and the requested size, not with the
        // existing mesh's own settings, so both should match them for the text to stay centred.
        Font ft = GetDefaultFont();
        cfm.TextImmediately = msg;

        GameObject cfmGo = cfm.gameObject;

        int wd = 0;

        CalculateFontWidth(ft, msg, fontSize, ref wd);
 
        cfmGo.transform.localPosition = new Vector3(-wd * 0.5f, heightOffset, 0);
        cfmGo.transform.localScale = Vector3.one;
        return cfm;
    }


    public static CustomFontMesh AttachMeshFont(Transform parent, CustomFontDrawCall.DepthType depthType = CustomFontDrawCall.DepthType.Default, float heightOffset = 0, int fontSize = 16)
    {
        Font ft = GetDefaultFont();

        // Creates an empty text mesh at the parent's origin. The caller must set the text and
        // position later, since nothing is measured here.
        CustomFontMesh itemText = Helper.CreateUIText(ft, fontSize, depthType);
        GameObject itemTextGo = itemText.gameObject;

        itemTextGo.layer = 8;

 
        itemTextGo.transform.parent = parent;
        itemTextGo.transform.localPosition = Vector3.zero;  
        itemTextGo.transform.localScale = Vector3.one;

        return itemText;
    }

    public static string FormatColorChatMsg(string chatMsg, E_ChatType type)
    {
        if (string.IsNullOrEmpty(chatMsg))
        {
            return string.Empty;
        }
        string colorStr = string.Empty;
        // Unlisted chat types get no opening colour, but the text still ends with "[-]".
        switch (type)
        {
            case E_ChatType.AllServer:
                colorStr = ChatUI.WorldColor;
                break;
            case E_ChatType.Private:
                colorStr = ChatUI.PrivateColor;
                break;
            case E_ChatType.System:
                colorStr = ChatUI.SystemColor;
                break;
            case E_ChatType.Team:
                colorStr = ChatUI.TeamColor;
                break;
            case E_ChatType.Union:
                colorStr = ChatUI.UnionColor;
                break;
            case E_ChatType.World:
                colorStr = ChatUI.HornColor;
                break;
            default:
                colorStr = string.Empty;
                break;

        }
        // An empty message returns empty before this point, so no lone closer is produced.
        return colorStr+chatMsg+"[-]";
    }

	/// <summary>
	/// 配置字符串解析
	/// </summary>
	/// <param name="id"></param>
	/// <param name="os"></param>
	/// <returns></returns>
	public static string ParseStringTable(int id,params object[] os)
	{
		// Looks up in the OperationFeedback category. A missing string returns the id as text, for
		// example "1050825". The arguments are formatted in only when at least one is given, so
		// literal braces in a string used without arguments stay as they are.
		string str = StringTable.GetString(EStrCategory.OperationFeedback,id);
		if (str != null)
		{
			if (os != null && os.Length > 0)
			{
				return string.Format(str, os);
			}
			return str;
		}
		return id.ToString();
	}

    /// <summary>
    /// 数字转换为中文字符
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string ParseNumToChinese(uint num)
    {
        string ret = string.Empty;
        // Zero returns an empty string, not the zero digit.
        if (num == 0)
        {
            return ret;
        }
        char[] cs = num.ToString().ToCharArray();
        // Ten is special-cased to the single entry at index 0.
        if (num == 10)
        {
            ret = chineseNums[0];
        }
        else
        {
            for (int i = 0, imax = cs.Length; i < imax; i++)
            {
                string numStr = cs[i].ToString();
                int intNum;
                if (int.TryParse(numStr, out intNum))
                {
                    string str = chineseNums[intNum];
                    // In two-digit numbers a leading 1 is replaced by entry 0. 15 gives
                    // chineseNums[0] + chineseNums[5], 25 gives chineseNums[2] + chineseNums[5],
                    // and 20 gives chineseNums[2] + chineseNums[0]. Longer numbers are read digit
                    // by digit with no such change.
                    if (imax == 2 && i == 0 && intNum == 1)
                    {
                        str = chineseNums[0];
                    }
                    ret += str;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 周转换为中文
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string ParseWeekToChinese(int num)
    {
        string ret = string.Empty;
        if (num == 0)
        {
            return ret;
        }
        // Days 1 to 7 map to their table entries; 0 and values above 7 give an empty string.
        if (num > 7)
        {
            return ret;
        }
        return chineseDayNums[num];
    }
    /// <summary>
    /// 客户端当前系统时间
    /// </summary>
    /// <param name="serverTime"></param>
    /// <returns></returns>
    public static DateTime ConvertClientTime_GMT(ulong serverTime)
    {
        try
        {
            // The server time is a count of seconds added to the client's time-zone base DateTime
            // from GameInfo. A result past DateTime's range throws, is logged with the input, and
            // yields DateTime.MinValue.
            return GameInfo.Instance().CurTimeZone.AddSeconds(serverTime);
        }
        catch (System.Exception ex)
        {
            Logger.LogError(ex.ToString() + "+++++serverTime : " + serverTime);
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// 秒数转换为TimeSpan
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static TimeSpan ConvertTimeToTS(uint seconds)
    {
        return TimeSpan.FromSeconds(seconds);
    }

    /// <summary>
    /// 服务器时间转换为TimeSpan
    /// </summary>
    /// <param name="severseconds"></param>
    /// <returns></returns>
    public static TimeSpan ConvertGMTToTS(ulong severseconds)
    {
        // The span's ticks equal the converted DateTime's ticks, so it measures from DateTime's
        // year-1 origin. It is not a duration from now.
        return new TimeSpan(ConvertClientTime_GMT(severseconds).Ticks);
    }



    /// <summary>
    /// 格式化用于显示
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string ConvertTimeToString(uint seconds)
    {
        // Goes through FormatTimeSpanMS, so only the minutes and seconds parts appear.
        TimeSpan span = TimeSpan.FromSeconds(seconds);
        return FormatTimeSpanMS(span);
    }

    public static string FormatTimeSpanMS(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return "00:00";
        }
        // Uses the Minutes part, not TotalMinutes, so whole hours are dropped: 1 h 5 min 3 s shows
        // as "05:03". Negative spans show "00:00".
        return string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
    }

	public static string FormatTimeSpanMSM(TimeSpan span)
	{
		if (span.TotalSeconds < 0)
		{
			return "00:00：00";
		}
		// Milliseconds / 10 gives hundredths of a second, so 450 ms shows as "45".
		return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Minutes, span.Seconds, span.Milliseconds / 10);
	}

    public static string FormatTimeSpanHM(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return "00:00";
        }

        // Shows the Hours part, so days are dropped: 26 hours 10 minutes gives "02:10".
        return string.Format("{0:D2}:{1:D2}", span.Hours, span.Minutes);
    }

    public static string FormatTimeSpanHMZh(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return string.Empty;
        }

        // The table template gets hours then minutes; negative spans give empty text rather than
        // zeros.
        return string.Format(ParseStringTable(1050842), span.Hours, span.Minutes);
    }

    public static string FormatTimeSpanHMZhShort(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return string.Empty;
        }
        // Under an hour, only the minutes template is used, so seconds never appear.
        if (span.Hours > 0)
        {
            return string.Format(ParseStringTable(1050842), span.Hours, span.Minutes);
        }
        return string.Format(ParseStringTable(1050843), span.Minutes);
    }

    public static string FormatTimeSpanHMS(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return "00:00:00";
        }

        // Hours come from TotalHours, so spans past a day keep counting up: 26 h 5 min 9 s gives
        // "26:05:09".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    /// <summary>
    /// 天 时 分 秒（2个单位）
    /// </summary>
    /// <param name="span"></param>
    /// <returns></returns>
    public static string FromateTimeSpan_DH_HM_MS_zh(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return string.Empty;
        }

        string ret = string.Empty;
        // Shows at most two units, taking the first two non-zero ones in day, hour, minute, second
        // order. 1 d 2 h 3 min gives days and hours. 1 d 0 h 5 min gives days and minutes, because
        // zero units are skipped without using a slot.
        int maxUnitCount = 2;
        int currentCount = 0;
        if (span.Days > 0 && currentCount < maxUnitCount)
        {
            ret += span.Days + ParseStringTable(1050206);
            currentCount++;
        }
        if (span.Hours > 0 && currentCount < maxUnitCount)
        {
            ret += span.Hours + ParseStringTable(1050207);
            currentCount++;
        }
        if (span.Minutes > 0 && currentCount < maxUnitCount)
        {
            ret += span.Minutes + ParseStringTable(1050483);
            currentCount++;
        }
        if (span.Seconds > 0 && currentCount < maxUnitCount)
        {
            ret += span.Seconds + ParseStringTable(1050209);
            currentCount++;
        }

        return ret;
    }

    /// <summary>
    /// 天 时 分 秒
    /// </summary>
    /// <param name="span"></param>
    /// <returns></returns>
    public static string FormatAllTime(TimeSpan span)
    {
        string ret = string.Empty;
        // Once a unit is shown, every smaller unit follows even when zero. 1 h 0 min 5 s keeps the
        // zero minutes, and a zero span gives an empty string.
        bool showNext = false;
        if (span.Days > 0)
        {
            ret += span.Days + ParseStringTable(1050206);
            showNext = true;
        }
        if (span.Hours > 0 || showNext)
        {
            ret += span.Hours + ParseStringTable(1050207);
            showNext = true;
        }
        if (span.Minutes > 0 || showNext)
        {
            ret += span.Minutes + ParseStringTable(1050483);
            showNext = true;
        }
        if (span.Seconds > 0 || showNext)
        {
            ret += span.Seconds + ParseStringTable(1050209);
        }

        return ret;
    }

    public static string FormatThreeUnit(TimeSpan span)
    {
        string ret = string.Empty;
        // Always shows three units, zeros included: days, hours and minutes when there is at least
        // one day, otherwise hours, minutes and seconds.
        if (span.Days > 0)
        {
            ret = span.Days + ParseStringTable(1050206) + span.Hours + ParseStringTable(1050207) + span.Minutes + ParseStringTable(1050483);    
        }
        else if (span.Days <= 0)
        {
            ret = span.Hours + ParseStringTable(1050207) + span.Minutes + ParseStringTable(1050483) + span.Seconds + ParseStringTable(1050209);
        }
        return ret;
    }

    public static string FormatDayTimeSpan(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return "0";
        }

        // Above 24 hours the span is shown as fractional days, for example 36 hours as 1.5.
        // Exactly 24 hours falls to the hours template at the end.
        if (span.TotalHours > 24)
        {
            return string.Format(ParseStringTable(1050844), (float)span.TotalHours / 24);
        }
        
        if (span.TotalHours < 1)
        {
            // Under a minute, TotalSeconds is shown; under an hour, TotalMinutes. Both are
            // doubles, so the table template decides the rounding.
            if(span.TotalMinutes < 1)
            {
                return string.Format(ParseStringTable(1050845), span.TotalSeconds);
            }
            return string.Format(ParseStringTable(1050843), span.TotalMinutes);
        }

        return string.Format(ParseStringTable(1050846), span.TotalHours);
    }

    public static string FormatDayTimeSpanInt(TimeSpan span)
    {
        string ret = string.Empty;
        if (span.TotalSeconds < 0)
        {
            return ret;
        }

        // Whole days and the leftover hours are shown together. 50 hours gives 2 days plus 2
        // hours, 48 hours gives only the days part, and 30 hours gives 1 day plus 6 hours.
        if (span.TotalHours > 24)
        {
            ret += string.Format(ParseStringTable(1050844), (int)span.TotalHours / 24);
        }

        if ((int)span.TotalHours % 24 > 0)
        {
            ret += string.Format(ParseStringTable(1050846), (int)span.TotalHours % 24);
        }

        return ret;
    }

    public static string FormatShortTimeSpan(TimeSpan span)
    {
        // Truncated totals pick the largest unit only: 90 minutes gives hours = 1, shown as 1
        // hour.
        int days = (int)span.TotalDays;
        int hours = (int)span.TotalHours;
        // Korean uses table-driven unit suffixes; every other language gets the compact forms d,
        // h, m and s.
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Korean)
        {
            if (span.TotalSeconds < 0)
            {
                return ParseStringTable(1050848);
            }
            if (days > 0)
            {
                return days + ParseStringTable(1050206);
            }

            if (hours > 0)
            {
                return hours + ParseStringTable(1050207);
            }
            if (span.Minutes > 0)
            {
                return span.Minutes + ParseStringTable(1050208);
            }
            return span.Seconds + ParseStringTable(1050209);
        }
        else
        {
            if (span.TotalSeconds < 0)
            {
                return "0s";
            }

            if (days > 0)
            {
                return days + "d";
            }

            if (hours > 0)
            {
                return hours + "h";
            }
            if (span.Minutes > 0)
            {
                return span.Minutes + "m";
            }
            return span.Seconds + "s";
        }
    }

    public static string FormatCountDown(TimeSpan span)
    {
        if (span.TotalSeconds < 0)
        {
            return "0";
        }

        // The count rounds up by adding one to the truncated seconds, so 2.4 s shows "3", zero
        // shows "1", and negative spans show "0".
        return ((int)span.TotalSeconds + 1).ToString();
    }

    public static long FormatTimeToLong(DateTime dateTime)
    {
        // Packs the date and time into decimal digits laid out as year, month, day, hour, minute,
        // second, two digits each after the year. 14:05:09 on day 7 of month 3 fills the last ten
        // digits as 0307140509, so values sort in time order.
        return dateTime.Year * 10000000000L + dateTime.Month * 100000000 + dateTime.Day * 1000000 + dateTime.Hour * 10000 + dateTime.Minute * 100 + dateTime.Second;
    }

    public static GameObject LoadMenuPrefab(string name)
    {
        GameObject menuPrefab = null;
        // Prefabs come from Resources under "GUIPrefabs/". The layer is set on the loaded prefab
        // asset itself, so every later instance starts on layer 8.
        menuPrefab = Resources.Load("GUIPrefabs/" + name) as GameObject;
        if (menuPrefab != null)
        {
            NGUITools.SetLayer(menuPrefab, 8);
        }
        return menuPrefab;
    }

    public static VFX LoadGUIPrefab(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        // Effects come from the shared VFX pool rather than a fresh instantiate.
        VFX vfx = VFXPool.Instance().GetVFX(path);
        if (vfx == null)
        {
            return null;
        }

		// The lifetime is made effectively endless so the pool does not reclaim a GUI effect while
		// it is shown. PlayVFX sets a real lifetime afterwards when it is given one.
		vfx.fLifetime = float.MaxValue;

		NGUITools.SetLayer(vfx.gameObject, 8);

        return vfx;
    }

    public static GameObject LoadGUIPrefabWithParent(string path, Transform parent ,Vector3 scale,Vector3 pos)
    {
        // The effect is parented first, and then given local position and scale, so both values
        // are relative to the new parent.
        VFX vfx = LoadGUIPrefab(path);
        if (vfx != null)
        {
            vfx.transform.parent = parent;
            vfx.transform.localPosition = pos;
            vfx.transform.localScale = scale;
        }

        return vfx != null ? vfx.gameObject : null;
    }

    public static GameObject LoadGUIVFX(string path)
    {
        // Short names are resolved under UIPATH.
        VFX vfx = LoadGUIPrefab(UIPATH + path);
        return vfx != null ? vfx.gameObject : null;
    }

    public static GameObject PlayVFXByName(string vfxName, Transform parent, Vector3 scale, Vector3 pos,float time = 2.0f)
    {
        // This wrapper's default lifetime is 2 seconds, while calling PlayVFX directly defaults to
        // 1.
        return PlayVFX(UIPATH + vfxName, parent, scale, pos, time);
    }

    public static FailureMiddleRoot AttachFailureQuickMenu(Transform _parent)
    {
        if (GameStatePlay.Instance() != null)
        {
            // These level types never get the failure quick menu; the method returns null for them
            // as if the prefab were missing.
            if (GameStatePlay.Instance().GetLevelType() == ELevelType.UnionBoss
                || GameStatePlay.Instance().GetLevelType() == ELevelType.DungeonBoss
                || GameStatePlay.Instance().GetLevelType() == ELevelType.WorldBoss
                || GameStatePlay.Instance().GetLevelType() == ELevelType.Newbie
                || GameStatePlay.Instance().GetLevelType() == ELevelType.Escort)
            {
                return null;
            }
        }



        FailureMiddleRoot attach = null;
        GameObject goFailureMiddleRoot = null;
        GameObject FailureMiddleRootPrefab = LoadMenuPrefab("FailureMiddleRoot");
        if (FailureMiddleRootPrefab != null)
        {
            // Instantiates a new copy on each call; nothing checks for an existing one under the
            // parent.
            goFailureMiddleRoot = UnityEngine.Object.Instantiate(FailureMiddleRootPrefab) as GameObject;
        }
        if (goFailureMiddleRoot != null)
        {
            Transform goFailureMiddleRootTransform = goFailureMiddleRoot.transform;
            goFailureMiddleRootTransform.parent = _parent;
            goFailureMiddleRootTransform.localPosition = Vector3.zero;
            goFailureMiddleRootTransform.localScale = Vector3.one;

            attach = goFailureMiddleRoot.GetComponent<FailureMiddleRoot>();
        }
        return attach;
    }

    public static GameObject PlayVFX(string vfxPath, Transform parent, Vector3 scale, Vector3 pos, float time = 1.0f)
    {
        try
        {

            if (string.IsNullOrEmpty(vfxPath))
            {
                return null;
            }

            VFX vfx = GUIHelper.LoadGUIPrefab(vfxPath);

            if (vfx == null)
            {
                return null;
            }
            Transform vfxTrans = vfx.transform;
            vfxTrans.parent = parent;
            vfxTrans.localPosition = pos;
            vfxTrans.localScale = scale;

            // A positive time becomes the effect's lifetime. Zero or a negative value keeps it
            // alive indefinitely.
            vfx.fLifetime = time > 0 ? time : float.MaxValue;

            return vfx.gameObject;
        }
        catch (Exception e)
        {
            if (Logger.ms_bEnabled)
            {
                // Any exception while loading or placing the effect is logged and null is
                // returned, so callers only need to check for null.
                Logger.Log(string.Format("播放特效文件({0})失败,错误信息:{1}", vfxPath, e.Message));
            }
            return null;
        }
    }

    public static GameObject AttachStarVFX(string path, Transform target, Color c)
    {
        GameObject go = LoadGUIVFX(path);
        if (go != null)
        {
            Transform cTran = go.transform;
            cTran.parent = target;
            cTran.localPosition = Vector3.zero;
            cTran.localRotation = Quaternion.identity;
            // A fixed 50 × 50 scale is applied regardless of the parent's size.
            cTran.localScale = new Vector3(50, 50, 1);

            MeshRenderer[] mrs = cTran.GetComponentsInChildren<MeshRenderer>();
            ParticleSystem[] ps = cTran.GetComponentsInChildren<ParticleSystem>();
            NcDuplicator[] ncDups = cTran.GetComponentsInChildren<NcDuplicator>();
            // Only the first duplicator's clone is tinted here. The renderer and particle arrays
            // were gathered before the clone was read, so the clone is tinted separately.
            if (ncDups != null && ncDups.Length > 0)
            {
                GameObject goDup = ncDups[0].GetCloneObject();
                if (goDup != null)
                {
                    MeshRenderer meshRenderer = goDup.GetComponent<MeshRenderer>();
                    ParticleSystem particleSystem = goDup.GetComponent<ParticleSystem>();

                    if (meshRenderer != null)
                    {
                        Material material = meshRenderer.material;
                        if (material != null)
                        {
                            // Tint uses the given RGB with alpha fixed at 0.5. Reading .material
                            // makes Unity create a per-renderer copy, so other users of the shared
                            // material keep their colour.
                            material.SetVector("_TintColor", new Vector4(c.r, c.g, c.b, 0.5f));
                        }
                    }
                    if (particleSystem != null)
                    {
                        Material material = particleSystem.renderer.material;
                        if (material != null)
                        {
                            material.SetVector("_TintColor", new Vector4(c.r, c.g, c.b, 0.5f));
                        }
                    }
                }
            }
            if (mrs != null)
            {
                for (int i = 0, imax = mrs.Length; i < imax; i++)
                {
                    Material material = mrs[i].material;
                    if (material != null)
                    {
                        material.SetVector("_TintColor", new Vector4(c.r, c.g, c.b, 0.5f));
                    }
                }
            }
            if (ps != null)
            {
                for (int i = 0, imax = ps.Length; i < imax; i++)
                {
                    Material material = ps[i].renderer.material;
                    if (material != null)
                    {
                        material.SetVector("_TintColor", new Vector4(c.r, c.g, c.b, 0.5f));
                    }
                }
            }
        }
        return go;
    }

    public static GameObject AttachStarVFX(string path, Transform target, uint quality)
    {
        // The colour comes from the astrology quality table, so an unknown quality tints with
        // Color.clear's zero RGB.
        Color c = GetQulityAstrologyColor((int)quality);

        return AttachStarVFX(path, target, c);
    }

    public static void DownloadNotPlayerAndGetModle(string path, Action<GameObject> action, bool releaseOtherAnims = false)
    {
        string url = AssetBundleHelper.getMonsterAssetbundlePath(path);
        // The monster bundle is extracted first. Only in the extraction callback is the model
        // instantiated and handed to action, so action runs later, not before this method returns.
        AssetBundleHelper.extractLevelAssets(new string[] { url }, (go) =>
        {
            GetLoadedNotPlayerModle(path, action, releaseOtherAnims);
        });
    }

    public static void DownloadNotPlayerModle(string path, Action action)
    {
        string url = AssetBundleHelper.getMonsterAssetbundlePath(path);
        // Same extraction as above, but only signals completion; the caller must load the model
        // itself.
        AssetBundleHelper.extractLevelAssets(new string[] { url }, (go) =>
        {
            if (action != null)
            {
                action();
            }
        });
    }

    public static GameObject GetLoadedNotPlayerModle(string path, Action<GameObject> action, bool releaseOtherAnims = false)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log(path + ":Modle down over");
        }
        // The bundle path is reduced to the raw prefab name, which is then used both to fetch the
        // asset and to rebuild the bundle file name for unloading.
        string prefab = AssetBundleHelper.getMonsterPrefabRawName(path);

        GameObject no = null;

        no = AssetBundleHelper.getAsset(prefab, E_LOADASSET_TYPE.MONSTER) as GameObject;

        if (no != null)
        {

            GameObject goNotPlayer = UnityEngine.Object.Instantiate(no) as GameObject;
            goNotPlayer.SetActive(true);
            NGUITools.SetLayer(goNotPlayer, 8);
            if (Logger.ms_bEnabled)
            {
                Logger.Log(path + ":InitModle");
            }

            // Navigation and the character controller are switched off so a model shown in the UI
            // neither moves on its own nor collides.
            NavMeshAgent agent = goNotPlayer.GetComponent<NavMeshAgent>();
            if (agent != null)
            {
                agent.enabled = false;
            }

            CharacterController _colliser = goNotPlayer.GetComponent<CharacterController>();
            if (_colliser != null)
            {
                _colliser.enabled = false;
            }

            
            Animation anim = goNotPlayer.GetComponent<Animation>();
            // Models without an Animation component skip the default animation.
            if (anim != null)
            {
                anim.CrossFade(DefaultAnim);
            }
            
            // Stripping clips is optional, and needs an Animation component with at least one
            // clip.
            if (releaseOtherAnims && anim != null && anim.GetClipCount() > 0)
            {
                ReleaseAnims(anim);
            }

            //移除技能特效相关的Rim光效果
            Renderer[] rs = goNotPlayer.GetComponentsInChildren<Renderer>();
            // Every rim-light colour is set to black, so a copied material shows no rim highlight
            // in the UI view.
            foreach (Renderer r in rs)
            {
                foreach (Material m in r.materials)
                {
                    if (m.HasProperty("_RimLightColor"))
                    {
                        m.SetColor("_RimLightColor", Color.black);
                    }
                }
            }

            // The callback gets the fully set-up instance before its bundle is unloaded, and the
            // same instance is returned.
            if (action != null)
            {
                action(goNotPlayer);
            }

            string fileName = AssetBundleHelper.getMonsterFolderPath() + prefab + ".assetbundle";
            AssetBundleHelper.unloadCachedAssetByUrl(fileName);

            return goNotPlayer;
        }

        return null;
    }

    /// <summary>
    /// 递归删除无用动画
    /// </summary>
    /// <param name="anim"></param>
    private static void ReleaseAnims(Animation anim)
    {
        // Removes every clip whose name differs from DefaultAnim.
        foreach (AnimationState state in anim)
        {
            if (state.clip.name != DefaultAnim)
            {
                anim.RemoveClip(state.clip);
            }
        }
        // Once fewer than two clips remain, a full collection runs unless GameInfo.IS_INTEL_CPU is
        // set. With two or more clips left, the method recurses and enumerates the states again.
        if (anim.GetClipCount() < 2)
        {
            if (!GameInfo.IS_INTEL_CPU)
            {
                System.GC.Collect();
            }
        }
        else
        {
            ReleaseAnims(anim);
        }

    }

    public static GameObject LoadMenuComponent(string path, Transform _parent, GameObject _receiver, int accessorDepth = 0)
    {
        // A missing prefab returns null before anything is instantiated.
        GameObject prefab = LoadMenuPrefab(path);

        if (prefab == null)
        {
            return null;
        }

        GameObject go = UnityEngine.Object.Instantiate(prefab.gameObject) as GameObject;

        if (go != null)
        {
            Transform goTransform = go.transform;
            goTransform.parent = _parent;
            // The new component starts parked at x = 2000, the same hidden spot HideTransform
            // uses, until the caller shows it.
            goTransform.localPosition = new Vector3(2000, 0.0f, 0.0f);
            goTransform.localRotation = Quaternion.identity;
            goTransform.localScale = Vector3.one;

            List<UIPanel> panels = new List<UIPanel>();
            panels.AddRange(goTransform.GetComponentsInChildren<UIPanel>());
            if (panels.Count > 0)
            {
                int depth = accessorDepth;
                // depth starts at accessorDepth and is passed by reference to UpdateMaxDepth,
                // which sets the panels' depths. Whatever value it leaves is then recorded as the
                // last modal's maximum depth.
                MenuPlatform.Ins.UpdateMaxDepth(panels, ref depth);

                MenuPlatform.Ins.SetLastModalMaxDepth(depth); 
            }
            // Buttons in the new component send their "<name>OnClick" messages to the receiver,
            // not to the component.
            RegistUIEvents(_receiver, go);
        }

        return go;
    }

    public static bool HasChinese(string s)
    {
        bool hasChinese = false;
        try
        {
            // Checks one character at a time against a single-character CJK range pattern and
            // stops at the first match. A null string throws inside the try, is logged, and
            // returns false.
            Regex r = new Regex(@"^[一-龥]$");
            for (int i = 0; i < s.Length; i++)
            {
                if (r.IsMatch(s[i].ToString()))
                {
                    hasChinese = true;
                    break;
                }
            }
        }
        catch (System.Exception ex)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogException(ex);
            }
        }

        return hasChinese;
    }

    public static bool HasNoneEnglish(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // Counts bytes under the platform's default encoding. Any character needing more than one
        // byte makes the count differ from the character count, which returns true.
        int byteCount = Encoding.Default.GetByteCount(s);

        return byteCount != s.Length;
    }

    public static string CutString(string strInput, int intLen)
    {
        // Trims first, so a string that was too long only because of outer spaces may come back
        // whole.
        strInput = strInput.Trim(); //去掉两头的空格
        byte[] strbytes = Encoding.UTF8.GetBytes(strInput);

        if (strbytes.Length > intLen)
        {
            string s = string.Empty;
            for (int i = 0; i < strInput.Length; i++)
            {
                byte[] sbytes = Encoding.UTF8.GetBytes(s);
                // The byte check runs before each append, so the result can pass intLen by at most
                // one character's bytes. With intLen 4 and three-byte characters, two characters,
                // six bytes, are kept.
                if (sbytes.Length < intLen)
                {
                    s += strInput.Substring(i, 1);
                }
                else
                {
                    break;
                }
            }
            return s;
        }
        return strInput;
    }
	/// <summary>
	/// 显示或者刷新装备UIItem的icon和material
	/// </summary>
	/// <param name="icon"></param>
	/// <param name="item"></param>
	/// <param name="iconBG"></param>
    public static void FormatEquipView(UISprite icon, UIItem item,UISprite iconBG = null)
    {
        // Thin wrapper that decorates using the item's config.
        FormatEquipView(icon, item.Cfg, iconBG);
    }
    #region 等级显示

    /// <summary>
    /// 显示或者刷新装备ItemConfig的icon和material
    /// </summary>
    /// <param name="icon"></param>
    /// <param name="item"></param>
    /// <param name="iconBG"></param>
    public static void FormatEquipView(UISprite icon, ItemConfig cfg, UISprite iconBG = null,bool TimeLimit = true)
    {
        // Pet-soul icons are type 7, subtype 10, except the one with icon "chongwudang_68"; this
        // is the same test as IsPetChip.
        bool isPetSoul = (cfg.type == 7) && (cfg.sub_type == 10) && cfg.icon != "chongwudang_68";

        // The icon is reset at the start because slots are reused across items, so a weapon's
        // rotation or a shield's fill must not carry over to the next item.
        icon.enabled = true;
        icon.transform.localPosition = new Vector3(0f, 0, 0);
        icon.transform.localRotation = Quaternion.identity;
        icon.fillAmount = 1f;

        // Weapons (type 1) are tilted 16 degrees around z.
        if (cfg.type == 1)
        { // 武器
            Quaternion q;
            q = new Quaternion();
            q.eulerAngles = new Vector3(0, 0, 16f);
            icon.transform.localRotation = q;
        }
        else if ((cfg.type == 2) && (cfg.sub_type == 2))//盾牌
        {
            // Shields (type 2, subtype 2) are moved 20 down and filled vertically, inverted, at
            // 0.675 of their height.
            icon.transform.localPosition = new Vector3(0f, -20f, 0);
            icon.type = UIBasicSprite.Type.Filled;
            icon.fillDirection = UIBasicSprite.FillDirection.Vertical;
            icon.invert = true;
            icon.fillAmount = 0.675f;
        }

        // The atlas and sprite come from the item config; MakePixelPerfect then sets the native
        // size before the weapon and pet-chip size changes below.
        icon.atlas = UIAtlasManager.Ins.GetAtlas(cfg.icon_atlas);
        icon.spriteName = cfg.icon;
        icon.MakePixelPerfect();

        //显示等级
        Transform imeg = icon.transform.parent.FindChild(EquipLevelName);
        // The level label lives on the icon's parent, not on the icon, and is found by
        // EquipLevelName.
        UILabel label2 = null;
        if (imeg != null)
        {
            label2 = imeg.GetComponent<UILabel>();
        }
        // Item types 1, 2 and 3 count as equipment; only these show the level label.
        if (IsEquip(cfg))
        {
            // The label is created once, one depth above the icon and resizing to fit its text;
            // later calls only update the text.
            if (label2 == null)
            {
                UIFont font = UIAtlasManager.Ins.GetFont("BagLevelFont");

                label2 = NGUITools.AddWidget<UILabel>(icon.transform.parent.gameObject);
                label2.name = EquipLevelName;
                label2.bitmapFont = font;
                label2.depth = icon.depth + 1;

                label2.rawPivot = UIWidget.Pivot.Center;

                label2.overflowMethod = UILabel.Overflow.ResizeFreely;
                label2.transform.localPosition = new Vector3(3f, -31f, 0f);
            }
            // Shows "lv" plus the level requirement, for example "lv40". Non-equipment clears the
            // text but keeps the label object.
            label2.text = "lv" + cfg.level_limit.ToString();
        }
        else
        {
            if (label2)
            {
                label2.text = string.Empty;
            }
        }

        #region 宠物碎片拼块_开发中
        // The pet child sprites sit directly under the icon, unlike the level label.
        Transform goPetChipTransform = icon.transform.FindChild("PetChip");
        Transform goPetFrame = icon.transform.FindChild("PetFrame");
        Transform goPetLeveIcon = icon.transform.FindChild(PET_LEVEL_ICON);
        UISprite goPetChip = null;
        UISprite goPetFram = null;
        UISprite goPetLevelIcon = null;
        // The frame and level children are read only when the chip exists, and are expected to
        // have been created together with it.
        if (goPetChipTransform != null)
        {
            goPetChip = goPetChipTransform.GetComponent<UISprite>();
            goPetFram = goPetFrame.GetComponent<UISprite>();
            goPetLevelIcon = goPetLeveIcon.GetComponent<UISprite>();
        }
        if (cfg.type == 1)
        {
            icon.width = 50;
            icon.height = 80;
        }
        else if(isPetSoul)
        {
            // Pet soul icons are forced to 75 × 75, and their chip, frame and level sprites are
            // created once and shown again on reuse.
            FormatPetChipIconWH(icon);
            if (goPetChip == null)
            {
                goPetChip = HandleCreateIcon(icon.transform
                    , new Vector3(23, -19, 0)
                    , Vector3.one
                    , "PetChip"
                    , "MUBagAtlasRef"
                    , "chip");
            }
            else
            {
                ShowActive(goPetChip.transform, true);
            }
            if (goPetFram == null)
            {
                goPetFram = HandleCreatePetChipFontFrame(icon.transform);
            }
            else
            {
                ShowActive(goPetFram.transform, true);
            }

            // The level number is used as the sprite name in the art-font atlas, shown at half
            // scale.
            string lvStr = cfg.level.ToString();
            if (goPetLevelIcon == null)
            {
                goPetLevelIcon = HandleCreateIcon(icon.transform
                    , new Vector3(-19, -21.5f, 0)
                    , new Vector3(0.5f,0.5f, 1)
                    , PET_LEVEL_ICON
                    , "ArtFontAtlas3Ref"
                    , lvStr
                    );
            }
            else
            {
                ShowActive(goPetLevelIcon.transform, true);
                goPetLevelIcon.spriteName = lvStr;
                goPetLevelIcon.MakePixelPerfect();
                goPetLevelIcon.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            }
        }
        // For any non-pet item, pet decorations left from an earlier item in this slot are hidden,
        // not destroyed.
        if (!isPetSoul)
        {
            if (goPetChip != null)
            {
                ShowActive(goPetChip.transform, false);
            }
            if (goPetFram != null)
            {
                ShowActive(goPetFram.transform, false);
            }
            if (goPetLevelIcon != null)
            {
                ShowActive(goPetLevelIcon.transform, false);
            }
        }

        #endregion




		#region 时效性道具到期时间

		// The time-limit label is a child of the icon, not of its parent.
		Transform goTimeCoolDonw = icon.transform.FindChild(TimeLimitLabelName);
		// Only type 7, subtype 23 items get a countdown, and only when TimeLimit is true.
		if (TimeLimit && IsActivitLimitProp(cfg))
		{
			UILabel lab;
			if (goTimeCoolDonw == null)
			{
				lab = NGUITools.AddChild<UILabel>(icon.gameObject);
                lab.transform.localPosition = new Vector3(-40f, 28.0f, 0);
				lab.transform.name = TimeLimitLabelName;	
				lab.trueTypeFont = GetDefaultFont();
				lab.depth = icon.depth + 1;
				lab.rawPivot = UIWidget.Pivot.Left;
			}
			else
			{
				lab = goTimeCoolDonw.GetComponent<UILabel>();
			}

			// Every such item counts down GameInfo's golden-box remaining time, using the two-unit
			// format type FromateTimeSpan_DH_HM_MS_zh.
			TimeCoolDown time = TimeCoolDown.Begin(lab, GameInfo.Instance().GetGoldenBoxRemainTime());
            time.mTimeType = TimeCoolDown.TimeType.FromateTimeSpan_DH_HM_MS_zh;
		}
		else if (goTimeCoolDonw != null)
		{
			// The countdown is disabled and the label blanked rather than destroyed, so the same
			// child is reused when a time-limited item shows again.
			TimeCoolDown time = goTimeCoolDonw.GetComponent<TimeCoolDown>();
			if (time != null)
			{
				time.enabled = false;
			}

			UILabel lab = goTimeCoolDonw.GetComponent<UILabel>();
			if (lab != null)
			{
				lab.text = string.Empty;
			}
		}
		#endregion


        if (iconBG != null)
        {
            // Background sprite is chosen by quality and resized to its native size.
            iconBG.spriteName = UIItem.GetItemMiddleQualityBG(cfg.quality);
            iconBG.MakePixelPerfect();
        }
    }
    /// <summary>
    /// Undoes FormatEquipView's decorations without destroying anything, so a later FormatEquipView
    /// call can reuse the children.
    /// </summary>
    public static void ClearIconAttachs(Transform iconTrans)
    {
        ClearIconEquipLevelLabel(iconTrans);
        ClearIconPetChip(iconTrans);
        ClearIconTimeLimitLabel(iconTrans);
    }
    public static void ClearIconEquipLevelLabel(Transform iconTrans)
    {
        //显示等级
        Transform imeg = iconTrans.parent.FindChild(EquipLevelName);
        // Like FormatEquipView, this searches the icon's parent for the level label.
        if (imeg != null)
        {
            UILabel levelLabel = imeg.GetComponent<UILabel>();
            if (levelLabel != null)
            {
                levelLabel.text = string.Empty;
            }
        }
    }

    public static void ClearIconPetChip(Transform iconTrans)
    {
        Transform goPetChipTransform = iconTrans.FindChild("PetChip");
        Transform goPetFrame = iconTrans.FindChild("PetFrame");
        Transform goPetLeveIcon = iconTrans.FindChild(PET_LEVEL_ICON);
        UISprite goPetChip = null;
        UISprite goPetFram = null;
        UISprite goPetLevelIcon = null;
        // The frame is read only when the chip exists. The level icon is checked on its own, so a
        // slot with only a level sprite is still hidden.
        if (goPetChipTransform != null)
        {
            goPetChip = goPetChipTransform.GetComponent<UISprite>();
            goPetFram = goPetFrame.GetComponent<UISprite>();
        }
        if (goPetLeveIcon != null)
        {
            goPetLevelIcon = goPetLeveIcon.GetComponent<UISprite>();
        }
        if (goPetChip != null)
        {
            ShowActive(goPetChip.transform, false);
        }
        if (goPetFram != null)
        {
            ShowActive(goPetFram.transform, false);
        }
        if (goPetLevelIcon != null)
        {
            ShowActive(goPetLevelIcon.transform, false);
        }
    }
    /// <summary>
    /// Stops the countdown before clearing the text, so the text is not written again after this
    /// call.
    /// </summary>
    public static void ClearIconTimeLimitLabel(Transform iconTrans)
    {
        Transform goTimeCoolDonw = iconTrans.FindChild(TimeLimitLabelName);
        if (goTimeCoolDonw != null)
        {
            TimeCoolDown time = goTimeCoolDonw.GetComponent<TimeCoolDown>();
            if (time != null)
            {
                time.enabled = false;
            }
            UILabel lab = goTimeCoolDonw.GetComponent<UILabel>();
            if (lab != null)
            {
                lab.text = string.Empty;
            }
        }
    }
    public static bool IsPetChip(ItemConfig cfg)
    {
        if (cfg == null)
        {
            return false;
        }
        // Null config counts as not a pet chip. The rule matches the isPetSoul test in
        // FormatEquipView.
        return (cfg.type == 7) && (cfg.sub_type == 10) && cfg.icon != "chongwudang_68";
    }
    public static void FormatPetChipIconWH(UISprite target)
    {
        if (target != null)
        {
            // Matches the 75 × 75 size FormatEquipView gives pet soul icons; null is ignored.
            target.width = 75;
            target.height = 75;  
        }
    }

    public static UISprite HandleCreatePetChipFontFrame(Transform parent)
    {
        if (parent == null)
        {
            return null;
        }
        // Adds the frame sprite from the bag atlas at the parent's origin, with native size and
        // the name "PetFrame" that later lookups use.
        UISprite ret = NGUITools.AddSprite(parent.gameObject
            , UIAtlasManager.Ins.GetAtlas(@"MUBagAtlasRef")
            , "chongwudebeibaowaikuang");

        if (ret != null)
        {
            ret.transform.name = "PetFrame";
            ret.MakePixelPerfect();
            ret.transform.localPosition = Vector3.zero;
          
            return ret;
        }
        else
        {
			if(Logger.ms_bEnabled)
			{
            	Logger.Log("HandleCreatePetChipFontFrame Fail , can not find  altas or  spritename is not contains!!");
			}
        }
        return null;
    }
    public static UISprite HandleCreateIcon(Transform parent, Vector3 pos, Vector3 scale , string transName,string atlasName , string spriteName )
    {
        if (parent == null)
        {
            return null;
        }
        // The sprite is given the lookup name, native size, position and scale. A null result is
        // logged when logging is enabled and null is returned.
        UISprite ret = NGUITools.AddSprite(parent.gameObject
            , UIAtlasManager.Ins.GetAtlas(atlasName) 
            , spriteName);

        if (ret != null)
        {
            ret.transform.name = transName;
            ret.MakePixelPerfect();
            ret.transform.localPosition = pos;
            ret.transform.localScale = scale;
            return ret;
        }
        else
        {
			if(Logger.ms_bEnabled)
			{
            	Logger.Log("Create Icon atlasName :" + atlasName + "  spriteNaem :" + spriteName + " Fail , can not find  altas or  spritename is not contains!!");
			}
        }
        return null;
    }

    public static void RemoveChipSprite(Transform parent)
    {
        // Hides the chip rather than removing it, despite the method name.
        Transform goChipSprite = parent.FindChild("PetChip");
        if (goChipSprite != null)
        {
            UISprite goPetChip = goChipSprite.GetComponent<UISprite>();
            ShowActive(goPetChip.transform, false);
        }
    }

    #endregion
    public static void SetEquipGemHint(uint gemType, UISprite m_Icon, bool unlock)
    {
        // Locked holes are left exactly as they were; only unlocked ones are updated.
        if (!unlock)
            return;

        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(gemType);
        if (cfg != null)
        {
            m_Icon.enabled = true;
            // The gem's icon is shown at 0.3 alpha as a hint; a missing item config hides the icon
            // instead.
            m_Icon.alpha = 0.3f;
            m_Icon.atlas = UIAtlasManager.Ins.GetAtlas(cfg.icon_atlas);
            m_Icon.spriteName = cfg.icon;
            m_Icon.MakePixelPerfect();
        }
        else
        {
            m_Icon.enabled = false;
        }
    }

    public static Vector3 GetOffset(Transform mTrans)
    {
        // A transform that itself carries a UIAccessorBase has no offset.
        if (mTrans.GetComponent<UIAccessorBase>() != null)
        {
            return Vector3.zero;
        }

        Vector3 offset = Vector3.zero;
        CalculateOffset(mTrans, ref offset);
        return offset;
    }

    private static void CalculateOffset(Transform target, ref Vector3 offset)
    {
        // Adds up the local positions of the ancestors one by one. The walk stops at the first
        // parent holding a UIAccessorBase not named after MenuRapidEquip, so the target must sit
        // below such an accessor.
        Transform parentTrans = target.parent;
        UIAccessorBase baseT = parentTrans.GetComponent<UIAccessorBase>();
        // The rapid-equip accessor is treated like a plain transform, so its position is included
        // and the walk continues past it.
        if(baseT == null || (baseT != null && baseT.name == GUIMenuConfig.E_UINameType.MenuRapidEquip.ToString()))
        { 
            offset += parentTrans.localPosition;
            CalculateOffset(parentTrans, ref offset);
        }
    }

    public static UIModleCameraController CreateUIModleView(UIModleViewParm uiModleViewParm)
    {
        // The controller comes from UIModleRoot by index. If none is returned, nothing else is set
        // up and null goes back to the caller.
        UIModleCameraController modlecameraController = UIModleRoot.Ins.CreateModlecameraController(uiModleViewParm.modlecameraControllerIndex);

        if (modlecameraController != null)
        {
            // Order matters: the render texture is created before the view plane, because
            // CreateViewPlane is handed MRenderTexture.
            modlecameraController.CreateRenderTex(uiModleViewParm.renderTexWidth, uiModleViewParm.renderTexHeight, 24);
            modlecameraController.AttachModle(uiModleViewParm.modle, uiModleViewParm.modlePos, uiModleViewParm.modleRot, uiModleViewParm.modleScale);
            modlecameraController.SetCameraBGColor(uiModleViewParm.cameraBgColor);

            CreateViewPlane(uiModleViewParm.modleview, modlecameraController.MRenderTexture, uiModleViewParm.viewPlanePos, uiModleViewParm.viewPlaneDepth, uiModleViewParm.viewPlaneSize,uiModleViewParm.useRTT);
        }

        return modlecameraController;
    }

	public static void CreateViewPlane(UIModleView uiModleview, RenderTexture MRenderTex, Vector3 viewPlanePos, int viewPlaneDepth, Vector2 viewPlaneSize,bool useRTT)
	{
	   if (uiModleview == null)
	   {
		   return;
	   }
	   // The plane is created before the texture is assigned, since SetRenderTex applies to that
	   // plane.
	   uiModleview.CreateViewPlane(viewPlanePos);
	   uiModleview.SetRenderTex(MRenderTex, viewPlaneDepth, viewPlaneSize,useRTT);
	}
    /// <summary>
    /// 格式化金钱 6位是万  7位上亿
    /// </summary>
    /// <param name="coin"></param>
    /// <returns></returns>
    public static string FormatCoinStr(long coin)
    {
        string ret = string.Empty;

        // English uses K, M and B through ConvertNumToEnglish; other languages divide by 10000 and
        // add a table suffix.
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
        {
            ret = ConvertNumToEnglish(coin);
        }
        else
        {
            float temp = 0;

            // From 100000 upwards the amount is shown in units of ten thousand, truncated: 123456
            // gives 12 plus the suffix. Lower amounts print in full.
            if (coin >= 100000)
            {
                temp = (float)(coin / 10000.0f);
                ret = (uint)temp + ParseStringTable(1050420);
            }
            else if (coin >= 100000000)
            {
                temp = coin / 100000000.0f;
                ret = (uint)temp + ParseStringTable(1050849);
            }
            else
            {
                ret = coin.ToString();
            }
        }
        return ret;

    }

    /// <summary>
    /// 格式化资产--负数显示为0
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public static string FormatAssetStr(int count)
    {
        // Negative counts are clamped to zero before formatting.
        if (count < 0)
        {
            count = 0;
        }

        return FormatCoinStr(count);
    }

    /// <summary>
    /// 格式化数字--注意负数的情况
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    public static string FormatNumStr(long num)
    {
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
        {
            return ConvertNumToEnglish(num);
        }
        else
        {
            // Below 100000, including every negative value, the number prints in full. From 100000
            // on it is shown in truncated units of ten thousand: 250000 gives 25 plus the suffix.
            if (num < 100000)
            {
                return num.ToString();
            }
            else
            {
                float temp = num / 10000.0f;
                return (int)temp + ParseStringTable(1050420);
            }
        }
    }

    public static string ConvertNumToEnglish(uint num)
    {
        return ConvertNumToEnglish((long)num);
    }

    public static string ConvertNumToEnglish(int num)
    {
        // Negative ints are clamped to zero; the long overload does not clamp.
        if (num < 0)
        {
            num = 0;
        }

        return ConvertNumToEnglish((long)num);
    }

    public static string ConvertNumToEnglish(long num)
    {
        string ret = string.Empty;

        // Integer division truncates, so 1999 gives "1K" and 2500000 gives "2M". Values from one
        // billion up use "B", and negative longs print as they are.
        if (num < 1000)
        {
            ret = num.ToString();
        }
        else if (num < 1000000)
        {
            ret = ((long)(num / 1000)) + "K";
        }
        else if (num < 1000000000)
        {
            ret = ((long)(num / 1000000)) + "M";
        }
        else
        {
            ret = ((long)(num / 1000000000)) + "B";
        }
        return ret;
    }

    public static string ConvertToOrdinalNum(int num)
    {
        string ret = string.Empty;

        // 11, 12 and 13, and any number ending in them such as 112, always take "th"; otherwise
        // the last digit picks the suffix. 21 gives "21st", 22 gives "22nd", 111 gives "111th".
        int lastTwo = num % 100;
        switch (lastTwo >= 11 && lastTwo <= 13 ? 0 : num % 10)
        {
            case 1:
                ret = string.Format("{0}st", num);
                break;
            case 2:
                ret = string.Format("{0}nd", num);
                break;
            case 3:
                ret = string.Format("{0}rd", num);
                break;
            default:
                ret = string.Format("{0}th", num);
                break;
        }

        return ret;
    }

    public static string ConvertToSingularOrPlural(int count, string nouns)
    {
        string ret = string.Empty;

        // Counts up to 1 use the noun as given; larger counts append "s", so 3 and "coin" give "3
        // coins".
        ret = count <= 1 ? string.Format("{0} {1}", count, nouns) : string.Format("{0} {1}s", count, nouns);

        return ret;
    }

    public static string ConvertDiscountValue(float saleValue)
    {
        // The sale value is scaled by ten and taken from 100, so 8 gives "20%" and 9.5 gives "5%".
        return string.Format("{0}%", 100 - saleValue * 10);
    }

    /// <summary>
    /// 解析日常任务的介绍
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static string ParseDailyTask_Instrodution(TaskConfigForDailyTaskConfig config)
    {
        string strInstrodution = string.Empty;
        // Most daily task types fill their template with the challenge count alone. Kill,
        // pass-level and pass-chapter tasks add chapter, map and monster names, passed in the
        // order each template expects.
        switch ((TaskTypeForDailyTask)config.taskType)
        {
            case TaskTypeForDailyTask.ChallengeTower_DailyTask:
            case TaskTypeForDailyTask.ChallengeRanklist_DailyTask:
            case TaskTypeForDailyTask.ChallengeAbyss_DailyTask:
            case TaskTypeForDailyTask.IncreasePetSkill_DailyTask:
            case TaskTypeForDailyTask.PetGrow_DailyTask:
            case TaskTypeForDailyTask.EquipmentBaptize_DailyTask:
            case TaskTypeForDailyTask.UnionDonate_DailyTask:
            case TaskTypeForDailyTask.UnionBoss_DailyTask:
            case TaskTypeForDailyTask.Astrology_DailyTask:
            case TaskTypeForDailyTask.Mall_DailyTask:
            case TaskTypeForDailyTask.HonourMall_DailyTask:
			case TaskTypeForDailyTask.GlodHand_DailyTask:
			case TaskTypeForDailyTask.BuyAddActionPoint_DailyTask:
			case TaskTypeForDailyTask.UpgradeWing_DailyTask:
			case TaskTypeForDailyTask.ChallengePVP_DailyTask:
			case TaskTypeForDailyTask.ChallengeAnyCopy_DailyTask:
			case TaskTypeForDailyTask.SetEquipLevel_DailyTask:
			case TaskTypeForDailyTask.RefreshMayaAtt_DailyTask:
			case TaskTypeForDailyTask.StoneComposite_DailyTask:
			case TaskTypeForDailyTask.DefilSquare_DailyTask:
			case TaskTypeForDailyTask.ScoopMine_DailyTask:
			case TaskTypeForDailyTask.MedalMall_DailyTask:
                // The count is passed as an object here but as a string in the name-based cases;
                // both format the same way.
                strInstrodution = string.Format(config.taskIntroduction, config.challengeNum);
                break;
            case TaskTypeForDailyTask.KillMonster_DailyTask:
                // Map and monster configs are read without null checks, so those ids must exist in
                // the tables.
                string levelChapterName = GetLevelChapterName(config.LevelChapter);
                string worldMapName = WorldMapConfigManager.Instance().GetWorldMapConfig(config.levelID).Name;
                string monsterName = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(config.monsterID).Name;
                strInstrodution = string.Format(config.taskIntroduction, levelChapterName, worldMapName, monsterName, config.challengeNum.ToString());
                break;
            case TaskTypeForDailyTask.PassLevel_DailyTask:
                string levelChapterName1 = GetLevelChapterName(config.LevelChapter);
                string worldMapName1 = WorldMapConfigManager.Instance().GetWorldMapConfig(config.levelID).Name;
                strInstrodution = string.Format(config.taskIntroduction, levelChapterName1, worldMapName1, config.challengeNum.ToString());
                break;
            case TaskTypeForDailyTask.PassChapterLevel_DailyTask:
                string levelChapterName2 = GetLevelChapterName(config.LevelChapter);
                strInstrodution = string.Format(config.taskIntroduction, levelChapterName2, config.challengeNum.ToString());
                break;
            default:
                strInstrodution = string.Format(config.taskIntroduction, config.challengeNum);
                break;
        }

        return strInstrodution;
    }

    private static string GetLevelChapterName(int levelChapter)
    {
        // A chapter of -1 means the player's current newest chapter from WorldMapManager.
        int chapterID = levelChapter == -1 ? WorldMapManager.Instance().GetCurNewChapter() : levelChapter;
        WorldMapNameConfig wc = WorldMapConfigManager.Instance().GetWorldMapNameConfig(chapterID);
        return wc.Name;

    }

    /// <summary>
    /// 获取宝箱内物品个数
    /// </summary>
    /// <param name="boxReward"></param>
    /// <param name="boxIndex"></param>
    /// <returns></returns>
    public static int GetDailyTask_AwardCount(DailyTasksConfigManager.BoxReward boxReward, int boxIndex)
    {
        // Reads one box reward slot by index; the index must be within the box's item list.
        uint itemID = boxReward.boxRewardITems[boxIndex].cfg.id;
        int itemNum = boxReward.boxRewardITems[boxIndex].count;

        // Items 65535 and 65530 scale with yesterday's level: 65535 uses the coin parameter, 65530
        // the exp parameter.
        if (itemID == 65535 || itemID == 65530)
        {
            float levelPar = itemID == 65535 ? boxReward.levelCoinPar : boxReward.levelExpPar;
            // With itemNum 100, parameter 2, yesterday's level 30, level_min 20 and base 1.5, the
            // result is (100 + 2 × 10) × 1.5 = 180, rounded up. Other items return their plain
            // count.
            float  floatResult = (itemNum + levelPar * (DailyTaskInfo.Instance().levelYesterday - boxReward.level_min)) * boxReward.rewardBaseNume;
            return Mathf.CeilToInt(floatResult);
        }
        else
        {
            return itemNum;
        }


    }

    /// <summary>
    /// 计算每格奖励
    /// </summary>
    /// <param name="round"></param>
    /// <param name="girdIndex"></param>
    /// <returns></returns>
    public static int CalcuteRewardCount(int round, int girdindex)
    {
        // Grids are numbered 24 per round, counted from 1 within the round. Round 2, grid 5 gives
        // 2 × 24 + 5 - 1 = 52.
        return round * 24 + girdindex - 1;
    }

    public static int CalcuteGridAward(uint itemID, int count, int gridID, int level_min, int orLevel, float levelExpPar, float levelCoinPar)
    {
        // Same level scaling as GetDailyTask_AwardCount, but the level is passed in and the
        // multiplier comes from the grid config. A missing grid config gives 0.
        if (itemID == 65535 || itemID == 65530)
        {
            int num = 0;
            GridConfigForDailyTaskConfig cfg = DailyTasksConfigManager.Instance().GetGridConfigForDailyTaskConfig(gridID);
            if (cfg != null)
            {
                float levelPar = itemID == 65535 ? levelCoinPar : levelExpPar;
                // With count 50, level difference 5, parameter 3 and multiplier 2, the reward is
                // (50 + 15) × 2 = 130, rounded up.
                float floatResult = (count + (orLevel - level_min) * levelPar) * cfg.rewardParameter;
                num = Mathf.CeilToInt(floatResult);
            }
            return num;
        }
        else
        {
            return count;
        }
    }

    public static int CalcuteRadomGridAward(RandGridForDailyTaskConfig randGridCfg, int count)
    {
        switch ((E_DailyTasks_ResultType)randGridCfg.resultType)
        {
            case E_DailyTasks_ResultType.EXP:
                // Exp rewards are a fraction of the exp for yesterday's level, truncated to int.
                return (int)(ActorHelper.CalcLevelExp(DailyTaskInfo.Instance().levelYesterday) * randGridCfg.resultParameter); //计算等级经验奖励
            case E_DailyTasks_ResultType.Dial_Count:
            case E_DailyTasks_ResultType.Coin:
            case E_DailyTasks_ResultType.RedCystal:
            case E_DailyTasks_ResultType.Seeing:
                // These types use the configured parameter itself as the amount; copy steps and
                // unknown types keep the passed count.
                return (int)randGridCfg.resultParameter;
            case E_DailyTasks_ResultType.CopyStep:
            default:
                return count;
        }
    }

    /// <summary>
    /// 解析战斗队列
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string ParsePetBattleQueue(E_PetEquipSlotType index)
    {
        // Slot 0 and the virtual slot share one label; other slots get the base label followed by
        // the slot number.
        if((int)index == 0 || index == E_PetEquipSlotType.Virtual)
            return ParseStringTable(1050850);
        else
            return ParseStringTable(1050851) + (int)index;
    }
    
    /// <summary>
    /// 设置Visitor透明
    /// </summary>
    /// <param name="visitor"></param>
    /// <param name="alpha"></param>
    public static void SetVisitorAllAlpha(UIVisitor visitor, float alpha)
    {
        // A null visitor is ignored, and each array is checked on its own, as in SetVisitorColor.
        if (visitor == null)
            return;
        if (visitor.sprites != null)
        {
            for (int i = 0, imax = visitor.sprites.Length; i < imax; i++)
            {
                visitor.sprites[i].alpha = alpha;
            }
        }
        if (visitor.labels != null)
        {
            for (int i = 0, imax = visitor.labels.Length; i < imax; i++)
            {
                visitor.labels[i].alpha = alpha;
            }
        }
    }

    public static string SetDailyTaskFontColor(string msg, GridQualityForDailyTask type)
    {
        // Same four tag colours as SetQulityItemColor, keyed by grid quality instead of an int.
        switch (type)
        {
            case GridQualityForDailyTask.Grid_Green_DailyTask:
                return "[00FF00]" + msg + "[-]";
            case GridQualityForDailyTask.Grid_Blue_DailyTask:
                return "[0098F9]" + msg + "[-]";
            case GridQualityForDailyTask.Grid_Purple_DailyTask:
                return "[916BFF]" + msg + "[-]";
            case GridQualityForDailyTask.Grid_Orange_DailyTask:
                return "[FF8A00]" + msg + "[-]";
        }
        return "[FFFFFF]" + msg + "[-]";
    }

    public static void SetButtonActive(bool active, UIButton m_uiBtn)
    {
        SetButtonActive(active, m_uiBtn, Color.white);
    }
    
    public static void SetButtonActive(bool active, UIButton m_uiBtn, Color oldColor)
    {
        if (m_uiBtn != null)
        {
            // The default colour is set before isEnabled, so NGUI's state change works from the
            // restored colour.
            m_uiBtn.defaultColor = oldColor;
            m_uiBtn.isEnabled = active;
        }
    }

    public static void SetButtonActive(bool active, UISprite[] btnSprites, UILabel[] btnLabels, Collider _colliser = null)
    {
        SetButtonActive(active, btnSprites, btnLabels, _colliser, Color.white);
    }

    public static void SetButtonActive(bool active, UISprite[] btnSprites, UILabel[] btnLabels, Collider _colliser, Color oldColor)
    {
        if (btnSprites != null && btnSprites.Length > 0)
        {
            // Disabled sprites use DisableColor while disabled labels use Color.grey, so the two
            // tints differ slightly. Enabled widgets go back to oldColor.
            Color tempColor = active ? oldColor : GUIHelper.DisableColor;
            foreach (UISprite sprite in btnSprites)
            {
                sprite.color = tempColor;
            }
        }

        if (btnLabels != null && btnLabels.Length > 0)
        {
            foreach (UILabel lab in btnLabels)
            {
                lab.color = active ? oldColor : Color.grey;
            }
        }

        if (_colliser != null)
        {
            // Toggling the collider is what actually blocks clicks; the colours only show the
            // state.
            _colliser.enabled = active;
        }
    }
    //产生列表
    public static void SetAttachValues(List<Transform> transList, UITableEX ex, string[] values)
    {
        // transList is owned by the caller and holds the rows added by the previous call. They are
        // removed from the table and the list is emptied before the new values are added.
        if (transList.Count > 0)
        {
            foreach (Transform item in transList)
            {
                ex.Remove(item);
            }
            transList.Clear();
        }

        if (values == null)
        {
            return;
        }
        if (values.Length > 0)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (values == null)
                    continue;
                // Each value gets a new table row whose UILabel shows it, and the row is kept in
                // transList so the next call can remove it.
                Transform trans = ex.Add(string.Empty, true);
                UILabel lab = trans.GetComponent<UILabel>();
                lab.text = values[i];        
                transList.Add(trans);
            }
        }
    }

    #region 黑色背景
    /// <summary>
    /// 创建黑色背景板  TopRoot BottomRoot RightRoot LeftRoot
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static UISprite CreateBlackBG(Transform target)
    {
        // Creates a new "blackBG" child on each call at the target's origin. Nothing checks for an
        // existing one.
        GameObject topObj = new GameObject("blackBG");
        Transform topTran = topObj.transform;
        topTran.parent = target;
        topTran.localPosition = Vector3.zero;
        topTran.localScale = Vector3.one;

        UISprite blackSprite = topObj.AddComponent<UISprite>();
        blackSprite.type = UIBasicSprite.Type.Sliced;
        // Depth -1 puts it behind widgets at depth 0 and above on the same panel.
        blackSprite.depth = -1;
        // Red is 1/255, effectively black, at 0.8 alpha.
        blackSprite.color = new Color(1.0f / 255.0f, 0.0f, 0.0f, 0.8f);
        blackSprite.atlas = UIAtlasManager.Ins.GetAtlas(@"MUMainAtlasRef");
        blackSprite.spriteName = @"xietiaotikuang";

        // Stretching on both axes to the menu camera makes the sprite cover the whole screen
        // whatever the target's size.
        UIStretch stretch = topObj.AddComponent<UIStretch>();
        stretch.uiCamera = MenuPlatform.Ins.m_MenuCamera;
        stretch.style = UIStretch.Style.Both;
        return blackSprite;
    }
    #endregion

    #region 与日常任务有关判断
	/// <summary>
	/// 打开mainUI前先判断是否打开日常任务界面
	/// </summary>
	/// <param name="hideBeforeMenuAction"></param>
	/// <param name="isNeedCalculateFight"></param>
	public static void CheckDailyTaskBeforeOpenMainUI(Action hideBeforeMenuAction, bool isNeedCalculateFight = false)
	{
		// When the daily-task jump flag is set, hiding the current menu is deferred until the
		// city's daily-task result arrives, and the daily task menu opens instead of the main UI.
		if (GameInfo.Instance().DailyTaskJumpMark)
		{
			// Assigning replaces any earlier result callback.
			GameStateCity.Instance().OnGetCityDailyTasksRst = () => {
				if (hideBeforeMenuAction != null)
					hideBeforeMenuAction();
			};
			GUIGlobalEventHandler.Instance().OpenDailyTaskMenu();
		}
		else
		{
			// Without the jump flag, the current menu hides first and then the main UI opens.
			if (hideBeforeMenuAction != null)
				hideBeforeMenuAction();
			OpenAndRefreshMainUI(isNeedCalculateFight);
			RefreshopenRoutineTasksUI();
		}
	}

	/// <summary>
	/// 打开和刷新mainUI
	/// </summary>
	public static void OpenAndRefreshMainUI(bool isNeedCalculateFight = false)
	{
        // The main UI is shown and its asset display refreshed before the power value is
        // recalculated or reset.
        ComponentSingleton<MainUI>.Ins.Show();
		CommonUIManager.Instance().refreshAssets();
		// Recomputing total power is optional; otherwise only the main UI percentage is reset.
		if (isNeedCalculateFight)
		{
			FightEvaluationManager.Instance().CalculateTotalMaxPower();
		}
		else
		{
			FightEvaluationManager.Instance().ResetMainUIPercent();
		}
		GUIGlobalEventHandler.Instance().ExamineRoutineTaskRedTip();
		RefreshopenRoutineTasksUI();
	}

	/// <summary>
	/// 打开日常任务界面
	/// </summary>
	public static void RefreshopenRoutineTasksUI()
	{
		// Opens the routine tasks window only while GameInfo's flag asks for it.
		if (GameInfo.Instance().OpenRoutineTasksUIMark)
		{
			GUIGlobalEventHandler.Instance().openRoutineTasksUI();
		}
	}
	#endregion

    #region 逻辑经验条
    /// <summary>
    /// 刷新经验条
    /// </summary>
    /// <param name="value"></param>
    /// <param name="stopExpSlider"></param>
    /// <param name="m_expSliderQueue"></param>
    /// <param name="mExpSlider"></param>
    /// <param name="showAddExpEffect"></param>
    /// <param name="m_ExpProgress"></param>
    public static void RefreshExpSlider(float value, ref bool stopExpSlider, ref Queue<float> m_expSliderQueue, ref TweenSlider mExpSlider, ref bool showAddExpEffect, ref UISlider m_ExpProgress)
    {
        // With the effect off, the pending queue is cleared and the tween stopped, and the bar
        // jumps straight to the value.
        if (!showAddExpEffect)
        {
            stopExpSlider = true;
            m_expSliderQueue.Clear();
            if (mExpSlider != null)
            {
                mExpSlider.enabled = false;
            }
            m_ExpProgress.value = value;
        }
        else
        {
            // With the effect on, the value is only queued. Code elsewhere is expected to read
            // this queue and animate through it in order.
            stopExpSlider = false;
            m_expSliderQueue.Enqueue(value);
        }
    }
    #endregion
    /// <summary>
    /// 打开聊天UI
    /// </summary>
    public static void OpenChatUI(E_Chat_Region region = E_Chat_Region.City)
    {
        // Opens chat only when the level gate in CanChat passes and the battle HUD define is on;
        // the region is set after showing.
        if (CanChat() && Defines.ACTIVE_BATTLE_HUD)
        {
            ComponentSingleton<ChatUI>.Ins.Show();
            ComponentSingleton<ChatUI>.Ins.SetChatRegion(region);
        }
    }

    /// <summary>
    /// 根据提供的信息生成表情
    /// </summary>
    /// <param name="fs"></param>
    /// <returns></returns>
    public static UISprite CreateFace(FaceStruct fs, UILabel label, Vector3 scale, UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft)
    {
        if (label != null)
        {
            UISprite faceSp = null;
            // The object is new, so it never has a UISprite yet and one is always added.
            GameObject go = new GameObject(fs.faceName);
            Transform goT = go.transform;
            goT.parent = label.transform;
            // The sprite is drawn one depth above the label so the face appears on top of the
            // text.
            faceSp = go.GetComponent<UISprite>();
            if (faceSp == null)
            {
                faceSp = go.AddComponent<UISprite>();

            }
            faceSp.pivot = pivot;
            faceSp.depth = label.depth + 1;
            faceSp.atlas = fs.atlas;
            faceSp.spriteName = fs.faceName;
            faceSp.MakePixelPerfect();
            goT.localScale = scale;
            goT.localPosition = fs.pos;
            goT.localRotation = Quaternion.identity;
            // The created object is stored on the FaceStruct so the caller can find or remove it
            // later.
            fs.go = go; //为了解决下标问题
            return faceSp;
        }
        return null;
    }

    public static int GetTextWidth(UILabel label, string text)
    {
        int width = 0;
        int step = string.IsNullOrEmpty(text) ? 0 : text.Length;//步进
        for (int i = 0; i < step; i++)
        {
            char c = text[i];
            // Estimate only: digits count as half the font size plus spacing, everything else as
            // full size plus spacing. With size 20 and spacing 1, "a1" gives 21 + 11 = 32.
            width += char.IsDigit(c) ? (label.fontSize / 2 + label.spacingX) : (label.fontSize + label.spacingX);
        }
        return width;
    }

    /// <summary>
    /// 现在服务器的类型是按照游戏中优先级的问题
    /// </summary>
    /// <param name="serverType"></param>
    /// <returns></returns>
    public static E_ChatType CovertToCType(EChatTypeMobile serverType)
    {
        // Unmapped server types fall back to AllServer; CovertToSType maps the same six types
        // back.
        switch (serverType)
        {
            case EChatTypeMobile.E_PRIVATE_CHAT:
                return E_ChatType.Private;
            case EChatTypeMobile.E_UNION_CHAT:
                return E_ChatType.Union;
            case EChatTypeMobile.E_ALLSRV_NOTI:
                return E_ChatType.AllServer;
            case EChatTypeMobile.E_WORLD_CHAT:
                return E_ChatType.World;
            case EChatTypeMobile.E_SYS_GM_NOTI_MAP:
                return E_ChatType.System;
            case EChatTypeMobile.E_TEAM_CHAT:
                return E_ChatType.Team;
        }
        return E_ChatType.AllServer;
    }

    public static EChatTypeMobile CovertToSType(E_ChatType type)
    {
        // Inverse of CovertToCType for the six mapped types; anything else becomes E_ALLSRV_NOTI.
        switch (type)
        {
            case E_ChatType.Private:
                return EChatTypeMobile.E_PRIVATE_CHAT;
            case E_ChatType.Union:
                return EChatTypeMobile.E_UNION_CHAT;
            case E_ChatType.AllServer:
                return EChatTypeMobile.E_ALLSRV_NOTI;
            case E_ChatType.World:
                return EChatTypeMobile.E_WORLD_CHAT;
            case E_ChatType.System:
                return EChatTypeMobile.E_SYS_GM_NOTI_MAP;
            case E_ChatType.Team:
                return EChatTypeMobile.E_TEAM_CHAT;
        }
        return EChatTypeMobile.E_ALLSRV_NOTI;
    }

    public static string AttachChannelName(string chatMsg, E_ChatType type, string serverName)
    {
        string channelName = string.Empty;
        // Builds a coloured channel prefix and puts it in front of the message.
        switch (type)
        {
            case E_ChatType.Union:
                channelName = ParseStringTable(1050852);
                break;
            case E_ChatType.AllServer:
                channelName = ParseStringTable(1050853);
                break;
            case E_ChatType.World:
                // World chat shows the sender's server name in brackets, or a table fallback when
                // the name is empty.
                string serverNameTemp = serverName;
                if (string.IsNullOrEmpty(serverName))
                {
                    serverNameTemp = ParseStringTable(1050854);
                }
                channelName = "["+ serverNameTemp + "]";
                break;
            case E_ChatType.System:
                channelName = ParseStringTable(1050855);
                break;
            case E_ChatType.Team:
                channelName = ParseStringTable(1050856);
                break;
            default:
                channelName = string.Empty;
                break;

        }
        // Private and unlisted types have an empty channel name. FormatColorChatMsg returns empty
        // for empty input, so the message appears with no prefix.
        return FormatColorChatMsg(channelName, type) + chatMsg;
    }

    public static bool IsEquip(uint itemType)
    {
        // Types 1, 2 and 3 are equipment; FormatEquipView uses this to decide on the level label.
        return itemType == 2
               || itemType == 1
               || itemType == 3;
    }

    public static bool IsEquip(ItemConfig cfg)
    {
        if (cfg == null)
            return false;
        else
            return IsEquip(cfg.type);
    }

    public static HelpButton RegisterHelpButton(Transform root, HelpUI.HelpMenuType menuType, int depth = 1 ,int colliderDepth = -20)
    {
        // The help button prefab is loaded as a pooled GUI effect under root at its origin, at
        // unit scale.
        GameObject go = GUIHelper.LoadGUIPrefabWithParent(m_helpButton, root, Vector3.one, Vector3.zero);
        if (go != null)
        {
            HelpButton helpButton = go.GetComponent<HelpButton>();
            if (helpButton != null)
            {
                helpButton.m_helpMenuType = menuType;
                // The prefab must carry a background with a UIWidget and a BoxCollider; they are
                // read without null checks.
                helpButton.m_background.GetComponent<UIWidget>().depth = depth;
                // The collider's z centre is moved to colliderDepth, by default -20.
                helpButton.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, (float)colliderDepth);
                return helpButton;
            }
        }

        return null;
    }

    public static bool CanChat()
    {
        // Chat is gated by world parameter 53 against the player's level. A missing parameter
        // allows chat.
        WorldParConfig worldParConfig = WorldParConfigManager.Instance().getParConfig(53);
        if (worldParConfig != null)
        {
            if (MyPlayerInfo.Instance().Level >= worldParConfig.parValue)
            {
                return true;
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    public static Font GetDefaultFont()
    {
        // Loaded through PrefabCache on each call; the cast yields null if the asset is not a
        // Font.
        return PrefabCache.Instance().LoadPrefab("Font/COOPBL") as Font;
    }

    public static void SetVFXShaderTop(GameObject line)
    {
        if (null == line)
        {
            return;
        }
        Material lineMat = GetLineVFXMat(line);
        if (lineMat == null)
        {
            return;
        }
        // Swaps the line material to the always-on-top unlit shader. Shader.Find returns null for
        // a shader not included in the build.
        lineMat.shader = Shader.Find("Custom/NoClippedUnlitModel_Top");
    }

    public static string GetRedBlueGemText(uint redNum, uint blueNum)
    {
        string strGemCount = string.Empty;
        if (redNum > 0)
        {
            // Appends literal marker text, a backslash sequence written as plain characters,
            // followed by the count. Each colour is added only when its count is above zero.
            strGemCount += "\\ue998" + redNum;
        }
        if (blueNum > 0)
        {
            strGemCount += "\\ue999" + blueNum;
        }

        return strGemCount;
    }

    //根据阵营获取红蓝宝石
    public static string ParseCrystalFaceStr(uint totalCost, uint redCost, uint blueCost)
    {
        string str = string.Empty;
        // A nonzero red cost always shows red, and blue is added only when the total is more than
        // red. A zero red cost shows blue alone, even when blue is zero too.
        if (redCost != 0)
        {
            str = "\\ue998 " + redCost;
            if (totalCost > redCost)
            {
                str += "  \\ue999 " + blueCost;
            }
        }
        else
        {
            str += "\\ue999 " + blueCost;
        }
        return str;
    }

    /// <summary>
    /// 背包不足弹框
    /// </summary>
    /// <param name="needNum"></param>
    /// <param name="goToAction"></param>
    /// <param name="cancelAction"></param>
    public static void CreateCleanBagHint(int needNum, Action goToAction, Action cancelAction = null)
    {
        // The needed count is put into the hint template, which has a go button.
        string hintMsg = string.Format(ParseStringTable(1050857), needNum);

        // The cancel button text is passed only when a cancel action exists, so no cancel button
        // is requested without one.
        ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(hintMsg, ParseStringTable(1050858), goToAction,
            cancelAction != null ? ParseStringTable(1050859) : null, cancelAction);
    }

    public static void CreateForceCleanBagHint(int needNum, Action goToAction = null)
    {
        string hintMsg = string.Format(ParseStringTable(1050860), needNum);

        // Without a go action, a single button with a different label and no action is shown; with
        // one, only the go button is shown.
        if (goToAction == null)
        {
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(hintMsg, ParseStringTable(1050083), null, string.Empty, null);
        }
        else
        {
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(hintMsg, ParseStringTable(1050858), goToAction, null, null);
        }
    }
    public static void ReplayFX(NcCurveAnimation[] ncCurveAnims, Material[] ncMaterials, Color[] oriColors)
    {
        // Restores each effect to scale 1 and its original tint, then restarts its curve
        // animation. The three arrays are read by the same index, so they must line up and be at
        // least as long as ncCurveAnims.
        if (ncCurveAnims != null)
        {
            for (int i = 0, imax = ncCurveAnims.Length; i < imax; i++)
            {
                NcCurveAnimation ncCurveAnim = ncCurveAnims[i];
                ncCurveAnim.transform.localScale = Vector3.one;
                ncMaterials[i].SetColor("_TintColor", oriColors[i]);
                ncCurveAnims[i].ResetAnimation();
            }
        }
    }

    public static GameObject GetLineVFXGo(Transform _parent,bool clipping = false)
    {
        // Loads the clipped or non-clipped line prefab under the parent at m_lineVFXScale.
        GameObject line = GUIHelper.LoadGUIPrefabWithParent(clipping ? m_lineVFXPath_Clipping : m_lineVFXPath_NoClipping, _parent, m_lineVFXScale, Vector3.zero);
        Material lineMat = GetLineVFXMat(line);
        if (lineMat != null)
        {
            // The clipped variant starts on the 50 shader and the non-clipped one on the 32
            // shader; SetLineVFXTexAndShader swaps between them later.
            lineMat.shader = clipping ? Shader.Find("Custom/ClippedUnlitModel_50") : Shader.Find("Custom/NoClippedUnlitModel_32");
        }
        return line;
    }

    public static void SetLineVFXTexAndShader(GameObject line, E_UI_ITEMS_QUALITY quality, bool UIDepth_50)
    {
        if (null == line)
        {
            return;
        }
        Material lineMat = GetLineVFXMat(line);
        if (lineMat == null)
        {
            return;
        }
        Texture diffuseMap = GetLineVFXTexByItemQuality(quality);
        if (diffuseMap != null)
        {
            lineMat.mainTexture = diffuseMap;
        }
        // When true, any 32 or Top shader moves to its 50 counterpart within the same clipped or
        // non-clipped family.
        if (UIDepth_50)//50
        {
            if (Shader.Find("Custom/NoClippedUnlitModel_32") == lineMat.shader
                || Shader.Find("Custom/NoClippedUnlitModel_Top") == lineMat.shader)
            {
                lineMat.shader = Shader.Find("Custom/NoClippedUnlitModel_50");
            }
            if (Shader.Find("Custom/ClippedUnlitModel_Bag_32") == lineMat.shader
                || Shader.Find("Custom/ClippedUnlitModel_Top") == lineMat.shader)
                {
                   lineMat.shader = Shader.Find("Custom/ClippedUnlitModel_50");
                }
        }
        else//32
        {
            // When false, any 50 or Top shader moves to its 32 counterpart; for clipped lines that
            // is ClippedUnlitModel_Bag_32. Shaders outside these names are left as they are.
            if (Shader.Find("Custom/ClippedUnlitModel_50") == lineMat.shader
                || Shader.Find("Custom/ClippedUnlitModel_Top") == lineMat.shader)
            {
                lineMat.shader = Shader.Find("Custom/ClippedUnlitModel_Bag_32");
            }
            if (Shader.Find("Custom/NoClippedUnlitModel_50") == lineMat.shader
                || Shader.Find("Custom/NoClippedUnlitModel_Top") == lineMat.shader)
            {
                lineMat.shader = Shader.Find("Custom/NoClippedUnlitModel_32");
            }
        }
    }

    public static void SetLineVFXTex(GameObject line, E_UI_ITEMS_QUALITY quality)
    {
        if (null == line)
        {
            return;
        }
        Material lineMat = GetLineVFXMat(line);
        if (lineMat == null)
        {
            return;
        }
        Texture diffuseMap = GetLineVFXTexByItemQuality(quality);
        if (diffuseMap != null)
        {
            lineMat.mainTexture = diffuseMap;
        }
    }

    public static Material GetLineVFXMat(GameObject line)
    {
        if (line == null)
        {
            return null;
        }
        // Prefers the ClippedModel's own material, and otherwise uses the first MeshRenderer's
        // material.
        ClippedModel vfxRenderer = line.GetComponentInChildren<ClippedModel>();
        Material mat = null;
        if (vfxRenderer != null)
        {
            mat = vfxRenderer._material;
        }
        else
        {
            MeshRenderer meshRenderer = line.GetComponentInChildren<MeshRenderer>();
            if (meshRenderer != null)
            {
                mat = meshRenderer.material;
            }
        }
        return mat;
    }

    /// <summary>
    /// 设置特效或者控制特效播放速度（目前只有加载线特效用到，所以先写死调用GetLineVFXMat）
    /// </summary>
    /// <param name="speed"></param>
    public static void SetLineVFXSpeed(GameObject line, float speed = -1)
    {
        if (null == line)
        {
            return;
        }
        // Sets only the x scroll speed of the first UV animation found. The default of -1 is
        // passed straight through.
        NcUvAnimation comp = line.GetComponentInChildren<NcUvAnimation>();
        if (comp != null)
        {
            comp.m_fScrollSpeedX = speed;
        }
    }

    private static Texture GetLineVFXTexByItemQuality(E_UI_ITEMS_QUALITY quality)
    {
        string fileName = string.Empty;
        // Only blue, gold, green and purple have line textures. Other qualities give null, and the
        // callers then leave the current texture in place.
        switch (quality)
        {
            case E_UI_ITEMS_QUALITY.Blue:
                fileName = "ui_line_b";
                break;
            case E_UI_ITEMS_QUALITY.Gold:
                fileName = "ui_line_y";
                break;
            case E_UI_ITEMS_QUALITY.Green:
                fileName = "ui_line_g";
                break;
            case E_UI_ITEMS_QUALITY.Purple:
                fileName = "ui_line_pur";
                break;
            default:
                break;
        }

        if (string.IsNullOrEmpty(fileName))
        {
            return null;
        }
        return GetLineVFXTexByName(fileName);
    }

    public static void SetLineVFXTexByName(GameObject line, string name)
    {
        // A missing material or texture leaves the line unchanged; this method does not check line
        // for null before reading its material.
        Material lineMat = GetLineVFXMat(line);
        if (lineMat == null)
        {
            return;
        }
        Texture diffuseMap = GetLineVFXTexByName(name);
        if (diffuseMap != null)
        {
            lineMat.mainTexture = diffuseMap;
        }
    }

    public static Texture GetLineVFXTexByName(string name)
    {
        return PrefabCache.Instance().LoadPrefab(sLineTexPath + name) as Texture;
    }

    public static void PlayPetRebirthAnim()
    {
        // Finds the local player's pet and switches it to the Born state; with no pet, nothing
        // happens.
        Pet localPet = ActorManager.Instance().GetPetByMaster(ActorManager.Instance().LocalPlayer);
        if (localPet != null)
        {
            localPet.ChangeState(EActorState.Born, null);
        }
    }

    public static void CreateDisactiveEXBtnLabel(Transform parent ,string msg,Vector3 pos ,int fontSize = 16)
    {
        UILabel bottomLabel = null;
        // Reuses the child named "EXDisLabel" when it exists; otherwise one is created.
        Transform trans = parent.FindChild("EXDisLabel");
        UIWidget[] widgets = parent.GetComponentsInChildren<UIWidget>();
        int maxDepth = 0;

        if (widgets != null)
        {
            // The highest depth among widgets under the parent is found so a new label can be
            // drawn above all of them.
            for (int i = 0, imax = widgets.Length; i < imax; i++)
            {
                if (widgets[i].depth > maxDepth)
                {
                    maxDepth = widgets[i].depth;
                }
            }
        }

        if (trans != null)
        {

            bottomLabel = trans.GetComponent<UILabel>();
        }
        // Font, overflow, depth and position are set only when the label is created; the position
        // of an existing label is never changed.
        if (bottomLabel == null)
        {
  
            GameObject bottomLabelGo = new GameObject("EXDisLabel");
            Transform bottomLabelTrans = bottomLabelGo.transform;
            bottomLabel = bottomLabelGo.AddComponent<UILabel>();
            bottomLabel.trueTypeFont = GetDefaultFont();
            bottomLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            bottomLabel.depth = maxDepth + 1;
            bottomLabelTrans.parent = parent;
            bottomLabelTrans.localScale = Vector3.one;
            bottomLabelTrans.localRotation = Quaternion.identity;
            bottomLabelTrans.localPosition = pos;

        }

        // Size, greyed colour and text are applied on every call, for both new and reused labels.
        if(bottomLabel != null)
        {
            bottomLabel.fontSize = fontSize;
            bottomLabel.color = DisableColor;
            bottomLabel.text = msg;
        }

    }

    public static void DetachDisactiveEXBtnLabel(Transform parent)
    {
        Transform trans = parent.FindChild("EXDisLabel");
        if (trans != null)
        {
            // Destroys the label object, unlike the icon helpers above, which only hide.
            UnityEngine.GameObject.Destroy(trans.gameObject);
        }
    }
    public static void AnalysisMailAndAnnouncementPrefix(ref string msg)
    {

        // The keys are checked in a fixed order and the first contained one wins. Only the
        // world-boss branch also requests the boss status.
        if (msg.Contains(MARKBOSS))
        {
            AnalysisWorldBossPrefix(ref msg); ComponentSingleton<MainUI>.Ins.RequestWorldBossStatus();
        }
        else if (msg.Contains(ITEMID))
        {
            AnalysisItemPrefix(ref msg);
        }
        else if (msg.Contains(UNIONBOSS))
        {
            AnalysisUnionBossPrefix(ref msg);
        }
        else if (msg.Contains(MANORID))
        {
            AnalysisManorIDPrefix(ref msg);
        }
        else if (msg.Contains(PETSOUL))
        {
            AnalysisPetSoulChip(ref msg);
        }
        else if (msg.Contains(MONSTER))
        {
            AnalysisMonsterPrefix(ref msg);
        }
        //移除服务器传过来的末尾无用字符
        else
        {
            // A message with no known key is cut at its first NUL character.
            msg = RemoveServerStringEndUnUseByte(msg);
        }
    }

    public static void AnalysisWorldBossPrefix(ref string msg)
    {
        // Splits on underscores and parses the second piece, so "worldbosstypeid_12" gives id 12.
        // A failed parse or missing config leaves msg as it was.
        string[] temp = msg.Split('_');
        int id;
        if (int.TryParse(temp[1], out id))
        {
            WorldBossConfig cfg = WorldBossConfigManager.Instance().GetWorldBossConfig(id);
            if (cfg != null)
            {
                msg = cfg.Name;
                // Spaces are removed from the boss name when the localization asks for it.
                if (LocalizationHelper.IsReplaceSpaceToNull() && msg.Contains(" "))
                {
                    msg = msg.Replace(" ", string.Empty);
                }
            }
        }
    }
    public static void AnalysisItemPrefix(ref string msg)
    {
        string[] temp = msg.Split('_');
        uint id;
        if (uint.TryParse(temp[1], out id))
        {
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(id);
            if (cfg != null)
            {
                // The item's name is returned with its quality colour tag.
                msg = GUIHelper.SetQulityItemColor(cfg.name, (int)cfg.quality);
            }
        }
    }
    public static void AnalysisUnionBossPrefix(ref string msg)
    {
        string[] temp = msg.Split('_');
        int id;
        if (int.TryParse(temp[1], out id))
        {
            UnionBossConfig cfg = UnionBossConfigManager.Instance().GetUnionBossCfg(id);
            if (cfg != null)
            {
                msg = cfg.Name;
            }
        }
    }
    public static void AnalysisManorIDPrefix(ref string msg)
    {
        string[] temp = msg.Split('_');
        int id;
        if (int.TryParse(temp[1], out id))
        {
            UnionManorConfig cfg = UnionFightConfigManager.Instance().GetUnionManorConfig(id);
            if (cfg != null)
            {
                msg = cfg.Name;
            }
        }
    }

    public static void AnalysisMonsterPrefix(ref string msg)
    {
        string[] temp = msg.Split('_');
        int id;
        if (int.TryParse(temp[1], out id))
        {
            MonsterConfig cfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(id);
            if (cfg != null)
            {
                msg = cfg.Name;
            }
        }
    }

    public static string RemoveServerStringEndUnUseByte(string str)
    {
        // Split always returns at least one element, so the first piece is returned. "abc\0\0"
        // gives "abc", and text with no NUL comes back whole.
        string[] firstStrArray = str.Split('\0');
        if (firstStrArray.Length > 0)
        {
            return firstStrArray[0];
        }
        return str;
    }

    public static void AnalysisPetSoulChip(ref string msg)
    {
        string[] temp = msg.Split('_');
        int value = 0;
        if (int.TryParse(temp[1], out value))
        {
            E_DragonSoulType type;
            string allStrsCn = string.Empty;
            // Fragment values up to 2 are Unkown, 3 to 6 Middle, and 7 and above High. Value 5
            // therefore becomes Middle, and its number sprite name comes from PetUI.
            if (value <= 2)
            {
                type = E_DragonSoulType.Unkown; allStrsCn = ParseStringTable(1050861);
            }
            else if (value <= 6)
            {
                type = E_DragonSoulType.Middle; allStrsCn = ParseStringTable(1050638);
            }
            else
            {
                type = E_DragonSoulType.High; allStrsCn = ParseStringTable(1050639);
            }
            string numStrCn = PetUI.GetNumSpriteName(type, value);
            msg = allStrsCn + numStrCn;
        }
    }

    /// <summary>
    /// Uses the same thresholds as the string overload, but returns the type and number sprite name
    /// instead of building text.
    /// </summary>
    public static void AnalysisPetSoulChip(int soulFragmentId, out E_DragonSoulType souType, out string alphaNum)
    {
        if (soulFragmentId <= 2)
        {
            souType = E_DragonSoulType.Unkown;
        }
        else if (soulFragmentId <= 6)
        {
            souType = E_DragonSoulType.Middle;
        }
        else
        {
            souType = E_DragonSoulType.High;
        }

        alphaNum = PetUI.GetNumSpriteName(souType, soulFragmentId);
    }

    public static void IconDownload(string openID, Dictionary<string, UITexture> dic
        , UITexture tex
        , FriendIconDownload downloader
        , UISprite defaultIcon
        , Action callback = null)
    {
        // The log runs before the null check, so missing arguments are recorded even though the
        // method then returns.
        Logger.Log(string.Format("openID == null: {0}, dic == null: {1}, tex == null: {2}, downloader == null: {3}, roleopenid: {4}",
            openID == null, dic == null, tex == null, downloader == null, openID));
        if (openID == null || dic == null || tex == null || downloader == null)
        {
            return;
        }
        // The first texture registered for an id stays; a later texture for the same id is
        // ignored.
        if (!dic.ContainsKey(openID))
        {
            dic.Add(openID, tex);
        }
        // The icon URL is fetched for this one id, then GetIcon downloads the image.
        TencentUserManager.Ins().GetStrangerIconUrl(new List<string> { openID }, (id, uri) =>
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("========= [roleopenid] GetStrangerIconUrl:" + uri);
            }

            // The downloaded texture goes to the UITexture stored under the id it comes back with.
            // The default sprite is then hidden so the real icon shows.
            downloader.GetIcon(id, uri, (_id, text2D) =>
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("[roleopenid] downloader.GetIcon dic == null:" + (dic == null));
                }

                if (dic != null)
                {
                    foreach (var icon in dic)
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("In dic downloader.GetIcon roleopenid:" + icon.Key + " uitexture:" + icon.Value);
                        }
                    }

                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log("[roleopenid] downloader.GetIcon:" + _id);
                    }
                    if (dic.ContainsKey(_id))
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("[roleopenid] (downloader.GetIcon callback):" + _id + " text2D:" + text2D);
                        }
                        dic[_id].mainTexture = text2D;
                        if (defaultIcon != null)
                        {
                            defaultIcon.enabled = false;
                        }
                    }
                }
            });
            // The callback is called right after the GetIcon request is issued, not from inside
            // its completion handler.
            if (callback != null)
            {
                callback();
            }
        });
    }

    public static Shader FindCutomSpriteShader(CustomFontDrawCall.DepthType depthType, bool softclipping)
    {
        string shaderName = string.Empty;
        // Depth 60 maps to the _65 shaders and depth 70 to the _66 ones, each with an optional
        // soft-clipping variant. Other depth types return null.
        if (depthType == CustomFontDrawCall.DepthType.CustomDepth_60)
        {
            shaderName = softclipping ? "Custom/Sprite/Transparent Colored _65(softclipping)" : "Custom/Sprite/Transparent Colored _65";
        }
        else if (depthType == CustomFontDrawCall.DepthType.CustomDepth_70)
        {
            shaderName = softclipping ? "Custom/Sprite/Transparent Colored _66(softclipping)" : "Custom/Sprite/Transparent Colored _66";
        }

        if (string.IsNullOrEmpty(shaderName))
        {
            return null;
        }

        return Shader.Find(shaderName);
    }

    public static Shader FindFaceShader(FaceDepth depthType, bool softclipping)
    {
        string shaderName = string.Empty;
        // Chat faces use the _65 shaders and grid faces the _66 ones; other depths return null.
        switch (depthType)
        { 
            case FaceDepth.chat_0:
                shaderName = softclipping ?"Custom/Sprite/Transparent Colored _65(softclipping)" :  "Custom/Sprite/Transparent Colored _65";
                break;
            case FaceDepth.face_grid:
                shaderName = softclipping ?"Custom/Sprite/Transparent Colored _66(softclipping)" :  "Custom/Sprite/Transparent Colored _66";
                break;
        }

        if (string.IsNullOrEmpty(shaderName))
        {
            return null;
        }

        return Shader.Find(shaderName);
    }

    public static string ConvertVipSpriteNames(int vipLv)
    {
        // VIP level 3 gives sprite "v3"; zero and negative levels give an empty name.
        return vipLv > 0 ? "v" + vipLv.ToString() : string.Empty;
    }

    public static void LoadItemHaloWithParent(Transform parent)
    {
        // The halo comes from the effect pool and is renamed ItemHaloName so SetItemHaloState can
        // find it later.
        VFX halo = LoadGUIPrefab("GUIPrefabs/ItemHalo");
        Transform item = halo != null ? halo.transform : null;
        if (item == null)
        {
            return;
        }
        item.name = ItemHaloName;
        item.parent = parent;
        item.localPosition = Vector3.zero;
        item.localScale = Vector3.one;
    }

    public static void SetItemHaloState(UIItem item, Transform parent)
    {
        Transform itemHaloTrans = parent.Find(ItemHaloName);
        // Items for which IsQualityBEPurple is true get the halo, created on first need and
        // reactivated afterwards; other items only have an existing halo hidden.
        if (item.IsQualityBEPurple)
        {
            if (itemHaloTrans == null)
            { 
                LoadItemHaloWithParent(parent);
            }
            else
            {
                GUIHelper.ShowActive(itemHaloTrans, true);
            }
        }
        else
        {
            if (itemHaloTrans != null)
            {
                GUIHelper.ShowActive(itemHaloTrans, false);
            }
        }
    }

    public static T GetTableExElement<T>(int i, List<T> list, UITableEX tableEx) where T : Component
    {
        T element;
        // Reuses the pooled element at index i and reactivates it if needed. Past the end of the
        // list, a new table row is added and its component appended, so indices must be requested
        // in order from 0.
        if (list.Count > i)
        {
            element = list[i];
            if (!element.gameObject.activeSelf)
            {
                GUIHelper.ShowActive(element.transform, true);
            }
            
        }
        else
        {
            Transform trans = tableEx.Add(string.Empty, true);
            element = trans.GetComponent<T>();
            list.Add(element);
        }
        return element;
    }

    /// <summary>
    /// 将按钮变为不可点击的黑色
    /// </summary>
    public static void SetButtonBlack(bool enable,UIButton _btn)
    {
        if (null == _btn)
            return;
        // Disabling the UIButton component stops its colour transitions. The collider at the end
        // is what stops clicks.
        _btn.enabled = enable;
        _btn.defaultColor = enable ? Color.white : Color.black;

        UISprite[] sprites = _btn.GetComponentsInChildren<UISprite>();
        if (sprites != null)
        {
            foreach (UISprite sprite in sprites)
            {
                sprite.color = enable ? Color.white : Color.black;
            }
        }

        UILabel[] labs = _btn.GetComponentsInChildren<UILabel>();
        if (labs != null)
        {
            foreach (UILabel lab in labs)
            {
                // Disabled labels use a light grey instead of black so their text stays readable
                // on the black button.
                lab.color = enable ? Color.white : GUIHelper.MakeColor(214, 214, 214);
            }
        }

        BoxCollider collider = _btn.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = enable;
        }
    }

    public static bool IsActivitLimitProp(ItemConfig cfg)
    {
        if (cfg == null)
        {
            return false;
        }

        // Only items of type 7 with subtype 23 count as time-limited; FormatEquipView shows a
        // countdown for them.
        if (cfg.type == 7 && cfg.sub_type == 23)
        {
            return true;
        }

        return false;
    }

    public static UIItem CreateUIItem(ItemConfig cfg)
    {
        return new UIItem() { Cfg = cfg };
    }

    ///以万为单位算;
    public static string getgoldnumToString(uint nums)
    {
        // Above 100000 the value is shown in truncated ten-thousands with no suffix: 250000 gives
        // "25", while exactly 100000 prints whole.
        return nums > 100000 ? (nums / 10000).ToString() : nums.ToString();
    }

    public static string ConvertColorToHex(int r, int g, int b, string text)
    {
        // "x8" gives eight hex digits and the last two are kept: 255 gives "000000ff", then "ff".
        // Values above 255 keep only their low byte, so 300 gives "2c".
        string rHex = r.ToString("x8").Substring(6, 2);
        string gHex = g.ToString("x8").Substring(6, 2);
        string bHex = b.ToString("x8").Substring(6, 2);

        return string.Format("[{0}{1}{2}]{3}[-]", rHex, gHex, bHex, text);
    }
}
