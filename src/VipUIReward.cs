/*
 * Carries a reward box's gift items and job item id, -1 until set.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipUIReward:MonoBehaviour
{
    public Dictionary<int, int> items;
    public int jobReward = -1;
}
