/*
 * Runs the level-clear reward screen. When the clearing-data event delivers a ClearingDrawData, it
 * applies union buff bonuses and then chains coroutines and tween callbacks. These drop in the
 * victory banner, pop the earned stars, slide in and count up the coin and exp panels, and deal
 * the cards. The player flips face-down cards, each taking a random drop, while a countdown can
 * flip the rest automatically. Once no draws remain, the other cards show unpicked items greyed
 * out, and a modal click closes the screen and requests the rewards.
 */
using UnityEngine;
using System.Collections;

public class ClearingDrawUI : UILogicBase<ClearingDrawUI>
{

    public ClearingDrawAccessor m_accessor;
    /// <summary>
    /// Star widgets under the star root; they are cached once and cleared on destroy, so the next
    /// open looks them up again.
    /// </summary>
    UIVisitor[] m_Stars;
    /// <summary>
    /// Shared handle for the count-up sound: the first scroll starts it, and later scrolls resume
    /// and pause it.
    /// </summary>
    AudioObject audioSfx;

    /// <summary>
    /// Stays false until ShowQuitLevelHint runs, so OnModalClick ignores clicks while cards can
    /// still be drawn.
    /// </summary>
    bool canModalClick;
    ClearingDrawData drawData;
    /// <summary>
    /// Countdown on the hint label, kept so it can be disabled when the quit hint is shown.
    /// </summary>
    TimeCoolDown tcd;

    Vector3 Up_END_POS = new Vector3(0, 207, 0);    //上半部分Root的目标位置
    Vector3 COIN_END_POS = new Vector3(-99,0, 0);    //两边小面板的目标位置
    Vector3 EXP_END_POS = new Vector3(98, 0, 0);
    float m_dur = 0.25f;                            //TA,TS时间

