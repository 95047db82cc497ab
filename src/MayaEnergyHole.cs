/// <summary>
/// One energy hole of a maya body part as the screen shows it: lock and level, quality and its
/// experience, the costs of the next change and the attributes it holds.
/// </summary>
public class MayaEnergyHole
{
    public bool isLock;
    public int level;
    public MayaQuality quality;
    public int exp;
    public int firstNeedSeeing;
    public int needMayaStone;
    public int ChangeNeedSeeing;
    public MayaAttributeItem[] attrItem;
}
