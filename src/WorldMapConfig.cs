/*
 * Holds one world-map entry's settings as plain properties. Nothing here parses or checks them, so
 * unset numbers stay 0, strings and arrays stay null, and vectors stay zero.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// 大世界配置
/// </summary>
public class WorldMapConfig
{
    public WorldMapConfig() { }

    public int ID { get; set; }         //ID--map--sceneId

    public string Name { get; set; }

    public string Explain { get; set; }

    public string IconAtlas { get; set; }   //Icon Atlas

    public string IconName { get; set; }    //Icon如果解锁

    public Vector2 OpenIconPos { get; set; }    //解锁Icon位置

    public string LockIconName { get; set; }    //Icon如果未解锁

    public Vector3 IconPosition { get; set; }   //Icon位置

    public int Difficulty { get; set; } //难度

    public int PreID { get; set; } //前置场景ID

    public E_WorldMap_OpenCondition OpenCondition { get; set; }    //解锁类型

    public int ConditionValue { get; set; }     //解锁类型参数

    public int BigWorldID { get; set; }         //大地图ID

    public int ActionPointCost { get; set; }    //花费体力

    public int LevelID { get; set; }            //对应副本ID

    public int Level_degree { get; set; }       //关卡的区域难度

    public int Level_Lv { get; set; }          //对应关卡等级

    public int RecommendForce { get; set; }     //推荐战力

    /// <summary>
    /// Null until assigned, so callers need a null check before iterating.
    /// </summary>
    public int[] DropItems { get; set; }        //掉落物品ID数组

    public Vector3 OpenColor { get; set; }		//开启颜色

    /// <summary>
    /// Unsigned, like ChallengeNumForMulCopy below, so it cannot hold a negative value.
    /// </summary>
    public uint flagID { get; set; }
	
    public uint ChallengeNumForMulCopy { get; set; }

    public int SweepLimitToday { get; set; }        //是否可扫荡，-1：不可扫荡，0:可扫荡，但不可进入，1:可扫荡且可进入
}
