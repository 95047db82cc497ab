using UnityEngine;

/// <summary>
/// A team mate's row as MainBattleUI builds it from the row template (UTeamTmp): its widgets and
/// what it shows.
/// </summary>
public partial class TeamPlayerElement
{
    public UIVisitor thisVisitor;
    public UISprite healthBar;
    public UISprite magicBar;
    public UITexture picture;
    public UITexture jobpicture;
    // "name Lv.level"
    public UILabel thisLabelL;
    public UILabel healthLabel;
    public UILabel magicLabel;
    public int level;
    public string atlas;
    public E_JOB_TYPE jobType;
    public bool canSeeTheRole;
}
