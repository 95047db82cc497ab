/*
 * Holds a guardian's data and config together with a bitmask of unlocked special guardians. Types
 * 1 and 2 always count as active.
 */
using System;
using UnityEngine;

public class GuardianClientData
{
    public GuardianClientData()
    {

    }

    public GuardianData refData { get; set; }

    public GuardianConfig cfg { get; set; }

    public UInt32 specialGuardians { get; set; }

    public bool GuardianActive(int type)
    {
        if (type <= 2)
        {
            return true;
        }

        // Type n tests bit n−1; type 4 tests bit 3.
        if ((specialGuardians >> (type - 1) & 1) == 1)
        {
            return true;
        }
        return false;
    }

    public int ActiveGuardnum()
    {
        // Starts at 2 for the two always-active types and adds bits 2 to 9, which are types 3 to
        // 10. A mask of 0b1100 gives 4.
        int num = 2;
        for (int i = 2; i < 10; i++)
        {
            if ((specialGuardians >> i & 1) == 1)
            {
                num++;
            }
        }
        return num;
    }
}
