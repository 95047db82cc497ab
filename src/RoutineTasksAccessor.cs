/*
 * Holds inspector references for the daily tasks screen: a list item prefab and its grid, the exit
 * button, a panel, a bottom box area with its box prefab, a tips popup's root, prefab, title and
 * background, and a progress slider with its label.
 */
using UnityEngine;
/****************************************************************************
 * 描述：日常活动UI对外提供工具，资源和事件的接口
 ****************************************************************************/
/// <summary>
/// 日常任务
/// </summary>
public class RoutineTasksAccessor : UIAccessorBase
{
    /// <summary>
    /// 列表项预制体
    /// </summary>
    public GameObject ItemPrefab;
    /// <summary>
    /// 表格列表
    /// </summary>
    public UIGrid m_ItemListGrid;
    /// <summary>
    /// 退出按钮
    /// </summary>
    public UIButton m_ExitRoutineTasksUIBtn;

    public UIPanel m_uiPanel;
    public Transform BottomBox;
    public GameObject BoxPrefab;
    public Transform BoxTipsRoot;
    public UITableEX TipsItemPrefab;
    public UISlider ProgressSprite;
    public UILabel ProgressLabel;
    public UILabel TipsTitle;
    public UISprite TipsBG;
}
