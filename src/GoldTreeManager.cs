/*
 * Runs the gold tree screen. OnEnter hooks the info, buy-result and click events, shows the UI and
 * requests the tree info; OnExit unhooks them, hides the UI and drops the cache. A click is
 * ignored until the info has arrived. If IsEnoughCrystal fails for the cached cost item and
 * amount, the pay UI is offered; otherwise a buy request carrying the cached goldTreeID is sent. A
 * failed buy shows the server error and a successful one starts the UI animation.
 */
using System;
using UnityEngine;

public class GoldTreeManager : ICommonManager {

	/// <summary>
	/// Null until the info reply arrives and again after OnExit.
	/// </summary>
	GCMobileGetGoldTreeInfoRst _cacheData;

	private static GoldTreeManager _instance =null;

	public static GoldTreeManager Instance()
	{
		if(_instance==null)
		{
			_instance = new GoldTreeManager();
		}
		return _instance;
	}
	#region ICommonManager implementation
	
	public void OnEnter ()
	{
		GlobalEvent.Instance ().OnGoldTreeBasicInfoDelegate+= SetBasicInfo;
		GlobalEvent.Instance().OnGoldTreeBuyRstDelegate+= RequestMsgRst;
		GUIGlobalEventHandler.Instance ().OnGoldTreeClickEventDelegate+= RequestMsg;
		ComponentSingleton<GoldTreeUI>.Ins.Show ();
		SendMsg();
	}
	
	public void OnExit ()
	{
		GlobalEvent.Instance ().OnGoldTreeBasicInfoDelegate-= SetBasicInfo;
		GlobalEvent.Instance().OnGoldTreeBuyRstDelegate-= RequestMsgRst;
		GUIGlobalEventHandler.Instance ().OnGoldTreeClickEventDelegate-= RequestMsg;
		ComponentSingleton<GoldTreeUI>.Ins.Hide (true);
		ReleasetData ();
	}
	
	public void OnReset ()
	{
	}
	
	#endregion

	void ReleasetData()
	{
		_cacheData = null;
	}

	void SendMsg()
	{
		NetworkProxy.SendCGMobileGetGoldTreeInfoReq ();
	}

    void SetBasicInfo (GCMobileGetGoldTreeInfoRst obj)
    {
        _cacheData = obj;
        // The reply is passed to the UI even when it is null.
        GUIGlobalEvent.Instance().SetGoldTreeBasicInfoToUI(obj);
    }

    void RequestMsg ()
	{
		if (null == _cacheData)
		{
			return;
		}
		// Cost item IDs other than the two that are checked always count as affordable.
		if( !IsEnoughCrystal( _cacheData.costItemID, _cacheData.costItemNum))
		{
			string strContent = GUIHelper.ParseStringTable( 1050134, new object[0]);
			// Confirming the hint closes this screen before opening the pay UI.
			Action actionClose = delegate()
			{	
				Instance().OnExit();
                GamePayManager.Instance ().ShowPayUI ();
            };
			
			ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(strContent, GUIHelper.ParseStringTable(1050093, new object[0]), actionClose, GUIHelper.ParseStringTable(1050089, new object[0]), null);
			return;
		}

		if (_cacheData != null) 
		{
			NetworkProxy.SendCGMobileGoldTreeBuyReq( _cacheData.goldTreeID);	
		}
	}
	/// <summary>
	/// Compares the held amount of the matching crystal resource with count. Example: id 65529,
	/// count 50 and 40 red crystal held returns false.
	/// </summary>
	public bool IsEnoughCrystal(uint id , uint count)
	{
		if (id == 65534)
		{
			long num = Helper.GetResNumber (E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL);
			return num >= count;
		}
		else if (id == 65529)
		{
			long num = Helper.GetResNumber (E_ITEM_RES_SUBTYPE.RED_CRYSTAL);
			return num >= count;
		}

		return true;
	}

	void RequestMsgRst(GCMobileGoldTreeBuyRst serverRst)
	{
		
		GoldTreeBuyErrorCode errorCode = (GoldTreeBuyErrorCode) serverRst.errorCode;
		// Only a success starts the animation; the tree info is not requested again here.
		if(errorCode != GoldTreeBuyErrorCode.GoldTreeBuyErrorCode_SUCCESS)
		{
			Helper.showOpMsg( serverRst.errorCode);
		}
		else
		{
			GUIGlobalEvent.Instance().SetGoldTreeSuccessAnimaion();	
		}
	}
}
