/*
 * Plays a brief scale-and-fade banner for a level-up or for receiving a mission. Both entry points
 * show the menu, hide the other root, choose the root to animate and its UIVisitor, and then run
 * the same coroutine. That coroutine scales the root in, plays an effect, fades every visitor
 * sprite and hides the menu about one second after start. The mission path stores a callback that
 * DestroyMenuProc runs once.
 */
using UnityEngine;
using System.Collections;

public class LevelUpHintAccessor : UIAccessorBase
{
    public GameObject m_levelUpRoot;
    public GameObject m_getMissioinRoot;
}

public class LevelUpHintUI : UILogicBase<LevelUpHintUI> 
{
    public enum E_LevelUpType
    {
        PlayerLevel = 0,
        PetLevel = 1,
        WingLevel = 2,
        WingActive = 3,
        EquipCast = 4,
    };

    public LevelUpHintAccessor m_accessor;

    UIVisitor m_levelVisitor;
    GameObject target;
    System.Action callback;

    /// <summary>
    /// The scale tween runs from 5 down to 1.1 over 0.25 s.
    /// </summary>
    Vector3 beginScale = new Vector3(5, 5, 5);
    Vector3 endScale = new Vector3(1.1f, 1.1f, 1.1f);

	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
        get { return GUIMenuConfig.E_UINameType.MenuLevelUpHint;}
	}

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<LevelUpHintAccessor>();
        }

        // Both Play methods fetch the visitor again, so this value only matters until the first of
        // them runs.
        m_levelVisitor = m_accessor.m_levelUpRoot.GetComponent<UIVisitor>();
    }

    protected override void DestroyMenuProc()
    {
        // Runs the stored mission callback once on teardown and clears it, so a later destroy does
        // not repeat it.
        if (callback != null)
        { 
            callback();
            callback = null;
        }
        base.DestroyMenuProc();
    }

    public void PlayLevelUp(E_LevelUpType _type = E_LevelUpType.PlayerLevel)
    {
        Show();

        GUIHelper.ShowActive(m_accessor.m_getMissioinRoot.transform, false);
        target = m_accessor.m_levelUpRoot;
        m_levelVisitor = m_accessor.m_levelUpRoot.GetComponent<UIVisitor>();

        // PlayerLevel keeps the prefab's sprite. Other types swap visitor sprite index 5 to the
        // atlas and name chosen below, then resize it to its pixel size.
        if (_type != E_LevelUpType.PlayerLevel)
        {
            m_levelVisitor.sprites[5].atlas = GetAtlasData(_type);
            m_levelVisitor.sprites[5].spriteName = GetLevelUpHintSpriteName(_type);
            m_levelVisitor.sprites[5].MakePixelPerfect();
        }

        PlayLevelUpAnim();
    }

    /// <summary>
    /// PetLevel and WingLevel share one atlas. PlayerLevel falls to default and would give null,
    /// but PlayLevelUp never calls this for it.
    /// </summary>
    private UIAtlas GetAtlasData(E_LevelUpType type)
    {
        switch (type)
        {
            case E_LevelUpType.PetLevel:
            case E_LevelUpType.WingLevel:
                return UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
            case E_LevelUpType.WingActive:
                return UIAtlasManager.Ins.GetAtlas("ArtFontAtlas1Ref");
            case E_LevelUpType.EquipCast:
                return UIAtlasManager.Ins.GetAtlas("ArtFontAtlas2Ref");
            default:
                return null;
        }
    }

    private string GetLevelUpHintSpriteName(E_LevelUpType type)
    {
        if(type == E_LevelUpType.PetLevel)
        {
            return "chongwushengjile";
        }
        else if(type == E_LevelUpType.WingLevel)
        {
            return "chibangshengjile";
        }
        else if(type == E_LevelUpType.WingActive)
        {
            return "gongxininchibangjihuole";
        }
        else if(type == E_LevelUpType.EquipCast)
        {
            return "zhuangbeishengjichenggong";
        }

        // Reached only for PlayerLevel, which PlayLevelUp never passes here.
        return string.Empty;
    }

    public void PlayGetDTMission(System.Action action)
    {
        // Replaces any earlier callback that has not run yet.
        callback = action;
        Show();

        GUIHelper.ShowActive(m_accessor.m_levelUpRoot.transform, false);
        target = m_accessor.m_getMissioinRoot;

        m_levelVisitor = m_accessor.m_getMissioinRoot.GetComponent<UIVisitor>();

        PlayLevelUpAnim();
    }

    void PlayLevelUpAnim()
    {
        StartCoroutine(HandleLevelUpAnim());
    }

    /// <summary>
    /// Timeline: a 0.25 s scale-in with the effect, a 0.75 s wait, a 0.25 s fade of all visitor
    /// sprites to alpha 0, another 0.25 s wait, then Hide(true), about 1 s after start.
    /// </summary>
    IEnumerator HandleLevelUpAnim()
    {
        TweenScale.Begin(target, 0.25f, endScale).from = beginScale;
        GUIHelper.PlayVFXByName("ui_lvup", target.transform, new Vector3(250, 250, 250), new Vector3(0, -74, 0), 2);

        yield return new WaitForSeconds(0.75f);

        float dur = 0.25f;

        // With no visitor on the root the fade is skipped, but the menu still hides on schedule.
        if (m_levelVisitor != null)
        {
            for (int i = 0, imax = m_levelVisitor.sprites.Length; i < imax; i++)
            {
                TweenAlpha.Begin(m_levelVisitor.sprites[i].gameObject, dur, 0);
            }
        }

        yield return new WaitForSeconds(dur);

        Hide(true);
    }


}
