/*
 * A scene marker that tags its GameObject with a region number.
 */
using UnityEngine;

// 用于MMO 地图指示region
public class RegionObject : MonoBehaviour
{
    public int m_Region = 0;
}
