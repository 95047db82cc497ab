// Stands in for the game server's pet logic: each role's pets (one a pet group of the pet
// table, locked until activated), its battle slots, its souls and its revenge list are kept in
// memory; each request is answered with the game's own reply message, built from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class PetHandlers
{
    /// <summary>What the server keeps per role for its pets.</summary>
    private class PetState
    {
        public DBPetInfo Info = new DBPetInfo();
        public List<PetRevengeInfo> Revenge = new List<PetRevengeInfo>();
    }

    private const byte NoSlot = 255;
    private const int Refused = 1;
    // The souls of each tier a new role starts with.
    public static int StartSouls = 3;

    // Pet table rows by id: group_id, level, nextId; and the evolution table's (group, level) pairs.
    private static Dictionary<uint, uint[]> s_pets;
    private static HashSet<string> s_evolutions;

    private static readonly ConditionalWeakTable<GameRole, PetState> s_states = new ConditionalWeakTable<GameRole, PetState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobilePetInfoReq.wCmd] = (c, m) => Answer(c, st => new GCMobilePetInfo { petInfo = st.Info });
        s.Handlers[CGMobilePetBaseReq.wCmd] = (c, m) =>
        {
            CGMobilePetBaseReq req = new CGMobilePetBaseReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st => OnBase(st, req));
        };
        s.Handlers[CGMobilePetLevelupReq.wCmd] = (c, m) =>
        {
            CGMobilePetLevelupReq req = new CGMobilePetLevelupReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st => OnLevelUp(st, req));
        };
        s.Handlers[CGMobilePetRevengeListReq.wCmd] = (c, m) =>
        {
            List<MsgBase> pages = null;
            Answer(c, st => (pages = RevengePages(st))[0]);
            for (int i = 1; pages != null && i < pages.Count; i++)
            {
                c.Send(pages[i]);
            }
        };
    }

    private static void Answer(GameConnection c, Func<PetState, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(s_states.GetValue(c.Role, NewState));
        }
        c.Send(msg);
    }

    /// <summary>The role's activated pets; none while it never asked for its pets.</summary>
    internal static List<PetData> Active(GameRole role)
    {
        PetState st;
        return s_states.TryGetValue(role, out st) ? new List<PetData>(Array.FindAll(st.Info.pets, p => p != null && p.petType != 0)) : new List<PetData>();
    }

    /// <summary>A pet's level (Pet_mobile's level column).</summary>
    internal static uint LevelOf(uint petType)
    {
        Tables();
        return s_pets[petType][1];
    }

    /// <summary>Every pet group locked, no pet in battle, a few souls of each tier.</summary>
    private static PetState NewState(GameRole role)
    {
        PetState st = new PetState();
        Tables();
        for (int i = 0; i < st.Info.fightingPet.Length; i++)
        {
            st.Info.fightingPet[i] = NoSlot;
        }
        for (int i = 0; i < st.Info.petSoul.Length; i++)
        {
            st.Info.petSoul[i] = StartSouls;
        }
        return st;
    }

    private static MsgBase OnBase(PetState st, CGMobilePetBaseReq req)
    {
        GCMobilePetBaseRst rst = new GCMobilePetBaseRst { operateType = req.operateType, petIndex = req.petIndex, fightingIndex = req.fightingIndex, rst = Refused };
        PetData pet = req.petIndex < st.Info.pets.Length ? st.Info.pets[req.petIndex] : null;
        byte[] slots = st.Info.fightingPet;
        switch ((EMobilePetBaseOperateType)req.operateType)
        {
            case EMobilePetBaseOperateType.E_PET_BASE_ACTIVATE:
                // The locked pet becomes the first level of its group (groups in table order).
                uint first = FirstLevel(req.petIndex);
                if (pet != null && pet.petType == 0 && first != 0)
                {
                    pet.petType = first;
                    rst.rst = 0;
                }
                break;
            case EMobilePetBaseOperateType.E_PET_BASE_FIGHTING:
                if (pet == null || pet.petType == 0)
                {
                    break;
                }
                int cur = Array.IndexOf(slots, req.petIndex);
                if (req.fightingIndex == NoSlot)
                {
                    // Withdraws the pet from its slot.
                    if (cur >= 0)
                    {
                        slots[cur] = NoSlot;
                    }
                }
                else if (cur >= 0)
                {
                    // A fighting pet dropped on another slot changes places with the pet there.
                    if (req.fightingIndex >= slots.Length)
                    {
                        break;
                    }
                    slots[cur] = slots[req.fightingIndex];
                    slots[req.fightingIndex] = req.petIndex;
                }
                else
                {
                    // A drop lands on a taken slot and the client puts the pet in place of that
                    // slot's pet; a card's battle button asks for slot 0 and the client takes its
                    // first free slot (a drop on slot 0 asks the same). So: the asked slot when it
                    // is free or not slot 0, else the first free one, else in place of slot 0's pet.
                    int to = req.fightingIndex < slots.Length && (slots[req.fightingIndex] == NoSlot || req.fightingIndex > 0) ? req.fightingIndex : Array.IndexOf(slots, NoSlot);
                    if (to < 0)
                    {
                        to = req.fightingIndex < slots.Length ? req.fightingIndex : -1;
                    }
                    if (to < 0)
                    {
                        break;
                    }
                    slots[to] = req.petIndex;
                    rst.fightingIndex = (byte)to;
                }
                rst.rst = 0;
                break;
            case EMobilePetBaseOperateType.E_PET_BASE_EVOLUTION:
                uint[] row;
                if (pet != null && pet.petType != 0 && s_pets.TryGetValue(pet.petType, out row) && s_evolutions.Contains(row[0] + ":" + (pet.evolutionLevel + 1)))
                {
                    pet.evolutionLevel++;
                    rst.newEvolutionLevel = (byte)pet.evolutionLevel;
                    rst.rst = 0;
                }
                else
                {
                    rst.rst = (int)EMobilePetBaseOperateRst.E_PET_BASE_PET_CANNOT_LEVELUP;
                }
                break;
        }
        rst.newFightingPet = (byte[])slots.Clone();
        return rst;
    }

    /// <summary>A soul of the asked tier raises an active pet to its next level (the next row of its group).</summary>
    private static MsgBase OnLevelUp(PetState st, CGMobilePetLevelupReq req)
    {
        GCMobilePetLevelupRst rst = new GCMobilePetLevelupRst { petIndex = req.petIndex, soulType = req.soulType, rst = (int)EMobilePetBaseOperateRst.E_PET_BASE_PET_CANNOT_LEVELUP };
        PetData pet = req.petIndex < st.Info.pets.Length ? st.Info.pets[req.petIndex] : null;
        uint[] row;
        if (pet != null && req.soulType >= 0 && req.soulType < st.Info.petSoul.Length && st.Info.petSoul[req.soulType] > 0
            && s_pets.TryGetValue(pet.petType, out row) && row[2] != 0)
        {
            st.Info.petSoul[req.soulType]--;
            pet.petType = row[2];
            pet.exp = 0;
            rst.rst = (int)EMobilePetLevelupRst.E_PET_LEVELUP_OK;
        }
        if (pet != null)
        {
            rst.newPetType = (ushort)pet.petType;
            rst.newExp = pet.exp;
        }
        rst.newSoul = req.soulType >= 0 && req.soulType < st.Info.petSoul.Length ? (uint)st.Info.petSoul[req.soulType] : 0;
        return rst;
    }

    /// <summary>The revenge list in pages of five; the last page says so.</summary>
    private static List<MsgBase> RevengePages(PetState st)
    {
        List<MsgBase> pages = new List<MsgBase>();
        for (int i = 0; i == 0 || i < st.Revenge.Count; i += 5)
        {
            GCMobilePetRevengeListRst page = new GCMobilePetRevengeListRst { pageIndex = (byte)(i / 5), isLastPage = i + 5 >= st.Revenge.Count };
            for (int j = 0; j < 5 && i + j < st.Revenge.Count; j++)
            {
                page.revengeList[j] = st.Revenge[i + j];
            }
            pages.Add(page);
        }
        return pages;
    }

    /// <summary>The level-1 pet of the group at that index (groups in table order), or 0.</summary>
    private static uint FirstLevel(int index)
    {
        Tables();
        foreach (KeyValuePair<uint, uint[]> p in s_pets)
        {
            if (p.Value[1] == 1 && index-- == 0)
            {
                return p.Key;
            }
        }
        return 0;
    }

    private static void Tables()
    {
        if (s_pets != null)
        {
            return;
        }
        string dir = Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources");
        Dictionary<uint, uint[]> pets = new Dictionary<uint, uint[]>();
        string[] lines = File.ReadAllLines(Path.Combine(dir, "Pet_mobile.csv"));
        List<string> head = new List<string>(lines[0].Split(','));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] c = lines[i].Split(',');
            pets[uint.Parse(c[0])] = new uint[] { uint.Parse(c[head.IndexOf("group_id")]), uint.Parse(c[head.IndexOf("level")]), uint.Parse(c[head.IndexOf("nextId")]) };
        }
        HashSet<string> evolutions = new HashSet<string>();
        foreach (string line in File.ReadAllLines(Path.Combine(dir, "PetEvolution_mobile.csv")))
        {
            string[] c = line.Split(',');
            evolutions.Add(c[0] + ":" + c[1]);
        }
        s_evolutions = evolutions;
        s_pets = pets;
    }
}