    #region 实例购函数
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuClearingDraw; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ClearingDrawAccessor>();
        }
        m_accessor.m_drawLuckySprite.enabled = false;
        InitStarComponents();
        InitPos();
        InitCardDrawEvent();
        if (ComponentSingleton<MSGBoxUI>.Ins.IsShow)
        {
            ComponentSingleton<MSGBoxUI>.Ins.Hide();
        }
        GUIGlobalEvent.Instance().OnClearingDrawSetData += new GUIGlobalEvent.ClearingDrawSetDataDelegate(SetClearingData);
        GUIGlobalEvent.Instance().OnSetUnionBuffEffect += new GUIGlobalEvent.SetUnionBuffEffectDelegate(SetUnionBuffEffect);
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        // Removing a new delegate instance works because delegates compare equal by target and
        // method.
        GUIGlobalEvent.Instance().OnClearingDrawSetData -= new GUIGlobalEvent.ClearingDrawSetDataDelegate(SetClearingData);
        GUIGlobalEvent.Instance().OnSetUnionBuffEffect -= new GUIGlobalEvent.SetUnionBuffEffectDelegate(SetUnionBuffEffect);
        drawData = null;
        m_Stars = null;
        canModalClick = false;
    }
    #endregion

    void InitStarComponents()
    {
        if (m_Stars == null)
        {
            m_Stars = m_accessor.m_StarRoot_Trans.GetComponentsInChildren<UIVisitor>();
        }

        if (m_Stars.Length > 0)
        {
            foreach (UIVisitor item in m_Stars)
            {
                // Every star sprite starts hidden; StarRootAnimaion shows only as many as were
                // earned.
                GUIHelper.ShowActive(item.sprites[0].transform,false);
            }
        }

        GUIHelper.ShowActive(m_accessor.m_StarRoot_Trans, false);
    }

    void InitPos()
    {
        GUIHelper.HideTransform(m_accessor.m_downRoot);
        GUIHelper.HideTransform(m_accessor.m_drawRoot);

        float screenWidht_half = Screen.width*0.5f;

        // Both reward panels start 267 and 167 units beyond half the screen width, and
        // PlayRewardAnim slides them in to COIN_END_POS and EXP_END_POS.
        m_accessor.m_rewardsCOINRoot.transform.localPosition = new Vector3(267 + screenWidht_half, 0, 0);
        m_accessor.m_rewardsEXPRoot.transform.localPosition = new Vector3(167 + screenWidht_half, 0, 0);
    }

    void InitCardDrawEvent()
    {
        for (int i = 0; i < m_accessor.m_drawCards.Length; i++)
        {
            GUIHelper.RegistButtonEvent(m_accessor.m_drawCards[i].gameObject, DrawCardEvent);
            // Each card learns its slot index, which HandleDrawCard later passes to DrawACard.
            m_accessor.m_drawCards[i].cardIndex = i;
        }
    }

    void SetClearingData(ClearingDrawData data)
    {
        drawData = data;
        // Union buffs are percentages: 200 coin with a buff of 15 gives 200 * 1.15 = 230,
        // truncated to an int, and exp works the same way. The count-up animations later read
        // these boosted values.
        drawData.coin = (int)(drawData.coin * (1 + UnionManager.Instance().GetUnionBuffEffect(EBuffTypeInUnion.EBuffType_SingleCopy_COIN) * 1.0f / 100));
        drawData.exp = (int)(drawData.exp * (1 + UnionManager.Instance().GetUnionBuffEffect(EBuffTypeInUnion.EBuffType_SingleCopy_EXP) * 1.0f / 100));
        drawData.UpdateData();
        PlayUpAnimation();
        m_accessor.m_drawDesLabel.text = string.Empty;
        m_accessor.m_drawHintLabel.text = string.Empty;
        
    }

    void DrawACard(int cardIndex, ItemConfig itemCfg,int count,bool isPick)
    {
        //索引越界，超过6的取6
        if (cardIndex < 0)
        {
            // An index of 7 lands on slot 5 and -1 on slot 0, keeping every index inside the six
            // card slots.
            cardIndex = 0;
        }
        if (cardIndex > 5)
        {
            cardIndex = 5;
        }

        ClearingDrawCard card = m_accessor.m_drawCards[cardIndex];
        if (card == null)
            return;
        card.SetItemIcon(itemCfg, count);
        // isPick decides the face styling: true adds the glow, and false tints the card as missed.
        card.TurnSide(false, isPick);
    }

    void RefreshDrawHint(int leftTimes)
    {
        // While draws remain the screen stays open; at zero the leftover cards are revealed and
        // the quit hint is shown.
        if (leftTimes > 0)
        {
            canModalClick = false;
        }
        else
        {
            DrawUnPickItemCards();
            ShowQuitLevelHint();
        }
    }

    void ShowQuitLevelHint()
    {
        if (tcd != null)
            tcd.enabled = false;
        canModalClick = true;
        m_accessor.m_drawHintLabel.text = GUIHelper.ParseStringTable(1050366);
    }

    void PlayUpAnimation()
    {
        StartCoroutine(UpAnimation());
    }

    IEnumerator UpAnimation(bool playStarAnim = true)
    {
        // The banner runs in steps of 0.25 s, 0.25 s and 0.4 s. The background fades to half
        // alpha, the victory sprite flies in from (-300, -180) while scaling down from 15, then
        // the frame glow grows and fades and the light scales up.
        m_accessor.m_Up_Root_Trans.localPosition = Up_END_POS;
        TweenAlpha.Begin(m_accessor.m_Up_BG_Sprite.gameObject, 0.25f, 0.5f);
        yield return new WaitForSeconds(0.25f);
        TweenAlpha.Begin(m_accessor.m_Victory_Sprite.gameObject, 0.3f, 1f);
        TweenPosition.Begin(m_accessor.m_Victory_Sprite.gameObject, 0.25f, new Vector3(0, -17f, 0)).from = new Vector3(-300, -180, 0);
        TweenScale.Begin(m_accessor.m_Victory_Sprite.gameObject, 0.25f, Vector3.one).from = new Vector3(15, 15, 15);

        yield return new WaitForSeconds(0.25f);
        m_accessor.m_victorySprite_Frame.enabled = true;
        GUIHelper.ShowActive(m_accessor.m_Up_light_Root,true);
        TweenScale.Begin(m_accessor.m_victorySprite_Frame.gameObject, 0.3f, new Vector3(5, 5, 5));
        TweenAlpha.Begin(m_accessor.m_victorySprite_Frame.gameObject, 0.3f, 0);
        GUIHelper.PlayVFXByName("ui_cd_01", m_accessor.m_Victory_Sprite.transform,new Vector3(100,100,100),Vector3.zero,2);
        TweenScale.Begin(m_accessor.m_Up_Light_Trans.gameObject, 0.25f, Vector3.one);
        yield return new WaitForSeconds(0.4f);
        if (playStarAnim)
        {
            StartCoroutine(StarRootAnimaion());

        }

    }

    IEnumerator StarRootAnimaion()
    {

        yield return null;
        GUIHelper.ShowActive(m_accessor.m_StarRoot_Trans, true);
        // Stars are indexed up to starCount, so starCount must not exceed the number of star
        // widgets.
        if (m_Stars.Length > 0 && drawData.starCount > 0)
        {
            for (int i = 0; i < drawData.starCount; i++)
            {
                GUIHelper.ShowActive(m_Stars[i].sprites[0].transform, true);
                TweenScale ts = TweenScale.Begin(m_Stars[i].sprites[0].gameObject, 0.3f, new Vector3(0.6f, 0.6f, 1));
                TweenRotation.Begin(m_Stars[i].sprites[0].gameObject, 0.3f, Quaternion.Euler(Vector3.zero));
                ts.from = new Vector3(12, 12, 1);
                // A per-iteration copy is captured because the for loop shares one i, which has
                // moved on by the time the callback runs.
                int index = i;
                // The final true adds the callback as one-shot, so it runs only the first time
                // this tween finishes.
                EventDelegate.Add(ts.onFinished, delegate()
                {
                    TweenScale.Begin(m_Stars[index].sprites[0].gameObject, 0.1f, Vector3.one);
                    GUIHelper.PlayVFXByName("ui_star_break", m_Stars[index].sprites[0].transform,new Vector3(200,200,200),Vector3.zero,2);
                    GUISFXHelper.PlaySFX(E_SfxType.xingxing);
                }
                , true);
                // Each star takes 0.2 + 0.03 + 0.1 = 0.33 s, squeezing the upper root to 0.9 and
                // back; three stars take about one second.
                yield return new WaitForSeconds(0.2f);
                TweenScale.Begin(m_accessor.m_Up_Root_Trans.gameObject, 0.02f, Vector3.one*0.9f);

                yield return new WaitForSeconds(0.030f);
                TweenScale.Begin(m_accessor.m_Up_Root_Trans.gameObject, 0.05f, Vector3.one);
                yield return new WaitForSeconds(0.1f);
            }

        }
        // Reached after the star loop, so with zero stars the reward panels slide in right away.
        PlayRewardAnim();
    }

    void PlayRewardAnim()
    {
        m_accessor.m_downRoot.localPosition = new Vector3(0, 133, 0);
        TweenPosition tp_costcoin = TweenPosition.Begin(m_accessor.m_rewardsCOINRoot, m_dur, COIN_END_POS);
        EventDelegate.Add(tp_costcoin.onFinished, delegate()
        {
            // The coin count-up starts only when its panel has finished sliding in.
            StartCoroutine(RewardsScroll(drawData.coin, m_accessor.m_rewards_coin_label, 0, null,m_accessor.m_rewardsCOINRoot.transform));
        }, true);

        PlayExpAnim();
    }

    void PlayExpAnim()
    {
        TweenPosition tp_costExp = TweenPosition.Begin(m_accessor.m_rewardsEXPRoot, m_dur, EXP_END_POS);
        EventDelegate.Add(tp_costExp.onFinished, delegate()
        {

            // Only the exp scroll carries a follow-up: when it ends, the card row appears, the
            // cards clip plays, and PlayEndAnim waits for the clip's length.
            StartCoroutine(RewardsScroll(drawData.exp, m_accessor.m_rewards_exp_label, 0, delegate()
            {
                GUIHelper.ShowTransform(m_accessor.m_drawRoot);
                float duration = m_accessor.m_cardsAnim.clip.length;
                m_accessor.m_cardsAnim.Play();
                GUISFXHelper.PlaySFX(E_SfxType.kapaidrop);
                StartCoroutine(PlayEndAnim(duration));
            }
            ,m_accessor.m_rewardsEXPRoot.transform));
        }, true);
    }

    IEnumerator PlayEndAnim(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // After the deal the description shows baseDrawCount, and the lucky mark appears only when
        // luckyDrawCount is above zero.
        m_accessor.m_drawDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050367), drawData.baseDrawCount);
        m_accessor.m_drawLuckySprite.enabled = drawData.luckyDrawCount>0;
        // With no drops the left count is 0, so this goes straight to revealing the unpicked cards
        // and the quit hint.
        RefreshDrawHint(drawData.GetLeftDrawCount());
        CreateTimeCool();
    }

    IEnumerator RewardsScroll(int reward, UILabel label,int pre = 0 ,System.Action action = null ,Transform _parent = null)
    {
        if (_parent != null)
        {
            // A clone of the light frame is parented to the panel and faded out over 0.4 s.
            Transform copy = GetLightFrameClone(_parent);
            if (copy != null)
                TweenAlpha.Begin(copy.gameObject, 0.4f, 0);
        }


        int tempR = 0;
        float timeDur = 0;
        if (audioSfx == null)
        {
            audioSfx = GUISFXHelper.PlaySFX(E_SfxType.shuzitiaodong);
        }
        else
        {
            audioSfx.Unpause();
        }
        // A reward of 0 fails both loop conditions, so the label keeps its text and the action
        // runs at once.
        bool isAdd = reward > 0 ? true : false;
        while (isAdd ? (tempR < reward) : (tempR > reward))
        {
            timeDur += Time.deltaTime;
            // Mathf.Lerp clamps t to 0..1 and t is elapsed seconds, so the count takes about one
            // second: a reward of 500 shows 250 after 0.5 s. Negative rewards count down the same
            // way.
            tempR = (int)Mathf.Lerp(0, reward, timeDur);
            if (isAdd)
            {
                if (tempR > reward)
                    tempR = reward;
            }           
            else
            {
                if (tempR < reward)
                    tempR = reward;
            }
            label.text = string.Empty;
            label.text += tempR.ToString();
            yield return null;
        }

        if (action != null)
        {
            action();
        }
        // The sound is paused rather than stopped, so the next scroll can resume it.
        GUISFXHelper.Pause(audioSfx);
        yield return null;
    }

    void OnModalClick()
    {
        if (canModalClick)
        {
            Hide();
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
        }
    }

    void DrawCardEvent(GameObject gameObject)
    {
        ClearingDrawCard drawCard = gameObject.GetComponent<ClearingDrawCard>();
        if (drawCard == null)
            return;
        // Face-up cards ignore clicks, so each card is drawn at most once.
        if (!drawCard.IsCardBack)
            return;
        HandleDrawCard(drawCard.cardIndex);
    }

    void HandleDrawCard(int cardIndex)
    {

        // When the pool is empty no card flips, but the hint is still refreshed.
        UIItem item = drawData.GetRanItem();

        if (item != null)
            DrawACard(cardIndex, item.Cfg, item.Count, true);

        // Refreshing after every draw means the last draw starts the unpicked reveal and the quit
        // hint.
        RefreshDrawHint(drawData.GetLeftDrawCount());

    }

    void CreateTimeCool()
    {
        // Countdown of 13 on the hint label, prefixed with a string-table text; when it finishes,
        // DrawAllLeftCards flips cards for the player.
        tcd = TimeCoolDown.Begin(m_accessor.m_drawHintLabel, 13);
        tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        tcd.coolTimePrefix = GUIHelper.ParseStringTable(1050368);
        tcd.OnFinish = DrawAllLeftCards;
    }

    void DrawAllLeftCards()
    {
        // Flips face-down cards in slot order until the remaining draws are used. With 2 draws
        // left and slot 0 already open, slots 1 and 2 flip and the loop stops. Each flip goes
        // through HandleDrawCard, so the last one starts the unpicked reveal.
        int leftDrawCount = drawData.GetLeftDrawCount();
        if (leftDrawCount > 0)
        {
            int doTime = 0;
            for (int i = 0; i < m_accessor.m_drawCards.Length; i++)
            {
                if (doTime >= leftDrawCount)
                    break;
                if (m_accessor.m_drawCards[i].IsCardBack)
                {
                    HandleDrawCard(m_accessor.m_drawCards[i].cardIndex);
                    doTime++;
                }
            }
        }
    }

    /// <summary>
    /// 掉落未被选中的物品
    /// </summary>
    void DrawUnPickItemCards()
    {
        StartCoroutine(DelayDrawUnPickItemCards());
    }

    IEnumerator DelayDrawUnPickItemCards()
    {
        // Waits one second after the last draw before filling the remaining face-down cards with
        // unpicked items.
        yield return new WaitForSeconds(1);

        int itemIndex = 0;
        for (int i = 0; i < m_accessor.m_drawCards.Length; i++)
        {
            if (m_accessor.m_drawCards[i].IsCardBack)
            {
                int index = m_accessor.m_drawCards[i].cardIndex;
                HandleDrawUnpickedCard(index, itemIndex++);
            }
        }
        ShowQuitLevelHint();
    }

    void HandleDrawUnpickedCard(int cardIndex, int itemIndex)
    {
        UIItem item = drawData.GetUnpickedItem(itemIndex);
        if (item != null)
            DrawACard(cardIndex, item.Cfg, item.Count, false);
    }


    /// <summary>
    /// 获得闪光 注：子物体是正对世界坐标，调整方案是放置在全局的位置，然后适当调整offset
    /// </summary>
    Transform GetLightFrameClone(Transform _parent)
    {
        if (m_accessor.m_lightFrame != null)
        {
            Transform copy = (Instantiate(m_accessor.m_lightFrame)) as Transform;
            GUIHelper.ShowActive(copy, true);
            copy.parent = _parent;
            // Placed 50 units right of the panel origin, with identity rotation and unit scale
            // relative to the new parent.
            copy.localPosition = new Vector3(50, 0, 0);
            copy.localRotation = Quaternion.identity;
            copy.localScale = Vector3.one;
            return copy;
        }
        return null;
    }

    void SetUnionBuffEffect(EBuffTypeInUnion type, float dur)
    {
        // Only the single-copy exp and coin buffs decorate a panel, both at the same offset; other
        // buff types are ignored.
        switch (type)
        {
            case EBuffTypeInUnion.EBuffType_SingleCopy_EXP:
                UnionBuffEffectCreate.Create(type, m_accessor.m_rewardsEXPRoot.transform, 8, new Vector3(-48.6f, -35.8f, 0));
                break;
            case EBuffTypeInUnion.EBuffType_SingleCopy_COIN:
                UnionBuffEffectCreate.Create(type, m_accessor.m_rewardsCOINRoot.transform, 8, new Vector3(-48.6f, -35.8f, 0));
                break;
        }
    }
}
