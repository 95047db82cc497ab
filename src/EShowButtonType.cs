// How a guide step shows its button; the guide table's ShowButtonType column.
public enum EShowButtonType
{
}
