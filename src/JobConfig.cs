/// <summary>
/// One row of the job table (Job_mobile), keyed by JobID: the job's actor and its attribute growth.
/// </summary>
public class JobConfig
{
    public int JobID;
    public E_JOB_TYPE JobType;
    public string Name;
    public int ActorCfgID;
    public string VoiceRelife;
    public float BaseStr;
    public float BaseInt;
    public float BaseAgi;
    public float BaseCon;
    public float LevelStr;
    public float LevelInt;
    public float LevelAgi;
    public float LevelCon;
    public float BaseHpFactor;
    public float BaseMpFactor;
    public float BaseAtkFactor;
    public float BaseDefFactor;
    public float BaseHit;
    public float BaseHitFactor;
    public float BaseDodge;
    public float BaseDodgeFactor;
    public float BaseCriFactor;
    public float BaseCriAdd;
    public float BaseCriAddFactor;
    public float BaseBlockFactor;
    public float BaseDmgDecreFactor;
}
