/*
 * A monster driven from elsewhere. Start marks it remote, runs the Monster setup, clears the
 * local-control flags and announces it; its input comes from the sync receiver.
 */
using UnityEngine;

public class RemoteMonster : Monster 
{
    #region MonoBehaviour
    void Start () 
    {
        m_eActorType = EActorType.Monster;
        PlayerType	= EPlayerType.Remote;
		
        base.Start();

        m_bIsLocalControl = false;
        m_bIsLocalControlDead = false;
        GamePlayEvent.Instance().MonsterInited(this);

    }

    #endregion
    protected override InputHandler _CreateInputHandler()
    {
        return m_SyncReceiver;
    }

    /// <summary>
    /// Red when there is no local player or it is on another team, green otherwise. The label
    /// prefers this ID's player info name over the monster config name.
    /// </summary>
    public override void    ShowBattleHUD()
    {
       bool     IsEnemy = true;
       Actor        LocalPlayer = ActorManager.Instance().GetLocalControlPlayer();
       if ( LocalPlayer != null )
       {
           IsEnemy = LocalPlayer.ActorData.TeamID != this.ActorData.TeamID;
       }
       PlayerInfo   pi = PlayerInfoManager.Instance().GetPlayerInfo(ID);
        GUIGlobalEvent.Instance().AddBattleHUD(Camera.main,this.HeadTransform, this.ID, (IsEnemy) ? BattleHUDUI.E_HUDColor_Type.Red : BattleHUDUI.E_HUDColor_Type.Green,
                                                                                                BattleHUDUI.E_HUDFrame_Type.Moster,
                                                                                      (pi!=null) ? pi.Name : MonsterCfg.Name);
    }
}
