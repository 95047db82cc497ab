/*
 * Lays out one page of a world map and keeps track of the level markers placed on it. Awake sizes
 * the clip panel, the border sprites and the eight anchors to the real screen size. Callers then
 * set the background, register markers, and look markers up by id or by CacheIndex. The lines
 * between levels switch to the open sprite either all at once or one sprite per quarter second,
 * with a callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BigMapElement : MonoBehaviour
{
    public Transform m_LevelRoot;
    public UISprite m_mapSprite;
    public UIPanel m_panel;
    public UISprite[] m_HSprites;
    public UISprite[] m_VSprites;
    public Transform[] m_AnchorTrans;
    public int m_levelCount;
    public Transform[] m_lines;

    private int mIndex = 0;

    public int MapID
    {
        // Setting the id also renames the GameObject, so its name in the hierarchy matches the id.
        set { mIndex = value; name = mIndex.ToString(); }
        get { return mIndex; }
    }
    /// <summary>
    /// Markers keyed by level id, cleared in OnDestroy.
    /// </summary>
    Dictionary<int, LevelElement> m_LevelElement = new Dictionary<int, LevelElement>();
    private string MAPLINEOPEN = "guankadian2";
    private string MAPLINECLOSE = "guankadian1";
    void Awake()
    {
        // One depth below the WorldMapUI accessor panel, so this map draws beneath that panel.
        m_panel.depth = ComponentSingleton<WorldMapUI>.Ins.m_accessor.m_AccessorPanel.depth - 1;
        Vector2 tempSize = GUIHelper.GetRealScreenSize();
        m_panel.baseClipRegion = new Vector4(0, 0, tempSize.x + 2, tempSize.y + 2);
        // Only the first two horizontal and two vertical border sprites are sized, each 100 pixels
        // short of the screen: on 1280x720 the horizontal ones become 1180 wide and the vertical
        // ones 620.
        for (int i = 0; i < 2; i++)
        {
            m_HSprites[i].width = (int)tempSize.x - 100;
            m_VSprites[i].width = (int)tempSize.y - 100;
        }
        // Anchors 0 to 2 go along the bottom from left to right, 3 and 4 at the left and right
        // middle, and 5 to 7 along the top, each with a small inset from the edge.
        m_AnchorTrans[0].localPosition = new Vector3(-(tempSize.x / 2 - 22), -(tempSize.y / 2 - 31), 0);
        m_AnchorTrans[1].localPosition = new Vector3(0, -(tempSize.y / 2 - 10), 0);
        m_AnchorTrans[2].localPosition = new Vector3(tempSize.x / 2 - 30, -(tempSize.y / 2 - 23), 0);
        m_AnchorTrans[3].localPosition = new Vector3(-(tempSize.x / 2 - 11), 0, 0);
        m_AnchorTrans[4].localPosition = new Vector3(tempSize.x / 2 - 11, 0, 0);
        m_AnchorTrans[5].localPosition = new Vector3(-(tempSize.x / 2 - 32), tempSize.y / 2 - 23, 0);
        m_AnchorTrans[6].localPosition = new Vector3(0, tempSize.y / 2 - 12, 0);
        m_AnchorTrans[7].localPosition = new Vector3(tempSize.x / 2 - 22, tempSize.y / 2 - 32, 0);
    }

    public void RefreshMapBG(string atlas, string spriteName)
    {
        m_mapSprite.atlas = UIAtlasManager.Ins.GetMapAtlas(atlas);
        m_mapSprite.spriteName = spriteName;
        m_mapSprite.MakePixelPerfect();
    }

    /// <summary>
    /// A new id puts the marker under m_LevelRoot at 0.8 scale with z forced to 0. For an id
    /// already present, the passed element is returned untouched and not stored, so the first
    /// marker for an id is the one kept.
    /// </summary>
    public LevelElement AddLevelElement(int id, LevelElement levelElement, Vector3 position)
    {
        if (!m_LevelElement.ContainsKey(id))
        {
            Transform element = levelElement.transform;
            element.parent = m_LevelRoot;
            element.localRotation = Quaternion.identity;
            element.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            position.z = 0;
            element.localPosition = position;
            m_LevelElement[id] = levelElement;
        }
        return levelElement;
    }

    public LevelElement GetLevelElement(int id)
    {
        LevelElement value;
        if (m_LevelElement.TryGetValue(id, out value))
            return value;
        return null;
    }
    public LevelElement GetLevelElementByIndex(int index)
    {
        if (m_LevelElement.Count > 0)
        {
            foreach (KeyValuePair<int, LevelElement> kv in m_LevelElement)
            {
                if (kv.Value.CacheIndex == index)
                {
                    return kv.Value;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Lines are indexed from level 2: level 2 uses m_lines[0] and level 5 uses m_lines[3]. Levels
    /// 1 and below have no incoming line.
    /// </summary>
    public void InitLines(int levelIndex)
    {
        if (levelIndex > 1)
        {
            int lineIndex = levelIndex - 2;
            UISprite[] lineArray = m_lines[lineIndex].GetComponentsInChildren<UISprite>();

            if (lineArray != null && lineArray.Length > 0)
            {
                for (int i = 0, imax = lineArray.Length; i < imax; ++i)
                {
                    lineArray[i].spriteName = MAPLINEOPEN;
                }
            }

        }
    }

    /// <summary>
    /// Uses the same line lookup as InitLines but animates it; for levels 1 and below there is no
    /// line, so the callback runs at once.
    /// </summary>
    public void OpenNewLine(int levelIndex, System.Action callback)
    {
        if (levelIndex > 1)
        {
            if(Logger.ms_bEnabled){
                Logger.Log("OpenNewLine : " + levelIndex);
            }
            int lineIndex = levelIndex - 2;
            UISprite[] lineArray = m_lines[lineIndex].GetComponentsInChildren<UISprite>();
            StartCoroutine(OpenNewLineAnim(lineArray, callback));
        }
        else
        {
            if (null != callback)
                callback();
        }
    }

    IEnumerator OpenNewLineAnim(UISprite[] lines, System.Action action )
    {
        yield return new WaitForSeconds(0.01f);
        if (lines != null && lines.Length > 0)
        {
            for (int i = 0, imax = lines.Length; i < imax; ++i)
            {
                lines[i].spriteName = MAPLINEOPEN;

                // The callback runs as soon as the last sprite turns open, before the final wait;
                // with an empty array it never runs.
                if (i == imax - 1 && action != null)
                {
                    action();
                }
                yield return new WaitForSeconds(0.25f);
            }
        }
    }

    void OnDestroy()
    {
        m_LevelElement.Clear();
    }
}
