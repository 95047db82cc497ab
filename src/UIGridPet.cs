using UnityEngine;

/// <summary>
/// The grid of pet slots on the pet page.
/// </summary>
public class UIGridPet : UIGrid
{
}
