// Stands in for the Standard Assets image effect BlurEffect (a camera blur). Nothing is drawn; it
// keeps its settings.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
    public int iterations = 3;
}
