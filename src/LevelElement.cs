/*
 * Drives one level node on the world map. RefreshInfo sets its id, name, lock state, icon and item
 * flag. SetIndex then caches the index and open sprite, adds the lock visuals, and uses a per-role
 * PlayerPrefs record to decide whether the path line to the node is drawn or animated.
 * OpenLevelIcon later removes the lock using those cached values, so SetIndex must run first.
 * RefreshStarCount records the star count that SetSmallTip tests together with the lock flag, and
 * MarkMission toggles the mission hint, its fire effect and the small tip.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections.Generic;

public class LevelElement : MonoBehaviour
{
    //Star
    public UITableEX m_StarTableEx;
    /// <summary>
    /// Star widgets matched by their Index; RefreshStarCount adds to this list when a star is
    /// missing but never removes any.
    /// </summary>
    public List<UIVisitor> m_StarVisitors = new List<UIVisitor>();

    public UISprite m_LevelIcon;
    public Transform m_LevelMissionHint;
    public Transform m_LevelMissionFrame;
    public TweenPosition m_levelMissionTP;

    public UILabel m_LevelName;
    public UILabel m_LevelIndex;
    /// <summary>
    /// Set by RefreshStarCount; SetSmallTip shows the wipeout tip only when this is at least 3.
    /// </summary>
    public int     m_curStarCount = 0;

    //lock status
    bool islock = true;
    public Collider m_collider;

    public Transform m_Lv_Root;

	public UISprite m_levelNameBG;
    public Transform bottomRoot;
    public Transform missionHintRoot;
    public UISprite m_bossAnimSprite;
    public UISprite m_bossSprite;
    public UISpriteAnimation m_bossSAnimation;

	public UISprite m_smallTip;
	public UILabel m_smallLabel;
    public Transform m_smallRecommed;

    /// <summary>
    /// Created by SetLockIcon for locked nodes. OpenLevelIcon destroys it and uses its presence to
    /// decide whether to restore the plain name.
    /// </summary>
    private UISprite m_LevelLockSprite;
    /// <summary>
    /// The name without the requirement line that MarkLock may append, kept so OpenLevelIcon can
    /// restore it.
    /// </summary>
    private string cachelevelName;
    private int cacheIndex;
    private string cacheOpenSprite;
    /// <summary>
    /// Null when the node has no item flag; dimmed to half alpha while the node is locked.
    /// </summary>
    private UISprite cacheFlagSprite;
	
	private UISprite levelMissionHintSprite;
	/// <summary>
	/// On first read, fetches the sprite from the hint transform and keeps it in
	/// levelMissionHintSprite.
	/// </summary>
	private UISprite m_levelMissionHintSprite
	{
		get {
			if (levelMissionHintSprite == null) {
				levelMissionHintSprite = m_LevelMissionHint.GetComponent<UISprite> ();
			}
			return levelMissionHintSprite;
		}
	}

    public int CacheIndex
    {
        get { return cacheIndex;}
    }

    private int levelID;
    public int LevelID
    {
        get { return levelID; }
        set
        {
            levelID = value; 
            // Also renames the GameObject, e.g. id 7 gives "Level_7".
            this.name = "Level_" + value.ToString();
        }
    }

    void Awake()
    {
        // Starts with the hint, frame and fire effect hidden.
        MarkMission(false);
    }

    public void RefreshInfo(int _levelID, string levelName, string atlas, string iconName, Vector2 iconPos, Color openColor, bool isLock, uint flagId)
    {
        LevelID = _levelID;
        m_LevelName.text = levelName; 
        cachelevelName = levelName;
        islock = isLock;

        // A locked node's collider is disabled so it takes no clicks.
        if (isLock) m_collider.enabled = false;
        else       m_collider.enabled = true;

        m_LevelIcon.spriteName = iconName;
        // The given position applies only to unlocked nodes whose icon is not that named sprite;
        // other nodes keep the prefab position.
        if (!islock && iconName != "guankabossweikaiqi")
        {
            m_LevelIcon.transform.localPosition = iconPos;
        }

        // Resizes the widget to the new sprite's own size.
        m_LevelIcon.MakePixelPerfect();

        SetSpecialItemFlag(flagId, isLock);
    }

    public void SetIndex(int index, int _bigID, int levelID, bool isLock, WorldMapConfig wmc, bool levelOpen)
    {
        cacheOpenSprite = wmc.IconName;
        // Locked nodes show no number until OpenLevelIcon fills it in from cacheIndex.
        m_LevelIndex.text = isLock ? string.Empty : index.ToString();
        cacheIndex = index;
        // The index is cached before this check, but indices outside 1 to 10 get neither lock
        // visuals nor a path line.
        if (index <= 0 || index > 10) return;

        // MarkLock appends to cachelevelName, so RefreshInfo must have run before this.
        if (isLock)
		{
			SetLockIcon();
			MarkLock(false,wmc);
        }

        SetPres(isLock, _bigID, index,levelOpen);
    }

    private void SetPres(bool isLock, int _bigID, int index, bool isOpen)
    {
        // The key is the role id text followed by the big id text, e.g. role 123 and big id 4 give
        // "1234". The stored value is the highest index whose line has been revealed.
        string key = MyPlayerInfo.Instance().RoleID.ToString() + _bigID.ToString();

        if (PlayerPrefs.HasKey(key))
        {
            // Locked and not yet open: the record is kept and nothing is drawn.
            if (isLock && !isOpen)
            {
                return;
            }

            int maxShowPre = PlayerPrefs.GetInt(key);
            // Already revealed, e.g. stored 5 and index 3, draws the line statically. Stored 3 and
            // index 4 animates the line, then stores 4 so the animation plays only once.
            if (maxShowPre >= index)
            {
                ComponentSingleton<WorldMapUI>.Ins.InitLine(_bigID, index);
            }
            else
            {

                // Passes the levelID field set through LevelID, not the levelID argument of
                // SetIndex.
                ComponentSingleton<WorldMapUI>.Ins.PlayOpenLine(_bigID, index, levelID);
                PlayerPrefs.SetInt(key, index);
            }
        }
        else if (isLock)
        {
            // No record yet and the node is locked: storing index - 1 means the stored value is
            // below this index once it opens, so the opening animation plays then.
            PlayerPrefs.SetInt(key, index - 1);
        }
        else
        {
            // No record and unlocked: the line is drawn without creating a record.
            ComponentSingleton<WorldMapUI>.Ins.InitLine(_bigID, index);
        }
    }

	private void MarkLock(bool isLast, WorldMapConfig wmc)
	{
		// When the requirement is unmet, appends a second line in an NGUI colour tag; otherwise
		// the name is left as it is.
		if (wmc.OpenCondition == E_WorldMap_OpenCondition.RoleLevel)
		{
			if (MyPlayerInfo.Instance().Level < wmc.ConditionValue)
			{
				m_LevelName.text = cachelevelName + "\n[C2B9AD]" + GUIHelper.ParseStringTable(1012012, wmc.ConditionValue);
			}
		}
		else if (wmc.OpenCondition == E_WorldMap_OpenCondition.Force)
		{
			if (MyPlayerInfo.Instance().ServerPower < wmc.ConditionValue)
			{
				m_LevelName.text = cachelevelName + "\n[C2B9AD]" + GUIHelper.ParseStringTable(1012016, wmc.ConditionValue);
			}
		}
	}

    public void OpenLevelIcon()
    {
        islock = false;
        m_collider.enabled = true;

        // The lock sprite exists only if SetIndex ran for a locked node in range, so only then can
        // the name have been extended.
        if (m_LevelLockSprite != null)
        {
            m_LevelName.text = cachelevelName; 

            Destroy(m_LevelLockSprite.gameObject);
        }

        // The index and sprite come from values cached by SetIndex.
        m_LevelIndex.text = cacheIndex.ToString();
        m_LevelIcon.spriteName = cacheOpenSprite;

        m_LevelIcon.MakePixelPerfect(); 

        // Only this sprite gets a fixed position; other sprites stay where RefreshInfo or the
        // prefab left them.
        if (cacheOpenSprite == "guankakalimashenmiao")
        {
            m_LevelIcon.transform.localPosition = new Vector3(-67, 16, 0);
        }

        // Undoes the half alpha that SetSpecialItemFlag sets for locked nodes.
        if (cacheFlagSprite != null)
            cacheFlagSprite.alpha = 1.0f;
    }

    #region Star

    public void RefreshStarCount(int cur, int max)
    {
        // Invalid counts are only logged, and only when logging is on; the stars stay as they
        // were.
        if (cur > max)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("curStar > maxStar");
            }
            return;
        }

        m_curStarCount = cur;
		for (int i = 0; i < max; i++)
        {
			// Reuses the star whose Index equals i, or adds one to the table. Visitors beyond max
			// are not touched.
			UIVisitor star = m_StarVisitors.Find (x=>x.Index ==i);
            if (star == null)
            {
                Transform t = m_StarTableEx.Add(string.Empty, false, false);
                star = t.GetComponent<UIVisitor>();
                m_StarVisitors.Add(star);
            }

            // Star i is lit only when i < cur. With cur 2 and max 3, stars 0 and 1 are lit and
            // star 2 is not.
            if (i > cur-1)
            {
                star.sprites[0].enabled = false;
            }
            else
            {
                star.sprites[0].enabled = true;
            }
        }
        m_StarTableEx.repositionNow = true;
    }
    #endregion
	
	public void ShowLevel_Lv(bool show,int level, int bigID, bool isLock)
	{
        // When show is false the icon is scaled to 1.2; a call with show true does not scale it
        // back.
        if (!show)
            m_LevelIcon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        
        // A locked boss is drawn as a black silhouette.
        m_bossSprite.color = isLock ? Color.black : Color.white;
		GUIHelper.ShowActive (m_bossAnimSprite.transform, show);
        SetLastBossDynamicSprite(bigID);

        if (show)
		{
            this.transform.localScale = Vector3.one;
            if (!isLock)
            {
                // The cast throws if m_collider is not a BoxCollider. Only an unlocked, shown node
                // gets the enlarged box.
                BoxCollider box = (BoxCollider)m_collider;
                box.center = new Vector3(0.5f, 70f, -5f);
                box.size = new Vector3(210, 218, 0); 
            }
		}
	}

    private void SetLastBossDynamicSprite(int bigID)
    {
        WorldMapNameConfig cfg = WorldMapConfigManager.Instance().GetWorldMapNameConfig(bigID);
        // Without a config or atlas, the boss animation keeps its prefab atlas, size and prefix.
        if (cfg != null && !string.IsNullOrEmpty(cfg.lastBossAtlas))
        {  
            UIAtlas atlasForMap = UIAtlasManager.Ins.GetMapAtlas(cfg.lastBossAtlas);
            if (atlasForMap != null)
            {
                m_bossAnimSprite.atlas = atlasForMap;

                Vector2 size = cfg.lastBossSize;
                // Sizes are truncated to whole pixels, e.g. 120.7 becomes 120.
                m_bossAnimSprite.width = (int)size.x;
                m_bossAnimSprite.height = (int)size.y;

                m_bossSAnimation.namePrefix = cfg.lastBossPrefix;
            }
        }
    }

	public void MarkMission(bool mark,bool isMission = true)
	{
		// The hint shows whenever mark is true, but the frame, fire effect and enlarged scale also
		// need isMission.
		GUIHelper.ShowActive(m_LevelMissionHint, mark);
		ActiveLevelMissionFrame (mark && isMission);
		// The first branch reads the property, which fetches the sprite if needed. The second
		// reads the backing field, so it acts only after the sprite has been fetched.
		if (!isMission && (m_levelMissionHintSprite != null)) {
			m_levelMissionHintSprite.enabled = false;
		} else if (isMission && (levelMissionHintSprite != null)) {
			levelMissionHintSprite.enabled = true;
		}
        if (mark && isMission)
        {
            // The effect is created at most once. Its x offset is mirrored for the Thailand
            // localisation.
            if (m_markMissionVFX == null)
            {
                if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Thailand)
                {
                    m_markMissionVFX = GUIHelper.PlayVFXByName("ui_fire_02", m_LevelMissionHint, new Vector3(123, 123, 1), new Vector3(55, 52, 0));
                }
                else
                {
                    m_markMissionVFX = GUIHelper.PlayVFXByName("ui_fire_02", m_LevelMissionHint, new Vector3(123, 123, 1), new Vector3(-50, 52, 0));
                }
            }
        }
        else
        {
            if (m_markMissionVFX != null)
                Destroy(m_markMissionVFX);
        }
		m_levelMissionTP.transform.localScale = mark && isMission ? new Vector3(1.2f,1.2f,1.2f) : Vector3.one;

		// isMission is passed as the ignore flag, so in mission mode the tip leaves the frame
		// state set above unchanged.
		SetSmallTip (isMission);

    }
    GameObject m_markMissionVFX;
    #region Special Flag
    private void SetSpecialItemFlag(uint itemID, bool islock)
    {
        // An id of 0 means no flag.
        if (itemID == 0)
            return;

        ItemConfig itemConfig =  ItemConfigManager.Instance().GetItemConfigFromCSV(itemID);
        if (itemConfig != null)
        {
            // Each call makes a new root under missionHintRoot at 0.8 scale.
            GameObject parent = new GameObject("flagRoot");
			parent.transform.parent = missionHintRoot;
            parent.transform.localPosition = Vector3.zero;
            parent.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            cacheFlagSprite = NGUITools.AddSprite(parent, UIAtlasManager.Ins.GetAtlas(itemConfig.icon_atlas), itemConfig.icon);
            // Depth 8 draws the flag above the lock sprite at depth 7.
            cacheFlagSprite.depth = 8;

            cacheFlagSprite.transform.localPosition = new Vector3(10, 3, 0);
            cacheFlagSprite.MakePixelPerfect();
            if (islock)
            {
                cacheFlagSprite.alpha = 0.5f;
            }
        }
    }
    #endregion

    private void ActiveLevelMissionFrame(bool acitve)
    {
        GUIHelper.ShowActive(m_LevelMissionFrame, acitve);
    }

	public void SetSmallTip(bool aignoreLevelMissionFrame = false)
	{
		// While the map has a mission, the tip is left as it is.
		if (ComponentSingleton<WorldMapUI>.Ins.hasMission){
			return;
		}
		// 等级不满足开启
		bool flag = true;
		WorldParConfig wp = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.Wipeout_Open);
		// Without the wipeout-open config, the level check passes.
		if (wp != null)
		{
			if (wp.parValue > MyPlayerInfo.Instance().Level)
			{
				flag = false;
			}
		}
		// 扫荡次数
		bool hasNum = true;
		LevelMap levelMap = ComponentSingleton<WorldMapUI>.Ins.GetLevelMap(LevelID);
		// Without a LevelMap, the wipeout count check passes.
		if(levelMap != null)
		{
		hasNum = levelMap.hasWipeoutNums();
		}
        // Example: an unlocked node, player level 20 against a threshold of 15, 3 stars and
        // wipeouts left shows the tip; with 2 stars the tip is hidden.
        if (!islock && flag && m_curStarCount >= 3 && hasNum)
        {
            m_smallTip.enabled = true;
			m_smallLabel.enabled = true;
            GUIHelper.ShowActive(m_smallRecommed, true);
            m_smallTip.spriteName = "tishi2";
            m_smallLabel.text = GUIHelper.ParseStringTable(1050866);
            ResetHintPos();
			if (!aignoreLevelMissionFrame) {
				ActiveLevelMissionFrame (true);
			}
        }
        else
        {
            m_smallTip.enabled = false;
			m_smallLabel.enabled = false;
            GUIHelper.ShowActive(m_smallRecommed, false);
			if (!aignoreLevelMissionFrame) {
				ActiveLevelMissionFrame (false);
			}
        }
	}

	
	private void ResetHintPos()
    {
        // Index 10 and indices 6 to 9 flip the tip horizontally and move its parent. These
        // positions are not reset here, and other indices keep the prefab layout.
        if (cacheIndex == 10)
        {
            var btf =m_smallTip.transform;
            btf.localPosition = new Vector3(20f, 0f, 0f);
            btf.localScale = new Vector3(-1f, 1f, 1f);

            btf.parent.localPosition = new Vector3 (-185,48,0);
            m_smallRecommed.localPosition = new Vector3(-45f, 25f, 0f);
        }
        else if (cacheIndex > 5 && cacheIndex < 10)
        {
            var btf = m_smallTip.transform;
            btf.localPosition = new Vector3(20f, 0f, 0f);
            btf.localScale = new Vector3(-1f, 1f, 1f);

            btf.parent.localPosition = new Vector3(-218, -1, 0);
            m_smallRecommed.localPosition = new Vector3(-45f, 25f, 0f);
        }
    }

    private void SetLockIcon()
    {
        // Adds the lock sprite under bottomRoot at depth 7, below the item flag.
        m_LevelLockSprite = NGUITools.AddSprite(bottomRoot.gameObject, UIAtlasManager.Ins.GetAtlas("MULevelMapRef"), "suolian");
        if (m_LevelLockSprite != null)
        {
            m_LevelLockSprite.transform.localPosition = new Vector3(-67f, 0f, 0f);
            m_LevelLockSprite.depth = 7;
            m_LevelLockSprite.MakePixelPerfect();
        }
    }
}
