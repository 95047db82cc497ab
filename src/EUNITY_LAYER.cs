// Unity layers; the interface is on layer 8 (GUIHelper).
public enum EUNITY_LAYER
{
    UILayer = 8,
}
