/*
 * Plain data holders with no behavior. EquipTempleData creates its arrays at fixed sizes: five for
 * arrEquip and arrEquipProp, seven for arrProperty and arrHasGot. lstAngry and the two attribute
 * float arrays start as null. EquipTempleProperty pairs a property type with its level, value and
 * quality.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipTempleData
{
    public int setIndex = 0;
    public int uiIndex = 0;
    public int open_level = 0;
    public int equip_limit_level = 0;
    /// <summary>
    /// 使用物品位置
    /// </summary>
    public UIItem[] arrEquip = new UIItem[5];
    //装备属性等级
    public EquipTempleProperty[] arrProperty = new EquipTempleProperty[7];
    //装备属性品质
    public EquipTempleProperty[] arrEquipProp = new EquipTempleProperty[5];
    public bool[] arrHasGot = new bool[7];
    public int strengthLevel = 0;
    /// <summary>
    /// 怒气武技列表
    /// </summary>
    public List<ReactSkillConfig> lstAngry;
    public int stars = 0;
    public float[] attachAttrList;
    public float[] scaleAttachAttrList;
    public bool isVip = false;
}
public class EquipTempleProperty
{
    public int level = 0;
    public E_PROPERTY eProperty;
    public int value = 0;
    public uint quality = 0;
}
