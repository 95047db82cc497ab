/*
 * Loads the JumpSystem_mobile CSV into a dictionary keyed by jump id, once, when the manager
 * instance is constructed, and answers lookups from it. Each row becomes a JumpSystemConfig.
 * Columns left empty keep the field defaults.
 */
using System.Collections.Generic;

public class JumpSystemConfigMgr : TSingleton<JumpSystemConfigMgr>
{
    private const string CONFIG_NAME = "JumpSystem_mobile";
    private Dictionary<int, JumpSystemConfig> mDict = new Dictionary<int, JumpSystemConfig>();

    public JumpSystemConfigMgr()
    {
        _Init();
    }

    private void _Init()
    {
        mDict.Clear();
         SingleContent[] lines = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
         for (int i = 0; i < lines.Length; i++)
        {
            JumpSystemConfig data = new JumpSystemConfig();

            SingleContent line = lines[i];
            // Every column is optional: an empty cell leaves the field at 0, false or null. A
            // non-empty cell that is not numeric, in a numeric or flag column, makes int.Parse
            // throw and stops the load.
            if (!string.IsNullOrEmpty(line["mId"]))
            {
                data.mId = int.Parse(line["mId"]);
            }

            if (!string.IsNullOrEmpty(line["mLevelLimit"]))
            {
                data.mLevelLimit = int.Parse(line["mLevelLimit"]);
            }

            if (!string.IsNullOrEmpty(line["mNeedCloseAll"]))
            {
                // Only the value 1 means true, so 0, 2 and -1 all give false. The same rule
                // applies to mNeedServerCallback.
                data.mNeedCloseAll = int.Parse(line["mNeedCloseAll"]) == 1 ? true : false;
            }

            if (!string.IsNullOrEmpty(line["mCallMethod"]))
            {
                data.mCallMethod = line["mCallMethod"];
            }

            if (!string.IsNullOrEmpty(line["mMenuType"]))
            {
                data.mMenuType = int.Parse(line["mMenuType"]);
            }

            if (!string.IsNullOrEmpty(line["mCallMenuMethod"]))
            {
                data.mCallMenuMethod = line["mCallMenuMethod"];
            }

            if (!string.IsNullOrEmpty(line["mNeedServerCallback"]))
            {
                data.mNeedServerCallback = int.Parse(line["mNeedServerCallback"]) == 1 ? true : false;
            }

            // Add throws on a repeated id. This includes two rows that both leave mId empty and so
            // share the id 0.
            mDict.Add(data.mId, data);
        }
    }

    /// <summary>
    /// Returns null when no row has that id.
    /// </summary>
    public JumpSystemConfig GetJumpSystemCfg(int jumpsystemId)
    {
        JumpSystemConfig cfg = null;
        mDict.TryGetValue(jumpsystemId, out cfg);
        return cfg;
    }
}
