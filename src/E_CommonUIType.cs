public enum E_CommonUIType
{
    Bag = 0,
}
