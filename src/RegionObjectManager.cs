/*
 * Scene-wide switch that shows only the objects of the active region.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegionObjectManager : MonoBehaviour
{
    public static RegionObjectManager ms_Instance = null;

    public List<RegionObject> m_Objects = new List<RegionObject>();

    private void Start()
    {
        // A second instance logs an error and still replaces the first in ms_Instance.
        if (ms_Instance != null)
        {
            Logger.LogError("Should not have second instance in scene!!");
        }
        ms_Instance = this;
    }

    void OnDestroy() 
    {
        ms_Instance = null;
    }

    /// <summary>
    /// Turns on every object whose region matches and turns off all the others; an unknown region
    /// hides them all.
    /// </summary>
    public void OnRegion(int iRegion)
    {
        for (int i = 0; i < m_Objects.Count; ++i)
        {
            RegionObject ro = m_Objects[i];
            if (ro.m_Region == iRegion)
            {
                ro.gameObject.SetActive(true);
            }
            else
            {
                ro.gameObject.SetActive(false);
            }
        }
    }

}
