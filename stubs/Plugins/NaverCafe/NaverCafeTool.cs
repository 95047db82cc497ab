// Stands in for the Naver Cafe SDK's Unity component, which the Korean build adds to its SDK
// object; the game calls none of its members.
using UnityEngine;

public class NaverCafeTool : MonoBehaviour
{
}
