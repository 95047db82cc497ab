/*
 * Drives the full-screen loading view. Progress arrives through the OnRefreshLoadingSlider event;
 * it is clamped, never allowed to go backward, and fires the queued end callbacks once when it
 * reaches 1. ForceRefreshNewSlider locks updates to one forceID and can add a per-frame tick.
 * DestroyMenuProc fires pending callbacks, unsubscribes and resets that lock. The background is a
 * random atlas sprite or picture, except on the first showing after a preload reset, which uses a
 * fixed sprite.
 */
using UnityEngine;

public class LoadingAccessor : UIAccessorBase
{
    public UISlider m_londingSlider;
    public UIPanel m_panel;
    public GameObject m_IconBackGO;
    public UILabel m_hintTxt;
    public UILabel m_loadingTxt;
}

//*****************************************************************************************************************
//loading UI的把控是这样的：有两种走法
//1. 切场景时的loading，这种是硬性loading，在进度条走完之前，什么都不可能出来
//2. 后台loading，用于登录状态里的loading，这种需要一个状态锁来控制，loading过程中不可切换到其他状态
//====================================================================================================================

public class LoadingUI : UILogicBase<LoadingUI>
{
    public enum E_LOADING_TYPE
    {
        STATE,
        UI,
    }

    public class LoadingTexture
    {
        public string AtlasName;
        public string SpriteName;

        public LoadingTexture(string _atlasName, string _spriteName)
        {
            AtlasName = _atlasName;
            SpriteName = _spriteName;
        }
    }

    //LoadingUI完全关闭的时候
    private event EventDelegate.Callback OnLoadingEndCallBack;

    public LoadingAccessor m_accessor;
    /// <summary>
    /// Reset to STATE on every destroy.
    /// </summary>
    private E_LOADING_TYPE _loadingType = E_LOADING_TYPE.STATE;
    private ELevelType _levelType = ELevelType.Unknow;
    public ELevelType LevelType { set { _levelType = value; } }
    public E_LOADING_TYPE LoadingType
    {
        get
        {
            return _loadingType;
        }
        set
        {
            _loadingType = value;
        }
    }

