/*
 * Drives the golden hand window by subscribing to three global events in InitMenuProc and removing
 * them in DestroyMenuProc. SetInfo shows the remaining uses and the cost of the next use, and
 * updates the use counter, moving the previous value into m_lastTimes. DisplayGoodView later reads
 * m_lastTimes to pick the icon for the results it shows. Click handlers forward requests to
 * GUIGlobalEventHandler, and the repeat confirm and cancel handlers also hide the second view.
 * Replies come back through the subscribed events: ShowSecondView for the repeat confirmation and
 * OnUseGoldenHandDelegate for results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GoldenHandUI : UILogicBase<GoldenHandUI>
{
    GoldenHandAccessor _accessor;

    /// <summary>
    /// _nowUseTims is maxTimes minus times from the latest SetInfo. m_lastTimes holds the value it
    /// had before that call.
    /// </summary>
    private int _nowUseTims;
    private int m_lastTimes = 0;

    /// <summary>
    /// Sprite names for the cost icon. BlueCrystal is the default, and HongLanBaoShi is used when
    /// the config's CostType is 1.
    /// </summary>
    private string BlueCrystal = "lanseshuijing_68";
    private string HongLanBaoShi = "honglanbaoshi_68";

    protected override void InitMenuProc() 
    {
        base.InitMenuProc();
        if (_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<GoldenHandAccessor>();
        }

        // Each subscription here is matched by a removal in DestroyMenuProc, so a destroyed window
        // is no longer called by these events.
        GUIGlobalEvent.Instance().OnGoldenBaiscDataDelegate += SetInfo;
        GUIGlobalEvent.Instance().OnShowGoldenHandSecondViewDelegate += ShowSecondView;
        GUIGlobalEvent.Instance().OnUseGoldenHandDelegate += OnUseGoldenHandDelegate;

        InitUI();
    }

   

    protected override void DestroyMenuProc() 
    {
        GUIGlobalEvent.Instance().OnGoldenBaiscDataDelegate -= SetInfo;
        GUIGlobalEvent.Instance().OnShowGoldenHandSecondViewDelegate -= ShowSecondView;
        GUIGlobalEvent.Instance().OnUseGoldenHandDelegate -= OnUseGoldenHandDelegate;
        base.DestroyMenuProc();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType 
    {
        get { return GUIMenuConfig.E_UINameType.MenuGoldenHand; }
    }

    private void InitUI()
    {
        if (_accessor != null)
        {
            // The window opens with the repeat confirmation, the row template and the results area
            // hidden. Rows become visible only after a use reply arrives.
            GUIHelper.ShowActive(_accessor.SecondView, false);
            GUIHelper.ShowActive(_accessor.template.transform, false);
            GUIHelper.ShowActive(_accessor.ShowInfo, false);
            _accessor.m_RootAnim.PlayAnim();
        }
    }


    private void UseOnClick()
    {
        // Requests a single exchange. The results return through OnUseGoldenHandDelegate.
        GUIGlobalEventHandler.Instance().SetGoldhandExchange(GoldenHandManager.Type.Once);
    }

    private void RepeatUseOnClick() 
    {
        // Does not exchange anything. It only asks for the repeat totals, which arrive through
        // ShowSecondView.
        GUIGlobalEventHandler.Instance().SetGoldHandShowSecdView();
       
    }
    /// <summary>
    /// 连续使用
    /// </summary>
    private void ConfirmRepeatOnClick()
    {
        GUIHelper.ShowActive(_accessor.SecondView, false);
        // The confirmation is hidden before the Repeat request is sent.
        GUIGlobalEventHandler.Instance().SetGoldhandExchange(GoldenHandManager.Type.Repeat);
    }


    private void CancelRepeatOnClick()
    {
        GUIHelper.ShowActive(_accessor.SecondView, false);
    }

    private void ShowSecondView(uint times, uint gems, uint gold)
    {
        GUIHelper.ShowActive(_accessor.SecondView, true);
        _accessor.seTimesLabel.text =string.Format (

        GUIHelper.ParseStringTable(1050474), times.ToString());

        // The gem total is split into two amounts, which are passed as elements 0 and 1 to
        // GetRedBlueGemText.
        uint[] rcgsb = AutoBuyManager.Instance().RedBlueCostUseGeneralCrystal(gems);
        _accessor.seGemLabel.text = GUIHelper.GetRedBlueGemText(rcgsb[0],rcgsb[1]);
        
        _accessor.seGoldLabel.text = gold.ToString();

        _accessor.m_SecondViewAnim.PlayAnim();
    }

    private void CloseOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGoldenHandUIClose();
    }

    private void TeshuCloseOnClick() 
    {
        CloseOnClick();
    }

    private void SetInfo(uint times, uint maxTimes, uint gem, uint gold)
    {
        uint level = VipManager.Instance().VipLevel;
        _accessor.VipDesLabel.text = string.Empty;
        // The times and maxTimes values fill the two slots of the string table format.
        _accessor.TimesLabel.text =string.Format (GUIHelper.ParseStringTable(1050475), times, maxTimes);
        _accessor.GemLabel.text = gem.ToString();
        _accessor.GoldLabl.text =gold.ToString();

        // The old count is saved before it is overwritten. For example, if _nowUseTims was 4 and
        // the new data is times 5 of maxTimes 10, m_lastTimes becomes 4 and _nowUseTims becomes 5.
        m_lastTimes = _nowUseTims;
        _nowUseTims = (int)(maxTimes- times);
      
       // The use count is the key for the cost config. A missing config falls through to the
       // default blue crystal display.
       GoldenHandConfig  goldhandConfig = GoldenHandConfigManager.Instance().GetGoldenConfig(_nowUseTims);
       
       if (goldhandConfig != null)
       {
           // CostType 1 splits the gem cost into two amounts and shows the HongLanBaoShi icon. The
           // early return skips the default text below.
           if (goldhandConfig.CostType == 1)
           {
              uint[] rcgsb_s = AutoBuyManager.Instance().RedBlueCostUseGeneralCrystal(gem);
               _accessor.DesLabel.text = string.Format(GUIHelper.ParseStringTable(1050476), GUIHelper.GetRedBlueGemText(rcgsb_s[0], rcgsb_s[1]), gold);
               _accessor.IconSprite.spriteName = HongLanBaoShi;
               return;
           }
        }

        // Default path: the whole gem cost goes into the second amount with 0 in the first, and
        // the icon is BlueCrystal.
        _accessor.DesLabel.text = string.Format(GUIHelper.ParseStringTable(1050476), GUIHelper.GetRedBlueGemText(0, gem), gold);
        _accessor.IconSprite.spriteName = BlueCrystal;
    }

   private void OnUseGoldenHandDelegate( List<GoldenHandResStruct> obj) 
   {
        // A null or empty result list is ignored, and the results area stays hidden.
        if (obj == null || obj.Count == 0) 
        {
            return;
        }
        
        GUIHelper.ShowActive(_accessor.ShowInfo, true);
        StartCoroutine(DisplayGoodView(obj));
   }

   private IEnumerator DisplayGoodView(List<GoldenHandResStruct> obj) 
   {
       // The icon is chosen once for all rows, from the config of the previous use count.
       string iconSpriteName = BlueCrystal;
       GoldenHandConfig ghc = GoldenHandConfigManager.Instance().GetGoldenConfig(m_lastTimes);
       if(ghc != null && ghc.CostType == 1)
       {
           iconSpriteName = HongLanBaoShi;
       }
        // A single 0.2 s wait object is reused between rows. For example, five results finish
        // appearing after about one second.
        WaitForSeconds delta = new WaitForSeconds(0.2f);
        UIScrollView scrollView = _accessor.Parent.GetComponent<UIScrollView>();
        if (scrollView == null) 
        {
            // Without a UIScrollView on Parent, no rows are created at all.
            yield break;
        }
        for (int i = 0; i < obj.Count; i++)
        {
            GoldenHandTemplate temp = _accessor.InitTemplate();
            // When InitTemplate returns null, the row is skipped without waiting, so the next row
            // is tried at once.
            if (temp != null)
            {
                GUISFXHelper.PlaySFX(E_SfxType.chushou);
                temp.goldLabel.text = obj[i].getCoinNum.ToString();
                temp.gemLabel.text = obj[i].costCrystal.ToString();
                temp.IocnSprite.spriteName = iconSpriteName;
                // A crit rate above 1 shows the prefixed rate. A rate of 1 or less empties the
                // crit label.
                if (obj[i].critRate > 1)
                {
                    temp.critLabel.text = GUIHelper.ParseStringTable(1050477) + obj[i].critRate.ToString();
                }
                else 
                {
                    temp.critLabel.text = string.Empty;
                }

                // The grid is repositioned after each added row, and then the scroll view is
                // restricted vertically, so each new row is laid out before the 0.2 s pause.
                UIGrid grid = _accessor.Parent.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
                scrollView.KengDieRestrictVertical();
                yield return delta;
            }
            
        }
    }
  
}
