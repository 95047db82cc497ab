using UnityEngine;

/// <summary>
/// Base of the components on a menu prefab's root that hold its widgets for the screen logic;
/// GUIHelper stops its offset walk at one.
/// </summary>
public class UIAccessorBase : MonoBehaviour
{
}
