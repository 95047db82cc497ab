/*
 * Loads the VipGift_mobile table into a list of gift configs and answers lookups by gift id.
 * Instance builds the manager on its first call and runs InitCSVCofig. InitCSVCofig passes each
 * row through AnalyzeConfig and appends the result to the list. The three getters each scan that
 * list in order and use the first row with a matching id. They return the item map, the whole
 * config or the award for one job.
 */
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

/// <summary>
/// vip礼包
/// </summary>
public class VipGiftConfig
{
	/// <summary>
	/// Read from the giftId column.
	/// </summary>
	public int id;
	public int worrior_award;
	public int archer_award;
	public int mage_award;
	public int rogue_award;
	/// <summary>
	/// Maps item id to count, from the five item_N_id/item_N_num column pairs. Stays null when no
	/// pair is filled.
	/// </summary>
	public Dictionary<int, int> items;

    public int Consumption_item;                // 消耗物品
    public int Item_num;                        // 物品数量
    public int RegularPrice;                    // 原价
}

public class VipGiftConfigManager
{
    private const string CSV_PATH = "VipGift_mobile";

	private static VipGiftConfigManager _Instance;

	/// <summary>
	/// Created on the first load and kept in file order. The getters take the first match, so
	/// duplicate ids hide later rows.
	/// </summary>
	private List<VipGiftConfig> _datas;

	public static VipGiftConfigManager Instance()
	{
		if(_Instance == null)
		{
			_Instance = new VipGiftConfigManager();
			_Instance.InitCSVCofig();
		}

		return _Instance;
	}

	private void InitCSVCofig()
	{
		if(null == _datas)
		{
			_datas = new List<VipGiftConfig>();
		}
		SingleContent[] sContents = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
		foreach(SingleContent sc in sContents)
		{
			VipGiftConfig config = AnalyzeConfig(sc);
			if(config != null)
			{
				_datas.Add(config);
			}
		}
	}

	private VipGiftConfig AnalyzeConfig(SingleContent sc)
	{
		VipGiftConfig config = new VipGiftConfig();	
		if(!string.IsNullOrEmpty(sc["giftId"]))
		{
			config.id = int.Parse(sc["giftId"]);
		}
		if(!string.IsNullOrEmpty(sc["worrior_award"]))
		{
			config.worrior_award = int.Parse(sc["worrior_award"]);
		}
		if(!string.IsNullOrEmpty(sc["archer_award"]))
		{
			config.archer_award = int.Parse(sc["archer_award"]);
		}
		if(!string.IsNullOrEmpty(sc["mage_award"]))
		{
			config.mage_award = int.Parse(sc["mage_award"]);
		}
		if(!string.IsNullOrEmpty(sc["rogue_award"]))
		{
			config.rogue_award = int.Parse(sc["rogue_award"]);
		}

        if (!string.IsNullOrEmpty(sc["Consumption_item"]))
        {
            config.Consumption_item = int.Parse(sc["Consumption_item"]);
        }

        if (!string.IsNullOrEmpty(sc["Item_num"]))
        {
            config.Item_num = int.Parse(sc["Item_num"]);
        }

        if (!string.IsNullOrEmpty(sc["RegularPrice"]))
        {
            config.RegularPrice = int.Parse(sc["RegularPrice"]);
        }

		// Columns item_1 to item_5 are checked as pairs, and a slot is stored only when both id
		// and count are filled. For example, item_2_id=1001 and item_2_num=5 give items[1001]=5. A
		// repeated id keeps the last count.
		for(int i = 1;i <= 5;i ++)
		{
			string itemId = string.Format("item_{0}_id", i);
			string itemNum = string.Format("item_{0}_num", i);

			if(!string.IsNullOrEmpty(sc[itemId])&&!string.IsNullOrEmpty(sc[itemNum]))
			{
				int id = int.Parse(sc[itemId]);
				int num = int.Parse(sc[itemNum]);

				if(null == config.items)
				{
					config.items = new Dictionary<int, int>();
				}

				config.items[id] =  num;
			}
			else
			{
				// Logged once for each slot missing either half, so a row that uses only two slots
				// logs three errors. The row is still kept.
				Debug.LogError("配置解析失败");
			}
		}

		return config;
	}

	public Dictionary<int,int> GetDataById(int id)
	{
		if(null == _datas)
		{
			return null;
		}
		for(int i = 0;i < _datas.Count;i++)
		{
			if(_datas[i].id == id)
			{
				return _datas[i].items;
			}
		}
		return null;
	}

	public VipGiftConfig GetData(int id)
	{
		if(null == _datas)
		{
			return null;
		}
		for(int i = 0;i < _datas.Count;i++)
		{
			if(_datas[i].id == id)
			{
				return _datas[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns -1 when the id is absent or the job is not one of the four handled types. Otherwise
	/// it returns the award column for that job, which is 0 when its cell was empty.
	/// </summary>
	public int GetJobDataById(int id,E_JOB_TYPE job)
	{
		if(null == _datas)
		{
			return -1;
		}
		for(int i = 0;i < _datas.Count;i++)
		{
			if(_datas[i].id == id)
			{
				if(E_JOB_TYPE.WARRIOR == job)
				{
					return _datas[i].worrior_award;
				}
				else if(E_JOB_TYPE.ARCHER == job)
				{
					return _datas[i].archer_award;
				}
				else if(E_JOB_TYPE.MAGICIAN == job)
				{
					return _datas[i].mage_award;
				}
				else if(E_JOB_TYPE.CIKE == job)
				{
					return _datas[i].rogue_award;
				}
				else
				{
					return -1;
				}
			}
		}
		return -1;
	}
}
