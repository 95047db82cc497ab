// The server's job ids: 0 warrior, 1 magician, 2 archer, 3 assassin (MineingAnim, BagUI).
public enum E_JOB_TYPE
{
    WARRIOR = 0,
    MAGICIAN = 1,
    ARCHER = 2,
    CIKE = 3,
    SWORDSMAN = 4,
    NOTLIMIT = 5,
}
