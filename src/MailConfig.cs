/*
 * Reads the mailReason_mobile table into a list of MailConfig rows once, when Instance first
 * creates the manager. Lookups then search that list linearly by Reason_type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailConfig
{
    /// <summary>
    /// 邮件原因类型
    /// </summary>
    public int Reason_type { get; set; }

    /// <summary>
    /// 邮件标题
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// 邮件内容
    /// </summary>
    public string content { get; set; }
    /// <summary>
    /// 发件人
    /// </summary>
    public string sender { get; set; }

    public int argCount { get; set; }
    public bool showinworld { get; set; }
    /// <summary>
    /// 优先级
    /// </summary>
    public bool priority { get; set; }


}
public class MailConfigManager
{
    private const string PATH = "mailReason_mobile";

    private static MailConfigManager mInstance;

    private List<MailConfig> configs = null;

    /// <summary>
    /// This constructor is public, but only Instance goes on to call Init. An instance made with
    /// new therefore has no rows, and its lookups run on a null list.
    /// </summary>
    public MailConfigManager()
    {
    }


    public static MailConfigManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new MailConfigManager();
            mInstance.Init();
        }
        return mInstance;
    }
    /// <summary>
    /// 从默认路径读取
    /// </summary>
    /// <returns></returns>
    public MailConfig GetMailConfigFromCSV(int reason)
    {
        // List.Find returns the first row with this Reason_type, or null when none matches. If
        // reasons repeat, the later rows are never returned.
        return configs.Find(x=>x.Reason_type==reason);
    }

    /// <summary>
    /// 默认初始日志数据
    /// </summary>
    private void Init()
    {
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(PATH,false);
        foreach (SingleContent sc in scs)
        {
            // The list is created only when a row exists, so an empty table leaves configs null
            // and lookups need at least one row.
            if (configs == null)
                configs = new List<MailConfig>();
            configs.Add(AnalyzeConfig(sc));
        }
    }

    private MailConfig AnalyzeConfig(SingleContent sc)
    {
        MailConfig _result = new MailConfig();

        if (!string.IsNullOrEmpty(sc["Reason_type"]))
        {
            _result.Reason_type = int.Parse(sc["Reason_type"]);
        }
        if (!string.IsNullOrEmpty(sc["title"]))
        {
            _result.title = sc["title"];
        }
        if (!string.IsNullOrEmpty(sc["content"]))
        {
            _result.content = sc["content"];
        }
        if (!string.IsNullOrEmpty(sc["sender"]))
        {
            _result.sender = sc["sender"];
        }
        if (!string.IsNullOrEmpty(sc["argCount"]))
        {
            _result.argCount = int.Parse(sc["argCount"]);
        }
        if (!string.IsNullOrEmpty(sc["showinworld"]))
        {
            // Any nonzero integer counts as true: "1" or "2" give true and "0" gives false, while
            // a non-numeric cell throws. The priority cell below follows the same rule.
            _result.showinworld = int.Parse(sc["showinworld"]) == 0 ? false : true;
        }
        if (!string.IsNullOrEmpty(sc["priority"]))
        {
            _result.priority = int.Parse(sc["priority"]) == 0 ? false : true;
        }
        return _result;
    }

}
