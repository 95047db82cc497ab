/// <summary>
/// One tower reward (ReachTower_mobile): the floor a role of that job needs.
/// </summary>
public class ReachTowerConfig
{
    public uint ID;
    public E_JOB_TYPE Job;
    public uint TowerNum;
}
