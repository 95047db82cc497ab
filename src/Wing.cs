using UnityEngine;

/// <summary>The wing model bound on an actor's wing bone (ActorHelper.BindWing); its owner
/// moves and idles with the flying clips while it is on.</summary>
public class Wing : MonoBehaviour
{
    public Actor Owner;
}
