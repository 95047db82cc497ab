/*
 * Holds reward screen references: reward info, item boxes and prefab, ratings, exit button.
 */
using UnityEngine;

public class BloodCastleRewardAccessor : UIAccessorBase
{
	public UIVisitor m_RewardInfo;

	public Transform[] m_itemboxs;

	public GameObject m_itemboxinfoprefab;

	public Transform m_exitCastleLevelBtn;

	public GameObject[] m_RatingGo;

	public GameObject m_xuanzhuanCfx;
}
