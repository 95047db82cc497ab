using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The crystal exchange screen (CrystalConvertManager): the server's offer (blue crystals paid,
/// red crystals got) and what each exchange gave. The exchange button asks the manager to
/// exchange; the close button leaves through the manager.
/// </summary>
public class CrystalConvertUI : UILogicBase<CrystalConvertUI>
{
    public CrystalConvertAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCrystalConvert; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<CrystalConvertAccessor>();
        }
        GUIGlobalEvent.Instance().OnCrystalConvertInfoToUIDelegate += SetInfo;
        GUIGlobalEvent.Instance().OnCrystalConvertRstDelegate += SetResult;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnCrystalConvertInfoToUIDelegate -= SetInfo;
        GUIGlobalEvent.Instance().OnCrystalConvertRstDelegate -= SetResult;
        base.DestroyMenuProc();
    }

    private void SetInfo(GCGetBlueBuyRedCrystalInfoRst info)
    {
        m_accessor.m_costLabel.text = info.costBlueCrystal.ToString();
        m_accessor.m_getLabel.text = info.willGetRedCrystal.ToString();
    }

    private void SetResult(List<GCBlueBuyRedCrystalRst> rstList)
    {
        uint got = 0;
        foreach (GCBlueBuyRedCrystalRst rst in rstList)
        {
            got += rst.getRedCrystal;
        }
        m_accessor.m_resultLabel.text = "+" + got;
    }

    private void ConvertBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().SetCrystalConvertRequest();
    }

    private void CloseBtnOnClick()
    {
        CrystalConvertManager.Instance().OnExit();
    }
}
