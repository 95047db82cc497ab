/*
 * Pairs a wing's data record with its configuration entry.
 */
using UnityEngine;

public class WingClientData
{
    public WingClientData()
    {

    }

    public WingData refWingData { get; set; }

    public WingConfig cfg { get; set; }
}
