/*
 * Represents one cell of the daily-task board. Start caches the transform, takes the first child
 * as the arrow, records the starting local position, joins a shared static list and adds a trigger
 * collider. OnDestroy removes it from that list. Transforms attached to the cell are kept in a
 * list and can be shown or hidden together. SetTexture textures the cell's mesh after the task
 * assigned to its index.
 */
using UnityEngine;
using System.Collections.Generic;
public class DailyTaskGridSpawn : MonoBehaviour {

    public int mIndex;
    public GridConfigForDailyTaskConfig gridCfg;
    public Transform m_arrow;
    public Transform mTrans;

    public Transform m_GriElement;
    //网格转车容器
    private BoxCollider mBoxcollider;
    private Vector3 orPos;
    [HideInInspector]
    public bool createModle = false;

    /// <summary>
    /// Every cell whose Start has run; Start adds and OnDestroy removes, so a cell destroyed before
    /// its Start never appears here.
    /// </summary>
    public static List<DailyTaskGridSpawn> s_DialyTaskGridSpawns = new List<DailyTaskGridSpawn>();

    private List<Transform> gridGo = new List<Transform>();

    private bool canTrigger = true;

    public bool CanTrigger
    {
        get { return canTrigger; }
    }

    public Vector3 OrPos
    {
        get { return orPos; }
    }

    private string DT_TEXTURE_PATH = "texture/DailyMission/";
    void Start()
    {
        // Replaces any Inspector value of mTrans; m_arrow is replaced only when the object has a
        // child, otherwise its Inspector value stays.
        mTrans = transform;
        if (mTrans.childCount > 0)
        {
            m_arrow = mTrans.GetChild(0);
        }
        orPos = mTrans.localPosition;
        s_DialyTaskGridSpawns.Add(this);
        // The trigger box is 2 wide, 4 tall and 2 deep in local units, centred on the transform by
        // BoxCollider's default center.
        mBoxcollider = mTrans.gameObject.AddComponent<BoxCollider>();
        mBoxcollider.size = new Vector3(2f, 4f, 2f);
        mBoxcollider.isTrigger = true;
    }

    /// <summary>
    /// True only when gridCfg is set, its quality is 0 and it is not a random cell; any other case
    /// gives false.
    /// </summary>
    public bool isOrigin()
    {
        if (gridCfg != null)
        {
            if (gridCfg.quality == 0)
            {
                if (gridCfg.isRandGird == false)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public Transform GetArrow()
    {
        return m_arrow;
    }

    /// <summary>
    /// No duplicate check: a transform added twice stays once after one DeattachGridGameObject
    /// call, since List.Remove drops only the first match.
    /// </summary>
    public void AttachGridGameObject(Transform trans)
    {
        gridGo.Add(trans);
    }

    /// <summary>
    /// Returns the live list, so a caller's changes act on this cell's attachments.
    /// </summary>
    public  List<Transform> GetGridGos()
    {
        return gridGo;
    }

    public void DeattachGridGameObject(Transform trans)
    {
        if (gridGo.Contains(trans))
        {
            gridGo.Remove(trans);
        }
    }

    /// <summary>
    /// The config comes from DailyTasksConfigManager by mIndex, not from gridCfg; only fixed cells
    /// with a nonzero quality get a texture, and mIndex also indexes DailyTaskInfo's taskList.
    /// </summary>
    public void SetTexture()
    {
        GridConfigForDailyTaskConfig config = DailyTasksConfigManager.Instance().GetGridConfigForDailyTaskConfig(mIndex);
        if (config != null)
        {
            if (config.isRandGird == false)
            {
                if (config.quality != 0)
                {
                    uint taskid = DailyTaskInfo.Instance().taskList[mIndex];
                    TaskConfigForDailyTaskConfig taskCfg = DailyTasksConfigManager.Instance().GetTaskConfigForDailyTaskConfig((int)taskid);
                    if (taskCfg != null)
                    {
                        MeshRenderer plane = m_GriElement.GetComponentInChildren<MeshRenderer>();
                        if (plane != null)
                        {
                            // The name is the enum member name of taskType, so a member X loads
                            // texture/DailyMission/X; a value with no named member gives its
                            // digits as the name.
                            string texturename = ((TaskTypeForDailyTask)taskCfg.taskType).ToString();
                            Texture g = PrefabCache.Instance().LoadPrefab(DT_TEXTURE_PATH + texturename, E_LOADASSET_TYPE.UNKNOW) as Texture;
                            plane.material.SetTexture("_MainTex", g);
                        }
                    }
                }
            }
        }
        
    }

    public void SetCanTrigger(bool cantrigger)
    {
        canTrigger = cantrigger;
    }

    /// <summary>
    /// Passes the same flag to GUIHelper.ShowActive for each attached transform; an empty list does
    /// nothing.
    /// </summary>
    public void ActiveGameObject(bool active)
    {
        if (gridGo != null)
        {
            if (gridGo.Count > 0)
            {
                for (int i = 0, max = gridGo.Count; i < max;i++ )
                {
                    GUIHelper.ShowActive(gridGo[i], active);
                }
            }
        }
    }

    void OnDestroy()
    {
        if (s_DialyTaskGridSpawns.Contains(this))
        {
            s_DialyTaskGridSpawns.Remove(this);
        }
    }
}
