/*
 * Holds the rewards of a cleared level and the card draws built from them. The constructor copies
 * stars, coin and exp; the caller then assigns drawItems and unpickedItems and calls UpdateData,
 * which derives the draw counts and builds index pools. GetRanItem and GetUnpickedItem take a
 * random entry from their pool and remove it, so no item is handed out twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearingDrawData
{
    public ClearingDrawData(GlobalEvent.stLevelPrizeParam param)
    {
        starCount = param.iStar;
        coin = param.iMoney;
        exp = param.iExp;
    }

    public void UpdateData()
    {
        // Counts are set before the pools; GetLeftDrawCount and GetRanItem read drawLib, so
        // UpdateData must run before them.
        SetBaseDrawCount();
        SetLuckyDrawCount();
        CreateDrawLib();
        CreateUnpickLib();
    }

    //掉落池
    public UIItem[] drawItems;
    //未掉落池
    public UIItem[] unpickedItems;
    //经验
    public int exp;
    //金币
    public int coin;
    //星星数
    public int starCount;
    //基础抽奖数
    public int baseDrawCount { get;private set;}
    //幸运抽奖数
    public int luckyDrawCount { get; private set; }

    List<int> drawLib;
    List<int> unpickLib;

    int BaseDrawCount
    {
        get
        {
            // The cap comes from world config when it is present and falls back to 3.
            WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LEVEL_BASE_DRAW_ITEM_COUNT);
            if (cfg != null)
                return (int)cfg.parValue;
            else
                return 3;
        }
    }

    void CreateDrawLib()
    {
        // The pool is created even when drawItems is null, leaving it empty so the left draw count
        // reads 0.
        drawLib = new List<int>();
        if (drawItems == null)
            return;
        

        for (int i = 0; i < drawItems.Length; i++)
        {
            //调试信息
            if (Logger.ms_bEnabled)
            {
                Logger.Log("掉落物品 : " + drawItems[i].Cfg.name + "  num : " + drawItems[i].Count);
            }
            // The pool holds indexes into drawItems, so a draw removes an index and leaves
            // drawItems intact. Every drop gets an index, so the player draws base plus lucky
            // cards in total.
            drawLib.Add(i);
        }
    }

    void CreateUnpickLib()
    {
        // With no unpicked items unpickLib is not rebuilt.
        if (unpickedItems == null)
            return;

        unpickLib = new List<int>();
        for (int i = 0; i < unpickedItems.Length; i++)
        {
            unpickLib.Add(i);
        }
    }

    void SetBaseDrawCount()
    {
        if (drawItems == null)
        {
            baseDrawCount = 0;
        }
        else
        {
            // baseDrawCount is the smaller of the drop count and the cap: 5 drops with a cap of 3
            // give 3, and 2 drops give 2.
            if (drawItems.Length > BaseDrawCount)
                baseDrawCount = BaseDrawCount;
            else
                baseDrawCount = drawItems.Length;
        }
    }

    void SetLuckyDrawCount()
    {
        luckyDrawCount = 0;
        if (drawItems == null)
            return;
        int drawLength = drawItems.Length;

        if (drawLength > BaseDrawCount)
        {
            // Drops beyond the cap count as lucky draws: 5 drops with a cap of 3 give 2.
            luckyDrawCount = drawLength - BaseDrawCount;
        }
    }

    /// <summary>
    /// With drawItems null (no drops) no draw is left.
    /// </summary>
    public int GetLeftDrawCount()
    {
        return drawLib.Count;
    }

    public UIItem GetRanItem()
    {
        if (drawLib == null ||drawItems == null)
            return null;

        if (drawLib.Count == 0)
            return null;

        int ranIndex = 0;
        if (drawLib.Count > 1)
        {
            // The integer Random.Range excludes its upper bound, so passing the count covers every
            // index in the pool.
            ranIndex = Random.Range(0, drawLib.Count);
        }

        // The random slot picks an index from the pool, and removing that slot takes the item out
        // of later draws.
        UIItem item = drawItems[drawLib[ranIndex]];
        drawLib.RemoveAt(ranIndex);

        return item;
    }

    public UIItem GetUnpickedItem(int index)
    {
        if (unpickLib == null)
            return null;

        if (unpickLib.Count == 0)
            return null;

        int ranIndex = 0;
        if (unpickLib.Count > 1)
        {
            ranIndex = Random.Range(0, unpickLib.Count);
        }

        UIItem item = unpickedItems[unpickLib[ranIndex]];
        unpickLib.RemoveAt(ranIndex);

        return item;
    }

}
