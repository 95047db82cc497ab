/*
 * Blocks input on the probability window while its opening animation plays, and holds the list and
 * title references used by ProbabilityShowUI.
 */
using UnityEngine;
using System.Collections;

public class ProbabilityShowUIAccessor : UIAccessorBase
{
    public UIWrapContentAssist m_itemWrapAssist;
    public GameObject m_itemTemplate;
    public UIVisitor m_titles;
    public PopupUIAnim ani;
    public BoxCollider block;

    /// <summary>
    /// Unity runs this Start as a coroutine. With animation on, the collider blocks input for 0.8
    /// s; otherwise it is disabled in the same frame.
    /// </summary>
    IEnumerator Start(){
        block.enabled = true;
        bool state = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
        if(ani!=null && state == true){
            ani.PlayAnim();
            yield return new WaitForSeconds(0.8f);
        }
        block.enabled = false;
    }
}
