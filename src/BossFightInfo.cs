/// <summary>The state of one boss fight (world or union boss) as the last ranking gave it.</summary>
public class BossFightInfo
{
    public uint m_uiTotalDamage;
    public uint m_uiLeftHP;
    public MobileFightingRankInfo m_SelfRankInfo;
    public MobileFightingRankInfo[] m_arrRankInfo;
    public uint m_curPlayerNum;
}
