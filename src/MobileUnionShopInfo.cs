using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionShopInfo
{
    public MobileUnionShopItemInfo[] unionShopItems = new MobileUnionShopItemInfo[10];

    public MobileUnionShopInfo()
    {
        for (int i = 0; i < unionShopItems.Length; i++)
            unionShopItems[i] = new MobileUnionShopItemInfo();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionShopInfo));
    }
}
