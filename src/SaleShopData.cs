/// <summary>
/// A consignment shop: its id, name and the items on its shelves.
/// </summary>
public class SaleShopData
{
    public uint shopId;
    public string shopName = string.Empty;
    public SaleItemData[] saleItemDatas;
}
