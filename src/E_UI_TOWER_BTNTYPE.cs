// The tower's buff buttons.
public enum E_UI_TOWER_BTNTYPE
{
}
