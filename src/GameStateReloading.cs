/*
 * Waits to rejoin a copy after a reconnect. Every 3 seconds of unscaled time it resends the
 * enter-copy request for GameInfo's current level. A level-switch event moves to Loading with that
 * level. A failed reconnect moves to Loading with the default city. Handlers added in OnEnter are
 * removed in OnExit.
 */
using UnityEngine;

public class GameStateReloading : GameStateBase
{
	/// <summary>
	/// Unscaled time since the last request, so the request still goes out while the game is paused
	/// or slowed.
	/// </summary>
	private float m_fElapsed;

	private int m_iLevelID = -1;

	public override EGameState GetGameState()
	{
		return EGameState.Reloading;
	}

	public override void OnEnter(object param)
	{
		GlobalEvent.Instance().OnSwitchLevel += new GlobalEvent.SwitchLevelHandler(this.GameStatereloading_OnSwitchLevel);
		GlobalEvent.Instance().OnCopyTeamRst += new GlobalEvent.CopyTeamRstHandler(this.GameStateReloading_OnCopyTeamRst);
		// param must be a boxed int; any other value makes the cast throw.
		this.m_iLevelID = (int)param;
	}

	private void GameStateReloading_OnCopyTeamRst(ECopyTeamRstType rst, uint uiLevelCfgID, uint uiCopyTeamID, bool bIsInvite, bool bIsAcceptInvite, uint countdownOfCopyStart)
	{
		if (rst == ECopyTeamRstType.ECopyTeamReconnEnterFailed)
		{
			GameDirector.Instance().ChangeGameState(EGameState.Loading, GameInfo.Instance().DefaultCityID);
		}
	}

	private void GameStatereloading_OnSwitchLevel(int iLevelID)
	{
		GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
	}

	public override void Update()
	{
		base.Update();
		// OnEnter does not reset this value, so a later entry keeps the time left over from the
		// last one.
		this.m_fElapsed += Time.unscaledDeltaTime;
		if (this.m_fElapsed > 3f)
		{
			this.m_fElapsed = 0f;
			NetworkProxy.SendEnterCopyRequest((uint)GameInfo.Instance().LevelID, GameInfo.Instance().IsSolo, false, 0u, true, false, false, 0u, EMobileCopyDiffcult.ECopyDiffcultNormal, 1);
		}
	}

	public override void OnExit()
	{
		GlobalEvent.Instance().OnSwitchLevel -= new GlobalEvent.SwitchLevelHandler(this.GameStatereloading_OnSwitchLevel);
		GlobalEvent.Instance().OnCopyTeamRst -= new GlobalEvent.CopyTeamRstHandler(this.GameStateReloading_OnCopyTeamRst);
	}
}
