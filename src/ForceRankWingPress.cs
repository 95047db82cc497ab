using UnityEngine;

/// <summary>The wing badge of a rank or role info screen: the wing (wc) the ranked role wears,
/// null for none.</summary>
public class ForceRankWingPress : MonoBehaviour
{
    public WingConfig wc;
}
