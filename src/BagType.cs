/// <summary>
/// Bag kinds numbered from 0; bag requests carry a bag type as an int.
/// </summary>
public enum BagType
{
    Bag_Normal = 0,
    EquipBlob = 1,
    Bag_Ruby = 2,
    Bag_Mission = 3,
    Bag_Pet = 4,
    Bag_Element = 5,
}
