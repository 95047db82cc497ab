// The config quality: 0 white .. 3 purple, 4 gold.
public enum E_UI_ITEMS_QUALITY
{
    White = 0,
    Green = 1,
    Blue = 2,
    Purple = 3,
    Gold = 4,
}
