/*
 * Shows a press-and-hold tooltip that lists up to twelve signets, each with its level and a row of
 * stars. Pressing shows the tip root and releasing hides it. On the first press after Start, the
 * code clears any rows it made earlier and adds one row per signet slot that has a nonzero level
 * or star count. It then sizes the background to fit the rows it added. Something outside must
 * fill stars and levels before that press, because fristtime turns false after the first build and
 * later presses only toggle visibility.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArtifactTipUI : MonoBehaviour
{
    public GameObject wingTipRoot;
    public UILabel wingRank;
    public UILabel wingName;
    public UITableEX Tips;
    public UISprite BG;
    /// <summary>
    /// Indexed by signet slot 0 to 11, the same as levels; both must hold at least twelve entries
    /// because the build loop reads every slot.
    /// </summary>
    public int[] stars;
    public int[] levels;

    public bool fristtime; //只更新一次
    private Dictionary<int, UIVisitor> TipsDcit = new Dictionary<int, UIVisitor>();
    private Dictionary<int, UIVisitor> starsDcit = new Dictionary<int, UIVisitor>();
    /// <summary>
    /// Keeps one row per slot so the next build can destroy the rows it made; slots that got no row
    /// stay null.
    /// </summary>
    private Transform[] TipsTable = new Transform[12];

    void Start()
    {
        if (wingTipRoot != null)
        {
            wingTipRoot.SetActive(false);
        }
        fristtime = true;
    }

    void OnPress(bool isPress)
    {
        if (wingTipRoot == null || wingRank == null || wingName == null || stars == null || levels == null)
            return;

        if (isPress)
        {
            wingTipRoot.SetActive(true);
            if (fristtime)
            {
                int j = 0;
                for (int k = 0; k < 12; k++)
                {
                    if (TipsTable[k] != null)
                    {
                        Destroy(TipsTable[k].gameObject);
                    }
                }
                //更新一次moving
                for (int i = 0; i < 12; i++)
                {
                    // A slot with neither a level nor stars gets no row and does not advance j, so
                    // the visible rows stay packed together.
                    if (levels[i] == 0 && stars[i] == 0) continue;
                    Transform moving = Tips.Add(string.Empty, false, false);
                    TipsTable[i] = moving;
                    TipsDcit[i] = moving.GetComponent<UIVisitor>();
                    // j counts only the rows actually added, so rows stack 25 units apart: the
                    // third visible row sits at y = -50.
                    moving.transform.localPosition = new Vector3(0, j * -25);
                    // Signet config ids start at 1, so slot 0 looks up id 1.
                    TipsDcit[i].labels[0].text = GetSignetName(i + 1);
                    if (levels[i] != 0)
                    {
                        TipsDcit[i].labels[1].text = "Lv" + levels[i];
                    }
                    UITableEX starsTab = TipsDcit[i].transform.FindChild("slotLevel").GetComponent<UITableEX>();
                    if (stars[i] != 0)
                    {
                        for (int k = 0; k < stars[i]; k++)
                        {
                            Transform star = starsTab.Add(string.Empty, false, false);
                            // Stars are laid out left to right 20 units apart: a slot with 3 stars
                            // gets x = 0, 20 and 40.
                            star.localPosition = new Vector3(k * 20, 0f, 0f);
                        }
                    }
                    j++;
                }
                // Base height plus 26 per row: with 3 rows the background is 90 + 78 = 168.
                BG.height = 90 + j * 26; //设置BG的高度
            }
            fristtime = false;
        }
        else
        {
            wingTipRoot.SetActive(false);
        }
    }

    /// <summary>
    /// 获取g铭纹名字
    /// </summary>
    string GetSignetName(int i)
    {
        // Returns an empty name when no config exists for the id.
        ArtifactSignetConfig cfg = ArtifactSystemConfigManager.Instance().getSignetcfg((uint)i);
        if (cfg == null)
            return string.Empty;
        return cfg.SignetName;
    }
}
