/*
 * Reads the union_donation_mobile table into a dictionary keyed by donate_id and answers lookups
 * by that id. The first Instance call constructs the manager and runs InitCSVConfig. InitCSVConfig
 * creates the dictionary and fills it row by row through AnalyzeUnionDonationConfig.
 * GetUnionDonationConfigFromCSV relies on that load having run, because it reads the dictionary
 * without a null check.
 */
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;

public class UnionDonationConfigManager 
{
    private const string CONFIG_NAME = "union_donation_mobile";

    #region Singleton

    /// <summary>
    /// Stays null until InitUnionDonationConfig runs; keyed by the parsed donate_id.
    /// </summary>
    private Dictionary<int, UnionDonationConfig> m_CSVConfigs = null;

    private static UnionDonationConfigManager ms_Instance = null;
    public static UnionDonationConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new UnionDonationConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private UnionDonationConfigManager() { }

    private void Init()
    {
    }

    #endregion

    #region CVS config

    /// <summary>
    /// This is public, so a second call reads the table again into the existing dictionary. Ids
    /// found again are replaced, and ids missing from the new read are kept.
    /// </summary>
    public void InitCSVConfig()
    {
        InitUnionDonationConfig();
    }


    /// <summary>
    /// Returns the config for the id, or null when no row had that id.
    /// </summary>
    public UnionDonationConfig GetUnionDonationConfigFromCSV(int id)
    {
        UnionDonationConfig config = null;

        if (m_CSVConfigs.TryGetValue(id, out config))
        {
            return config;
        }
        else
        {
            return null;
        }
    }

    private void InitUnionDonationConfig()
    {
        if (null == m_CSVConfigs)
        {
            m_CSVConfigs = new Dictionary<int, UnionDonationConfig>();
        }

        SingleContent[] sContents = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);

        foreach (SingleContent sc in sContents)
        {
            // donate_id is parsed here with no empty check, so a row with a blank id throws. A
            // repeated id makes the later row replace the earlier one.
            int id = int.Parse(sc["donate_id"]);
            m_CSVConfigs[id] = AnalyzeUnionDonationConfig(sc);
        }
    }

    private UnionDonationConfig AnalyzeUnionDonationConfig(SingleContent sc)
    {
        UnionDonationConfig config = new UnionDonationConfig();

        if (!string.IsNullOrEmpty(sc["donate_id"]))
        {
            config.donateId = int.Parse(sc["donate_id"]);
        }
        if (!string.IsNullOrEmpty(sc["donate_type"]))
        {
            config.donateType = int.Parse(sc["donate_type"]);
        }
        if (!string.IsNullOrEmpty(sc["donate_num"]))
        {
            config.donateNum = int.Parse(sc["donate_num"]);
        }
        if (!string.IsNullOrEmpty(sc["gain_money"]))
        {
            config.gainMoney = int.Parse(sc["gain_money"]);
        }
        if (!string.IsNullOrEmpty(sc["gain_contribution"]))
        {
            config.gainContribution = int.Parse(sc["gain_contribution"]);
        }
        if (!string.IsNullOrEmpty(sc["need_vip_level"]))
        {
            config.needVipLevel = int.Parse(sc["need_vip_level"]);
        }

        return config;
    }

    #endregion
}
