/*
 * Loads the Exp_mobile table into an array indexed by level minus one on the first Instance()
 * call, and getLevelExp answers per-level experience lookups from it.
 */
using UnityEngine;


public class ExpConfigManager
{
	#region Instance
	public ExpConfigManager()
    { }

    static ExpConfigManager ms_Instance = null;
	public static ExpConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ExpConfigManager();

            ms_Instance.InitCSVConfig();
        }

        return ms_Instance;
    }
	#endregion

	public int getLevelExp(int level)
	{
		// Levels run from 1 to the row count. Level 0, negatives and anything past the end give 0.
		// With 50 rows, level 50 reads index 49 and level 51 returns 0.
		if(level > 0 && level  <= m_expList.Length) return m_expList[level - 1];
		return 0;
	}

	int[] m_expList;
    private const string CONFIG_NAME = "Exp_mobile";
    private void InitCSVConfig()
	{
		SingleContent[] contents = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
		m_expList = new int[contents.Length];
		
		int tempLevel = 0, tempExp = 0;
		foreach (SingleContent sc in contents)
        {
			if(!string.IsNullOrEmpty(sc["Level"]))
			{
				tempLevel = int.Parse(sc["Level"]);
			}
			if(!string.IsNullOrEmpty(sc["Exp"]))
			{
				tempExp = int.Parse(sc["Exp"]);
			}

			// Each Level must lie between 1 and the row count, since the array has one slot per
			// row. An empty Level or Exp cell reuses the previous row's value.
			m_expList[tempLevel-1] = tempExp;
        }
	}
}
