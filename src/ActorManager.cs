/*
 * Keeps the registry of the actors in a scene: one flat list used for ID, clone-master and proxy
 * lookups, plus per-kind ID maps for remote players, monsters, NPCs and pets taken from shared
 * TManager instances. Each Add method writes both its kind map and the list, and each Remove
 * method takes the actor out of both, then tears down its visuals in a kind-specific way:
 * immediate destroy, return to the monster pool, deferred destroy, or nothing for NPCs. The local
 * player has its own field and is also kept in the list. Clear empties everything at the end of a
 * battle, and a separate map caches role names by UID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActorManager
{
	/// <summary>
	/// Created lazily by Instance(); the constructor is protected, so other code goes through that
	/// accessor.
	/// </summary>
	public static ActorManager ms_Instance = null;

	protected LocalPlayer m_LocalPlayer = null;
	protected TManager<uint, RemotePlayer> m_RemotePlayers = null;
	protected TManager<uint, Monster> m_Monsters = null;
	protected TManager<uint, Npc> m_Npcs = null;
	protected TManager<uint, Pet> m_Pets = null;

	/// <summary>
	/// Static, so it is shared by all instances, yet each constructor call replaces it with a new
	/// empty list. It must stay in step with the kind maps, because lookups by ID and proxy go
	/// through this list only.
	/// </summary>
	private static List<Actor> m_Actors = null;

	protected Dictionary<ulong, string> m_PlayerRoleName = null;

	protected ActorManager()
	{
		// The kind maps come from TManager singletons, so other code using TManager<uint, Monster>
		// and the like sees the same dictionaries.
		m_RemotePlayers = TManager<uint, RemotePlayer>.Instance();
		m_Monsters = TManager<uint, Monster>.Instance();
		m_Npcs = TManager<uint, Npc>.Instance();
		m_Pets = TManager<uint, Pet>.Instance();

		m_Actors = new List<Actor>();

		m_PlayerRoleName = new Dictionary<ulong, string>();
	}

	public static ActorManager Instance()
	{
		if( ms_Instance == null )
			ms_Instance = new ActorManager();

		return ms_Instance;
	}

	public List<Actor> Actors
	{
		get { return m_Actors; }
	}

	public Actor FindActor( uint uiID )
	{
		// The local player is checked through its field first, so it is found without scanning the
		// list.
		if( m_LocalPlayer != null && m_LocalPlayer.ID == uiID )
			return m_LocalPlayer;

		for( int i = 0; i < m_Actors.Count; ++i )
		{
			if( m_Actors[i].ID == uiID )
				return m_Actors[i];
		}

		return null;
	}

	/// <summary>
	/// Returns the first actor in list order whose clone master has the given ID, skipping actors
	/// without a clone master.
	/// </summary>
	public Actor FindActorByCloneMaster(uint uiMasterID)
	{
		for (int i = 0; i < m_Actors.Count; ++i)
		{
			if (m_Actors[i].CloneMaster != null && m_Actors[i].CloneMaster.ID == uiMasterID)
				return m_Actors[i];
		}
		return null;
	}

	public LocalPlayer LocalPlayer
	{
		get
		{
			// Uses Unity's object truth test, so a cached player whose object was destroyed counts
			// as absent; the list is then scanned for an actor of Local player type, which is
			// cached.
			if( m_LocalPlayer )
				return m_LocalPlayer;

			for( int i = 0; i < m_Actors.Count; ++i )
			{
				Actor actor = m_Actors[i];
				if( actor.PlayerType == EPlayerType.Local )
				{
					m_LocalPlayer = actor as LocalPlayer;
					return m_LocalPlayer;
				}
			}
			return null;
		}

		set
		{
			// Replacing the player drops the old one from the list and destroys its game object at
			// once; assigning null only removes the old one.
			if( m_LocalPlayer != value )
			{
				if( m_LocalPlayer != null )
				{
					m_Actors.Remove( m_LocalPlayer );
					UnityEngine.Object.DestroyImmediate( m_LocalPlayer.gameObject );
				}

				m_LocalPlayer = value;

				if( m_LocalPlayer != null )
					m_Actors.Add( m_LocalPlayer );
			}
		}
	}

	public Dictionary<uint, RemotePlayer> RemotePlayers
	{
		get { return m_RemotePlayers.Dict; }
	}

	public Dictionary<uint, Monster> Monsters
	{
		get { return m_Monsters.Dict; }
	}

	public Dictionary<uint, Npc> Npcs
	{
		get { return m_Npcs.Dict; }
	}

	public Dictionary<uint, Pet> Pets
	{
		get { return m_Pets.Dict; }
	}

	public void AddRemotePlayer( RemotePlayer player )
	{
		m_RemotePlayers.Add( player.ID, player );
		m_Actors.Add( player );
	}

	public RemotePlayer GetRemotePlayer( uint uiID )
	{
		return m_RemotePlayers.Get( uiID );
	}

	/// <summary>
	/// An unknown ID leaves the list untouched and destroys nothing. The VFX children are handled
	/// before the game object is destroyed immediately.
	/// </summary>
	public void RemoveRemotePlayer( uint uiID )
	{
		Actor player = m_RemotePlayers.Get(uiID);
		if (player != null)
			m_Actors.Remove(player);
		m_RemotePlayers.Remove( uiID );
		if (player != null && player.gameObject != null)
		{
			if (player.Transform)
			{
				ActorHelper.RemoveVFXChild(player.Transform);
			}
			UnityEngine.Object.DestroyImmediate(player.gameObject);
		}
	}

	public void RemoveRemotePlayerByCloneMaster(Actor master)
	{
		if (master == null)
			return;

		RemotePlayer player = null;
		// The loop does not stop at a match, so with several clones of one master only the last in
		// dictionary order is removed.
		foreach (RemotePlayer p in m_RemotePlayers.Dict.Values)
		{
			if (p.CloneMaster == master)
				player = p;
		}

		if (player != null)
		{
			m_Actors.Remove(player);
			m_RemotePlayers.Remove(player.ID);
			if (player.gameObject != null)
			{
				if (player.Transform)
				{
					ActorHelper.RemoveVFXChild(player.Transform);
				}
				UnityEngine.Object.DestroyImmediate(player.gameObject);
			}
		}
	}

	public Actor FindRemotePlayerByCloneMaster(Actor master)
	{
		RemotePlayer player = null;
		// Same last-match scan as RemoveRemotePlayerByCloneMaster; a null master matches players
		// whose clone master is null.
		foreach (RemotePlayer p in m_RemotePlayers.Dict.Values)
		{
			if (p.CloneMaster == master)
				player = p;
		}

		return player;
	}

	public void AddMonster( Monster monster )
	{
		m_Monsters.Add(monster.ID, monster);
		m_Actors.Add(monster);
	}

	public Monster GetMonster( uint uiID )
	{
		return m_Monsters.Get( uiID );
	}

	public void RemoveMonster( uint uiID )
	{
		// The battle HUD and enemy indicator are cleared while the monster is still known; the
		// monster then goes back to MonsterPool instead of being destroyed.
		Actor monster = m_Monsters.Get(uiID);
		if (monster != null)
		{
			m_Actors.Remove(monster);
			GUIGlobalEvent.Instance().DeleteBattleHUD(monster.ID, monster.HeadTransform);
			ComponentSingleton<BattleHUDUI>.Ins.RemoveEnemyIndicator(monster.ID);
        }

		m_Monsters.Remove( uiID );
        if (monster != null)
		{
			if (monster.Transform)
			{
				ActorHelper.RemoveVFXChild(monster.Transform);
			}
			TSingleton<MonsterPool>.Instance().ReleaseMonster( monster as Monster );
		}
	}
	
	/// <summary>
	/// Searches live monsters first; if none has the mark, falls back to the spawner map, returning
	/// the spawned monster if present or else the spawner's own transform and region. No match
	/// gives null with region 0.
	/// </summary>
	public Transform FindMonsterTransformByMark( int iMark, out int iRegion )
	{
		foreach( KeyValuePair<uint, Monster> pair in m_Monsters.Dict )
		{
			if( pair.Value.Mark == iMark )
			{

				iRegion = pair.Value.Region;
				return pair.Value.transform;
			}
		}

		foreach( KeyValuePair<MonsterSpawner, Monster> pair in TManager<MonsterSpawner, Monster>.Instance().Dict )
		{
			if( pair.Key.m_Mark == iMark )
			{
				if( pair.Value != null )
				{
                    iRegion = pair.Value.Region;
					return pair.Value.transform;
				}
				else
				{
                    iRegion = pair.Key.m_Region;
					return pair.Key.transform;
				}
			}
		}

       	iRegion = 0;
		return null;
	}

	public Monster FindMonsterActorByMark( int iMark )
	{
		foreach( KeyValuePair<uint, Monster> pair in m_Monsters.Dict )
		{
			if( pair.Value.Mark == iMark )
			{
				return pair.Value;
			}
		}

		return null;
	}

	public void AddNpc( Npc npc )
	{
		m_Npcs.Add( npc.ID, npc );
		m_Actors.Add( npc );
	}

	public Npc GetNpc( uint uiID )
	{
		return m_Npcs.Get( uiID );
	}

	/// <summary>
	/// Returns the first NPC whose config ID matches; each registered NPC needs a non-null NpcCfg
	/// for this scan.
	/// </summary>
	public Npc GetNpcByNpcCfgID( uint uiNpcCfgID )
	{
		foreach( Npc npc in m_Npcs.Dict.Values )
		{
			if( npc.NpcCfg.ID == uiNpcCfgID )
				return npc;
		}

		return null;
	}

	/// <summary>
	/// Only unregisters the NPC; its game object is not destroyed here.
	/// </summary>
	public void RemoveNpc( uint uiID )
	{
		Actor npc = m_Npcs.Get(uiID);
		if( npc != null )
			m_Actors.Remove( npc );
		m_Npcs.Remove( uiID );
	}

	public Npc FindNpcActorByMark( int iMark )
	{
		foreach( KeyValuePair<uint, Npc> pair in m_Npcs.Dict )
		{
			if( pair.Value.Mark == iMark )
			{
				return pair.Value;
			}
		}

		return null;
	}

	public void AddPet( Pet pet )
	{
		m_Pets.Add( pet.ID, pet );
		m_Actors.Add( pet );
	}

	public Pet GetPet( uint uiID )
	{
		return m_Pets.Get( uiID );
	}

	/// <summary>
	/// Unknown IDs do nothing. With bDestory false the pet is only unregistered and stays alive;
	/// otherwise destruction is deferred to the end of the frame, unlike the immediate destroys
	/// used for players.
	/// </summary>
	public void RemovePet( uint uiID, bool bDestory = true )
	{
		Actor pet = m_Pets.Get(uiID);
        if (pet != null)
        {
            m_Actors.Remove(pet);

            m_Pets.Remove(uiID);

            if (bDestory)
            {
                if (pet.Transform)
                {
                    ActorHelper.RemoveVFXChild(pet.Transform);
                }

                UnityEngine.Object.Destroy(pet.gameObject);
                GUIGlobalEvent.Instance().DeleteBattleHUD(pet.ID, pet.HeadTransform);
            }
        }
	}

	public void RemovePetByMaster(Actor master)
	{
        foreach (Pet pet in Pets.Values)
        {
            if (pet.Master == master)
            {
                // RemovePet removes from the dictionary being enumerated, so the loop must break
                // right after it or the enumerator would throw; only the master's first pet is
                // removed.
                RemovePet(pet.ID);
                break;
            }
        }
	}

	public Pet GetPetByMaster(Actor master)
	{
		foreach( Pet pet in Pets.Values )
		{
			if( pet.Master == master )
				return pet;
		}
		return null;
	}

	// 战斗结束，BuffServer未必执行Deactive，清理之
	public void Clear()
	{
		// The local player reference is dropped without destroying its game object, unlike in the
		// LocalPlayer setter.
		m_LocalPlayer = null;
		m_RemotePlayers.Clear();
		m_Monsters.Clear();
		m_Npcs.Clear();
		m_Pets.Clear();

		m_Actors.Clear();

		// The buff map is a separate TManager singleton, so it is cleared explicitly.
		TManager<uint, GCNewLogicObjBuffs>.Instance().Clear();

        if (Logger.ms_bEnabled)
        Logger.Log("[Buff] NewLogicObjBuffs clear.");
	}

	public void AddPlayerRoleName( ulong uiRoleUID, string strName )
	{
		m_PlayerRoleName[uiRoleUID] = strName;
	}

	/// <summary>
	/// The uint argument widens to the ulong key; an unknown UID returns null.
	/// </summary>
	public string GetPlayerRoleName( uint uiRoleUID )
	{
		string strName = null;
		m_PlayerRoleName.TryGetValue( uiRoleUID, out strName);
		return strName;
	}

	//客户端实际在控制状态下本地玩家
	public Actor GetLocalControlPlayer()
	{
		// Returns the first actor in list order holding a local actor proxy, whatever its player
		// type.
		foreach( Actor player in m_Actors )
		{
			if( player.m_LocalActorProxy != null )
				return player;
		}
		return null;
	}
}
