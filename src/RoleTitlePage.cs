/*
 * Holds one page's item slots, filled by slot index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleTitlePage : MonoBehaviour
{
    public List<RoleTitleItem> items;
}
