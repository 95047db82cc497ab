using UnityEngine;

/// <summary>
/// An item or money lying on the ground of a copy. The local player picks it up by walking to it:
/// dropped money (LocalDropMoney, a drop the client makes itself) goes to LocalLevelDropManager,
/// a server drop (ItemInst) is asked for with a move from the ground (OUTER) to the bag.
/// </summary>
public class PickableItem : MonoBehaviour
{
    const float PICK_DISTANCE = 1.5f;
    const int BAG_FULL_FEEDBACK = 1006006;

    public MobilePickableItem ItemInst;
    public int LocalDropMoney;

    bool m_picked;

    public void Init()
    {
        m_picked = false;
    }

    void Update()
    {
        if (m_picked)
            return;
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if (null == player || Vector3.Distance(player.Position, transform.position) > PICK_DISTANCE)
            return;
        Pick();
    }

    void Pick()
    {
        m_picked = true;
        if (LocalDropMoney > 0)
        {
            LocalLevelDropManager.Instance().LocalPickMoney((uint)LocalDropMoney);
        }
        else if (null != ItemInst)
        {
            CGMoveItemRequest req = new CGMoveItemRequest();
            req.bagType = (int)BagType.Bag_Normal;
            req.rgnSrc = (int)E_ITEMOP_REGION_CSharp.OUTER;
            req.itemSrc = ItemInst.resItemInfo;
            req.rgnTgt = (int)E_ITEMOP_REGION_CSharp.BAG;
            NetworkProxy.SendMsg(req);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// The battle hint that the bag has no room for what was dropped.
    /// </summary>
    public static void ShowBagFullTip()
    {
        string msg = StringTable.GetString(EStrCategory.OperationFeedback, BAG_FULL_FEEDBACK);
        if (msg != null)
            GUIGlobalEvent.Instance().SetBattleHit(msg);
    }
}
