using System;
using UnityEngine;

/// <summary>
/// The "collect" button that follows a crystal on screen in the crystal land; pressing it starts
/// collecting that crystal.
/// </summary>
public class CrystalLandCollect : MonoBehaviour
{
    public Transform target;
    public Action<Transform> callback;
    // Counts the seconds of the gathering down on the button.
    public UILabel countLabel;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = go =>
        {
            if (callback != null && target != null)
            {
                callback(target);
            }
        };
    }

    public void ShowTarget()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The local player gathers the crystal this button follows: it counts count seconds down.
    /// </summary>
    public void CountTarget(Transform tsf, int count)
    {
        target = tsf;
        ShowTarget();
        if (countLabel != null)
        {
            TimeCoolDown.Begin(countLabel, (uint)Mathf.Max(count, 0));
        }
    }

    public void HideTarget()
    {
        target = null;
        gameObject.SetActive(false);
    }

    void LateUpdate()
    {
        if (target == null || Camera.main == null || UICamera.currentCamera == null)
        {
            return;
        }
        Vector3 screen = Camera.main.WorldToScreenPoint(target.position);
        Vector3 ui = UICamera.currentCamera.ScreenToWorldPoint(screen);
        transform.position = new Vector3(ui.x, ui.y, 0f);
    }
}
