/*
 * Builds dialog configs from a CSV in which consecutive rows with the same ID form the sections of
 * one dialog. The first call to Instance creates the manager and runs _Init. _Init buffers
 * sections in an ArrayList and flushes them through _CreateDialogConfig into the dictionary
 * whenever the ID changes, and once more after the last row. GetDialogConfig then reads only from
 * the dictionary. DialogSection also resolves portrait sprite and atlas names, replacing the value
 * "self" with the local player's job portrait.
 */
using System;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// 对话分节
/// </summary>
public class DialogSection
{
    /// <summary>
    /// 序列中ID
    /// </summary>
    public UInt32 SequenceID { get; set; }    

    /// <summary>
    /// 图集名称
    /// </summary>
    public string PortraitAtlas { get; set; }

    /// <summary>
    /// 头像名称
    /// </summary>
    public string PortraitIcon { get; set; }

    /// <summary>
    /// 人物 3D 对话头像
    /// </summary>
    public int PortraitMonsterMark { get; set; }
    
    /// <summary>
    /// 左右标志
    /// </summary>
    public bool LeftOrRight { get; set; }

    /// <summary>
    /// 说话角色的名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 节的对话内容
    /// </summary>
    public string DialogContent { get; set; }

    /// <summary>
    /// 节的时间
    /// </summary>
    public float Time { get; set; }

    /// <summary>
    /// 声音文件
    /// </summary>
    public string Voice { get; set; }

    /// <summary>
    /// 获取头像sprite
    /// </summary>
    public string GetPortraitIconSprite()
    {
        // "self" is resolved at call time from the current player's job, so the result follows job
        // changes.
        if (PortraitIcon == "self")
        {
            return GUIHelper.GetJobPortraitIcon((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        }

        return PortraitIcon;
    }

    /// <summary>
    /// 获得头像avatar
    /// </summary>
    public string GetPortraitIconAtlas()
    {
        if (PortraitIcon == "self")
        {
            return GUIHelper.GetJobPortraitAtlas((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        } 

        // Any other icon maps to an atlas named by appending "Ref", so an icon "Hero" gives
        // "HeroRef".
        return PortraitIcon + "Ref";
    }
}

/// <summary>
/// 对话配置
/// </summary>
public class DialogConfig
{
    /// <summary>
    /// 对话ID
    /// </summary>
    public UInt32 ID { get; set; }

    /// <summary>
    /// 对话分节
    /// </summary>
    public DialogSection[] DialogSections { get; set; }
}

/// <summary>
/// 对话配置管理程序
/// </summary>
public class DialogConfigManager
{
    private const string DIALOG_CONFIG_FILE = "Dialog_mobile";
    /// <summary>
    /// Holds one entry per contiguous run of rows sharing an ID.
    /// </summary>
    Dictionary<UInt32, DialogConfig> m_Dict = new Dictionary<UInt32, DialogConfig>();

    /// <summary>
    /// 私有构造函数
    /// </summary>
    private DialogConfigManager()
    {
    }

    #region 单件相关
    private static DialogConfigManager ms_Instance = null;

    /// <summary>
    /// The first call constructs and loads the manager, and later calls return that same object.
    /// </summary>
    public static DialogConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new DialogConfigManager();
            ms_Instance._Init();
        }

        return ms_Instance;
    }

    #endregion

    #region 初始化相关
    private void _CreateDialogConfig(UInt32 uiDialogID, ArrayList arrSections)
    {
        // An empty buffer is skipped, which happens on the first ID change and for a file with no
        // rows.
        if (arrSections.Count == 0)
        {
            return;
        }

        DialogConfig dc = new DialogConfig();
        dc.ID = uiDialogID;
        dc.DialogSections = new DialogSection[arrSections.Count];
        for (int i = 0; i < arrSections.Count; i++)
        {
            dc.DialogSections[i] = arrSections[i] as DialogSection;
        }

        // Add throws if the same ID appears again in a later, separate run of rows, so a dialog's
        // rows must be adjacent.
        m_Dict.Add(dc.ID, dc);

        // The sections were already copied into the array, so the buffer can be reused for the
        // next dialog.
        arrSections.Clear();
    }

    private void _Init()
    {
        SingleContent[] asSC = CSVHelper.ReadConfigFromCSV(DIALOG_CONFIG_FILE);
        UInt32 uiDialogID = 0;
        ArrayList arrSections = new ArrayList();
        // The loop runs one step past the end, so the last buffered dialog is flushed when i
        // equals the length.
        for (int i = 0; i <= asSC.Length; i++)
        {
            if (i == asSC.Length)
            {
                _CreateDialogConfig(uiDialogID, arrSections);
                break;
            }
            SingleContent sc = asSC[i];

            UInt32 uiID = UInt32.Parse(sc["ID"]);

            // For example, with IDs 5, 5, 7, reaching the row for 7 stores dialog 5 with two
            // sections, and dialog 7 is stored after the loop.
            if (uiID != uiDialogID)
            {
                _CreateDialogConfig(uiDialogID, arrSections);
                uiDialogID = uiID;
            }

            DialogSection section = new DialogSection();
            if (!string.IsNullOrEmpty(sc["SequenceID"]))
            {
                section.SequenceID = UInt32.Parse(sc["SequenceID"]);
            }
            if (!string.IsNullOrEmpty(sc["PortraitAtlas"]))
            {
                section.PortraitAtlas = sc["PortraitAtlas"];
            }
            if (!string.IsNullOrEmpty(sc["PortraitIcon"]))
            {
                section.PortraitIcon = sc["PortraitIcon"];
            }
            if (!string.IsNullOrEmpty(sc["3DPortraitMonsterMark"]))
            {
                section.PortraitMonsterMark = int.Parse(sc["3DPortraitMonsterMark"]);
            }
            if(!string.IsNullOrEmpty(sc["LeftOrRight"]))
            {
                // Only the value 1 yields true, and any other integer yields false.
                section.LeftOrRight = int.Parse(sc["LeftOrRight"]) == 1;
            }
            if (!string.IsNullOrEmpty(sc["Name"]))
            {
                section.Name = sc["Name"];
            }
            if (!string.IsNullOrEmpty(sc["DialogContent"]))
            {
                section.DialogContent = sc["DialogContent"];
            }
            if (!string.IsNullOrEmpty(sc["Time"]))
            {
                // The invariant culture makes the decimal point parse the same on every device
                // locale.
                section.Time = float.Parse(sc["Time"], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // A missing time becomes 9999.
                section.Time = 9999;
            }
            if (!string.IsNullOrEmpty(sc["Voice"]))
            {
                section.Voice = sc["Voice"];
            }
            arrSections.Add(section);
        }
    }

    #endregion

    /// <summary>
    /// 获取对话配置
    /// </summary>
    public DialogConfig GetDialogConfig(UInt32 uiID)
    {
        DialogConfig dc = null;
        // Returns null when the ID was never loaded.
        if (m_Dict.TryGetValue(uiID, out dc))
        {
            return dc;
        }

        return null;
    }
}
