/*
 * Shows the end-of-level reward screen. It subscribes to a global reward event, keeps the per-slot
 * reward arrays that event delivers, and writes monster counts, experience, grade and rating onto
 * labels in timed steps. The player then gets a number of flips, and each click on one of three
 * item boxes opens the reward slot listed next in the flip-index array. When no flips remain, the
 * unopened boxes are revealed in gray with leftover rewards and the exit button is wired to the
 * quit delegate. A shown slot is marked by zeroing its gold entry, which the leftover search
 * relies on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class BloodCastleRewardUI : UILogicBase<BloodCastleRewardUI>
{
    public BloodCastleRewardAccessor m_accessor;
    public Action delegateQuitLevel;

    public int m_TuinCount;
    /// <summary>
    /// One flag per box, set by TuinCard from the box's name; openLeftItemBox reveals only boxes
    /// whose flag is still false.
    /// </summary>
    public bool[] m_cardstart = null;
    /// <summary>
    /// Position in m_Cardindex of the next player flip; it goes back to 0 once the flips are spent.
    /// </summary>
    int _cardindex = 0;
    /// <summary>
    /// These five arrays run in parallel, indexed by reward slot. RefreshRewardInfo assigns the
    /// event's own arrays, so zeroing a gold entry here also changes the array the event passed in.
    /// </summary>
    public uint[] m_CardExps = null;
    public uint[] m_CardGolds = null;
    public uint[] m_Carditems = null;
    public uint[] m_CarditemNums = null;
    public uint[] m_Cardindex = null;
    static Dictionary<string, int> bmw = null;

    protected override GUIMenuConfig.E_UINameType MyMenuType { get { return GUIMenuConfig.E_UINameType.MenuBloodCastleReward; } }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (m_accessor == null)
        {
            m_accessor = uiCtrlObj.GetComponent<BloodCastleRewardAccessor>();
        }
        UIPanel mypanel = m_accessor.GetComponent<UIPanel>();
        GUIHelper.SetRenderQueue(mypanel, GUIMenuConfig.E_RenderQueueStartAt.HintAndMSGBox);
        // Clears flip count, opened flags and reward arrays each time the menu is initialised.
        init();

        foreach (Transform tf in m_accessor.m_itemboxs)
        {
            UIEventListener.Get(tf.gameObject).onClick = OnClickitemBox;
        }

        // The exit button stays hidden until openLeftItemBox shows it and attaches its click
        // handler.
        m_accessor.m_exitCastleLevelBtn.gameObject.SetActive(false);

        // Paired with the removal in DestroyMenuProc, so the handler goes away with the menu.
        GUIGlobalEvent.Instance().OnBloodyCastleReward += RefreshRewardInfo;

    }


    void AutoExit()
    {
        StartCoroutine(openLeftItemBox(true));
    }
    void OnExitBtnClick(GameObject go)
    {
        if (delegateQuitLevel != null)
            delegateQuitLevel();
    }
    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnBloodyCastleReward -= RefreshRewardInfo;
    }
    void init()
    {
        m_TuinCount = 0;
        m_cardstart = new bool[3];
        _cardindex = 0;

        m_CardExps = null ;
        m_CardGolds = null;
        m_Carditems = null;
        m_CarditemNums = null;
        m_Cardindex = null;
    }

    void OnClickitemBox(GameObject go)
    {
        // m_TuinCount stays 0 until _rewardinfoupdate sets it, so clicks during the count-up
        // animation do nothing.
        if (m_TuinCount > 0)
        {
            // Detaches the handler once a flip is spent, so a second click on the same box cannot
            // spend another flip.
            UIEventListener.Get(go).onClick = null;
            m_TuinCount--;

            // The clicked box doesn't choose the reward; the slot comes from m_Cardindex in click
            // order. With m_Cardindex {2,0,1} and two flips, the first click opens slot 2 and the
            // second opens slot 0, whichever boxes are clicked.
            OpenItemBox(go, (int)m_Cardindex[_cardindex], Color.white);
            _cardindex++;
            UIVisitor visitor = m_accessor.m_RewardInfo.GetComponent<UIVisitor>();
            visitor.labels[7].text = string.Format(GUIHelper.ParseStringTable(1050310), m_TuinCount);

            GUIHelper.PlayVFXByName("ui_flash_13", go.transform, new Vector3(400, 400, 1), new Vector3(0, 0, 0), 0.5f);
            GUISFXHelper.PlaySFX(E_SfxType.jiangli_lingqu);
            GameObject cfxobj = NGUITools.AddChild(go, m_accessor.m_xuanzhuanCfx);
            GUIHelper.ShowActive(cfxobj.transform);

            // Spending the last flip starts revealing the remaining boxes after a one second wait.
            if (m_TuinCount == 0)
            {
                _cardindex = 0;
                StartCoroutine(openLeftItemBox(false));
            }
        }
    }

    /// <summary>
    /// Reveals each unopened box 0.1s apart using getNoOpenitems, shows the exit button, then
    /// attaches its handler 0.1s later. With exit true, it also calls the quit delegate itself
    /// after another 10 seconds.
    /// </summary>
    IEnumerator openLeftItemBox(bool exit)
    {
        yield return new WaitForSeconds(1);
        for (int i = 0;i<3;i++)
        {
            if (!m_cardstart[i])
            {
                OpenItemBox(m_accessor.m_itemboxs[i].gameObject , getNoOpenitems(), Color.gray);
                yield return new WaitForSeconds(0.1f);
            }
        }

        m_accessor.m_exitCastleLevelBtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        UIEventListener.Get(m_accessor.m_exitCastleLevelBtn.gameObject).onClick = OnExitBtnClick;

        if (exit)
        {
            yield return new WaitForSeconds(10);
            if (delegateQuitLevel != null)
                delegateQuitLevel();
        }
    }

    /// <summary>
    /// Returns the first slot whose gold is still above zero, or -1 if there is none. Gold
    /// {0,50,30} gives 1, and after that slot is opened {0,0,30} gives 2. A slot that starts with
    /// zero gold counts as already shown.
    /// </summary>
    int getNoOpenitems()
    {
        int i = 0;
        foreach (int itm in m_CardGolds)
        {
            if (itm > 0)
                return i;
            i++;
        }
        return -1;
    }

    /// <summary>
    /// A negative index leaves the box untouched. The index also picks the quality frame and colour
    /// tag: 0 green, 1 blue, 2 purple. Other indices keep the prefab's sprite and an empty tag.
    /// </summary>
    void OpenItemBox( GameObject go, int index,Color color)
    {
        if (index < 0)
            return ;
        // Stops the box's tween and resets its rotation, so the open box sits upright and the
        // tween no longer moves it.
        go.GetComponent<UITweener>().enabled = false;
        go.transform.localRotation = Quaternion.identity;
        TuinCard(go.name);
        go.GetComponentInChildren<UISprite>().spriteName = "baoxiangkaiqi";
        go.GetComponentInChildren<UISprite>().MakePixelPerfect();
        // Also covers boxes opened by openLeftItemBox, whose handlers were never cleared by a
        // click.
        UIEventListener.Get(go).onClick -= OnClickitemBox;

        GameObject obj_itembox = NGUITools.AddChild(go, m_accessor.m_itemboxinfoprefab);
        obj_itembox.SetActive(true);
        UILabel info = obj_itembox.GetComponentInChildren<UILabel>();
        ItemConfig iconifig = ItemConfigManager.Instance().GetItemConfigFromCSV(m_Carditems[index]);
        UISprite qiangkuang = obj_itembox.GetComponent<UISprite>() as UISprite;
        string pinzhizihao = string.Empty;
        if (index == 0)
        {
            qiangkuang.spriteName = "pinzhikuang3";
            pinzhizihao = "[00ff00]";
        }else if (index == 1)
        {   
            qiangkuang.spriteName = "pinzhikuang";
            pinzhizihao = "[0098f9]";

        }
        else if (index == 2)
        {
            qiangkuang.spriteName = "pinzhikuang2";
            pinzhizihao = "[916bff]";
        }


        
        // String 1050311 adds the item name and count when the item's config is found; otherwise
        // 1050312 shows only gold and experience. Both take the colour tag as their first
        // argument.
        if (iconifig!=null)
             info.text = string.Format(GUIHelper.ParseStringTable(1050311), pinzhizihao, m_CardGolds[index], m_CardExps[index], iconifig.name, m_CarditemNums[index]);
        else
             info.text = string.Format(GUIHelper.ParseStringTable(1050312),pinzhizihao, m_CardGolds[index], m_CardExps[index]);
        info.color = color;

        // Zeroing the gold marks this slot as shown, so getNoOpenitems will not pick it again.
        m_CardGolds[index] = 0;
        TweenScale.Begin(obj_itembox, 1, Vector3.one);
        TweenRotationPlus.Begin(obj_itembox, 1, new Vector3(0, 0, 0));
    }

    /// <summary>
    /// Only the names Itembox0 to Itembox2 set a flag. A box with any other name stays unflagged
    /// and would be revealed again by openLeftItemBox.
    /// </summary>
    void TuinCard(string cardname)
    {
        switch (cardname)
        {
            case "Itembox0":
                m_cardstart[0] = true;
                break;
            case "Itembox1":
                m_cardstart[1] = true;
                break;
            case "Itembox2":
                m_cardstart[2] = true;
                break;
        }
    }

    /// <summary>
    /// Stores the arrays before the animation starts, because flips and reveals read them later.
    /// </summary>
    void RefreshRewardInfo(int[] monstercount, int exp, int gradeexp, int gradenum, int tuincount, int grades, uint[] exps, uint[] golds, uint[] items, uint[] itemNums, uint[] flipCardIndices)
    {
        m_CardExps = exps;
        m_CardGolds = golds;
        m_Carditems = items;
        m_CarditemNums = itemNums;
        m_Cardindex = flipCardIndices;

        StartCoroutine(_rewardinfoupdate(monstercount, exp, gradeexp, gradenum, tuincount, grades));
    }


    /// <summary>
    /// Waits one frame, then fills labels in a fixed order with short delays. It reads
    /// monstercount[0] to [4] and labels up to index 8.
    /// </summary>
    IEnumerator _rewardinfoupdate(int[] monstercount, int exp, int gradeexp, int gradenum, int tuincount, int grades)
    {
        yield return null;
        UIVisitor visitor = m_accessor.m_RewardInfo.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            yield return new WaitForSeconds(0.05f);
            visitor.labels[0].text = monstercount[0].ToString();
            yield return new WaitForSeconds(0.05f);
            visitor.labels[1].text = monstercount[1].ToString();
            yield return new WaitForSeconds(0.05f);
            visitor.labels[2].text = monstercount[2].ToString();
            yield return new WaitForSeconds(0.05f);
            visitor.labels[3].text = monstercount[3].ToString();
            yield return new WaitForSeconds(0.05f);
            visitor.labels[4].text = monstercount[4].ToString();
            yield return new WaitForSeconds(0.05f);
           
            // Zero is written directly because RewardsScroll's loop never runs for zero and would
            // leave the label unchanged.
            if (exp == 0)
                visitor.labels[5].text = exp.ToString();
            else
                StartCoroutine(RewardsScroll(exp, visitor.labels[5]));

            yield return new WaitForSeconds(0.1f);

            if (gradenum == 0)
                visitor.labels[8].text = gradenum.ToString();
            else
                StartCoroutine(RewardsScroll(gradenum, visitor.labels[8], 2));

            yield return new WaitForSeconds(0.5f);
           
            if (gradeexp == 0)
                visitor.labels[6].text = string.Format("(+{0})", gradeexp);
            else
                StartCoroutine(RewardsScroll(gradeexp, visitor.labels[6], 3));


            // Flips become usable only here, once the experience and grade counters have started.
            m_TuinCount = tuincount;

            yield return new WaitForSeconds(0.3f);

            if (grades >= 0)
            {
                // Grades above 6 are clamped to 6 before indexing m_RatingGo; a negative grade
                // skips the rating animation.
                if (grades >= 7)
                    grades = 6;
                StartCoroutine(Ratinganim(grades));
                yield return new WaitForSeconds(0.4f);
            }

            visitor.labels[7].text = string.Format(GUIHelper.ParseStringTable(1050310), m_TuinCount);

            yield return new WaitForSeconds(0.1f);
            foreach (Transform td in m_accessor.m_itemboxs)
            {
                TweenScale.Begin(td.gameObject, 0.3f, new Vector3(1.2f, 1.2f, 1.2f));
            }

            yield return new WaitForSeconds(0.3f);
            foreach (Transform td in m_accessor.m_itemboxs)
            {
                TweenScale.Begin(td.gameObject, 0.05f, new Vector3(1f, 1f, 1f));
            }

            // With no flips, every box is revealed straight away.
            if (tuincount <= 0)
            {
                StartCoroutine(openLeftItemBox(false));
            }

            UnionBuffEffect();
        }

    }

    /// <summary>
    /// Spawns a copy of the rating object at 20x scale, fully transparent. The copy shrinks to zero
    /// while fading in over 0.4s, then the real rating object appears with sound and flash while
    /// the copy fades out, scaling toward 30x.
    /// </summary>
    IEnumerator Ratinganim(int index)
    {
        yield return null;
        GameObject ratinggo = NGUITools.AddChild(m_accessor.m_RatingGo[index].transform.parent.gameObject, m_accessor.m_RatingGo[index]);
        ratinggo.SetActive(true);
        ratinggo.transform.localScale = new Vector3(20f, 20f, 20f);
        TweenAlpha.Begin(ratinggo, 0, 0);

        yield return new WaitForSeconds(0.01f);
        TweenAlpha.Begin(ratinggo, 0.4f, 1);
        TweenScale.Begin(ratinggo, 0.4f, Vector3.zero);

        yield return new WaitForSeconds(0.4f);
        GUISFXHelper.PlaySFX(E_SfxType.xingxing);
        m_accessor.m_RatingGo[index].SetActive(true);
        GUIHelper.PlayVFXByName("ui_flash_13", m_accessor.m_RatingGo[index].transform, new Vector3(300, 300, 300), Vector3.zero, 0);
        TweenAlpha.Begin( ratinggo, 0.3f, 0);
        TweenScale.Begin(ratinggo , 0.4f, new Vector3(30, 30, 30));
    }

    /// <summary>
    /// Counts the label from 0 toward reward in about one second. Mathf.Lerp clamps its t to [0,1],
    /// so tempR reaches reward once timeDur hits 1; for reward 500, tempR is 125 at 0.25s. A
    /// negative reward counts down the same way. pre 1 uses string 1050310, pre 3 uses 1050313, and
    /// anything else shows the bare number.
    /// </summary>
    IEnumerator RewardsScroll(int reward, UILabel label, int  pre = 0)
    {
        int tempR = 0;
        float timeDur = 0;
        AudioObject audioSfx = null;
        // audioSfx is always null at this point, so each call starts its own counting sound.
        if (audioSfx == null)
        {
            audioSfx = GUISFXHelper.PlaySFX(E_SfxType.shuzitiaodong);
        }
        bool isAdd = reward > 0;
        while (isAdd ? tempR < reward : tempR > reward)
        {
            timeDur += Time.deltaTime;
            tempR = (int)Mathf.Lerp(0, reward, timeDur);
            if (isAdd)
            {
                if (tempR > reward)
                {
                    tempR = reward;
                }
            }
            else
            {
                if (tempR < reward)
                {
                    tempR = reward;
                }
            }

            label.text = string.Empty ;
            if (pre == 1)
            {
                label.text = string.Format( GUIHelper.ParseStringTable(1050310), tempR) ;
            }
            else if (pre == 2)
            {
                label.text = tempR.ToString();
            }
            else if(pre == 3)
            {
                label.text = string.Format(GUIHelper.ParseStringTable(1050313), tempR);
            }
            else
            {
                label.text = tempR.ToString();
            }

            yield return null;
        }

        // The counting sound stops once the label has reached its target.
        GUISFXHelper.Stop(audioSfx);
        yield return null;
    }
    private void UnionBuffEffect()
    {
        StartCoroutine(DelayUnionBuffEffect());
    }

    /// <summary>
    /// One second later, attaches the union buff effect for bloody-castle experience to label 6,
    /// the grade experience label.
    /// </summary>
    private IEnumerator DelayUnionBuffEffect()
    {
        yield return new WaitForSeconds(1);
        UnionBuffEffectCreate.Create(EBuffTypeInUnion.EBuffType_BloodyCastle_EXP, m_accessor.m_RewardInfo.labels[6]);
    }
}
