/*
 * Holds the widgets of a battle statistics popup, with separate award lists, boxes, backgrounds
 * and items for victory and failure. Start runs as a coroutine: it enables the block collider,
 * plays the popup animation and waits 0.8 seconds when ani is set and the player has UI animations
 * on, and then disables the collider.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


/// <summary>
/// 战报UI
/// </summary>
public class SacredRuinsBattleStatisticAccessor : UIAccessorBase
{
    public UISprite m_ResultIcon;
    public UISprite m_GroupType;
    public UISprite m_GroupTypeIcon;
    public GameObject m_StatisticItem;
    public UIWrapContentAssist m_StatisticInfoWrapAssist;
    public List<UIVisitor> m_victoryAwardList;
    public List<UIVisitor> m_failureAwardList;
	public UISprite m_victoryBox;
	public UISprite m_failureBox;
	public UISprite m_victoryBg;
	public UISprite m_failureBg;
	public GameObject m_victoryItem;
	public GameObject m_failureItem;
    public PopupUIAnim ani;
    public BoxCollider block;

    IEnumerator Start()
    {
        block.enabled = true;
        bool state = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
        if (ani != null && state)
        {
            ani.PlayAnim(0);
            yield return new WaitForSeconds(0.8f);
        }
        block.enabled = false;
    }

}
