/*
 * Runs a login-reward screen covering DAYS days. OnEnter subscribes UI actions and requests the
 * gift status. Each status reply is merged into the job's reward configs and handed to
 * TotalLoginUI. The constructor's subscriptions last for the singleton's life, so Info is
 * refreshed from every status reply even while the screen is closed, and a successful claim
 * triggers a new status request. A claim is first checked against the free bag slots. Show3dModel
 * builds preview RoleDisplay models that stay tracked until CloseUI clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TotalLoginManager : ICommonManager
{
    /// <summary>
    /// Days 1 to DAYS are looked up by index in revStatus, so revStatus needs at least DAYS + 1
    /// entries.
    /// </summary>
    public const int DAYS = 14;

    private static TotalLoginManager _instance;

    private LoginSevenDaysGiftStruct _info;

    private List<RoleDisplay> roleDisplayS;
    /// <summary>
    /// While the screen is open, a status reply reaches two handlers: OnTotalLoginInfoPlus, which
    /// is always subscribed, and OnTotalLoginInfo, which is subscribed only between OnEnter and
    /// OnExit.
    /// </summary>
    public TotalLoginManager()
    {
        GUIGlobalEventHandler.Instance().OnRequestReturnRoleUIDelegate += SetSwitchRole;
        GlobalEvent.Instance().OnRequestTotalLoginGiftRstDelegate += OnRequestRewardRst;
        GlobalEvent.Instance().OnTotalLoginGiftInfoDelegate += OnTotalLoginInfoPlus;
    }

    public static TotalLoginManager Instance()
    {
        if (_instance == null)
        {
            _instance = new TotalLoginManager();
        }
        return _instance;
    }

    /// <summary>
    /// Must be paired with OnExit. The status request sent here is answered through both status
    /// handlers.
    /// </summary>
    public void OnEnter()
    {
        GlobalEvent.Instance().OnTotalLoginGiftInfoDelegate += OnTotalLoginInfo;
        GUIGlobalEventHandler.Instance().OnCloseTotalLoginUIDelegate += CloseUI;
        GUIGlobalEventHandler.Instance().OnRequestTotalLoginGiftDelegate += RequestReward;
        GUIGlobalEventHandler.Instance().OnShowTottalLoginModelDelegate += Show3dModel;

        SendMsg();
    }

    /// <summary>
    /// Destroys the camera controllers and preview models before OnExit hides the UI.
    /// </summary>
    private void CloseUI()
    {
        UIModleRoot.Ins.DestroyAllCameraCtrs();
        if (roleDisplayS != null)
        {
            for (int i = 0; i < roleDisplayS.Count; i++)
            {
                roleDisplayS[i].Clear();
            }
            roleDisplayS.Clear();
        }


        OnExit();
    }

    public LoginSevenDaysGiftStruct Info
    {
        get { return _info; }

        // Every assignment also pushes the value to the UI.
        private set
        {
            _info = value;
            GUIGlobalEvent.Instance().SetTotalLoginDeliverDataToUI(_info);
        }
    }

    public void OnExit()
    {
        GlobalEvent.Instance().OnTotalLoginGiftInfoDelegate -= OnTotalLoginInfo;
        GUIGlobalEventHandler.Instance().OnCloseTotalLoginUIDelegate -= CloseUI;
        GUIGlobalEventHandler.Instance().OnRequestTotalLoginGiftDelegate -= RequestReward;
        GUIGlobalEventHandler.Instance().OnShowTottalLoginModelDelegate -= Show3dModel;

        ComponentSingleton<TotalLoginUI>.Ins.Hide(true);
    }

    private void SendMsg()
    {
        NetworkProxy.SendCGGetLoginSevenGiftStatusReq();
    }

    public void OnReset()
    {
       
    }

    private void OnRequestRewardRst(ELoginSevenDaysRst rst)
    {
        // After a successful claim the status is requested again, so the UI redraws. Other results
        // are ignored here.
        if (rst == ELoginSevenDaysRst.E_LoginSevenDays_OK)
        {
            NetworkProxy.SendCGGetLoginSevenGiftStatusReq();
        }
    }

    private void OnTotalLoginInfoPlus(LoginSevenDaysGiftStruct info)
    {
        Info = info;
    }

    /// <summary>
    /// Opens the UI if needed, then sets stateType on the config entries that GetData returned for
    /// the player's job.
    /// </summary>
    private void OnTotalLoginInfo(LoginSevenDaysGiftStruct info)
    {
        if (!ComponentSingleton<TotalLoginUI>.Ins.IsShow)
        {
            ComponentSingleton<TotalLoginUI>.Ins.Show();
        }

        int jobType = MyPlayerInfo.Instance().JobType;

        List<TotalLoginConfig> config = TotalLoginConfigManager.Instance().GetData((E_JOB_TYPE)jobType);

        if (config == null)
        {
            return;
        }

        // Sorts the list in place by TotalDay. Days that have no config entry receive no state.
        config.Sort((a, b) => { return a.TotalDay.CompareTo(b.TotalDay); });

        for (int i = 1; i <= DAYS; ++i)
        {
            // Example: for i = 3, the entry with TotalDay 3 takes its state from revStatus[3].
            TotalLoginConfig c = config.Find((x) => { return x.TotalDay == i; });
            if (c != null)
            {
                // Status values outside these three cases leave stateType as it was.
                switch ((CurSevenDaysGiftStatus)info.revStatus[i])
                {
                    case CurSevenDaysGiftStatus.Already_Rev_SevenDaysGift:
                        c.stateType = TotalLoginConfig.ETpye.Geted;
                        break;

                    case CurSevenDaysGiftStatus.Can_Rev_SevenDaysGift:
                        c.stateType = TotalLoginConfig.ETpye.WaitGet;
                        break;

                    case CurSevenDaysGiftStatus.No_Rev_SevenDaysGift:
                        c.stateType = TotalLoginConfig.ETpye.CanotGet;
                        break;
                }
            }
        }

        GUIGlobalEvent.Instance().SetTotalLoginInfo(config, info.loginNum);
    }

    private void RequestReward(uint id)
    {
        //检测背包是否可以领取
        int emptySlot = BagManager.Instance().getAllEmptySlot();

        TotalLoginConfig config = TotalLoginConfigManager.Instance().GetData(id);
        if (config == null)
        {
            return;
        }

        int total = 0;

        // Each nonzero item id needs one bag slot, so total ranges from 0 to 5.
        if (config.Item1ID != 0)
        {
            ++total;
        }
        if (config.Item2ID != 0)
        {
            ++total;
        }
        if (config.Item3ID != 0)
        {
            ++total;
        }
        if (config.Item4ID != 0)
        {
            ++total;
        }
        if (config.Item5ID != 0)
        {
            ++total;
        }

        // Example: 3 items with 2 free slots shows the hint and sends no request. Confirming the
        // hint closes this screen and opens the bag.
        if (total > emptySlot)
        {
            GUIHelper.CreateCleanBagHint(total, () => { CloseUI(); Helper.QuickOpenMenu(E_COMMON_UI.BAG); }, null);
            return;
        }

        NetworkProxy.SendCGGetLoginSevenGiftReq(id);
    }

    private void SetSwitchRole()
    {
        // Resets the cached reward configs when a role switch is requested.
        TotalLoginConfigManager.Instance().ResetData();
    }

    private  void Show3dModel(int index)
    {
        // Index 0 builds preview equipment for job types 0 to 3: five fixed items at level 7, with
        // the three remaining slots null. Index 6 and all other values do nothing.
        if (index == 0)
        {
            RemotePlayerInfo a = new RemotePlayerInfo();
            MyPlayerInfo player = MyPlayerInfo.Instance();
            if (player.JobType == 0)
            {
                ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[] {
                                new ItemInMsg_CSharp{  itemType=9921,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9922,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9923,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9924,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9925,   itemLev=7  },
                                null,
                                null,
                                null
                            };

                a.playerEquip = items;
                a.playerRoleJob = (uint)player.JobType;
            }
            else if (player.JobType == 2)
            {
                ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[] {
                                new ItemInMsg_CSharp{  itemType=9821,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9822,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9823,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9824,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9825,   itemLev=7  },
                                null,
                                null,
                                null
                            };
                a.playerEquip = items;
                a.playerRoleJob = (uint)player.JobType;
            }
            else if (player.JobType == 1)
            {
                ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[] {
                                new ItemInMsg_CSharp{  itemType=9721,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9722,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9723,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9724,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9725,   itemLev=7  },
                                null,
                                null,
                                null
                            };
                a.playerEquip = items;
                a.playerRoleJob = (uint)player.JobType;
            }
            else if (player.JobType == 3)
            {
                ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[] {
                                new ItemInMsg_CSharp{  itemType=9621,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9622,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9623,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9624,   itemLev=7  },
                                new ItemInMsg_CSharp{  itemType=9625,   itemLev=7  },
                                null,
                                null,
                                null
                            };
                a.playerEquip = items;
                a.playerRoleJob = (uint)player.JobType;
            }
            SetFightInfo(index, a);
        }
        else if (index == 6)
        {
        }
    }

    /// <summary>
    /// Copies slots 0 to 4 into the display config. The index is used as the actor id.
    /// </summary>
    private void SetFightInfo(int index, RemotePlayerInfo info)
    {

        RoleDisplay roleDisplay = new RoleDisplay();
        RoleDisplayConfig roleDipalyConfig = new RoleDisplayConfig();
        ItemInMsg_CSharp tmpItem = info.playerEquip[0];
        roleDipalyConfig.weaponID = tmpItem.itemType;
        roleDipalyConfig.weaponLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[1];
        roleDipalyConfig.headID = tmpItem.itemType;
        roleDipalyConfig.headLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[2];
        roleDipalyConfig.clothID = tmpItem.itemType;
        roleDipalyConfig.clothLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[3];
        roleDipalyConfig.glovesID = tmpItem.itemType;
        roleDipalyConfig.glovesLevel = tmpItem.itemLev;

        tmpItem = info.playerEquip[4];
        roleDipalyConfig.shoesID = tmpItem.itemType;
        roleDipalyConfig.shoesLevel = tmpItem.itemLev;

        roleDipalyConfig.wingID = info.wingType;

        // When index is 2, the wing is replaced by a fixed id for warrior, archer and magician.
        // Other jobs keep wingType.
        if (index == 2)
        {
            E_JOB_TYPE type = (E_JOB_TYPE)MyPlayerInfo.Instance().JobType;
            switch (type)
            {
                case E_JOB_TYPE.WARRIOR:
                    roleDipalyConfig.wingID = 21;
                    break;
                case E_JOB_TYPE.ARCHER:
                    roleDipalyConfig.wingID = 141;
                    break;
                case E_JOB_TYPE.MAGICIAN:
                    roleDipalyConfig.wingID = 81;
                    break;
                default: break;
            }
        }
        // The actor is created with the job plus 1, as in the friend view. The model is kept so
        // CloseUI can clear it.
        roleDisplay.CreateActor((int)info.playerRoleJob + 1, (ulong)index, roleDipalyConfig, RoleUI.DisplayType.TotalLogin);
        if (roleDisplayS == null) roleDisplayS = new List<RoleDisplay>();
        roleDisplayS.Add(roleDisplay);
    }
}
