/*
 * Drives a seven-board ranking screen with Force, Level, Union, Wing, Pet, Artifact and Gold
 * boards. InitMenuProc subscribes the handlers to GUIGlobalEvent, and DestroyMenuProc removes
 * them. Each refresh handler stores the incoming rows in a per-board cache, picks the first row as
 * the selection and rebuilds a wrap content. That wrap content's fill callback reads the cache by
 * index and records the pooled row component. Clicking a row goes to LookForPlayerInfo or
 * LookForPetInfo, which fill the target panel, move the row highlight and either show a cached 3D
 * model or ask GUIGlobalEventHandler for one. That model arrives later through ShowPlayerModel.
 * SelectToggle switches boards and requests data, and CloseOnClick clears the caches and resets
 * the selection state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// UI logic for the ranking menu. Its state is the per-board row caches, the pooled row components,
/// the per-board selected ids and a role-id keyed model cache, all shared by the event handlers
/// below.
/// </summary>
public class ForceRankUI : UILogicBase<ForceRankUI>
{
    private const int defaultForceIndex = 0;
    private const int defaultLevelIndex = 0;
    private const int defaultUnionIndex = 0;
    public ForceRankUI() {}
    /// <summary>
    /// Chooses what the right-hand area shows. Equip shows EquipRoot, while Model shows ModelRoot
    /// and TitleRoot. SwitchRoleInfoOnClick flips between the two.
    /// </summary>
    private enum ShowType
    {
        Equip = 0, Model = 1
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Taken from uiCtrlObj in InitMenuProc. Most methods dereference it without a null check, so
    /// they rely on InitMenuProc having run first.
    /// </summary>
    private ForceRankAccessor _accessor;
    /// <summary>
    /// Last VIP list received. Rows pick it up when first tracked, and RefreshPlayerVipInfo pushes
    /// it to rows already tracked.
    /// </summary>
    private List<RoleVipLvData> _playerVipInfo;
    /// <summary>
    /// The Force, Level and Union caches are filled element by element from the last non-empty
    /// list. A wrap-content index is used directly as an index into them.
    /// </summary>
    private List<FightingRankListItem> _forceRanksCache = new List<FightingRankListItem>();
    private List<LevelRankListItem> _levelRanksCache = new List<LevelRankListItem>();
    private List<UnionRankListItem> _unionRanksCache = new List<UnionRankListItem>();
    /// <summary>
    /// Rows for the Wing, Pet, Artifact and Gold boards. Unlike the three caches above,
    /// RefreshNewRanks stores the list passed by the event itself here, not a copy.
    /// </summary>
    private Dictionary<ForceRankManager.EType,List<NewRankListItemStruct>> _newRanksCacheDic = new Dictionary<ForceRankManager.EType, List<NewRankListItemStruct>>();
    /// <summary>
    /// Row components seen by the fill callbacks, grouped by board, so selection and VIP changes
    /// can be broadcast to every visible row.
    /// </summary>
    private Dictionary<ForceRankManager.EType,List<ForceRankItem>> _newRanksMonosDic = new Dictionary<ForceRankManager.EType, List<ForceRankItem>>();
    /// <summary>
    /// Stays null until ShowPlayerModel receives the first model. Entries are keyed by role id, and
    /// a later model for the same id replaces the earlier one.
    /// </summary>
    private Dictionary<ulong, GameObject> _modelCache;
    private List<ForceRankItem> _forceRankMonos = new List<ForceRankItem>();
    private List<ForceRankItem> _levelRankMonos = new List<ForceRankItem>();
    private List<ForceRankItem> _unionRankMonos = new List<ForceRankItem>();
    /// <summary>
    /// Selected role id per new board. It is set to the first row on each refresh and updated by
    /// row clicks.
    /// </summary>
    private Dictionary<ForceRankManager.EType, ulong> _nowNewSelectRoleIdDic = new Dictionary<ForceRankManager.EType, ulong>();
    private ulong _nowForceSelectRoleId;
    private ulong _nowLevelSelectRoleId;
    private ulong _nowUnionSelectId;
    /// <summary>
    /// Pet rows are matched on the pair of owner role id and pet id (id2), so this holds the pet
    /// half of the Pet board's selection.
    /// </summary>
    private uint _nowPetSelectId = 0;

    private ShowType _showType = ShowType.Model;
    private ForceRankManager.EType _selectType = ForceRankManager.EType.Force;
    /// <summary>
    /// Last row transform clicked. A second click on the same transform opens the chat option menu
    /// instead of only re-selecting.
    /// </summary>
    private Transform _selectTsf;
    /// <summary>
    /// Local position passed for the rank model in both model view paths of ShowPlayerModel.
    /// </summary>
    private Vector3 modelPos = new Vector3(0f, -1.9f, 13.5f);
    /// <summary>
    /// Line-effect transforms enabled by RefreshPlayerEquipment, kept so ShowActiveLines can toggle
    /// them together.
    /// </summary>
    private List<Transform> _lines = new List<Transform>();

    private ChatOption m_chatOption = null;
    /// <summary>
    /// Every += here has a matching -= in DestroyMenuProc. Without it, handlers would keep firing
    /// into this instance after the menu is destroyed. InitUI runs last because it needs _accessor.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if(_accessor == null)
        {
            _accessor = uiCtrlObj.GetComponent<ForceRankAccessor>();
        }
        GUIGlobalEvent.Instance().OnRefreshFightingRanksDelegate += RefreshForceRanks;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += RefreshPlayerVipInfo;
        GUIGlobalEvent.Instance().OnRefreshLevelRankDelegate += RefreshLevelRanks;
        GUIGlobalEvent.Instance().OnCreateRoleModle += ShowPlayerModel;
        GUIGlobalEvent.Instance().OnShowSelfInfoDelegate += SetSelfRank;
        GUIGlobalEvent.Instance().OnRefreshPlayerEquipDelegate += RefreshPlayerEquipment;
        GUIGlobalEvent.Instance().OnRefreshArtifactDelegate += RefreshArtifact;
        GUIGlobalEvent.Instance().OnRefreshUnionRankDelegate += RefreshUnionRank;
        GUIGlobalEvent.Instance().OnShowSelfUnionDelegate += SetUnionRank;
        GUIGlobalEvent.Instance().OnRefreshNewRankDelegate += RefreshNewRanks;
        GUIGlobalEvent.Instance().OnRankToggleRefreshDelegate += OnRankToggleRefresh;
        InitUI();
    }
    //刷新新榜
    private void RefreshNewRanks(int type , List<NewRankListItemStruct> items)
    {
        // An empty or null list is ignored, so the previous cache and selection for that board
        // stay in place.
        if(items == null || _accessor == null || items.Count == 0) return;
        // The event's integer maps to a board: 3 Wing, 4 Pet, 5 Artifact and 6 Gold. Any other
        // value falls back to Wing.
        ForceRankManager.EType rankTypeTmp = ForceRankManager.EType.Wing;
        if(type == 3) rankTypeTmp = ForceRankManager.EType.Wing;
        else if(type == 4)
        {
            rankTypeTmp = ForceRankManager.EType.Pet;
            // The Pet board's selection defaults to the first row's pet, paired with the role id
            // set below.
            _nowPetSelectId = items[0].id2;
        }
        else if(type == 5) rankTypeTmp = ForceRankManager.EType.Artifact;
        else if(type == 6) rankTypeTmp = ForceRankManager.EType.Gold;
        // Replaces the whole board's rows. Indexer assignment would also add a missing key, so the
        // ContainsKey branch only separates the two cases.
        if(_newRanksCacheDic.ContainsKey(rankTypeTmp))
        {
             _newRanksCacheDic[rankTypeTmp] = items;
        }
        else
        {
            _newRanksCacheDic.Add(rankTypeTmp,items);
        }
        // Each refresh resets this board's selection to the top row.
        _nowNewSelectRoleIdDic[rankTypeTmp] = items[0].id;
        if(rankTypeTmp == ForceRankManager.EType.Wing)
        {
            // The first argument is capped at 10, so a 37-row list passes 10 and 37, and a 4-row
            // list passes 4 and 4. Pet uses Template2, and the other new boards share Template
            // with the older boards.
            _accessor.WingWrapContent.Create(items.Count >= 10 ? 10 : items.Count, items.Count, _accessor.Template, SetWingItemInfo);
        }
        else if(rankTypeTmp == ForceRankManager.EType.Pet)
        {
            _accessor.PetWrapContent.Create(items.Count >= 10 ? 10 : items.Count, items.Count, _accessor.Template2, SetPetItemInfo);
        }
        else if(rankTypeTmp == ForceRankManager.EType.Artifact)
        {
            _accessor.ArtifactWrapContent.Create(items.Count >= 10 ? 10 : items.Count, items.Count, _accessor.Template, SetArtifactItemInfo);
        }
        else if(rankTypeTmp == ForceRankManager.EType.Gold)
        {
            _accessor.GoldWrapContent.Create(items.Count >= 10 ? 10 : items.Count, items.Count, _accessor.Template, SetGoldItemInfo);
        }
    }
    //金币
    private void SetGoldItemInfo(Transform t, int index)
    {
        SetNewItemInfo(t , index , ForceRankManager.EType.Gold);
    }
    //神器
    private void SetArtifactItemInfo(Transform t, int index)
    {
        SetNewItemInfo(t , index , ForceRankManager.EType.Artifact);
    }
    //宠物
    private void SetPetItemInfo(Transform t, int index)
    {
        SetNewItemInfo(t , index , ForceRankManager.EType.Pet);
    }
    //翅膀
    private void SetWingItemInfo(Transform t, int index)
    {
        SetNewItemInfo(t , index , ForceRankManager.EType.Wing);
    }
    //刷新新榜单元素
    private void SetNewItemInfo(Transform t, int index , ForceRankManager.EType type)
    {
        // Fills one pooled row from the board's cache at the wrap-content index. It also records
        // the row so later selection and VIP broadcasts reach it.
        List<NewRankListItemStruct> newCache = null;
        if(_newRanksCacheDic.ContainsKey(type))
        {
            newCache = _newRanksCacheDic[type];
        }
        // With no cached rows for the board, the pooled row is left as it was.
        if(newCache == null) return;
        ForceRankItem rankItem = t.GetComponent<ForceRankItem>();
        if(rankItem != null && newCache[index] != null)
        {
            string forceStr = newCache[index].rankValue.ToString();
            string nameStr = newCache[index].name;
            string levelStr = string.Format("Lv {0}", newCache[index].level);
            uint petId = 0;
            // The rank-value icon beside the value label is hidden on the Wing and Gold boards and
            // shown on the others.
            GUIHelper.ShowActive(rankItem.ForceIcoBGSprite.transform , (type!=ForceRankManager.EType.Wing && type!=ForceRankManager.EType.Gold));
            if(type == ForceRankManager.EType.Wing)
            {
                // Wing rankValue packs two numbers: 1207 gives grade 12 and star 7. They fill the
                // two placeholders of string table entry 1050970.
                uint grade = newCache[index].rankValue / 100;
                uint star = newCache[index].rankValue % 100;
                forceStr = string.Format(GUIHelper.ParseStringTable(1050970 , new object[] {}) , grade , star);
            }
            else if(type == ForceRankManager.EType.Gold)
            {
                // The Gold value column is formatted by FormatCoinStr instead of plain ToString.
                forceStr = GUIHelper.FormatCoinStr(newCache[index].rankValue);
            }
            else if(type == ForceRankManager.EType.Pet)
            {
                // On the Pet board, the name column shows the pet's config name plus " +N" when
                // otherValue is positive; otherValue 3 gives "name +3". The level column shows the
                // owner's name instead of a level.
                PetConfig cfg = PetConfigManager.Instance().GetPetConfig(newCache[index].id2);
                nameStr = string.Format("{0}{1}" , cfg.name , newCache[index].otherValue>0 ? " +"+newCache[index].otherValue.ToString() : string.Empty);
                levelStr = newCache[index].name;
                petId = newCache[index].id2;
            }
            rankItem.NameLabel.text = nameStr;
            rankItem.ForceLabel.text = forceStr;
            rankItem.LvLabel.text = levelStr;
            // Pet rows get LookForPetInfo as their click handler along with the pet id. Every
            // other board routes clicks to LookForPlayerInfo.
            if(type == ForceRankManager.EType.Pet)
            {
                rankItem.SetInfo(newCache[index].id , newCache[index].name , newCache[index].rank , type , LookForPetInfo,petId);
            }
            else
            {
                rankItem.SetInfo(newCache[index].id , newCache[index].name , newCache[index].rank , type , LookForPlayerInfo);
            }
            rankItem.SetIndexAndRank(index , newCache[index].rank);
            // The current pet selection id is passed for every board, not only Pet.
            if(_nowNewSelectRoleIdDic.ContainsKey(type))
            {
                rankItem.SetSelect(_nowNewSelectRoleIdDic[type] , _nowPetSelectId);
            }
            //VIP 信息
            rankItem.SetPlayerVipInfo(_playerVipInfo);
            List<ForceRankItem> rankItems = null;
            if(_newRanksMonosDic.ContainsKey(type))
            {
                rankItems = _newRanksMonosDic[type];
            }
            else
            {
                rankItems = new List<ForceRankItem>();
                _newRanksMonosDic.Add(type,rankItems);
            }
            // Wrap content reuses pooled rows, so Contains keeps each component listed once. The
            // list grows only to the number of pooled instances.
            if(!rankItems.Contains(rankItem))
            {
                if(_playerVipInfo != null)rankItem.SetPlayerVipInfo(_playerVipInfo);
                rankItems.Add(rankItem);
            }
        }
    }

    /// <summary>
    /// Removes exactly the eleven handlers added in InitMenuProc before the base teardown.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshFightingRanksDelegate -= RefreshForceRanks;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= RefreshPlayerVipInfo;
        GUIGlobalEvent.Instance().OnRefreshLevelRankDelegate -= RefreshLevelRanks;
        GUIGlobalEvent.Instance().OnCreateRoleModle -= ShowPlayerModel;
        GUIGlobalEvent.Instance().OnShowSelfInfoDelegate -= SetSelfRank;
        GUIGlobalEvent.Instance().OnRefreshPlayerEquipDelegate -= RefreshPlayerEquipment;
        GUIGlobalEvent.Instance().OnRefreshArtifactDelegate -= RefreshArtifact;
        GUIGlobalEvent.Instance().OnRefreshUnionRankDelegate -= RefreshUnionRank;
        GUIGlobalEvent.Instance().OnShowSelfUnionDelegate -= SetUnionRank;
        GUIGlobalEvent.Instance().OnRefreshNewRankDelegate -= RefreshNewRanks;
        GUIGlobalEvent.Instance().OnRankToggleRefreshDelegate -= OnRankToggleRefresh;
        base.DestroyMenuProc();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuForceRank;
        }
    }

    /// <summary>
    /// The templates are hidden because wrap content only uses them as prototypes. The self row
    /// starts from MyPlayerInfo, the current ShowType is applied, and each toggle is wired to
    /// SelectToggle.
    /// </summary>
    private void InitUI()
    {
        if (_accessor != null)
        {
            GUIHelper.ShowActive(_accessor.Template.transform, false);
            GUIHelper.ShowActive(_accessor.Template2.transform, false);
        }
        

        MyPlayerInfo my = MyPlayerInfo.Instance();
        if (null != my)
        {
            _accessor.SelfNameLabel.text = my.Name;
            _accessor.SelfForceLabel.text = my.ServerPower.ToString();
            _accessor.LevelLabel.text = "Lv " + MyPlayerInfo.Instance().Level.ToString();
        }

        SetShowType(_showType);
        if (_accessor != null)
        {
            for (int i = 0; i < _accessor.toggles.Count; i++)
            {
                _accessor.toggles[i].callback = SelectToggle;
            }
        }
        
    }

    /// <summary>
    /// Re-applies the state of a board after a toggle. It replays the stored selection through
    /// LookForPlayerInfo or LookForPetInfo with a null transform, so no menu opens and _selectTsf
    /// is untouched. It then re-highlights the row, swaps the three header sprites and sets union
    /// bill visibility.
    /// </summary>
    private void OnRankToggleRefresh(ForceRankManager.EType type)
    {
        switch (type)
        {
            case ForceRankManager.EType.Force:
                if (_forceRanksCache != null)
                {
                    // Replaying the selected row refreshes the target panel and shows that role's
                    // cached model or requests it.
                    var rank = _forceRanksCache.Find(x => x.roleId == _nowForceSelectRoleId);
                    if (rank != null)
                    {
                        LookForPlayerInfo(rank.roleId, rank.roleName, rank.roleRank, ForceRankManager.EType.Force, null);
                    }
                }

                // Only the row currently bound to the selected id is re-highlighted; rows showing
                // other roles keep their earlier state.
                if (_forceRankMonos != null)
                {
                    var rank = _forceRankMonos.Find(x => x.RoleId == _nowForceSelectRoleId);
                    if (rank != null)
                    {
                        rank.SetSelect(_nowForceSelectRoleId, 0);
                    }
                }

                // The Force and Level boards share the same three header sprites.
                _accessor.TagSprite[0].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[0].spriteName = "dengji";
                _accessor.TagSprite[1].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[1].spriteName = "zhandouli";
                _accessor.TagSprite[2].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[2].spriteName = "xingming";
                _accessor.TagSprite[0].MakePixelPerfect();
                _accessor.TagSprite[1].MakePixelPerfect();
                _accessor.TagSprite[2].MakePixelPerfect();

                SetUnionBillGoActive(false);
                break;
            case ForceRankManager.EType.Level:
                if (_levelRanksCache != null)
                {
                    var rank = _levelRanksCache.Find(x => x.roleId == _nowLevelSelectRoleId);
                    if (rank != null)
                    {
                        LookForPlayerInfo(rank.roleId, rank.roleName, rank.roleRank, ForceRankManager.EType.Level, null);
                    }
                }

                if (_levelRankMonos != null)
                {
                    var rank = _levelRankMonos.Find(x => x.RoleId == _nowLevelSelectRoleId);
                    if (rank != null)
                    {
                        rank.SetSelect(_nowLevelSelectRoleId, 0);
                    }
                }

                _accessor.TagSprite[0].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[0].spriteName = "dengji";
                _accessor.TagSprite[1].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[1].spriteName = "zhandouli";
                _accessor.TagSprite[2].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[2].spriteName = "xingming";
                _accessor.TagSprite[0].MakePixelPerfect();
                _accessor.TagSprite[1].MakePixelPerfect();
                _accessor.TagSprite[2].MakePixelPerfect();

                SetUnionBillGoActive(false);
                break;
            case ForceRankManager.EType.Union:
                // The Union board has no player model, so every cached model is moved out of view.
                if (_modelCache != null)
                {
                    foreach (KeyValuePair<ulong, GameObject> kvp in _modelCache)
                    {
                        SetModelActive(kvp.Value, false);
                    }
                }

                // Union headers use the member-count and total-force sprites in the first two
                // columns.
                _accessor.TagSprite[0].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[0].spriteName = "renshu";
                _accessor.TagSprite[1].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[1].spriteName = "zongzhandouli";
                _accessor.TagSprite[2].atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                _accessor.TagSprite[2].spriteName = "xingming";
                _accessor.TagSprite[0].MakePixelPerfect();
                _accessor.TagSprite[1].MakePixelPerfect();
                _accessor.TagSprite[2].MakePixelPerfect();
                SetUnionBillGoActive(true);
                break;
            case ForceRankManager.EType.Wing:
            case ForceRankManager.EType.Pet:
            case ForceRankManager.EType.Artifact:
            case ForceRankManager.EType.Gold:
                // Shared path for the four new boards. Selection falls back to id 0 when nothing
                // is recorded, which matches no row.
                List<NewRankListItemStruct> newCache = null;
                if(_newRanksCacheDic.ContainsKey(type))
                {
                    newCache = _newRanksCacheDic[type];
                }
                ulong nowSelectRoleId = 0;
                if (_nowNewSelectRoleIdDic.ContainsKey(type))
                {
                    nowSelectRoleId = _nowNewSelectRoleIdDic[type];
                }
                if (newCache != null)
                {
                    var rank = null as NewRankListItemStruct;
                    if(type == ForceRankManager.EType.Pet)
                    {
                         // A Pet row counts as selected only when both the owner id and the pet id
                         // match.
                         rank = newCache.Find(x => x.id == nowSelectRoleId&&x.id2 == _nowPetSelectId);
                        if(rank != null)
                        {
                            LookForPetInfo(rank.id, rank.name, rank.rank, type , null);
                        }
                    }
                    else
                    {
                        rank = newCache.Find(x => x.id == nowSelectRoleId);
                        if(rank != null)
                        {
                            LookForPlayerInfo(rank.id, rank.name, rank.rank, type , null);
                        }
                    }
                   
                }
                if(_newRanksMonosDic.ContainsKey(type))
                {
                    var rankMonoS = _newRanksMonosDic[type];
                    if(rankMonoS!=null)
                    {
                        ForceRankItem rankItem = null;
                        if(type == ForceRankManager.EType.Pet)
                        {
                            rankItem = rankMonoS.Find(x => x.RoleId == nowSelectRoleId&&x.PetId == _nowPetSelectId);
                            if (rankItem != null)
                            {
                                rankItem.SetSelect(nowSelectRoleId, _nowPetSelectId);
                            }
                        }
                        else
                        {
                            rankItem = rankMonoS.Find(x => x.RoleId == nowSelectRoleId);
                            if (rankItem != null)
                            {
                                rankItem.SetSelect(nowSelectRoleId, 0);
                            }
                        }
                    }
                }
                // Defaults used by Wing, Artifact and Gold. Only the second header sprite differs
                // between them, and it comes from ArtFontAtlas3Ref.
                string tmpSpriteName = "dengji";
                string tmpAtrlasName = "ArtFontAtlasRef";
                string name2 = string.Empty;
                string atlasName2 = "ArtFontAtlas3Ref";
                string name3 = "xingming";
                string atlasName3 = "ArtFontAtlasRef";
                if(type == ForceRankManager.EType.Wing)
                {
                    name2 = "cbdengji";
                }
                else if(type == ForceRankManager.EType.Pet)
                {
                    tmpSpriteName = "zhuren";
                    tmpAtrlasName = "ArtFontAtlas3Ref";
                    name2 = "chongwuzhanli";
                    name3 = "chongwu";
                    atlasName3 = "ArtFontAtlas3Ref";
                }
                else if(type == ForceRankManager.EType.Artifact)
                {
                    name2 = "shenqizhanli";
                }
                else if(type == ForceRankManager.EType.Gold)
                {
                    name2 = "jinbishuliang";
                }
                _accessor.TagSprite[0].atlas = UIAtlasManager.Ins.GetAtlas(tmpAtrlasName);
                _accessor.TagSprite[0].spriteName = tmpSpriteName;
                _accessor.TagSprite[1].atlas = UIAtlasManager.Ins.GetAtlas(atlasName2);
                _accessor.TagSprite[1].spriteName = name2;
                _accessor.TagSprite[2].atlas = UIAtlasManager.Ins.GetAtlas(atlasName3);
                _accessor.TagSprite[2].spriteName = name3;
                _accessor.TagSprite[0].MakePixelPerfect();
                _accessor.TagSprite[1].MakePixelPerfect();
                _accessor.TagSprite[2].MakePixelPerfect();

                SetUnionBillGoActive(false);
                break;
        }
    }

    /// <summary>
    /// Exactly one panel ends up active. The switch button is hidden on the Pet board, so the
    /// model/equip toggle is unavailable there.
    /// </summary>
    private void SelectToggle(ForceRankManager.EType type)
    {
        _accessor.ForcePanel.SetActive(type == ForceRankManager.EType.Force);
        _accessor.LevelPanel.SetActive(type == ForceRankManager.EType.Level);
        _accessor.UnionPanel.SetActive(type == ForceRankManager.EType.Union);
        _accessor.WingPanel.SetActive(type == ForceRankManager.EType.Wing);
        _accessor.PetPanel.SetActive(type == ForceRankManager.EType.Pet);
        _accessor.ArtifactPanel.SetActive(type == ForceRankManager.EType.Artifact);
        _accessor.GoldPanel.SetActive(type == ForceRankManager.EType.Gold);
        // Unity's implicit bool on a UnityEngine.Object is false when it is null or destroyed.
        if(_accessor.SwitchBtn)
        {
            _accessor.SwitchBtn.SetActive(type != ForceRankManager.EType.Pet);
        }
        // _selectType is stored before the data request so code that reads it, such as
        // ShowPlayerModel and SetUnionBillGoActive, sees the new board.
        _selectType = type;

        GUIGlobalEventHandler.Instance().GetRankDataCheckDelegate(_selectType);
    }
    // 隐藏留影石
    private void SetUnionBillGoActive(bool active)
    {
        _accessor.UnionBillGo.SetActive(active);
        if(_showType == ShowType.Equip)
        {
            if (active)
            {
                GUIHelper.HideTransform(_accessor.EquipRoot.transform);
            }
            else
            {
                GUIHelper.ShowTransform(_accessor.EquipRoot.transform);
            }
        }
        // 宠物榜显示宠物详情
        if (_selectType == ForceRankManager.EType.Pet&&_newRanksCacheDic!=null&& _newRanksCacheDic.ContainsKey(_selectType) && _newRanksCacheDic[_selectType].Count > 0)
        {
            GUIHelper.HideTransform(_accessor.EquipRoot.transform);
            _accessor.UnionBillGo.SetActive(false);
            _accessor.PetDetailInfoGo.SetActive(true);
        } else
        {
            _accessor.PetDetailInfoGo.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the list and pushes it to every tracked Force, Level and new-board row. Union rows
    /// are not included.
    /// </summary>
    private void RefreshPlayerVipInfo(List<RoleVipLvData> obj)
    {
        _playerVipInfo = obj;
        if ((_forceRankMonos != null) && (_playerVipInfo != null) )
        {
            for (int i = 0; i < _forceRankMonos.Count; i++)
            {
                _forceRankMonos[i].SetPlayerVipInfo(_playerVipInfo);
            }
        }
        if ((_levelRankMonos != null) && (_playerVipInfo != null))
        {
            for (int i = 0; i < _levelRankMonos.Count; i++)
            {
                _levelRankMonos[i].SetPlayerVipInfo(_playerVipInfo);
            }
        }
        foreach(var rankMonos in _newRanksMonosDic.Values)
        {
            if(rankMonos!=null)
            {
                for(int i = 0; i<rankMonos.Count;i++)
                {
                    rankMonos[i].SetPlayerVipInfo(_playerVipInfo);
                }
            }
        }
        
    }

    // 刷新战力排行榜的界面
    private void RefreshForceRanks(List<FightingRankListItem> ranks)
    {
        // An empty list is ignored. Otherwise the top row becomes the selection and the cache is
        // refilled before wrap content is rebuilt, because its fill callback reads the cache.
        if(ranks == null || _accessor == null || ranks.Count == 0) return;
        _nowForceSelectRoleId = ranks[0].roleId;
        _forceRanksCache.Clear();
        for (int i = 0; i < ranks.Count; i++)
        {
            _forceRanksCache.Add(ranks[i]);
        }
        _accessor.ForceWrapContent.Create(_forceRanksCache.Count >= 10 ? 10 : _forceRanksCache.Count, _forceRanksCache.Count, _accessor.Template, SetForceItemInfo);

        // While the Force board is showing, SelectToggle runs again. This re-applies panel
        // visibility and re-issues the data check for Force.
        if (_selectType == ForceRankManager.EType.Force)
        {
            SelectToggle(_selectType);
        }
    }

    /// <summary>
    /// The wrap-content index addresses _forceRanksCache directly. Rows are highlighted against
    /// _nowForceSelectRoleId, with 0 as the pet id.
    /// </summary>
    private void SetForceItemInfo(Transform t, int index)
    {
        if (_forceRanksCache == null) return;
        
        ForceRankItem rankItem = t.GetComponent<ForceRankItem>();
        if (rankItem != null && _forceRanksCache[index] != null)
        {
            rankItem.NameLabel.text = _forceRanksCache[index].roleName;
            rankItem.LvLabel.text = string.Format("Lv {0}", _forceRanksCache[index].roleLevel);
            rankItem.ForceLabel.text = _forceRanksCache[index].FightingCapable.ToString();
            rankItem.SetInfo(_forceRanksCache[index].roleId, _forceRanksCache[index].roleName , _forceRanksCache[index].roleRank, ForceRankManager.EType.Force, LookForPlayerInfo);
            rankItem.SetIndexAndRank(index, _forceRanksCache[index].roleRank);
            rankItem.SetSelect(_nowForceSelectRoleId, 0);

            //VIP 信息
            if (_forceRankMonos == null) _forceRankMonos = new List<ForceRankItem>();
            // The VIP list is applied only when a pooled row is first tracked; later changes
            // arrive through RefreshPlayerVipInfo.
            if (!_forceRankMonos.Contains(rankItem))
            {
                if (_playerVipInfo != null) rankItem.SetPlayerVipInfo(_playerVipInfo);
                _forceRankMonos.Add(rankItem);
            }
        }
    }

    /// <summary>
    /// Same flow as RefreshForceRanks, but it does not call SelectToggle afterwards.
    /// </summary>
    private void RefreshLevelRanks(List<LevelRankListItem> ranks)
    {
        if(ranks == null || _accessor == null || ranks.Count == 0) return;
        _nowLevelSelectRoleId = ranks[0].roleId;
        _levelRanksCache.Clear();
        for (int i = 0; i < ranks.Count; i++)
        {
            _levelRanksCache.Add(ranks[i]);
        }
        _accessor.LevelWrapContent.Create(_levelRanksCache.Count >= 10 ? 10 : _levelRanksCache.Count, _levelRanksCache.Count, _accessor.Template, SetLevelItemInfo);
    }

    /// <summary>
    /// Level rows fill the same three labels as Force rows, including fighting capacity in the
    /// value column.
    /// </summary>
    private void SetLevelItemInfo(Transform t, int index)
    {
        if (_levelRanksCache == null) return;
        
        ForceRankItem rankItem = t.GetComponent<ForceRankItem>();
        if (rankItem != null && _levelRanksCache[index] != null)
        {
            rankItem.NameLabel.text = _levelRanksCache[index].roleName;
            rankItem.LvLabel.text = string.Format("Lv {0}", _levelRanksCache[index].roleLevel);
            rankItem.ForceLabel.text = _levelRanksCache[index].FightingCapable.ToString();
            rankItem.SetInfo(_levelRanksCache[index].roleId, _levelRanksCache[index].roleName , _levelRanksCache[index].roleRank, ForceRankManager.EType.Level, LookForPlayerInfo);
            rankItem.SetIndexAndRank(index, _levelRanksCache[index].roleRank);
            rankItem.SetSelect(_nowLevelSelectRoleId, 0);

            //VIP 信息
            if (_levelRankMonos == null) _levelRankMonos = new List<ForceRankItem>();
            if (!_levelRankMonos.Contains(rankItem))
            {
                if (_playerVipInfo != null) rankItem.SetPlayerVipInfo(_playerVipInfo);
                _levelRankMonos.Add(rankItem);
            }
        }
    }

    /// <summary>
    /// Pop-in tween for at most the first eight widgets, and only when UI animation is enabled.
    /// Each widget scales from zero to one over 0.1s after a delay of 0.35s + 0.05s × index, so
    /// index 3 starts at 0.5s.
    /// </summary>
    private void PlayItemAnimation(List<UIWidget> items)
    {
        bool enableAnimation = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
        if (items == null) return;
        if (!enableAnimation) return;
        for (int index = 0; index < items.Count && index < 8; index++)
        {
            items[index].transform.localScale = UnityEngine.Vector3.zero;
            TweenScale tw = TweenScale.Begin(items[index].gameObject, 0.1f, Vector3.one);
            tw.from = Vector3.zero * 0.5f;
            tw.delay = index * 0.05f + 0.35f;
        }
    }

    /// <summary>
    /// Click handler for Pet rows. It hides every model, fills the pet detail panel from the
    /// clicked row, updates the pair selection and re-highlights all tracked Pet rows.
    /// </summary>
    private void LookForPetInfo(ulong roleId,string roleName, uint roleRank, ForceRankManager.EType type , Transform tsf )
    {
        if (_modelCache != null)
        {
            foreach (KeyValuePair<ulong, GameObject> kvp in _modelCache)
            {
                SetModelActive(kvp.Value, false);
            }
        }
        List<NewRankListItemStruct> newCache = null;
        if(_newRanksCacheDic.ContainsKey(type))
        {
            newCache = _newRanksCacheDic[type];
        }
        if(newCache != null)
        {
            // Matching on rank as well as owner id picks the exact row even when the same owner id
            // appears on several rows.
            var rank = newCache.Find(x => x.id == roleId && x.rank == roleRank);
            if(rank != null)
            {
                // DragonData is built from the pet config and the row's evolution level
                // (otherValue), and it supplies the level text, name, color, icon and type sprite
                // for the panel.
                DragonData data = new DragonData();
                PetConfig petCfg = PetConfigManager.Instance().GetPetConfig(rank.id2);
                if( petCfg != null )
                {
                    PetEvolutionConfig evolutionCfg = PetConfigManager.Instance().getEvolutionConfig(petCfg.group_id , rank.otherValue);
                    data.cfg = petCfg;
                    data.EvolutionLevel = rank.otherValue;
                    data.evolutionCfg = evolutionCfg;
                    //显示相信信息
                    _accessor.m_petDetailInfoPanel.labels[0].text = rank.rankValue + string.Empty;
                    _accessor.m_petDetailInfoPanel.labels[1].text = data.GetLevelStr();
                    _accessor.m_petDetailInfoPanel.labels[2].text = data.GetPetName() + (rank.otherValue >0? " +" + rank.otherValue.ToString() : string.Empty);
                    _accessor.m_petDetailInfoPanel.sprites[1].color = _accessor.m_petDetailInfoPanel.sprites[2].color = data.GetEvolotionColor;
                    _accessor.m_petDetailInfoPanel.sprites[0].atlas = data.iconBodyAtlas;
                    _accessor.m_petDetailInfoPanel.sprites[0].spriteName = data.iconBodyName;
                    _accessor.m_petDetailInfoPanel.sprites[3].spriteName = data.GetPetTypeSpriteName();
                    _accessor.m_petStars.sprites[5].spriteName = data.cfg.star+string.Empty;
                }
            }
            // The key exists once RefreshNewRanks has run for this board. The pet id changes only
            // when the row was found.
            if(_nowNewSelectRoleIdDic.ContainsKey(type)) _nowNewSelectRoleIdDic[type] = roleId;
            if(rank != null) _nowPetSelectId = rank.id2;
            if(_newRanksMonosDic.ContainsKey(type))
            {
                var rankMonoS = _newRanksMonosDic[type];
                for(int i = 0; i<rankMonoS.Count;i++)
                {
                    var rankMono = rankMonoS[i];
                    if(rankMono != null)
                    {
                        
                        rankMono.SetSelect(roleId , _nowPetSelectId);
                    }
                }
            }
        }
        // A first click only remembers the row. Clicking the same row again opens the option menu.
        // Replays from OnRankToggleRefresh pass null and skip this.
        if(tsf!= null)
        {
            if(_selectTsf == tsf)
            {
                OpenMemberOption(tsf, roleId, roleName, type);
            }
            else
            {
                _selectTsf = tsf;
            }
        }
    }
    //不同排行榜的排行玩家信息
    private void LookForPlayerInfo(ulong roleId,string roleName, uint roleRank, ForceRankManager.EType type, Transform tsf )
    {
        if (_modelCache != null)
        {
            foreach (KeyValuePair<ulong, GameObject> kvp in _modelCache)
            {
                SetModelActive(kvp.Value, false);
            }

            if (_modelCache.ContainsKey(roleId))
            {
                SetModelActive(_modelCache[roleId], true);
                SpinWithMouse spin = _accessor.ModelRoot.GetComponent<SpinWithMouse>();
                if (spin != null)
                {
                    spin.target = _modelCache[roleId].transform;
                }
            }
            else
            {
                GUIGlobalEventHandler.Instance().SetLookForPlayerInfo(roleId, roleRank, type);
            }
        }
        else
        {
            GUIGlobalEventHandler.Instance().SetLookForPlayerInfo(roleId, roleRank, type);
        }

        // The rank shown in the target panel is the row's list position plus one, not roleRank:
        // the row at index 0 shows 1.
        if (_forceRanksCache != null && type == ForceRankManager.EType.Force)
        {
            var rank = _forceRanksCache.Find(x => x.roleId == roleId && x.roleRank == roleRank);
            if (rank != null)
            {
                _accessor.TargetNameLabel.text = rank.roleName;
                _accessor.TargetForceLabel.text = rank.FightingCapable.ToString();
                _accessor.SetRank(_forceRanksCache.IndexOf(rank) + 1, _accessor.TargetRankSprite, _accessor.TargetRankLabel);
            }
            _nowForceSelectRoleId = roleId;
            for (int i = 0; i < _forceRankMonos.Count; i++)
            {
                ForceRankItem item = _forceRankMonos[i];
                if (item != null)
                {
                    item.SetSelect(roleId, 0);
                }
            }

            // Requests the target's equipment for this board and rank.
            GUIGlobalEventHandler.Instance().SetLookForPlayerEquipInfo(roleRank, type);
        }

        if (_levelRanksCache != null && type == ForceRankManager.EType.Level)
        {
            var rank = _levelRanksCache.Find(x => x.roleId == roleId && x.roleRank == roleRank);
            if (rank != null)
            {
                _accessor.TargetNameLabel.text = rank.roleName;
                _accessor.TargetForceLabel.text = rank.FightingCapable.ToString();
                _accessor.SetRank(_levelRanksCache.IndexOf(rank) + 1, _accessor.TargetRankSprite, _accessor.TargetRankLabel);
            }
            _nowLevelSelectRoleId = roleId;
            for (int i = 0; i < _levelRankMonos.Count; i++)
            {
                ForceRankItem item = _levelRankMonos[i];
                if (item != null)
                {
                    item.SetSelect(roleId, 0);
                }
            }

            GUIGlobalEventHandler.Instance().SetLookForPlayerEquipInfo(roleRank, type);
        }

        // For union rows the roleId parameter carries a union id. LookForUnion hides the models,
        // and only the selection and highlight change.
        if (_unionRanksCache != null && type == ForceRankManager.EType.Union)
        {
            LookForUnion();
            _nowUnionSelectId = roleId;
            for(int i = 0; i < _unionRankMonos.Count; i++)
            {
                ForceRankItem item = _unionRankMonos[i];
                if (item != null)
                {
                    item.SetSelect(roleId, 0);
                }
            }
        }
        //神器，翅膀，金币
        if(type == ForceRankManager.EType.Artifact||type == ForceRankManager.EType.Wing||type == ForceRankManager.EType.Gold )
        {
             List<NewRankListItemStruct> newCache = null;
            if(_newRanksCacheDic.ContainsKey(type))
            {
                newCache = _newRanksCacheDic[type];
            }
            if(newCache != null)
            {
                var rank = newCache.Find(x => x.id == roleId && x.rank == roleRank);
                if(rank != null)
                {
                    _accessor.TargetNameLabel.text = rank.name;
                    _accessor.TargetForceLabel.text = rank.fighting.ToString();
                    _accessor.SetRank(newCache.IndexOf(rank) + 1 , _accessor.TargetRankSprite,_accessor.TargetRankLabel);
                }
                if(_nowNewSelectRoleIdDic.ContainsKey(type)) _nowNewSelectRoleIdDic[type] = roleId;
                if(_newRanksMonosDic.ContainsKey(type))
                {
                    var rankMonoS = _newRanksMonosDic[type];
                    for(int i = 0; i<rankMonoS.Count;i++)
                    {
                        var rankMono = rankMonoS[i];
                        if(rankMono != null)
                        {
                            rankMono.SetSelect(roleId , 0);
                        }
                    }
                }
                GUIGlobalEventHandler.Instance().SetLookForPlayerEquipInfo(roleRank, type);
            }
        }
         //处理菜单项
        if(tsf != null)
        {
            if(_selectTsf == tsf)
            {
                OpenMemberOption(tsf, roleId , roleName , type);
            }
            else
            {
                _selectTsf = tsf;
            }
        }
       

        
    }

    /// <summary>
    /// Models are hidden by moving local x to 100 and shown at x 0, with y and z kept. They stay
    /// active, so they need not be rebuilt. A shown model plays its "showidle" animation if it has
    /// a LocalPlayerUI.
    /// </summary>
    private void SetModelActive(GameObject model, bool visible)
    {
        if (model == null) return;
        Vector3 pos = model.transform.localPosition;
        model.transform.localPosition = new Vector3(visible ? 0 : 100, pos.y, pos.z);
        LocalPlayerUI localPlayer = model.GetComponent<LocalPlayerUI>();
        if (localPlayer != null && visible)
        {
            localPlayer.AnimationProxy.PlayAnimation("showidle", true, 0, 1, false, false);
        }
    }

    //创建成功
    private void ShowPlayerModel(RoleUI.DisplayType type, ulong roleID, GameObject model )
    {
        if (model != null && type == RoleUI.DisplayType.ForceRank)
        {
            UIModleCameraController modleCamera = UIModleCameraController.GetUIModleCameraCtr(0);
            if (_accessor.ModelRoot.IsHasUITex() && modleCamera != null)
            {
                modleCamera.AttachModle(model, modelPos, new Vector3(0, 160, 0), new Vector3(1, 1, 1));
            }
            else
            {
                GUIHelper.UIModleViewParm modleViewParm = new GUIHelper.UIModleViewParm();
                modleViewParm.modlecameraControllerIndex = 0;
                modleViewParm.renderTexWidth = 1024;
                modleViewParm.renderTexHeight = 1024;
                modleViewParm.modle = model;
                modleViewParm.modlePos = modelPos;
                modleViewParm.modleRot = new Vector3(0, 160, 0);
                modleViewParm.modleScale = new Vector3(1, 1, 1);
                modleViewParm.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255);
                modleViewParm.modleview = _accessor.ModelRoot;
                modleViewParm.viewPlanePos = new Vector3(0, 53, 0);
                modleViewParm.viewPlaneDepth = 6;
                modleViewParm.viewPlaneSize = new Vector2(456, 456);
                modleViewParm.useRTT = true;
                GUIHelper.CreateUIModleView(modleViewParm);
            }

            // Caching here is what lets later clicks on the same role show the model without
            // another request.
            if (_modelCache == null) _modelCache = new Dictionary<ulong, GameObject>();
            _modelCache[roleID] = model;
            // The scale comes from the role's class in the Force cache: class 2 gives 1.07, class
            // 1 gives 1.06, and others keep their scale. Roles absent from that cache are not
            // rescaled.
            if (_forceRanksCache != null)
            {
                for (int index = 0; index < _forceRanksCache.Count; index++)
                {
                    FightingRankListItem item = _forceRanksCache[index];
                    if (item.roleId == roleID)
                    {
                        if (item.roleClass == 2)
                        {
                            model.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
                        }
                        else if (item.roleClass == 1)
                        {
                            model.transform.localScale = new Vector3(1.06f, 1.06f, 1.06f);
                        }
                        break;
                    }
                }
            }
            SpinWithMouse spin = _accessor.ModelRoot.GetComponent<SpinWithMouse>();
            if (spin != null)
            {
                spin.target = model.transform;
            }
            // Automatic playback is turned off; SetModelActive starts the idle animation when the
            // model is shown.
            Animation anim = model.GetComponent<Animation>();
            if (anim != null)
            {
                anim.playAutomatically = false;
            }
            // A new model is shown only if it belongs to the current board's selection. On the Pet
            // and Union boards no visibility call is made here.
            if (_selectType == ForceRankManager.EType.Force)
            {
                SetModelActive(model, _nowForceSelectRoleId == roleID);
            }
            else if (_selectType == ForceRankManager.EType.Level)
            {
                SetModelActive(model, _nowLevelSelectRoleId == roleID);
            }
            else
            {
                if (_selectType == ForceRankManager.EType.Wing || _selectType == ForceRankManager.EType.Artifact || _selectType == ForceRankManager.EType.Gold)
                {
                    if (_nowNewSelectRoleIdDic.ContainsKey(_selectType))
                    {
                        SetModelActive(model, _nowNewSelectRoleIdDic[_selectType] == roleID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the player's own row and rank. The force sprite is hidden on the Gold and Wing boards,
    /// and the three labels are filled according to the board.
    /// </summary>
    private void SetSelfRank(int selfRank, ForceRankManager.EType selecttype)
    {
        if(_accessor == null) return;
        _accessor.SelfGo.SetActive(true);
        _accessor.SetRank(selfRank, _accessor.SelfRankSprite, _accessor.SelfRankLabel);
        GUIHelper.ShowActive(_accessor.SelfForceSprite.transform , (selecttype!=ForceRankManager.EType.Gold && selecttype!=ForceRankManager.EType.Wing));
        switch (selecttype)
        {
            case ForceRankManager.EType.Force:
            case ForceRankManager.EType.Level:

                MyPlayerInfo my = MyPlayerInfo.Instance();
                if (null != my)
                {
                    _accessor.SelfNameLabel.text = my.Name;
                    _accessor.SelfForceLabel.text = my.ServerPower.ToString();
                    _accessor.LevelLabel.text = "Lv " + MyPlayerInfo.Instance().Level.ToString();
                }
                break;
            case ForceRankManager.EType.Union:
                UnionManager union = UnionManager.Instance();
                if (union != null)
                {
                    if (union.GetUnionMemberNum() > 0)
                    {
                        // The union member limit comes from world config and keeps its previous
                        // value, 0 at first, when the entry is missing. The level label then reads
                        // like "23/50".
                        WorldParConfig config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNION_MAX_NUMBER);
                        if (config != null)
                        {
                            unionMaxNum = config.parValue;
                        }
                        _accessor.SelfGo.SetActive(true);
                        _accessor.SelfNameLabel.text = union.GetUnionName();
                        _accessor.SelfForceLabel.text = union.GetUnionFightCapacity().ToString();
                        _accessor.LevelLabel.text = union.GetUnionMemberNum().ToString() + "/" + unionMaxNum.ToString();
                    }
                    else
                    {
                        _accessor.SelfGo.SetActive(false);
                    }
                }
                break;
            case ForceRankManager.EType.Wing:
                MyPlayerInfo my1 = MyPlayerInfo.Instance();
                if (null != my1)
                {
                    _accessor.SelfNameLabel.text = my1.Name;
                    _accessor.LevelLabel.text = "Lv " + MyPlayerInfo.Instance().Level.ToString();
                    // With wing data present, the value label uses string entry 1050970 with the
                    // wing's rank and level, the same format as the list. Without it, the level
                    // label shows entry 1050282 and the value is blank.
                    if (MyPlayerInfo.Instance().wingData != null&&MyPlayerInfo.Instance().wingData.cfg != null)
                    {
                        WingConfig tmp = MyPlayerInfo.Instance().wingData.cfg;
                        _accessor.SelfForceLabel.text = string.Format(GUIHelper.ParseStringTable(1050970 , new object[] {}) , tmp.rank , tmp.level);
                    }
                    else
                    {
                        _accessor.LevelLabel.text = GUIHelper.ParseStringTable(1050282,new object[]{});
                        _accessor.SelfForceLabel.text = string.Empty;
                    }
                }
                break;
            case ForceRankManager.EType.Gold:
                MyPlayerInfo my2 = MyPlayerInfo.Instance();
                if(my2!=null)
                {
                     _accessor.SelfNameLabel.text = my2.Name;
                     _accessor.SelfForceLabel.text = GUIHelper.FormatCoinStr(my2.MyAssetProperty.gold);
                     _accessor.LevelLabel.text = "Lv " + MyPlayerInfo.Instance().Level.ToString();
                }
                break;
            case ForceRankManager.EType.Pet:
                // The player's highest-force pet stands in for them. A force of 0 is treated as
                // having no pet.
                DragonData data = PetManager.Instance().GetMaxForceDragonData();
                if(data != null && data.force != 0)
                {
                    // Evolution 2 gives "name+2", with no space, unlike the " +" used in list
                    // rows.
                    _accessor.SelfNameLabel.text = data.EvolutionLevel>0? data.cfg.name +"+"+data.EvolutionLevel : data.cfg.name;
                    _accessor.SelfForceLabel.text = data.force+string.Empty;
                    _accessor.LevelLabel.text = "Lv "+data.cfg.level;
                }
                else
                {
                    _accessor.SelfNameLabel.text = GUIHelper.ParseStringTable(1050282,new object[]{});
                    _accessor.LevelLabel.text = string.Empty;
                    _accessor.SelfForceLabel.text = "0";
                }
                break;
            case ForceRankManager.EType.Artifact:
                 MyPlayerInfo my3 = MyPlayerInfo.Instance();
                if(my3!=null)
                {
                     _accessor.SelfNameLabel.text = my3.Name;
                     _accessor.SelfForceLabel.text = ForceRankManager.Instance().GetArtifactForceValue().ToString();
                     _accessor.LevelLabel.text = "Lv " + MyPlayerInfo.Instance().Level.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Fills the own-union row with the same text as the Union case of SetSelfRank. It hides the
    /// self row when the player's union has no members.
    /// </summary>
    private void SetUnionRank(int selfUnionRank)
    {
        if(_accessor == null) return;
        _accessor.SetRank(selfUnionRank, _accessor.SelfRankSprite, _accessor.SelfRankLabel);
        UnionManager union = UnionManager.Instance();
        if (union != null)
        {
            if (union.GetUnionMemberNum() > 0)
            {
                WorldParConfig config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNION_MAX_NUMBER);
                if (config != null)
                {
                    unionMaxNum = config.parValue;
                }
                _accessor.SelfGo.SetActive(true);
                _accessor.SelfNameLabel.text = union.GetUnionName();
                _accessor.SelfForceLabel.text = union.GetUnionFightCapacity().ToString();
                _accessor.LevelLabel.text = union.GetUnionMemberNum().ToString() + "/" + unionMaxNum.ToString();
            }
            else
            {
                _accessor.SelfGo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the model, Force, Level and new-board caches along with their tracked rows and
    /// selections, and returns to Force and Model view. The union cache, union rows and the union
    /// and pet selection ids are left as they are. It then destroys all model cameras and reports
    /// the close.
    /// </summary>
    public void CloseOnClick()
    {
        if(_modelCache != null) _modelCache.Clear();
        if (_forceRanksCache != null) _forceRanksCache.Clear();
        if (_levelRanksCache != null) _levelRanksCache.Clear();
        if (_forceRankMonos != null) _forceRankMonos.Clear();
        if (_levelRankMonos != null) _levelRankMonos.Clear();
        if(_newRanksMonosDic!=null)_newRanksMonosDic.Clear();
        if(_newRanksCacheDic!=null)_newRanksCacheDic.Clear();
        if (_nowNewSelectRoleIdDic != null) _nowNewSelectRoleIdDic.Clear();
        _selectType = ForceRankManager.EType.Force;
        _showType = ShowType.Model;
        _nowForceSelectRoleId = 0;
        _nowLevelSelectRoleId = 0;
        UIModleRoot.Ins.DestroyAllCameraCtrs();
        GUIGlobalEventHandler.Instance().SetCloseForceRankUI();
    }

    /// <summary>
    /// Equip and Model show mutually exclusive roots. The switch label takes string entry 1050432
    /// in Equip view and 1050433 in Model view.
    /// </summary>
    private void SetShowType(ShowType showType)
    {
        if (showType == ShowType.Equip)
        {
            GUIHelper.ShowTransform(_accessor.EquipRoot.transform);
        }
        else
        {
            GUIHelper.HideTransform(_accessor.EquipRoot.transform);
        }

        _accessor.ModelRoot.gameObject.SetActive(showType == ShowType.Model);
        _accessor.TitleRoot.SetActive(showType == ShowType.Model);
        _accessor.SwitchRoleLabel.text = showType == ShowType.Equip ? GUIHelper.ParseStringTable(1050432, new object[] { }) : GUIHelper.ParseStringTable(1050433, new object[] { });
    }

    /// <summary>
    /// Flips between the two views and applies the result at once.
    /// </summary>
    private void SwitchRoleInfoOnClick()
    {
        if (_showType == ShowType.Model)
        {
            _showType = ShowType.Equip;
        }
        else
        {
            _showType = ShowType.Model;
        }
        SetShowType(_showType);
    }

    /// <summary>
    /// Fills equipment slots 0–7 from equipments by index, so the array must hold at least eight
    /// entries. Slots 8, 9 and 10 of m_equipments are used for the guardian, the wing and the
    /// artifact.
    /// </summary>
    private void RefreshPlayerEquipment(ulong roleId,UIItem[] equipments, int guardianType , ushort wingType,int titleId)
    {
        int len = 8 ;
        for( int index =0;index<len ;++index )
        {
            UIVisitor visitor = _accessor.m_equipments[index];
            UIItem item = equipments[index];
            // Slots with a collider get a press tooltip for their item, or for null when the slot
            // is empty.
            Collider collider = _accessor.m_equipments[index].GetComponent<Collider>();
            if (collider != null)
            {
                PressShowItemInfo.Get(_accessor.m_equipments[index].gameObject , _accessor.TipRoot.transform , item , collider , 20);
            }
            Transform lineVFXTransform = GetLineVFX(index);
            // An empty slot hides both sprites, its line effect and its level text.
            if(item == null)
            {
                visitor.sprites[0].enabled = false;
                visitor.sprites[1].enabled = false;
                if(lineVFXTransform != null)
                {
                    GUIHelper.ShowActive(lineVFXTransform , false);
                }
                visitor.labels[0].text = string.Empty;
            }
            else
            {
                visitor.sprites[0].enabled = true;
                visitor.sprites[1].enabled = true;
                visitor.sprites[0].atlas = item.IconAtlas;
                visitor.sprites[0].spriteName = item.IconName;
                visitor.sprites[1].spriteName = UIItem.GetItemColorSprite(item.Cfg,E_ITEMOP_REGION_CSharp.EQUIP);
                visitor.labels[0].text = item.GetLevelString();
                // Each slot index gets its line effect once; later refreshes reuse the stored
                // transform from _lineVFXs.
                if(lineVFXTransform == null)
                {
                    lineVFXTransform = CreateLineVFX(index , visitor.mTrans , item);
                }
                if(lineVFXTransform != null)
                {
                    // The effect shows only when the item has one, and only then are its texture
                    // and speed set and the transform recorded for ShowActiveLines.
                    GUIHelper.ShowActive(lineVFXTransform , item.HasLineVFX);
                    if(item.HasLineVFX)
                    {
                        GUIHelper.SetLineVFXTex(lineVFXTransform.gameObject , (E_UI_ITEMS_QUALITY)item.Cfg.quality);
                        item.SetLineVFXSpeed(lineVFXTransform.gameObject);
                        _lines.Add(lineVFXTransform);
                    }
                }
            }
            
        }
        // The guardian icon is always enabled. An unknown guardianType gives an empty sprite name.
        _accessor.m_equipments[8].sprites[0].atlas = UIAtlasManager.Ins.GetAtlas("MULevelMapRef2");
        _accessor.m_equipments[8].sprites[0].spriteName = GetDevilAngleIconName(guardianType);
        _accessor.m_equipments[8].sprites[0].enabled = true;
        // A wingType of 0 hides the wing icon and clears the wing shown in the press info.
        _accessor.m_equipments[9].sprites[0].enabled = wingType != 0;
        WingConfig cfg = GuardianConfigManager.Instance().GetWingCFG(wingType);
        _accessor.m_wingPress.wc = wingType != 0 ? cfg : null;
        _accessor.m_equipments[9].labels[0].text = string.Empty;
       
        // The title sprite is shown only when titleId matches a configured title.
        RoleTitleConfig titleCfg = RoleTitleConfigManager.Instance().Data.Find(x => x.id == titleId);
        if (titleCfg != null)
        {
            _accessor.TitleSprite.enabled = true;
            _accessor.TitleSprite.spriteName = titleCfg.icon_ID;
        }
        else
        {
            _accessor.TitleSprite.enabled = false;
        }
    }



    /// <summary>
    /// Artifact id 0 hides slot 10 and disables its collider. Otherwise the id is used as the
    /// sprite name, and each signet's star and element level is copied into the press arrays at the
    /// same index.
    /// </summary>
    private void RefreshArtifact(RemotePlayerArtifactData arg1, RemotePlayerArtifactSignetList arg2)
    {
        //arg1是主神器的属性；arg2是神印的属性


        if (arg1.artifactID != 0)
        {
            _accessor.m_equipments[10].sprites[0].spriteName = arg1.artifactID.ToString();
            _accessor.m_equipments[10].sprites[0].enabled =true;
            _accessor.m_equipments[10].GetComponent<BoxCollider>().enabled = true;

            _accessor.m_ArtifactPress.wingName.text = GetArtName((int)arg1.artifactID);
            _accessor.m_ArtifactPress.wingRank.text = GUIHelper.ParseStringTable(1050434, new object[] { }) +arg1.artifactRank;
            for (int i= 0; i < arg2.signetList.Length; ++i )
            {
                _accessor.m_ArtifactPress.stars[i] = arg2.signetList[i].star;
                _accessor.m_ArtifactPress.levels[i] = arg2.signetList[i].elementLv;
                _accessor.m_ArtifactPress.fristtime = true;
             }
        }
        else
        {
            _accessor.m_equipments[10].sprites[0].enabled = false;
            _accessor.m_equipments[10].GetComponent<BoxCollider>().enabled = false;
        }

    }

    /// <summary>
    /// Returns an empty string when no artifact config exists for the id.
    /// </summary>
    private string GetArtName(int i)
    {
        ArtifactConfig cfg = ArtifactSystemConfigManager.Instance().getArtifactcfg((uint)i);
        if(cfg == null)return string.Empty;
        return cfg.artifactName;
    }

    /// <summary>
    /// Guardian types 1, 2 and 3 each map to a sprite; any other value gives an empty name.
    /// </summary>
    private string GetDevilAngleIconName(int type)
    {
        if (type == 1)
        {
            return "xiaoermo_68";
        }
        else if (type == 2)
        {
            return "xiaotianshi_68";
        }
        else if (type == 3)
        {
            return "xiaodan_68";
        }
       return string.Empty;
    }

    /// <summary>
    /// Toggles every line effect recorded by RefreshPlayerEquipment, skipping entries that were
    /// destroyed.
    /// </summary>
    public void ShowActiveLines(bool IsShow)
    {
        if (_lines != null)
        {
            for (int i = 0; i < _lines.Count; ++i)
            {
                if (_lines[i]!=null)
                {
                    GUIHelper.ShowActive(_lines[i], IsShow);
                }
            }
        }
    }
    #region GetLineVFX
    /// <summary>
    /// One cached line effect per equipment slot, indexed 0–7.
    /// </summary>
    private Transform[] _lineVFXs = new Transform[8];
    /// <summary>
    /// 光效、法术效果
    /// </summary>
    private Transform GetLineVFX( int index )
    {
        // Indexes outside 0–7 return null instead of throwing.
        if(index<0||index >7 )return null;
        return _lineVFXs[index];
    }

    /// <summary>
    /// Builds a slot's line effect only if none is cached and a parent is given. Its material's
    /// shader is replaced with a custom one found by name. Slot 2 gets the rect scale, slots 5–7
    /// the accessory scale, and other slots keep the default.
    /// </summary>
    private Transform CreateLineVFX( int index, Transform _parent , SimpleUIItem item ) 
    {
       
        if (index < 0 || index > 7) return null;
        Transform lineVFXTransform = _lineVFXs[index];
        if (lineVFXTransform == null && _parent != null)
        {
            GameObject lineVFX = item.GetLineVFXGo(_parent, false, false);
            if (lineVFX != null)
            {
                Material lineVFXMat = GUIHelper.GetLineVFXMat(lineVFX);
                if (lineVFXMat != null)
                {
                    lineVFXMat.shader = Shader.Find("Custom/NoClippedUnlitModel_Top");
                }

                lineVFXTransform = lineVFX.transform;
                switch (index)
                {
                    case 2:
                        {
                            lineVFXTransform.localScale = GUIHelper.m_lineVFXRectScale;
                        }
                        break;
                    case 5:
                        {
                            lineVFXTransform.localScale = GUIHelper.m_lineVFXAccessorScale;
                        }
                        break;
                    case 6:
                        {
                            lineVFXTransform.localScale = GUIHelper.m_lineVFXAccessorScale;
                        }
                        break;
                    case 7:
                        {
                            lineVFXTransform.localScale = GUIHelper.m_lineVFXAccessorScale;
                        }
                        break;
                }
                _lineVFXs[index] = lineVFXTransform;
            }
        }
        return lineVFXTransform;
        
    } 
    #endregion

    /// <summary>
    /// Sends a friend request for the current board's selection. Force and Level require a non-zero
    /// id; new boards only require a recorded selection.
    /// </summary>
    private void AddfriendOnClick()
    {
        TencentFriendManager mgr = TencentFriendManager.Instance();
        if (_selectType == ForceRankManager.EType.Force && _nowForceSelectRoleId > 0)
        {
            GUIGlobalEventHandler.Instance().SetCGAddFriendReq(_nowForceSelectRoleId);
        }
        if (_selectType == ForceRankManager.EType.Level && _nowLevelSelectRoleId > 0)
        {
            GUIGlobalEventHandler.Instance().SetCGAddFriendReq(_nowLevelSelectRoleId);
        }
        if(_nowNewSelectRoleIdDic!= null && _nowNewSelectRoleIdDic.ContainsKey(_selectType))
        {
            GUIGlobalEventHandler.Instance().SetCGAddFriendReq(_nowNewSelectRoleIdDic[_selectType]);
        }
    }
    #region new option

    /// <summary>
    /// Loads the option prefab under the accessor on first use and configures its depth and type.
    /// It returns null if loading fails.
    /// </summary>
    public ChatOption ChatOption
        {
            get
            {
                if (m_chatOption == null)
                {
                    GameObject go = GUIHelper.LoadGUIPrefabWithParent(GUIHelper.CHAT_OPTION_PATH, _accessor.transform, Vector3.one, Vector3.zero);
                    if (go!=null)
                    {
                        m_chatOption = go.GetComponent<ChatOption>();
                        m_chatOption.SetPanelDepth(7, -15, ChatOption.E_OptionType.ForceRank);
                    }
                }
                
                return m_chatOption;
            }
        }

        /// <summary>
        /// Union rows pass their id as an int to SetUnionData; every other board passes role id and
        /// name.
        /// </summary>
        private void OpenMemberOption(Transform memberUITrans, ulong roleID, string roleName , ForceRankManager.EType etype)
        {
            if (ChatOption != null)
            {
                if(etype != ForceRankManager.EType.Union)
                {
                    ChatOption.SetData(roleID,roleName);
                }
                else
                {
                    ChatOption.SetUnionData((int)roleID);
                }
            }
        }
    #endregion
    #region 公会排行榜
    /// <summary>
    /// Holds 0 until a world config value is read; it is shown as the denominator in union member
    /// counts.
    /// </summary>
    private uint unionMaxNum = 0; //公会成员上限

    /// <summary>
    /// Same flow as RefreshForceRanks. The member limit is also re-read before rebuilding, so the
    /// rows show the current limit.
    /// </summary>
    private void RefreshUnionRank(List<UnionRankListItem> ranks)
    {
        if (ranks == null || _accessor == null || ranks.Count == 0)
        {
            return;
        }
        _nowUnionSelectId = ranks[0].unionID;
        _unionRanksCache.Clear();
        for (int i = 0; i < ranks.Count; i++)
        {
            _unionRanksCache.Add(ranks[i]);
        }
        WorldParConfig config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.UNION_MAX_NUMBER);
        if (config != null)
        {
            unionMaxNum = config.parValue;
        }

        _accessor.UnionWrapContent.Create(_unionRanksCache.Count >= 10 ? 10 : _unionRanksCache.Count, _unionRanksCache.Count, _accessor.Template, SetUnionItemInfo);
    }

    /// <summary>
    /// The level column shows members over the limit, for example "23/50". Union rows are not given
    /// VIP info.
    /// </summary>
    private void SetUnionItemInfo(Transform t, int index)
    {
        if (_unionRanksCache == null) return;

        ForceRankItem rankItem = t.GetComponent<ForceRankItem>();
        if (rankItem != null && _unionRanksCache[index] != null)
        {
            rankItem.NameLabel.text = _unionRanksCache[index].unionName;
            rankItem.LvLabel.text = _unionRanksCache[index].memberNum.ToString() + "/" + unionMaxNum.ToString();
            rankItem.ForceLabel.text = _unionRanksCache[index].fightingCapable.ToString();
            rankItem.SetInfo(_unionRanksCache[index].unionID, _unionRanksCache[index].unionName , _unionRanksCache[index].unionRank, ForceRankManager.EType.Union, LookForPlayerInfo);
            rankItem.SetIndexAndRank(index, _unionRanksCache[index].unionRank);
            rankItem.SetSelect(_nowUnionSelectId, 0);

            if (_unionRankMonos == null) _unionRankMonos = new List<ForceRankItem>();
            if (!_unionRankMonos.Contains(rankItem))
            {
                _unionRankMonos.Add(rankItem);
            }
        }
    }

    /// <summary>
    /// Unions have no model, so every cached model is moved out of view.
    /// </summary>
    private void LookForUnion()
    {
        if (_modelCache != null)
        {
            foreach (KeyValuePair<ulong, GameObject> kvp in _modelCache)
            {
                SetModelActive(kvp.Value, false);
            }
        }
    }

    #endregion
}
