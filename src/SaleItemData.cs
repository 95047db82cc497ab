/// <summary>
/// An item in the consignment sale: a bag item with its place in a shop (shop name, the shop's
/// item index), its price and the seconds it stays on the shelf.
/// </summary>
public class SaleItemData : UIItem
{
    public enum e_SaleRegion
    {
        Mybag,
        Shelve,
        Shop,
        SaleSearch,
    }

    public e_SaleRegion sale_region = e_SaleRegion.Mybag;
    public uint shopId;
    public string shopName = string.Empty;
    public byte itemIndex;
    public uint itemPrice;
    public uint itemOnTime;

    public SaleItemData()
    {
    }

    public SaleItemData(UIItem item, byte itemIndex, string shopName)
    {
        if (item != null)
        {
            Index = item.Index;
            itemRegion = item.itemRegion;
            bagType = item.bagType;
            gridPos = item.gridPos;
            Count = item.Count;
            itemMsgRef = item.itemMsgRef;
            Level = item.Level;
            EquipSlot = item.EquipSlot;
            Cfg = item.Cfg;
            checkBind();
        }
        this.itemIndex = itemIndex;
        this.shopName = shopName;
    }
}
