/*
 * Gamepad button with an index and a back flag that can test whether its world position lies
 * within the on-screen range.
 */
using UnityEngine;

/// <summary>
/// 手柄操作的按钮，可判断按钮坐标是否位于屏幕中央
/// </summary>
public class GamepadButton : MonoBehaviour {

    public int index = 0;
    public bool isBackButton = false;
    MenuPlatform mp = MenuPlatform.Ins;

    /// <summary>
    /// 按钮是否位于屏幕中间
    /// </summary>
    /// <returns></returns>
    public bool InScreenCenter()
    {
        Vector3 pos = transform.position;
        // Each Vector2 is read as a minimum (x) and a maximum (y) world bound; both tests are
        // strict.
        if(pos.x >mp.NGUIXScreenWorldSpaceVector.x&&pos.x < mp.NGUIXScreenWorldSpaceVector.y)
        {
            if(pos.y > mp.NGUIYScreenWorldSpaceVector.x&&pos.y < mp.NGUIYScreenWorldSpaceVector.y)
            {
                UnityEngine.Debug.Log("In the Screen!!!");
                return true;
            }
        }
        UnityEngine.Debug.Log("Out the Screen!!!");
        return false;
    }
}
