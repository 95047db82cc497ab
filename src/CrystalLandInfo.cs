using System.Collections.Generic;

/// <summary>
/// The crystals of the crystal land as the server reports them (also while the level is still
/// loading): notices 0 and 1 add crystals, 2 removes them. The policy creates the known ones
/// once the level is up.
/// </summary>
public class CrystalLandInfo
{
    public Dictionary<uint, CrystalGatherCrystalInfo> m_dictCrystalInfo = new Dictionary<uint, CrystalGatherCrystalInfo>();

    public CrystalLandInfo()
    {
        GamePlayEvent.Instance().OnCrystalGatherCrystalInfo += HandleOnCrystalGatherCrystalInfo;
    }

    void HandleOnCrystalGatherCrystalInfo(GCCrystalGatherCrystalInfo msg)
    {
        for (int i = 0; i < msg.validEleNum && i < msg.crystalArray.Length; ++i)
        {
            CrystalGatherCrystalInfo info = msg.crystalArray[i];
            if (msg.notiReason == 0 || msg.notiReason == 1)
                m_dictCrystalInfo[info.crystalInsID] = info;
            else if (msg.notiReason == 2)
                m_dictCrystalInfo.Remove(info.crystalInsID);
        }
    }

    public void Clear()
    {
        m_dictCrystalInfo.Clear();
    }
}
