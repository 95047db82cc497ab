/*
 * Holds gameplay tuning values as mutable static fields: camera offsets and field of view,
 * position-sync thresholds, effect prefab paths, per-job skill IDs, PvP level IDs, zoom timings
 * and volumes. The two methods map a job type to its newbie stunt skill or normal attack skill.
 * Because the fields are not readonly, any code can change them at runtime, and the change is seen
 * everywhere.
 */
using UnityEngine;
/// <summary>
/// 玩法配置
/// </summary>
public static class GamePlayConfig
{
    #region 摄像头设定
    /// <summary>
    /// 摄像头跟随战斗玩家的偏移量
    /// </summary>
    public static Vector3 PlayerCameraOffset = new Vector3(0f, 9.5f, -8.5f);

    /// <summary>
    /// 摄像头视角，角度越小视野越窄
    /// </summary>
    public static float FOV = 47.5f;

    /// <summary>
    /// 主城摄像头偏移值
    /// </summary>
    public static Vector3 CityCameraOffset = new Vector3(0, 5, -7);
    #endregion
    public static string DIRECTION_ARROW_MARK = "Prefabs/VFX/common/jiantou";//传送方向指示标记
    public static string ACTOR_SHADOW = "Prefabs/Misc/ShadowPlane";//角色脚底阴影（商店角色和自己角色用绿幕显示阴影，使角色像素差异化不那么明显）

    public static string ELITE_MARK = "Prefabs/VFX/common/ring_elite";
    public static string BOSS_MARK = "Prefabs/VFX/common/ring_boss";
    public static float SYNC_SEND_MIN = 0.2f;          //同步位置距离上次时间小于该时间不发送，避免位置剧烈变化时
    public static float SYNC_SEND_MAX = 4.0f;          //同步位置距离上次时间大于该时间就发送   
    /// <summary>
    /// For example, a position error of 20 exceeds 15 and snaps back, while an error of 10 is
    /// interpolated.
    /// </summary>
    public static float SYNC_ERROR_TOLERANCE = 15.0f; //同步位置误差容忍度,大于该误差就拉回同步位置，小于该误差插值移动到同步位置
   

    public static float RAW_PULL_SPEED = 4.0f;            //由于位置不同步，客户端拉回到同步位置的移动速度(米每秒)
    public static float RAW_PULL_TOLERANCE = 1.0f;       //拉回同步位置误差

    public static float CRITICAL_FACTOR = 2.0f;     //暴击倍率

    /// <summary>
    /// Normal attack skill IDs, returned by GetNormalAktSkill. The W, A, M and C prefixes pair with
    /// WARRIOR, ARCHER, MAGICIAN and CIKE in that method.
    /// </summary>
    public static uint W_NORMAL_AKT_SKILL = 40001;
    public static uint A_NORMAL_AKT_SKILL = 40122;
    public static uint M_NORMAL_AKT_SKILL = 40243;
    public static uint C_NORMAL_AKT_SKILL = 31001;

    /// <summary>
    /// Newbie stunt skill IDs, returned by GetNewbieStuntSkill with the same prefix-to-job pairing.
    /// </summary>
    public static uint W_NEWBIE_STUNT_SKILL = 47834;
    public static uint A_NEWBIE_STUNT_SKILL = 47835;
    public static uint M_NEWBIE_STUNT_SKILL = 47836;
    public static uint C_NEWBIE_STUNT_SKILL = 47837;

    /// <summary>
    /// Any job outside the four checked gives 0, so a 0 result means the job has no entry here.
    /// </summary>
    public static uint GetNewbieStuntSkill(E_JOB_TYPE eType)
    {
        if (eType == E_JOB_TYPE.WARRIOR)
        {
            return W_NEWBIE_STUNT_SKILL;
        }
        if (eType == E_JOB_TYPE.ARCHER)
        {
            return A_NEWBIE_STUNT_SKILL;
        }
        if (eType == E_JOB_TYPE.MAGICIAN)
        {
            return M_NEWBIE_STUNT_SKILL;
        }
        if (eType == E_JOB_TYPE.CIKE)
        {
            return C_NEWBIE_STUNT_SKILL;
        }
        return 0;
    }

    public static uint GetNormalAktSkill(E_JOB_TYPE eType)
    {
        if (eType == E_JOB_TYPE.WARRIOR)
        {
            return W_NORMAL_AKT_SKILL;
        }
        if (eType == E_JOB_TYPE.ARCHER)
        {
            return A_NORMAL_AKT_SKILL;
        }
        if (eType == E_JOB_TYPE.MAGICIAN)
        {
            return M_NORMAL_AKT_SKILL;
        }
        if (eType == E_JOB_TYPE.CIKE)
        {
            return C_NORMAL_AKT_SKILL;
        }
        return 0;
    }

    /// 战斗角色受击闪光效果时间
    public static float HIT_FLASH_DURATION = 0.15f;
    
    /// <summary>
    /// White at full alpha for the hit flash.
    /// </summary>
    public static Vector4 HIT_FLASH_COLOR = new Vector4(1f, 1f, 1f, 1f);

    /// 玩家受伤数字提示颜色
    public static Color PLAYER_HURT_TEXT_COLOR = Color.red;
    public static Color MONSTER_HURT_TEXT_COLOR = Color.white;

    /// 怪物升级特效
    public static string LEVEL_UP_VFX = "Prefabs/VFX/common/Levelup";

    //怪物流血
    public static string[] BLEEDING_VFX = new string[] { "Prefabs/VFX/common/hit_01", "Prefabs/VFX/common/hit_02",
                                                         "Prefabs/VFX/common/hit_03", "Prefabs/VFX/common/hit_04"};
    /// 怪物流血时间
    public static float BLEEDING_TIME = 4f;

    //怪物死亡尸体
    public static string DEAD_BODY_VFX = "Prefabs/VFX/common/deadbody_02";
    //暴击死亡尸体 
    public static string CRIT_DEAD_BODY_VFX = "Prefabs/VFX/common/deadbody_01";

    //连击限制
    public static float COMBO_LIMIT = 3f;

    public static string EXCLAMATION_VFX = "Prefabs/VFX/common/exclamation_01";
    public static string UNBEATABLE_VFX = "Prefabs/VFX/skill/M_d_h_JuluAlien/JuluAlien_skl03h"; //零式不死性


    public static int RANK_PVP_LEVEL = 6001; //段位 PVP
    public static int PET_SOUL_PVP_LEVEL = 6002; //守护英魂 PVP
    public static int TOWER_PVP_LEVEL = 6003; //TOWER PVP
    public static int MIRROR_PVP_LEVEL = 6008; //镜像 PVP


    //摄像头拉远参数
    public static float BORN_ZOOM_DELAY = 0.2f; //刚进入场景时摄像机拉远的延迟
    /// <summary>
    /// With the 0.2 second delay, these steps add up to 0.2 + 0.5 + 1.5 + 0.8 = 3.0 seconds when
    /// run one after another.
    /// </summary>
    public static float BORN_ZOOM_IN_DIST = 0.6f;   //拉远的距离百分比
    public static float BORN_ZOOM_IN_TIME = 0.5f;   //拉远的时间
    public static float BORN_ZOOM_IN_STAY_TIME = 1.5f;  //拉远停留的时间
    public static float BORN_ZOOM_OUT_TIME = 0.8f;  //返回的时间

    public static float OTHER_SFX_VOLUME = 1f;
    public static float FIGHTING_BGM_VOLUME = 1f;

    /// <summary>
    /// 打斗优化
    /// </summary>
    public static bool VIOLENCE_EFFECT_OPEN = false;
}
