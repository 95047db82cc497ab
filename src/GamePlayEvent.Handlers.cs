/*
 * Raises the fight and encounter events declared in GamePlayEvent's main part. When handlers are
 * attached, each dispatcher calls them all with its arguments and reports true. The UnityEngine
 * import is needed here only for the Vector3 in SyncPlayerMove. The dispatchers keep no state of
 * their own, so handlers see events in exactly the order the dispatchers are called.
 */
using UnityEngine;

/// <summary>
/// Dispatchers for the events that the server's replies raise through MsgHandlers. Like the others,
/// each returns true only when at least one handler was attached.
/// </summary>
public partial class GamePlayEvent
{
	public bool CopyFightTimeOut()
	{
		if (OnCopyFightTimeOut != null)
		{
			OnCopyFightTimeOut();
			return true;
		}
		return false;
	}

	/// <summary>
	/// msg goes to handlers exactly as received; the dispatcher neither reads nor checks it, so a
	/// null msg reaches them too.
	/// </summary>
	public bool GeneralRewardNtf(GCMobileGeneralRewardNtf msg)
	{
		if (OnGeneralRewardNtf != null)
		{
			OnGeneralRewardNtf(msg);
			return true;
		}
		return false;
	}

	public bool UseBloodBottleRes(bool bSuccess, uint uiOrigHP)
	{
		if (OnUseBloodBottleRes != null)
		{
			OnUseBloodBottleRes(bSuccess, uiOrigHP);
			return true;
		}
		return false;
	}

	public bool UseBloodConditionRes(uint uiPrice)
	{
		if (OnUseBloodConditionRes != null)
		{
			OnUseBloodConditionRes(uiPrice);
			return true;
		}
		return false;
	}

	public bool SyncUnionBossFightingEnd(bool bSucceed)
	{
		if (OnSyncUnionBossFightingEnd != null)
		{
			OnSyncUnionBossFightingEnd(bSucceed);
			return true;
		}
		return false;
	}

	/// <summary>
	/// eRet is forwarded without being examined, so handlers see failure codes as well as success
	/// and must branch on it themselves.
	/// </summary>
	public bool WorldBossBuyBuffRst(EWorldBossBuyBuffResponseCode eRet, int iBuffIdx, int iBuffID)
	{
		if (OnWorldBossBuyBuffRst != null)
		{
			OnWorldBossBuyBuffRst(eRet, iBuffIdx, iBuffID);
			return true;
		}
		return false;
	}

	public bool BuffListInWorldBoss(int iBuffID1, int iBuffID2)
	{
		if (OnBuffListInWorldBoss != null)
		{
			OnBuffListInWorldBoss(iBuffID1, iBuffID2);
			return true;
		}
		return false;
	}

	public bool RegionEndRst(bool bSucceed, int iRegion)
	{
		if (OnRegionEndRst != null)
		{
			OnRegionEndRst(bSucceed, iRegion);
			return true;
		}
		return false;
	}

	public bool CopyProcDropMoneyExp(uint uiMoney, uint uiExp, uint uiMonsterNum)
	{
		if (OnCopyProcDropMoneyExp != null)
		{
			OnCopyProcDropMoneyExp(uiMoney, uiExp, uiMonsterNum);
			return true;
		}
		return false;
	}

	public bool PlayerAppear(RemotePlayerInfo info, PetData petData, uint uiPetInstID)
	{
		if (OnPlayerAppear != null)
		{
			OnPlayerAppear(info, petData, uiPetInstID);
			return true;
		}
		return false;
	}

	public bool SyncPlayerMove(uint uiPlayerID, Vector3 pos, float fYaw, float fSpeed)
	{
		if (OnSyncPlayerMove != null)
		{
			OnSyncPlayerMove(uiPlayerID, pos, fYaw, fSpeed);
			return true;
		}
		return false;
	}

	public bool SyncActorDie(uint uiKillerCfgID, uint uiKillerInstID, uint uiDefenderCfgID, uint uiDefenderInstID)
	{
		if (OnSyncActorDie != null)
		{
			OnSyncActorDie(uiKillerCfgID, uiKillerInstID, uiDefenderCfgID, uiDefenderInstID);
			return true;
		}
		return false;
	}
}
