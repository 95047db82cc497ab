/// <summary>
/// Auto operate model types; only NormalMode, 0, is declared.
/// </summary>
public enum E_OperateAutoModelType
{
    NormalMode = 0,
}
