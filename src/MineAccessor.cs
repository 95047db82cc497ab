using UnityEngine;

/// <summary>
/// Holds references to the mining panel's widgets.
/// </summary>
public class MineAccessor : UIAccessorBase {
    public UILabel m_ExplainLabel;                  // 地图名称
    public UILabel m_workTimeLabel;                 // 工作时间
    public GameObject m_MineInfoGo;                 // 挖矿信息UI
    public GameObject m_GainsInfoGo;                // 挖矿收益UI

    /// <summary>
    /// These two comments name the opposite panel of each field's own name; go by the field name.
    /// </summary>
    public UITextList m_MineInfoList;               // 文本信息提示      {挖矿收益ui}
    public UITextList m_GainsInfoList;              // 挖矿收益的信息    {挖矿信息的ui}
    public GameObject m_exitBtn;                    // 离开挖矿
    public GameObject m_StartMineBtn;               // 开始挖矿
    public GameObject m_StopMineBtn;                // 停止挖矿
    public GameObject m_infoTablego;                // 装 info 的 table
    public GameObject m_headgo;                     // 文本  info  表头
    public GameObject m_iteminfogo;                 // 物品  info  表头
    /// <summary>
    /// Each map icon's GameObject name must be its layer number, because ScoopMineUI parses it.
    /// </summary>
    public GameObject[] m_MapIco;                   // 地图 button
    public GameObject m_MinesTip;                   // 地图 button 上弹出的tip可见
    public GameObject mineAnimi;                    // 挖矿动画根节点
    /// <summary>
    /// Must point at the MineingAnim under mineAnimi.
    /// </summary>
    public MineingAnim m_anim;                      // 挖矿动画
    public UIButton m_PandaBtn;                     // 熊猫使用button
}
