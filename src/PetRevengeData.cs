/*
 * A plain field record for one pet revenge entry: the target, their pet, the soul type and count,
 * and revenge flags.
 */
using UnityEngine;

public class PetRevengeData
{
	public uint seqId;
	public E_JOB_TYPE job;
	public int level;
	public string targetName;
	public PetConfig petCfg;
	public uint petMaxHp;
	public int petEvo;
	public E_DragonSoulType soulType;
	public int soulNum;
	public string alphaNum;
	public bool isRevenge;
	public bool hasRevenge;
}
