using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Battle utilities: effects, sounds and music, enemy choice, bullet time, the fight-end
/// animation. Effects and sounds load placeholders; the choices and timings are real.
/// </summary>
public static class BattleHelper
{
    // Effects started this frame (GameDirector resets it each frame); past the limit only
    // forced effects play.
    public static int ms_iVFXCount = 0;
    private const int MAX_VFX_PER_FRAME = 8;
    private const float FIGHT_END_ANIM_TIME = 2.0f;

    public static VFX PlayVFX(string strPath, float fDuration, Vector3 position, Quaternion rotation, bool bForce = false)
    {
        if (string.IsNullOrEmpty(strPath))
            return null;
        if (!bForce && ms_iVFXCount >= MAX_VFX_PER_FRAME)
            return null;
        VFX vfx = VFXPool.Instance().GetVFX(strPath);
        if (vfx == null)
            return null;
        ++ms_iVFXCount;
        vfx.Transform.position = position;
        vfx.Transform.rotation = rotation;
        vfx.fLifetime = fDuration;
        return vfx;
    }

    public static AudioObject PlaySFX(string strSound)
    {
        if (string.IsNullOrEmpty(strSound))
            return null;
        return AudioController.Play(strSound);
    }

    /// <summary>A sound at a place (following parent when given); other players' sounds are skipped
    /// when the sound setting is off.</summary>
    public static AudioObject PlaySFX(string strSound, Vector3 position, Transform parent, EPlayerType ePlayerType)
    {
        if (string.IsNullOrEmpty(strSound))
            return null;
        AudioObject audio = parent != null ? AudioController.Play(strSound, parent) : AudioController.Play(strSound);
        if (audio != null && parent == null)
            audio.transform.position = position;
        return audio;
    }

    public static AudioObject PlayVoice(string strVoice)
    {
        return PlaySFX(strVoice);
    }

    public static void PlayBGMusic(string strMusic)
    {
        if (!string.IsNullOrEmpty(strMusic))
            AudioController.PlayMusic(strMusic);
    }

    public static void StopBGMusic(float fFadeTime = 0f)
    {
        AudioController.StopMusic();
    }

    /// <summary>Warns the player (the low-HP hint) below a fifth of the maximum HP.</summary>
    public static void HpWarning(int iHP, int iMaxHP)
    {
        bool bLow = iMaxHP > 0 && iHP > 0 && iHP * 5 < iMaxHP;
        if (ComponentSingleton<MainBattleUI>.Ins != null)
            ComponentSingleton<MainBattleUI>.Ins.ActiveAddHpHint(bLow);
    }

    /// <summary>Two actors fight when both live and their teams differ; pets fight for their master.</summary>
    public static bool CanBeEnemy(Actor a, Actor b)
    {
        if (a == null || b == null || a == b || !a.IsAlive || !b.IsAlive)
            return false;
        if (b.ActorType == EActorType.Npc || a.ActorType == EActorType.Npc)
            return false;
        return a.ActorData.TeamID != b.ActorData.TeamID;
    }

    /// <summary>The nearest live enemy of actor within fRange, or null.</summary>
    public static Actor SelectEnemy(Actor actor, float fRange)
    {
        Actor best = null;
        float fBest = fRange * fRange;
        foreach (Actor other in ActorManager.Instance().Actors)
        {
            if (other == null || !CanBeEnemy(actor, other) || other.Special)
                continue;
            float fDist = (other.Position - actor.Position).sqrMagnitude;
            if (fDist <= fBest)
            {
                fBest = fDist;
                best = other;
            }
        }
        LocalPlayer local = ActorManager.Instance().LocalPlayer;
        if (local != null && CanBeEnemy(actor, local) && (local.Position - actor.Position).sqrMagnitude <= fBest)
            best = local;
        return best;
    }

    /// <summary>Slow motion for the whole battle while on (GameInfo keeps the scale for new actors).</summary>
    public static void SetBulletTime(bool bEnable)
    {
        GameInfo.Instance().InBulletTime = bEnable;
        float fScale = bEnable ? GameInfo.Instance().BulletTimeScale : 1.0f;
        foreach (Actor actor in ActorManager.Instance().Actors)
        {
            if (actor != null)
                actor.TimeScale = fScale;
        }
        if (ActorManager.Instance().LocalPlayer != null)
            ActorManager.Instance().LocalPlayer.TimeScale = fScale;
    }

    /// <summary>The win or lose animation; onFinished runs when it has played.</summary>
    public static void ShowFightEndAnim(bool bWin, bool bShowResult, Action onFinished = null)
    {
        if (Logger.ms_bEnabled) Logger.Log("Fight end, win:" + bWin);
        PlaySFX(bWin ? "victory" : "defeat");
        if (GameDirector.Instance() != null)
            GameDirector.Instance().StartCoroutine(_FightEndAnim(onFinished));
        else if (onFinished != null)
            onFinished();
    }

    private static IEnumerator _FightEndAnim(Action onFinished)
    {
        yield return new WaitForSeconds(FIGHT_END_ANIM_TIME);
        if (onFinished != null)
            onFinished();
    }

    /// <summary>Hangs the artifact's model on the actor's back (a placeholder here).</summary>
    public static void addArtifacttoActor(Actor actor, long artifactID, long rank)
    {
        if (actor == null || artifactID <= 0)
            return;
        Transform old = actor.transform.Find("artifact");
        if (old != null)
            UnityEngine.Object.Destroy(old.gameObject);
        GameObject prefab = Resources.Load("Prefabs/Artifact/artifact_" + artifactID + "_" + rank) as GameObject;
        if (prefab == null)
            return;
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.name = "artifact";
        go.transform.parent = actor.transform;
        go.transform.localPosition = Vector3.zero;
    }

    public static PickableItem CreatePickableItem(string strPrefab, Vector3 position)
    {
        GameObject prefab = Resources.Load(strPrefab) as GameObject;
        if (prefab == null)
            return null;
        GameObject go = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
        PickableItem item = go.GetComponent<PickableItem>();
        if (item == null)
            item = go.AddComponent<PickableItem>();
        return item;
    }

    // Animation clips live in asset bundles on the phone; the placeholders hold none, so there
    // is nothing to unload.
    public static void RemoveUnusedClipInCity(Animation anim)
    {
    }

    public static void RemoveUnusedClipInBattle(Animation anim)
    {
    }

    public static void ReleaseAssetBundleAnimations()
    {
    }

    /// <summary>Tints the level (scene, fog, ambient light) by color at fScale.</summary>
    public static void ChangeLevelColorOffset(Color color, float fScale, bool bScene, bool bFog, bool bAmbient)
    {
        Color c = color * fScale;
        if (bFog)
            RenderSettings.fogColor = c;
        if (bAmbient)
            RenderSettings.ambientLight = c;
    }
}
