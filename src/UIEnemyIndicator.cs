/*
 * Keeps one UISprite mark per tracked id as a child of this object and repositions every mark in
 * LateUpdate from its target's screen projection. The Show calls create or reuse the mark for an
 * id and set its camera, target and sprite, and Remove destroys it. A mark is hidden while its
 * target or camera is missing, and while the target projects inside the screen in front of the
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marks at the screen edge pointing at tracked actors (enemies, or the players and objects of a
/// PVP field), one per id; a mark shows only while its target is off screen.
/// </summary>
public class UIEnemyIndicator : MonoBehaviour
{
    public enum E_INDICATOR_PVP_TYPE
    {
        ENEMY,
        TEAMMATE,
        FRIEND,
        HALIDOM,
        PLACE_ITEM,
    }

    private class Indicator
    {
        public Camera worldCam;
        public Transform target;
        public E_INDICATOR_PVP_TYPE type;
        public UISprite mark;
    }

    /// <summary>
    /// Keyed by the caller's id, with one mark per id that is reused across Show calls.
    /// </summary>
    private Dictionary<uint, Indicator> m_Indicators = new Dictionary<uint, Indicator>();

    public void ShowEnemyIndicator(Camera worldCam, uint uiID, Transform enemy)
    {
        Indicator ind = GetIndicator(uiID, worldCam, enemy);
        ind.type = E_INDICATOR_PVP_TYPE.ENEMY;
        ind.mark.spriteName = "zhishi_enemy";
    }

    public void ShowPVPIndicator(Camera worldCam, uint uiID, Transform target, E_INDICATOR_PVP_TYPE type, E_JOB_TYPE job, string buffIcon = "")
    {
        Indicator ind = GetIndicator(uiID, worldCam, target);
        ind.type = type;
        ind.mark.spriteName = string.IsNullOrEmpty(buffIcon) ? HeadSprite(type, job) : buffIcon;
    }

    public void ChangeIndicatorHead(uint uiID, E_INDICATOR_PVP_TYPE type, E_JOB_TYPE job)
    {
        Indicator ind;
        // An id that has no mark yet is ignored.
        if (m_Indicators.TryGetValue(uiID, out ind))
        {
            ind.type = type;
            ind.mark.spriteName = HeadSprite(type, job);
        }
    }

    public void RemoveEnemyIndicator(uint uiID)
    {
        Indicator ind;
        if (m_Indicators.TryGetValue(uiID, out ind))
        {
            m_Indicators.Remove(uiID);
            if (ind.mark != null)
            {
                Destroy(ind.mark.gameObject);
            }
        }
    }

    /// <summary>
    /// Players show their class head; objects of the field show their type.
    /// </summary>
    private static string HeadSprite(E_INDICATOR_PVP_TYPE type, E_JOB_TYPE job)
    {
        // Field objects use a sprite named after the lowercased enum name, so HALIDOM gives
        // zhishi_halidom; players use their job's head icon.
        if (type == E_INDICATOR_PVP_TYPE.HALIDOM || type == E_INDICATOR_PVP_TYPE.PLACE_ITEM)
        {
            return "zhishi_" + type.ToString().ToLower();
        }
        return GUIHelper.GetJobHeadIconName(job);
    }

    private Indicator GetIndicator(uint uiID, Camera worldCam, Transform target)
    {
        Indicator ind;
        if (!m_Indicators.TryGetValue(uiID, out ind))
        {
            ind = new Indicator();
            // New marks are added under this object, so the localPosition set in LateUpdate is
            // relative to it.
            ind.mark = NGUITools.AddWidget<UISprite>(gameObject);
            ind.mark.name = "Indicator_" + uiID;
            m_Indicators.Add(uiID, ind);
        }
        ind.worldCam = worldCam;
        ind.target = target;
        return ind;
    }

    /// <summary>
    /// Runs after the frame's movement, so the marks follow where the targets ended up.
    /// </summary>
    void LateUpdate()
    {
        foreach (Indicator ind in m_Indicators.Values)
        {
            if (ind.target == null || ind.worldCam == null)
            {
                ind.mark.enabled = false;
                continue;
            }
            Vector3 vp = ind.worldCam.WorldToScreenPoint(ind.target.position);
            // Dividing pixels by the screen size gives viewport coordinates from 0 to 1; the Max
            // guards against a zero-sized screen.
            vp.x /= Mathf.Max(Screen.width, 1);
            vp.y /= Mathf.Max(Screen.height, 1);
            bool onScreen = vp.z > 0f && vp.x >= 0f && vp.x <= 1f && vp.y >= 0f && vp.y <= 1f;
            ind.mark.enabled = !onScreen;
            if (!onScreen)
            {
                // A point behind the camera projects mirrored, so flipping it makes the mark point
                // toward the side the target is actually on.
                if (vp.z < 0f)
                {
                    vp.x = 1f - vp.x;
                    vp.y = 1f - vp.y;
                }
                float half = MenuPlatform.Ins._virualScreeenHeight * 0.5f;
                float halfW = MenuPlatform.Ins._virtualScreenWidth * 0.5f;
                // Maps the clamped 0 to 1 range onto a range centred on zero. With a virtual width
                // of 1280, halfW is 640, so x 1.3 clamps to 1 and lands at 640 while x 0 lands at
                // -640, pinning the mark to the screen edge.
                ind.mark.transform.localPosition = new Vector3(Mathf.Clamp01(vp.x) * 2f * halfW - halfW, Mathf.Clamp01(vp.y) * 2f * half - half, 0f);
            }
        }
    }
}
