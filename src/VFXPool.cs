/*
 * Recycles effect instances per resource path through one TSingleton instance. GetVFX pops the
 * most recently released live instance for a path and shows it again, or loads the prefab and
 * instantiates a copy stamped with that path. ReleaseVFX uses the stamped path to find the stack
 * it pushes onto, and Clear destroys everything still pooled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps released effects by prefab path for reuse: GetVFX hands out a pooled one (or a new copy
/// of the prefab), ReleaseVFX hides it again.
/// </summary>
public class VFXPool
{
    /// <summary>
    /// Each stack holds hidden instances of one path; Unity may destroy an entry while it waits, so
    /// readers check for null.
    /// </summary>
    private Dictionary<string, Stack<VFX>> m_dictPool = new Dictionary<string, Stack<VFX>>();

    public static VFXPool Instance()
    {
        return TSingleton<VFXPool>.Instance();
    }

    public VFX GetVFX(string strPath)
    {
        if (string.IsNullOrEmpty(strPath))
            return null;
        Stack<VFX> pool;
        if (m_dictPool.TryGetValue(strPath, out pool))
        {
            while (pool.Count > 0)
            {
                // An instance destroyed while pooled compares equal to null under Unity's == and
                // is dropped here; the loop moves on to the next entry, and falls through to
                // loading once the stack is empty.
                VFX pooled = pool.Pop();
                if (pooled != null)
                {
                    pooled.gameObject.SetActive(true);
                    return pooled;
                }
            }
        }
        GameObject prefab = Resources.Load(strPath) as GameObject;
        if (prefab == null)
        {
            Logger.LogError("Failed to find vfx:" + strPath);
            return null;
        }
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        VFX vfx = go.GetComponent<VFX>();
        if (vfx == null)
            vfx = go.AddComponent<VFX>();
        // Without this stamp ReleaseVFX would destroy the instance instead of pooling it.
        vfx.strPath = strPath;
        return vfx;
    }

    /// <summary>Back to the pool (hidden, unparented), or destroyed when it is not pooled.</summary>
    public void ReleaseVFX(VFX vfx, bool bDestroy = false)
    {
        if (vfx == null)
            return;
        if (bDestroy || !vfx.bUsePool || string.IsNullOrEmpty(vfx.strPath))
        {
            GameObject.Destroy(vfx.gameObject);
            return;
        }
        // GetVFX does not touch this value, so a reused instance keeps float.MaxValue until its
        // caller sets a lifetime.
        vfx.fLifetime = float.MaxValue;
        // Unparenting keeps the hidden instance from being destroyed with its former parent.
        vfx.Transform.parent = null;
        vfx.gameObject.SetActive(false);
        Stack<VFX> pool;
        if (!m_dictPool.TryGetValue(vfx.strPath, out pool))
        {
            pool = new Stack<VFX>();
            m_dictPool[vfx.strPath] = pool;
        }
        pool.Push(vfx);
    }

    public void Clear()
    {
        foreach (Stack<VFX> pool in m_dictPool.Values)
        {
            foreach (VFX vfx in pool)
            {
                if (vfx != null)
                    GameObject.Destroy(vfx.gameObject);
            }
        }
        m_dictPool.Clear();
    }
}
