/*
 * Shared identifiers, tags, layer numbers, a server endpoint and runtime switches. The const
 * values are fixed at compile time, while the static fields can be changed while the program runs.
 */
using UnityEngine;

public static class Defines
{
    public const uint INVALID_ID = 65535;
    public const string TAG_PLAYER = "Player";
    public const string TAG_MONSTER = "Monster";

    public const int LAYER_UI = 8;
    public const int LAYER_PLAYER = 9;
    public const int LAYER_MONSTER = 10;

    public const uint NEWBIE_PLAYER_ID = 268435440;
    public const uint RELIFE_COIN_ID = 134;

    /// <summary>
    /// These are mutable statics rather than constants, so other code can toggle them at runtime.
    /// </summary>
    public static bool CHEAT_SHOW = false;
    public static bool GOTYE_LOG_ACTIVE = false;
    public static string SERVER_IP = "172.18.60.43";
    public static int SERVER_PORT = 9999;
    public static string SERVER_DOMAIN = string.Empty;
    /// <summary>
    /// Switch read by code that decides whether monster names are shown; it defaults to true.
    /// </summary>
    public static bool SHOW_MONSTER_NAME = true;
    //【战斗时间】开关
    //true:显示【战斗时间】
    //false:不显示【战斗时间】
    //默认为true
    public static bool ACTIVE_BATTLE_HUD = true;
    //【战斗时间】阵营开关
    //true:双方都显示【战斗时间】
    //false:只有己方显示【战斗时间】
    //默认为true
    public static bool ACTIVE_BATTLE_BOTH = true;
    //【血条】开关
    //true:显示【血条】
    //false:不显示【血条】
    //默认为true
    public static bool ACTIVE_MINE_HP = true;
    // gotye开关
    public static bool GOTYE_OPEN_IN_CODE = true;
}
