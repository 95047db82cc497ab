/*
 * Plays the looping mining animation and shows the treasure box state on the mining screen.
 * Play(true) stops any running coroutine and starts playAnim, which clones the hero template under
 * this object, picks a run sprite set from the player's job, and then repeats a run out, a mine
 * shake and a run back for as long as isplay stays true. Play(false) clears isplay and stops the
 * loop, leaving the last clone where it is until the next Play(true) destroys it. The mining
 * screen's timer calls setItemBoxState separately, and it only acts when the state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 挖矿动画播放脚本
/// </summary>

public class MineingAnim : MonoBehaviour
{
    public GameObject m_minego;                 // 矿山节点
    public UISprite m_ItemBoxSprite;            // 宝箱隐藏显示状态

    public UISprite m_dimianbaowu;              // 地面宝物显示状态

    public TweenPosition m_HeroTween;           // 跑来跑去的人物位移

    public Transform m_herotf;                  // 跑来跑去的人物模板

    public UISprite m_HeroBag;                  // 跑来跑去的武器

    public GameObject m_BoxFxGo;                // 宝箱的特效显示状态

    /// <summary>
    /// Last state passed to setItemBoxState; it is checked first, so repeated calls with the same
    /// value return at once.
    /// </summary>
    public int currstate;

    /// <summary>
    /// Loop condition of playAnim; Play(false) clears it and also stops the coroutine outright.
    /// </summary>
    public bool isplay;

    /// <summary>
    /// Hero clone made by playAnim; the next run destroys it first, so at most one clone exists.
    /// </summary>
    private GameObject m_currheroico;

    /// <summary>
    /// Run direction: true plays the tween forward with the bag hidden and a positive x scale,
    /// false plays it backward with the bag shown and the sprite mirrored by a negative x scale.
    /// </summary>
    private bool heroplayf = true;

    public void setItemBoxState(int state)
    {
        if (currstate == state)
        {
            return;
        }
        currstate = state;
        // States 0 and 1 differ only in sprite name; 2 uses the sprite of 1 and also shows the
        // ground treasure and the box effect. Any other value is stored in currstate but changes
        // nothing on screen.
        switch (state)
        {
            case 0:
                {
                    m_ItemBoxSprite.spriteName = "宝箱金质开0";
                    m_dimianbaowu.enabled = false;
                    NGUITools.SetActive(m_BoxFxGo, false);
                }
                break;
            case 1:
                {
                    m_ItemBoxSprite.spriteName = "宝箱金质开";
                    m_dimianbaowu.enabled = false;
                    NGUITools.SetActive(m_BoxFxGo, false);
                }
                break;
            case 2:
                {
                    m_ItemBoxSprite.spriteName = "宝箱金质开";
                    m_dimianbaowu.enabled = true;
                    NGUITools.SetActive(m_BoxFxGo, true);
                }
                break;
        }
    }
    public void Play(bool p)
    {
        if (p == true)
        {
            // Stopping first means a second Play(true) restarts the loop from the beginning rather
            // than running two loops at once.
            StopAllCoroutines();
            isplay = true;
            StartCoroutine(playAnim());
        }
        else
        {
            isplay = false;
            StopAllCoroutines();
        }
    }
    IEnumerator playAnim()
    {
        if (m_currheroico != null)
        {
            UnityEngine.Object.Destroy(m_currheroico);
            m_currheroico = null;
        }

        heroplayf = true;
        yield return new WaitForSeconds(0.2f);
        m_currheroico = NGUITools.AddChild(this.gameObject, m_herotf.gameObject);
        m_currheroico.SetActive(true);
        // From here the tween and bag fields point at the clone's own components, not at the
        // template's.
        m_HeroTween = m_currheroico.GetComponent<TweenPosition>();
        /// 等待index对明确
        yield return new WaitForSeconds(0.01f);
        Transform heroicotf = m_currheroico.transform;
        // This 1.2 scale only holds until the loop sets the scale to plus or minus 1.3.
        heroicotf.localScale = Vector3.one * 1.2f;
        heroicotf.localPosition = m_herotf.localPosition;
        m_HeroBag = heroicotf.FindChild("bag").GetComponent<UISprite>();
        UISpriteAnimation m_HeroJobanim = heroicotf.FindChild("hero").GetComponent<UISpriteAnimation>();
        // Job types 0 to 3 each pick a run sprite prefix; any other value keeps the prefix the
        // template already has.
        if (MyPlayerInfo.Instance().JobType == 2)
        {
            m_HeroJobanim.namePrefix = "a_run00";
        }
        else if (MyPlayerInfo.Instance().JobType == 1)
        {
            m_HeroJobanim.namePrefix = "m_run00";
        }
        else if (MyPlayerInfo.Instance().JobType == 0)
        {
            m_HeroJobanim.namePrefix = "w_run00";
        }
        else if (MyPlayerInfo.Instance().JobType == 3)
        {
            m_HeroJobanim.namePrefix = "C_run00";
        }
        // One pass takes about 3.6 s: a 1.5 s outbound run, six 0.1 s shake steps, then a 1.5 s
        // return.
        while (isplay)
        {
            m_HeroTween.Play(heroplayf);
            m_HeroBag.enabled = !heroplayf;
            if (heroplayf)
            {
                heroicotf.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            else
            {
                heroicotf.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
            }

            yield return new WaitForSeconds(1.5f);
            // Shakes the mine three times between 2 and 0 degrees about z, each tween lasting 0.1
            // s and followed by a matching wait.
            TweenRotationPlus.Begin(m_minego, 0.1f, new Vector3(0f, 0f, 2f));
            yield return new WaitForSeconds(0.1f);
            TweenRotationPlus.Begin(m_minego, 0.1f, new Vector3(0f, 0f, 0f));
            yield return new WaitForSeconds(0.1f);
            TweenRotationPlus.Begin(m_minego, 0.1f, new Vector3(0f, 0f, 2f));
            yield return new WaitForSeconds(0.1f);
            TweenRotationPlus.Begin(m_minego, 0.1f, new Vector3(0f, 0f, 0f));
            yield return new WaitForSeconds(0.1f);
            TweenRotationPlus.Begin(m_minego, 0.1f, new Vector3(0f, 0f, 2f));
            yield return new WaitForSeconds(0.1f);
            TweenRotationPlus.Begin(m_minego, 0.1f, new Vector3(0f, 0f, 0f));
            yield return new WaitForSeconds(0.1f);
            // Flips to the return leg: the tween plays backward, the bag shows and the sprite is
            // mirrored.
            heroplayf = !heroplayf;
            if (heroplayf)
            {
                heroicotf.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            else
            {
                heroicotf.localScale = new Vector3(-1.3f, 1.3f, 1.3f);
            }

            m_HeroTween.Play(heroplayf);
            m_HeroBag.enabled = !heroplayf;
            yield return new WaitForSeconds(1.5f);
            // The flash plays on the box at the end of the return leg, and heroplayf is flipped
            // back so the next pass starts outbound again.
            GUIHelper.PlayVFXByName("ui_flash_12", m_ItemBoxSprite.transform, new Vector3(110f, 110f, 110f), new Vector3(0f, 0f, 0f), 1f);
            heroplayf = !heroplayf;
        }
    }
}
