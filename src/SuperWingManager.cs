/*
 * Runs the super wing (dress) feature: a lazily built singleton keeps the worn wing's stat
 * bonuses, a list of owned wings read from the bag, a 3D preview in the wing UI, and mall
 * purchases. init binds the server dress results, and each of those results updates
 * MyPlayerInfo.SuperWingID, reapplies the bonuses and rebuilds the wing list. OnEnter subscribes
 * the UI events and shows the UI. OnExit removes those subscriptions and hides it. The preview
 * comes in two steps: WaitCreateDisplay asks for an actor with a fixed ID, and OnPlayerInited
 * takes that actor from OnPlayerCreated and binds the current wing to it.
 */
using UnityEngine;
using System.Collections.Generic;
class SkillPageData
{
    public SkillInfo[] m_skillList;
    public SkillInfo[] m_equipedSkill;
    public int remainPoint;
}

public class SuperWingManager : ICommonManager
{
    private static SuperWingManager _instance;
    private string wingName;
    private GameObject m_Modle;
    private LocalPlayerUI LP;
    public List<SuperWingData> mWingList;
    private List<UIItem> mWingItems;
    /// <summary>
    /// One request object is reused by every purchase. HandlerBuyMallWingRequest overwrites its
    /// fields, and the confirm callback sends this same object at the moment OK is pressed.
    /// </summary>
    private CGMobileBuyMallGoodsReq BuyMallWingmsg = new CGMobileBuyMallGoodsReq();
    /// <summary>
    /// Builds the manager and runs init only when no instance exists, so init runs once per
    /// instance, and again only after ClearInstance.
    /// </summary>
    public static SuperWingManager Instance()
    {
        if (_instance == null)
        {
            _instance = new SuperWingManager();
            _instance.init();
        }
        return _instance;
    }

    // A new role starts from a fresh manager, whose init adds the role's worn super wing to its
    // new properties.
    public static void ClearInstance()
    {
        _instance = null;
    }
    private uint _currSuperWingID;
    /// <summary>
    /// The setter also pushes the ID into MyPlayerInfo and flags WingDevilManager. The getter
    /// returns only the local field, and the dress handlers below write MyPlayerInfo directly, so
    /// this value can lag behind MyPlayerInfo.SuperWingID.
    /// </summary>
    public uint m_CurrSuperWingID
    {
        get
        {
            return _currSuperWingID;
        }

        set
        {
            _currSuperWingID = value;
            MyPlayerInfo.Instance().SuperWingID = _currSuperWingID;
            WingDevilManager.Instance().wingIsChange = true;
        }
    }
    /// <summary>
    /// The list is reused and cleared rather than replaced, so outside holders of mWingList keep a
    /// valid reference.
    /// </summary>
    private void init()
    {
        if(mWingList == null)
        {
            mWingList = new List<SuperWingData>();
        }  
        else
        {
            mWingList.Clear();
        }
        if(mWingItems == null)
        {
            mWingItems = new List<UIItem>();
        }
        // These use = rather than +=, replacing whatever handlers GlobalEvent held, so only the
        // newest manager instance receives these server results.
        GlobalEvent.Instance().OnGCItemDressOnOffRst = GCItemDressOnOffRst;
        GlobalEvent.Instance().OnGCMobileDressChangeNtf = MobileDressChangeNtf;
        setaDressAttrValue();
    }
 
