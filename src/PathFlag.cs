/*
 * Registers path markers in a static list while they exist, so other code can look them up by
 * region ID or go through all of them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导点的一些定义
/// </summary>
public class PathFlag : MonoBehaviour
{
    /// <summary>
    /// The same text applies to the next line.
    /// </summary>
    public int m_RegionID = 0;        // 自定义ID,必须从小到大
    public int index = 0;
    public float StayTime = 0;

    // 必须的引用
    [HideInInspector]
    public Transform m_Transform = null;

    static List<PathFlag> ms_listPathFlag = new List<PathFlag>();
    /// <summary>
    /// 得到自定义的region
    /// </summary>
    /// <param name="iRegionID">region ID</param>
    /// <returns></returns>
    public static PathFlag GetPathFlag(int iRegionID)
    {
        for (int ii = 0; ii < ms_listPathFlag.Count; ii++) 
        {
            if (ms_listPathFlag[ii].m_RegionID == iRegionID)
            {
                return ms_listPathFlag[ii];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取所有引导点
    /// </summary>
    public static List<PathFlag> PathFlags 
    {
        get
        {
            return ms_listPathFlag;
        }
    }


    /// <summary>
    /// Caches the transform and registers the marker; OnDestroy unregisters it, so the list holds
    /// only live markers.
    /// </summary>
    void Awake()
    {
        m_Transform = transform;
        ms_listPathFlag.Add(this);
    }

    void OnDestroy()
    {
        ms_listPathFlag.Remove(this);
    }

    void OnEnter()
    {
    }

    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }
}
