/*
 * Holds one ScoopMine row: a BigMapID plus coin and experience amounts and three item drop
 * entries, each with ID, Num and Per fields.
 */
using UnityEngine;
public class ScoopMineConfig
{
	public int BigMapID;
	public int CoinPerTenMinu;
	public int ExpPerTenMinu;
	public int FallItem1_ID;
	public int FallItem1_Num;
	public int FallItem1_Per;
	public int FallItem2_ID;
	public int FallItem2_Num;
	public int FallItem2_Per;
	public int FallItem3_ID;
	public int FallItem3_Num;
	public int FallItem3_Per;
}
