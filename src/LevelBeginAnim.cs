using UnityEngine;
using System.Collections;

/// <summary>
/// The banner at a level's start: its title and line show for a moment, then it goes.
/// </summary>
public class LevelBeginAnim : MonoBehaviour
{
    private const float SHOW_TIME = 2.5f;

    public UILabel m_title;
    public UILabel m_msg;

    public void Play(string title, string msg)
    {
        m_title.text = title;
        m_msg.text = msg;
        StartCoroutine(PlayIE());
    }

    private IEnumerator PlayIE()
    {
        yield return new WaitForSeconds(SHOW_TIME);
        Destroy(gameObject);
    }
}