    LoadingTexture[] _IconNamePool;
    //--------------------------------------------------------------------------------  
    System.Action OnTickUpdate = null;
    /// <summary>
    /// While forceEndRefreshFunction is set, only updates whose forceID equals this value pass.
    /// int.MinValue is both the reset value and the ID that forceSetLoadingText sends.
    /// </summary>
    int forceIDCache = int.MinValue;//-2147483648;
    bool forceEndRefreshFunction = false;
    /// <summary>
    /// Guards HideCallBack so the end callbacks run only once per loading.
    /// </summary>
    bool isCallEndFunction;
	//预加载后的loading阶段, 不重复loading预加载资源
	bool m_preloadCompleted = false;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuLoading; }
    }
	
	/// <summary>
	/// Makes the next RefreshUI show the fixed first-load sprite again.
	/// </summary>
	public void resetPreloadState(){
		m_preloadCompleted = false;
	}

    protected override void InitMenuProc()
    {
        // Turns the joystick off while loading; DestroyMenuProc turns touch back on.
        MenuPlatform.Ins.ActiveEasyJoystick(false);

        //！！！关于初始化：一定不要使用DoShow()方法：会在play模式下造成非常严重的问题
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<LoadingAccessor>() as LoadingAccessor;
        }

        InitIconNamePool();

        m_accessor.m_londingSlider.value = 0;

        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_panel, 13);
        GUIHelper.SetRenderQueue(m_accessor.m_panel, GUIMenuConfig.E_RenderQueueStartAt.LodingUI);

        // A visible, active newbie guide is given the loading panel's depth and the window's z.
        if (ComponentSingleton<NewbieUI>.Ins.IsShow && ComponentSingleton<NewbieUI>.Ins.IsActive)
        {
            ComponentSingleton<NewbieUI>.Ins.SetDepth(m_accessor.m_panel.depth, GetWinObj().transform.localPosition.z);
        }

        GUIGlobalEvent.Instance().OnRefreshLoadingSlider += RefreshLoadingSlider;

        // Cached once here, so slider refreshes do no table lookup.
        mStrInCode510 = GUIHelper.ParseStringTable(1050510);

        RefreshUI();
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshLoadingSlider -= RefreshLoadingSlider;

        // Cleared before HideCallBack so any queued callbacks still run on close, even if progress
        // never reached 1.
        isCallEndFunction = false;
        HideCallBack();
        MenuPlatform.Ins.ActiveEasyTouchTrans();

        GUIGlobalEvent.Instance().HandleLoadingHideCallback();
        LoadingType = E_LOADING_TYPE.STATE;

        forceEndRefreshFunction = false;
        OnTickUpdate = null;
        forceIDCache = int.MinValue;
        isCallEndFunction = false;
        base.DestroyMenuProc();//直接对象池，销毁加载中的UI
    }

    protected override bool NeedInUIList
    {
        get
        {
            return false;
        }
    }

    void InitIconNamePool()
    {
        if (_IconNamePool == null)
        {
            _IconNamePool = new LoadingTexture[] 
            {
                new LoadingTexture("LoadingAtlasRef 1", "loading_01"),
                new LoadingTexture("LoadingAtlasRef 2", "loading_02"),
                new LoadingTexture("LoadingAtlasRef 3", "loading_03"),
                new LoadingTexture("LoadingAtlasRef 4", "loading_04"),
                new LoadingTexture("LoadingAtlasRef 5", "loading_05"),
                new LoadingTexture("LoadingAtlasRef 6", "loading_06"),
                new LoadingTexture("LoadingAtlasRef 7", "loading_07"),
                new LoadingTexture("LoadingAtlasRef 8", "loading_08"),
                new LoadingTexture("LoadingAtlasRef 9", "loading_09"),
                new LoadingTexture("LoadingAtlasRef 10", "loading_10"),
                new LoadingTexture("LoadingAtlasRef 12", "loading_12"),
                new LoadingTexture("LoadingAtlasRef 13", "loading_13"),
                new LoadingTexture("LoadingAtlasRef 15", "loading_15"),
            };
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1, which
    /// is 0 to 12 for the 13 entries.
    /// </summary>
    int GetRandomIconNameIndex()
    {
        if (_IconNamePool == null)
        {
            return 0;
        }
        return UnityEngine.Random.Range(0, _IconNamePool.Length);
    }

    string mStrInCode510;

    void RefreshLoadingSlider(float v, int forceID, bool tweening)
    {
        // While a force lock is on, updates from any other forceID are dropped.
        if (forceEndRefreshFunction && forceID != forceIDCache)
        {
            return;
        }
        if (v > 1)
        {
            v = 1;
        }
        if (v < 0)
        {
            v = 0;
        }

        TweenSlider tween = null;

        float prevPercent = m_accessor.m_londingSlider.value;
        float spanValue = v - prevPercent;
        if (v > prevPercent)
        {
            // Logs only rises of at least 0.01.
            if (spanValue >= 0.01f && Logger.ms_bEnabled)
            {
                Logger.Log("~~~RefreshLoadingSlider v:" + v);
            }
        }
        // The slider never moves back, because the shown value is the larger of the current value
        // and v. Starting from 0.4, v 0.3 keeps 0.4 and v 0.6 moves to 0.6.
        if (prevPercent <= v)
        {
            prevPercent = v;
        }
        if (tweening)
        {
            tween = TweenSlider.Begin(m_accessor.m_londingSlider, 0.25f, prevPercent);
        }
        else
        {
            m_accessor.m_londingSlider.value = prevPercent;
        }

        // The text is the cached prefix, then the downloader's pack string when a downloader
        // exists, then the truncated percent; 0.456 shows 45%.
        if (AssetBundleDownloader.Instance() != null)
            m_accessor.m_loadingTxt.text = mStrInCode510 + AssetBundleDownloader.Instance().getPackLoadPercentStr() + (int)(prevPercent * 100) + "%";
        else
            m_accessor.m_loadingTxt.text = mStrInCode510 + (int)(prevPercent * 100) + "%";

        // With tweening, the callbacks wait for the 0.25 s tween to finish; otherwise the slider
        // is set and they run now. isCallEndFunction is cleared first so this completion is able
        // to fire them.
        if (prevPercent == 1)
        {
            isCallEndFunction = false;
            if (tween != null && tweening)
            {
                EventDelegate.Add(tween.onFinished, HideCallBack);
            }
            else
            {
                m_accessor.m_londingSlider.value = v;//防止tween在v极小的情况下震颤，再这里强制赋值一下
                HideCallBack();
            }
        }
    }

    /// <summary>
    /// Sends int.MinValue as forceID. Under a force lock with another ID the slider stays put, but
    /// the label is still overwritten with the prefix and v's percent.
    /// </summary>
    public void forceSetLoadingText(float v, string prefix)
    {
        RefreshLoadingSlider(v, int.MinValue, false);
        m_accessor.m_loadingTxt.text = prefix + (int)(v * 100) + "%";
    }

    /// <summary>
    /// Turns on the lock until DestroyMenuProc. A null tick keeps any earlier tick, and Update
    /// calls the tick every frame.
    /// </summary>
    public void ForceRefreshNewSlider(int forceID, System.Action tick = null)
    {
        forceIDCache = forceID;
        forceEndRefreshFunction = true;
        if (tick != null)
        {
            OnTickUpdate = tick;
        }
    }

    /// <summary>
    /// Queues the callback while the view is shown and active. Otherwise it runs the callback at
    /// once, because no end event will come.
    /// </summary>
    public void AttachEndCallbackEvent(EventDelegate.Callback callback)
    {
        if (IsShowAndActive())
        {
            OnLoadingEndCallBack += callback;
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
        }
    }

    public void RemoveEndCallbackEvent(EventDelegate.Callback callback)
    {
        OnLoadingEndCallBack -= callback;
    }

    //最终自动关闭
    void HideCallBack()
    {
        // isCallEndFunction stops a second run within one loading. The event is emptied afterwards
        // so callbacks do not carry over to the next loading.
        if (OnLoadingEndCallBack != null && !isCallEndFunction)
        {
            isCallEndFunction = true;
            OnLoadingEndCallBack();
            OnLoadingEndCallBack = null;
        }
    }

    /// <summary>
    /// On the first showing after a reset it shows the fixed sprite, sets the flag and returns
    /// early, leaving the hint text untouched. Later showings pick a random atlas sprite, or a
    /// random loaded picture when localization says not to use atlases. With no pictures it logs
    /// and returns, again without setting a hint.
    /// </summary>
    void RefreshUI()
    {
		if (!m_preloadCompleted)
		{
			showAtlas("LoadingAtlasRef 14", "loading_14");
			m_preloadCompleted = true;
			return;
		}
		else
		{
			if(_IconNamePool != null)
			{
				if (LocalizationHelper.IsLoadingUIUseAtlas())
				{
					LoadingTexture targetTexture = _IconNamePool[GetRandomIconNameIndex()];
					if(targetTexture != null)
					{
						showAtlas(targetTexture.AtlasName, targetTexture.SpriteName);
					}
				}
				else
				{
					int iLength = PicLoadManager.Instance().picListLength;
					
					if(iLength == 0)
					{
						Logger.LogError("loading pic is null, please check PIC_LIST_NAME cfg(tw_pic_list.json) is right.");
						return;
					}
					
					int iRandom = UnityEngine.Random.Range(0, iLength);
					showAtlas(PicLoadManager.Instance().getPicById(iRandom));
				}
			}
		}

        m_accessor.m_hintTxt.text = GameHintConfigManager.Instance().getRandomHint();
    }

    /// <summary>
    /// Adds a new sprite component to the background on each call and loads the atlas under the
    /// Loadings/ path. If the atlas is missing, the added sprite stays empty; otherwise the size is
    /// fixed at 1202 by 729.
    /// </summary>
    void showAtlas(string atlasName, string name)
    {

        //增加的UIsprite
        UISprite tempSprite = m_accessor.m_IconBackGO.AddComponent<UISprite>() as UISprite;
        UIAtlas tempAtlas = UIAtlasManager.Ins.GetAtlas("Loadings/" + atlasName);
        if(tempAtlas != null)
        {
            tempSprite.atlas = tempAtlas;
            tempSprite.spriteName = name;
            tempSprite.width = 1202;
            tempSprite.height = 729;
        }
    }

    /// <summary>
    /// Uses the same fixed size with a UITexture; a null texture adds nothing.
    /// </summary>
    void showAtlas(Texture2D tex)
    {
        if (tex == null)
        {
            return;
        }
        UITexture texSprite = m_accessor.m_IconBackGO.AddComponent<UITexture>() as UITexture;
        texSprite.mainTexture = tex;
        texSprite.width = 1202;
        texSprite.height = 729;
    }

    /// <summary>
    /// Runs the tick only while the force lock is on.
    /// </summary>
    void Update()
    {
        if (forceEndRefreshFunction && OnTickUpdate != null)
        {
            OnTickUpdate();
        }
    }
}
