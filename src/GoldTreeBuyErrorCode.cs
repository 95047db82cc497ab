/// <summary>
/// The gold-tree purchase result code; success, value 0, is its only member.
/// </summary>
public enum GoldTreeBuyErrorCode
{
    GoldTreeBuyErrorCode_SUCCESS = 0,
}
