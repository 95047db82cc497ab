/*
 * Holds a parent object, a LevelReward template, a raid-end template and two close listeners.
 */
#pragma warning disable 0618
using UnityEngine;

public class LevelRewardUI : MonoBehaviour
{
    public GameObject parent;
    public LevelReward template;

    public GameObject raidEndTemplate;

    public UIEventListener closeBt000;
    public UIEventListener closeBt111;
}
