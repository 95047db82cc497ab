/// <summary>
/// One maya body part as the screen shows it: lock and level, the additional attribute it gives
/// at each quality, and its energy holes.
/// </summary>
public class MayaBodyPartData
{
    public bool IsLock;
    public int level;
    public E_PROPERTY eAddtionAtt;
    public int AddtionAttValueGreen;
    public int AddtionAttValueBlue;
    public int AddtionAttValuePurple;
    public int AddtionAttValueOrange;
    public MayaEnergyHole[] energyHoles;
}