    /// <summary>
    /// Each += here must keep a matching -= in OnExit, or handlers pile up when the feature is
    /// entered again.
    /// </summary>
    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().OnSuperWingUIOpen += WaitCreateDisplay;
        GUIGlobalEventHandler.Instance().OnChangeSuperWingUIModle += ChangeSuperWingUIModle;
        GUIGlobalEventHandler.Instance().OnUpdateWingBagList += HandleUpdateWingBagList;
        GUIGlobalEventHandler.Instance().OnHandlerBuyMallWingRequest += HandlerBuyMallWingRequest;
        GUIGlobalEventHandler.Instance().OnHandleDressOnoff += HandleDressOnoff;
        GamePlayEvent.Instance().OnPlayerCreated += new GamePlayEvent.PlayerCreatedHandler(OnPlayerInited);
        showSuperWingUI();
    }

    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().OnSuperWingUIOpen -= WaitCreateDisplay;
        GUIGlobalEventHandler.Instance().OnChangeSuperWingUIModle -= ChangeSuperWingUIModle;
        GUIGlobalEventHandler.Instance().OnUpdateWingBagList -= HandleUpdateWingBagList;
        // Removing a freshly built delegate works because C# delegate equality compares target and
        // method.
        GamePlayEvent.Instance().OnPlayerCreated -= new GamePlayEvent.PlayerCreatedHandler(OnPlayerInited);
        GUIGlobalEventHandler.Instance().OnHandlerBuyMallWingRequest -= HandlerBuyMallWingRequest;
        GUIGlobalEventHandler.Instance().OnHandleDressOnoff -= HandleDressOnoff;
        hideSuperWingUI();
    }

    public void OnReset()
    {  }

    /// <summary>
    /// Clears the extend values of the DRESS and SCALE_DRESS items, then adds the worn wing's
    /// bonuses. Each slot reads the current value and writes the current value plus its own, so
    /// slots that map to the same client type add up. For example, if pro1 and pro2 both map to one
    /// type with scaled values 5 and 3, SCALE_DRESS for that type grows by 8.
    /// </summary>
    private void setaDressAttrValue()
    {
        PlayerProperty property = MyPlayerInfo.Instance().Property;

        //清空以前服务器传送过来的装扮数值
        property.getPropertyItem(E_PROPERTY_ITEM_TYPE.DRESS).clearExtend();
        property.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_DRESS).clearExtend();

        float val = 0;


        // When SuperWingID is 0 or has no config, nothing is added after the clearing above.
        DressConfig config = DressConfigManager.Instance().getDressConfig(MyPlayerInfo.Instance().SuperWingID);
        if (config != null)
        {
            // A type of 0 marks an empty slot, and the slot is skipped.
            if (config.pro1_type > 0)
            {
                // Config types are server-side, so each one is converted to the client type before
                // it indexes the properties.
                uint tmpType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.DRESS, (uint)(config.pro1_type));
                float fval = PropertyForShow.scaleProperty(config.pro1_value, E_PropertyScaleType.DRESS, tmpType);
                val = property.getProperty(E_PROPERTY_ITEM_TYPE.SCALE_DRESS, (E_PROPERTY)tmpType);
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_DRESS, (E_PROPERTY)tmpType, val + fval);

                float valdress = PropertyForShow.tuneProperty(config.pro1_value, E_PropertyScaleType.DRESS, tmpType);
                val = property.getProperty(E_PROPERTY_ITEM_TYPE.DRESS, (E_PROPERTY)tmpType);
                property.setProperty(E_PROPERTY_ITEM_TYPE.DRESS, (E_PROPERTY)tmpType, val + valdress, true);
            }

            if (config.pro2_type > 0)
            {
                uint tmpType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.DRESS, (uint)(config.pro2_type));
                float fval = PropertyForShow.scaleProperty(config.pro2_value, E_PropertyScaleType.DRESS, tmpType);
                val = property.getProperty(E_PROPERTY_ITEM_TYPE.SCALE_DRESS, (E_PROPERTY)tmpType);
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_DRESS, (E_PROPERTY)tmpType, val + fval);

                float valdress = PropertyForShow.tuneProperty(config.pro2_value, E_PropertyScaleType.DRESS, tmpType);
                val = property.getProperty(E_PROPERTY_ITEM_TYPE.DRESS, (E_PROPERTY)tmpType);
                property.setProperty(E_PROPERTY_ITEM_TYPE.DRESS, (E_PROPERTY)tmpType, val + valdress, true);
            }

            if (config.pro3_type > 0)
            {
                uint tmpType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.DRESS, (uint)(config.pro3_type));
                float fval = PropertyForShow.scaleProperty(config.pro3_value, E_PropertyScaleType.DRESS, tmpType);
                val = property.getProperty(E_PROPERTY_ITEM_TYPE.SCALE_DRESS, (E_PROPERTY)tmpType);
                property.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_DRESS, (E_PROPERTY)tmpType, val + fval);

                float valdress = PropertyForShow.tuneProperty(config.pro3_value, E_PropertyScaleType.DRESS, tmpType);
                val = property.getProperty(E_PROPERTY_ITEM_TYPE.DRESS, (E_PROPERTY)tmpType);
                property.setProperty(E_PROPERTY_ITEM_TYPE.DRESS, (E_PROPERTY)tmpType, val + valdress, true);
            }
        }


    }
    #region 界面部分
    private void showSuperWingUI()
    {
        ComponentSingleton<SuperWingUI>.Ins.Show();
    }
    private void hideSuperWingUI()
    {
        ComponentSingleton<SuperWingUI>.Ins.Hide(true);
    }
    /// <summary>
    /// Rebuilds both lists in the bag's order, so mWingItems[i] and mWingList[i] describe the same
    /// item. itemID is set to the config id, which is what IsForeverWingExit looks up.
    /// </summary>
    public void setWingsbagInfo(UIItem[] items)
    {
        mWingItems.Clear();
        mWingList.Clear();
        for (int i = 0; i < items.Length; i++)
        {
            SuperWingData mydata = new SuperWingData();
            mWingItems.Add(items[i]);
            mydata.index = items[i].Index;
            mydata.wingID = items[i].Cfg.id;
            mydata.EndLifeTime = items[i].EndLiftTime;
            mydata.itemMsgRef = items[i].itemMsgRef;
            // Timing starts only for a positive end time, so 0 or a negative value gives
            // isStarttimeing false.
            if (items[i].EndLiftTime > 0)
            {
                mydata.isStarttimeing = true;
            }
            else
            {
                mydata.isStarttimeing = false;
            }
            mydata.isUsed = items[i].IsAttach;
            mydata.itemID = mydata.wingID;
            mWingList.Add(mydata);
        }
    }
    #endregion
    #region 翅膀预览
    void WaitCreateDisplay()
    {
        WingConfig config = MyPlayerInfo.Instance().wingData.cfg;
        wingName = config != null ? config.model : null;
        // The same fixed ID is checked in OnPlayerInited, which is how that handler recognises
        // this preview actor among created actors.
        ActorHelper.CreateLocalPlayerUI(1234322, 1234322, new Vector3(0f, -10f, 0f), Quaternion.AngleAxis(180, Vector3.up));
    }
    /// <summary>
    /// Ignores every created actor except the preview. It keeps at most one preview model by
    /// destroying the previous one, and disables NavMeshAgent and CharacterController so the
    /// preview is not moved by navigation or movement code.
    /// </summary>
    void OnPlayerInited(Actor actor, bool bLocal)
    {
        if (actor == null) return;
        if (actor.ID != 1234322) return;
        WingConfig config = MyPlayerInfo.Instance().wingData.cfg;
        wingName = config != null ? config.model : null;
        GameObject temp = actor.gameObject;
        if (temp != null)
        {
            if (m_Modle != null)
            {
                Object.Destroy(m_Modle);
                m_Modle = null;
            }
            m_Modle = temp;
            NGUITools.SetLayer(temp, 8);

            UnityEngine.NavMeshAgent agent = temp.GetComponent<UnityEngine.NavMeshAgent>();
            if (agent != null)
            {
                agent.enabled = false;
            }
            UnityEngine.CharacterController controller = temp.GetComponent<UnityEngine.CharacterController>();
            if (controller != null)
            {
                controller.enabled = false;
             }
            // The LocalPlayerUI is added only when missing, and only then is its ActorCfg copied
            // from the local player.
            LP = temp.GetComponent<LocalPlayerUI>();
            if (LP == null)
            {
                LP = temp.AddComponent<LocalPlayerUI>();
                LP.ActorCfg = ActorManager.Instance().LocalPlayer.ActorCfg;
            }
            GUIGlobalEvent.Instance().AddSuperWingModle(temp);
            ChangeSuperWingUIModle(MyPlayerInfo.Instance().SuperWingID);
        }
    }
    /// <summary>
    /// Returns until a preview exists. Unbinding first replaces the wing instead of stacking a
    /// second one.
    /// </summary>
    void ChangeSuperWingUIModle(uint superwingid)
    {
        if (LP == null) return;
        ActorHelper.UnbindWing(LP);
        WingConfig config = MyPlayerInfo.Instance().wingData.cfg;
        ActorHelper.BindWing(LP, config, superwingid);
        // The layer is set again after binding because NGUITools.SetLayer walks the whole
        // hierarchy, which now includes the new wing objects.
        NGUITools.SetLayer(LP.gameObject, 8);
    }
    #endregion
    #region 时装
    private void GCItemDressOnOffRst(GCMobileDressOnoffRst msg)
    {
        // The returned item goes back into the given slot of the normal bag before the wing state
        // changes.
        BagManager.Instance().addItemToBag(BagType.Bag_Normal, msg.slot, msg.item);
        if (msg.isOn)
        {
            ItemConfig config = ItemConfigManager.Instance().GetItemConfigFromCSV(msg.item.itemType);
            // When the item is put on, its item config id becomes the wing ID. When it is taken
            // off, the wing ID is set to 0. Either way, the bonuses and list are rebuilt
            // afterward.
            MyPlayerInfo.Instance().SuperWingID = config.id;
            WingDevilManager.Instance().wingIsChange = true;
        }
        else
        {
            MyPlayerInfo.Instance().SuperWingID = 0;
            WingDevilManager.Instance().wingIsChange = true;
        }
        setaDressAttrValue();
        HandleUpdateWingBagList();
    }
    private void MobileDressChangeNtf(GCMobileDressChangeNtf msg)
    {
        // Shift binds tighter than &, so this tests bit 1 of itemFlags. For example, flags 2 gives
        // 1 and enters the branch, while flags 1 gives 0.
        if ((msg.item.itemFlags >> 1 & 0x1) == 1)
        {
            MyPlayerInfo.Instance().SuperWingID = (uint)0;
            ActorHelper.UnbindWing(ActorManager.ms_Instance.LocalPlayer);
            // Binding with ID 0 right after clearing shows the local player without the super
            // wing.
            ActorHelper.BindWing(ActorManager.ms_Instance.LocalPlayer, MyPlayerInfo.Instance().wingData.cfg, MyPlayerInfo.Instance().SuperWingID);
        }
        setaDressAttrValue();
        HandleUpdateWingBagList();
    }
    /// <summary>
    /// Returns true when any listed wing shares the purchase's subtype and has lifetime 0. It
    /// depends on mWingList being current, which is why the purchase handler refreshes the list
    /// first.
    /// </summary>
    bool IsForeverWingExit(uint purchaseWingID)
    {
        DressConfig purchaseconfig = DressConfigManager.Instance().getDressConfig(purchaseWingID);//接收的时装
        if (purchaseconfig == null)
        {
            return false;
        }
        DressConfig  oldconfig = null;
        foreach (SuperWingData wingData in mWingList)
        {
            oldconfig = DressConfigManager.Instance().getDressConfig(wingData.itemID);//身上已装备的时装
            if (purchaseconfig.subtype == oldconfig.subtype && oldconfig.lifetime == 0)//相同部位，如果有永久有效的，提示
            {
                return true;
            }
        }
        return false;
    }
    private void HandlerBuyMallWingRequest(uint goodsId, uint itemID, uint cost)
    {
        HandleUpdateWingBagList();
        BuyMallWingmsg.goodsId = goodsId;
        BuyMallWingmsg.goodsCount = 1;
        BuyMallWingmsg.itemId = itemID;
        BuyMallWingmsg.totalCost = cost;
        BuyMallWingmsg.autoBuyGoods = false;
        // With a permanent wing of the same subtype owned, the request is sent only after the
        // player confirms, and the dialog's OK text is replaced. Otherwise it is sent at once.
        if (IsForeverWingExit(itemID))
        {
            Helper.ShowOpMsgWithOkAndCancel(1041111, () => { HandlerBuyMallGoodsReqMessage(BuyMallWingmsg); }, null);
            ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050859));
        }
        else
        {
            NetworkProxy.SendMsg(BuyMallWingmsg);
        }
    }
    void HandlerBuyMallGoodsReqMessage(CGMobileBuyMallGoodsReq msg)
    {
        NetworkProxy.SendMsg(msg);
    }
    /// <summary>
    /// The array sent to the UI is a copy, so later rebuilds of mWingList do not change what the UI
    /// already holds.
    /// </summary>
    private void HandleUpdateWingBagList()
    {
        UIItem[] items = BagManager.Instance().getWingItemSArrag();
        setWingsbagInfo(items);
        if (ComponentSingleton<SuperWingUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().HandleUpdateWingBagList(mWingList.ToArray());
        }
    }
    private void HandleDressOnoff(bool attach, int slot, int  region)
    {
        CGMobileDressOnoffReq req = new CGMobileDressOnoffReq();
        req.region = region;
        // The cast keeps only the low 8 bits, so a slot of 300 would be sent as 44.
        req.slot = (byte)slot;
        req.isOn = attach;
        NetworkProxy.SendMsg(req);
    }
    #endregion
}
