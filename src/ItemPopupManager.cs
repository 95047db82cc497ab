/// <summary>
/// Turns item-gain notifications into item popup data and opens the popup. The event subscriptions
/// are made in the private constructor, so nothing is handled until Instance() is first called. A
/// gain notification is converted to a UIItem array and passed straight to the same handler that
/// serves direct popup-data events. That handler shows ItemPopupUI and passes the array to
/// GUIGlobalEvent.GetItemPopupDatas.
/// </summary>
public class ItemPopupManager
{
    private static ItemPopupManager m_instance;

    private ItemPopupManager()
    {
        GUIGlobalEventHandler.Instance().OnGetItemPopupDatasHandler += Handle_OnGetItemPopupDatasHandler;

        GUIGlobalEvent.Instance().OnGainItemDispNoti += GainItemDispNoti;

    }

    public static ItemPopupManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ItemPopupManager();
        }
        return m_instance;
    }

    private void GainItemDispNoti(int gainReson, ushort itemNum, ItemNotiInfo[] gainedItems)
    {
        // The array is sized by itemNum, not by the entries kept, and gainedItems must hold at
        // least itemNum entries. A skipped entry leaves a null slot at its own index: with three
        // gains where the second has type 0, the result is [item, null, item].
        UIItem[] showItems = new UIItem[itemNum];

        for (int i = 0; i < itemNum; ++i)
        {
            ItemNotiInfo info = gainedItems[i];
            //类型=0表示经验值显示
            if (info.itemType == 0)
            {
                continue;
            }

            ItemConfig itemCfg = ItemConfigManager.Instance().GetItemConfigFromCSV(info.itemType);

            if (itemCfg == null)
            {
                continue;
            }

            //至此，都获得了相应值
            UIItem uiItem = new UIItem()
            {
                Count = (int)info.itemNum,
                Cfg = itemCfg
            };

            showItems[i] = uiItem;
        }

        Handle_OnGetItemPopupDatasHandler(showItems);
    }

    private void Handle_OnGetItemPopupDatasHandler(UIItem[] arrItem)
    {
        // New data that arrives while the popup is already showing is dropped, not queued. An
        // array whose entries are all null still opens the popup.
        if (ComponentSingleton<ItemPopupUI>.Ins != null && ComponentSingleton<ItemPopupUI>.Ins.IsShow == true)
        {
            return;
        }
        if (arrItem == null)
        {
            return;
        }

        ComponentSingleton<ItemPopupUI>.Ins.Show();
        GUIGlobalEvent.Instance().GetItemPopupDatas(arrItem);
    }
}
