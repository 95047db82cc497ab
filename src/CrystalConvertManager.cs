/*
 * Runs the blue-to-red crystal conversion screen through a lazily created singleton. OnEnter
 * subscribes to two server-reply events and one UI request event, shows the UI and asks the server
 * for the conversion info. The info reply is cached and passed to the UI. A UI request compares
 * the cached cost with the player's blue crystal: a shortfall offers the pay screen, otherwise a
 * buy request carrying the cached attID is sent. The buy reply is shown as an error or passed to
 * the UI. OnExit removes the subscriptions, hides the UI and drops the cache, so each OnEnter
 * needs exactly one matching OnExit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrystalConvertManager : ICommonManager{

	/// <summary>
	/// Last info reply from the server; it is null before the first reply and after OnExit, and
	/// while it is null conversion requests are ignored.
	/// </summary>
	GCGetBlueBuyRedCrystalInfoRst _cacheBasicInfo ;

	private static CrystalConvertManager _instance =null;
	/// <summary>
	/// Not guarded against threads; the first call creates the instance and later calls reuse it.
	/// </summary>
	public static CrystalConvertManager Instance()
	{
		if(_instance==null)
		{
			_instance = new CrystalConvertManager();
		}
		return _instance;
	}

	#region ICommonManager implementation
	
	public void OnEnter ()
	{
		GlobalEvent.Instance ().OnCrystalConvertBasicInfoDelegate+= SetBasicInfo;
		GlobalEvent.Instance ().OnCrstalConvertBuyRstDelegate+= RequestMsgRst;
		GUIGlobalEventHandler.Instance ().OnCrystalConvertRequestDelegate+= RequestCrystal;
		ComponentSingleton<CrystalConvertUI>.Ins.Show ();
		// The request is sent after the handlers are attached, so the reply reaches SetBasicInfo.
		SendMsg ();
	}
	
	public void OnExit ()
	{
		GlobalEvent.Instance ().OnCrystalConvertBasicInfoDelegate-= SetBasicInfo ;
		GlobalEvent.Instance ().OnCrstalConvertBuyRstDelegate-= RequestMsgRst;
		GUIGlobalEventHandler.Instance ().OnCrystalConvertRequestDelegate-= RequestCrystal;
		ComponentSingleton<CrystalConvertUI>.Ins.Hide (true);
		ReleasetData ();
	}
	
	public void OnReset ()
	{
	}
	
	#endregion

	void ReleasetData()
	{
		_cacheBasicInfo = null;
	}

	void SendMsg()
	{
		NetworkProxy.SendCGGetBlueBuyRedCrystalInfoReq();
	}

	/// <summary>
	/// 兑换晶石
	/// </summary>
	void RequestCrystal()
	{
		if (null == _cacheBasicInfo)
		{
			return;
		}
		long num = Helper.GetResNumber (E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL);
		// Example: with a cost of 100 and 80 blue crystal held, the hint box is shown and no
		// request is sent.
		if( _cacheBasicInfo.costBlueCrystal > num )
		{
			string strContent = GUIHelper.ParseStringTable( 1050134, new object[0]);
			// Confirming the hint closes this screen through the singleton first, then opens the
			// pay UI.
			Action actionClose = delegate()
			{	
				Instance().OnExit();
				GamePayManager.Instance().ShowPayUI();
			};

			ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(strContent, GUIHelper.ParseStringTable(1050093, new object[0]), actionClose, GUIHelper.ParseStringTable(1050089, new object[0]), null);
			return;
		}
		// An attID of 0 sends nothing.
		if (_cacheBasicInfo != null && 0 != _cacheBasicInfo.attID)
		{
			NetworkProxy.SendCGBlueBuyRedCrystalReq( _cacheBasicInfo.attID);
		}
	}

    void SetBasicInfo (GCGetBlueBuyRedCrystalInfoRst info)
    {
        _cacheBasicInfo = info;
        // A null reply still clears the cache but is not passed to the UI.
        if (null != _cacheBasicInfo)
        {
            GUIGlobalEvent.Instance().SetCrystalConvertInfoToUI(info);
        }
    }

    void RequestMsgRst (GCBlueBuyRedCrystalRst msgRst)
	{				
		// Any code other than SUCCESS is shown through showOpMsg with its raw value and goes no
		// further; on success the reply is wrapped in a one-item list for the UI.
		BlueBuyRedCrystalErrorCode errorCode = (BlueBuyRedCrystalErrorCode)msgRst.errorCode;
		if(errorCode != BlueBuyRedCrystalErrorCode.BlueBuyRedCrystalErrorCode_SUCCESS)
		{
			Helper.showOpMsg( msgRst.errorCode);
			return;
		}
		GUIGlobalEvent.Instance().SetCrystalConvertRst(new List<GCBlueBuyRedCrystalRst> { msgRst});
	}
}
