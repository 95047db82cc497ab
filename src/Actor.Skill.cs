using System.Collections.Generic;
using React;
using UnityEngine;

/// <summary>
/// The actions skill scripts run on their caster: camera shake and zoom, a link effect to a
/// monster, and the mirror clone.
/// </summary>
public partial class Actor
{
    /// <summary>Shakes the main camera left and right by fAmplitude every fInterval for fDuration.</summary>
    public IEnumerator<NodeResult> SK_ShakeCameraLeftRight(float fAmplitude, float fInterval, float fDuration)
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        Transform t = cam.transform;
        Vector3 origin = t.localPosition;
        float fElapsed = 0f;
        float fSide = 1f;
        while (fElapsed < fDuration)
        {
            t.localPosition = origin + t.right * (fAmplitude * fSide);
            fSide = -fSide;
            fElapsed += Mathf.Max(fInterval, Time.deltaTime);
            yield return NodeResult.Continue;
        }
        t.localPosition = origin;
        yield return NodeResult.Success;
    }

    /// <summary>Zooms the main camera to fFOV over fTime, holds it fStay, and zooms back.</summary>
    public IEnumerator<NodeResult> SK_ChangeCamFOV(float fFOV, float fTime, float fStay)
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        float fOrigin = cam.fieldOfView;
        for (float t = 0f; t < fTime; t += Time.deltaTime)
        {
            cam.fieldOfView = Mathf.Lerp(fOrigin, fFOV, t / fTime);
            yield return NodeResult.Continue;
        }
        cam.fieldOfView = fFOV;
        for (float t = 0f; t < fStay; t += Time.deltaTime)
            yield return NodeResult.Continue;
        for (float t = 0f; t < fTime; t += Time.deltaTime)
        {
            cam.fieldOfView = Mathf.Lerp(fFOV, fOrigin, t / fTime);
            yield return NodeResult.Continue;
        }
        cam.fieldOfView = fOrigin;
        yield return NodeResult.Success;
    }

    /// <summary>
    /// A beam from this actor's bone to the bone of the monster with that level mark, for
    /// fElapsed seconds (the monster keeps it as its link effect).
    /// </summary>
    public IEnumerator<NodeResult> SK_CreateLinkVFX(string strVFX, string strStartBone, int iTargetMark, string strTargetBone, float fElapsed)
    {
        Monster target = ActorManager.Instance().FindMonsterActorByMark(iTargetMark);
        if (target == null)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        Transform from = ActorHelper.FindChild(Transform, strStartBone) ?? Transform;
        VFX vfx = BattleHelper.PlayVFX(strVFX, fElapsed, from.position, Rotation, true);
        if (vfx == null)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        vfx.Transform.parent = from;
        target.m_LinkEffect = new LinkEffect(vfx, this, target);
        Transform to = ActorHelper.FindChild(target.Transform, strTargetBone) ?? target.Transform;
        for (float t = 0f; t < fElapsed && vfx != null && to != null; t += Time.deltaTime)
        {
            Vector3 dir = to.position - from.position;
            if (dir.sqrMagnitude > 0.0001f)
                vfx.Transform.rotation = Quaternion.LookRotation(dir);
            yield return NodeResult.Continue;
        }
        if (target != null && target.m_LinkEffect != null && target.m_LinkEffect.VFX == vfx)
            target.m_LinkEffect = null;
        yield return NodeResult.Success;
    }

    /// <summary>
    /// The mirror clone of the local player: an AI-driven copy under the clone id the server gave
    /// (LocalPlayer.ClonedID), living for the skill's clone time with its clone factor.
    /// </summary>
    public IEnumerator<NodeResult> SK_Clone()
    {
        LocalPlayer local = this as LocalPlayer;
        uint uiCloneID = local != null ? local.ClonedID : 0;
        if (uiCloneID == 0 || PlayerInfoManager.Instance().GetPlayerInfo(uiCloneID) == null)
        {
            yield return NodeResult.Failure;
            yield break;
        }
        ReactSkillConfig cfg = m_ReactSkillState != null ? m_ReactSkillState.SkillCfg : null;
        float fDuration = cfg != null && cfg.CloneDuration > 0f ? cfg.CloneDuration : 10f;
        float fFactor = cfg != null && cfg.CloneFactor > 0f ? cfg.CloneFactor : 1f;
        ActorHelper.CreateRemotePlayer(uiCloneID, Position + Transform.right, Rotation, "AIRemotePlayer", null, this, fDuration, fFactor);
        yield return NodeResult.Success;
    }
}
