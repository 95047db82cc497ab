/*
 * Runs an equipment-temple screen with two parts. The first is a horizontal carousel of rooms, one
 * per equipment set, each showing a rendered role model. The second is a detail panel, created on
 * first use, for the selected room: five equipment holes, strength stars, seven reward boxes,
 * lockable properties and a vertical anger-skill selector. Data arrives through global events:
 * HandleInitEquipTempleData fills m_arrEquipData and builds room labels, models and the skill
 * list; RoomOnClick sets m_lastSetIndex and renders that room; HandleRefreshEquipTempleData
 * re-renders it after the server changes it. User actions send requests through
 * GUIGlobalEventHandler, and the results come back to the handlers subscribed in InitMenuProc.
 * Most panel code reads m_arrEquipData[m_lastSetIndex], so a room must have been selected before
 * it runs.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Room state is keyed by room index, from 0 to ROOMNUM - 1. That index also doubles as the client
/// set index. Role models on the global handler use the id room index + 400, which
/// HandleDisplayModle maps back by subtracting 400.
/// </summary>
public class EquipTempleUI : UILogicBase<EquipTempleUI>
{
    #region CONSTANT
    /// <summary>
    /// Starts at 0 and is only filled in InitMenuProc from EquipTempleManager.SET_NUM. It must be
    /// set before the per-room arrays are allocated there, because all of them are sized from it.
    /// </summary>
    private int ROOMNUM = 0;
    /// <summary>
    /// Sizes m_arrProperty and m_arrLimitLevel, and the placeholder m_arrGatherConfig array.
    /// InitData later replaces that array with the manager's full config array.
    /// </summary>
    private const int PropertyNum = 9;
    /// <summary>
    /// Item id whose bag count is compared with the jade cost, and which auto-buy purchases when
    /// the player is short.
    /// </summary>
    private const int JADEID = 12010;
    private const string IGNOREDICTID = "EquipTemple";
    private GatherConfig[] m_arrGatherConfig;
    #endregion

    public EquipTempleUIAccessor m_accessor;
    #region UI_MEMBER
    private LoopSliderPage m_loopSliderPage;
    private EquipTempleData[] m_arrEquipData;
    /// <summary>
    /// Maps hole index 0..4 to an equipment slot. The enum value cast to int is the index into
    /// EquipTempleData.arrEquip and arrEquipProp, so hole order and slot order are decoupled.
    /// </summary>
    public static E_UI_ITEMS_EQUIP[] m_eEquipSlot = new E_UI_ITEMS_EQUIP[]{ E_UI_ITEMS_EQUIP.Head,
                                                                             E_UI_ITEMS_EQUIP.Clothes ,
                                                                             E_UI_ITEMS_EQUIP.Weapon ,
                                                                             E_UI_ITEMS_EQUIP.Gloves,
                                                                             E_UI_ITEMS_EQUIP.Shoes};
    /// <summary>
    /// One hole name per hole, in the same order as m_eEquipSlot. Because the array is static, the
    /// string table is read once, when the type is initialised.
    /// </summary>
    private static string[] m_arrEquipHoleName = new string[]{GUIHelper.ParseStringTable(1050034), GUIHelper.ParseStringTable(1050032), 
                                                                GUIHelper.ParseStringTable(1050010), GUIHelper.ParseStringTable(1050404), GUIHelper.ParseStringTable(1050035)};

    EquipGatherAccessor equipGatherAccessor;
    /// <summary>
    /// Creates the panel on first access. It loads the prefab, parents it under m_equipGatherRoot
    /// at offset (-20, -15) with identity rotation and unit scale, then wires its buttons. PreInit
    /// reads this property, so the panel already exists once InitMenuProc has run. Code that reads
    /// the equipGatherAccessor field directly skips this creation step.
    /// </summary>
    EquipGatherAccessor EquipGatherAccessor
    {
        get
        {
            if (equipGatherAccessor == null)
            {
                #region Instaniate EquipGather
                VFX obj = GUIHelper.LoadGUIPrefab("GUIPrefabs/EquipGather");
                Transform objTrans = obj.transform;
                objTrans.parent = m_accessor.m_equipGatherRoot;
                objTrans.localPosition = new Vector3(-20.0f,-15.0f,0);
                objTrans.localRotation = Quaternion.identity;
                objTrans.localScale = Vector3.one;

                // The field must be assigned before RegisterEquipGatherEvent runs. That method
                // reads this property again, and with the field set the read returns at once
                // instead of loading a second prefab.
                equipGatherAccessor = obj.GetComponent<EquipGatherAccessor>();
                #endregion

                #region SetButtonEvent
                RegisterEquipGatherEvent();
                #endregion
            }
            return equipGatherAccessor;
        }
    }

    /// <summary>
    /// Stops InitData from running twice while the menu is shown. OnHideActive clears it, so the
    /// next data push rebuilds labels and models.
    /// </summary>
    bool m_init = false;
    Transform[] m_arrTransRoom;
    Vector3 biggerPage = Vector3.one * 1.0f;
    /// <summary>
    /// Left bound passed to the carousel loop condition in PreInit. The right bound there is
    /// computed as ROOMNUM - 3.
    /// </summary>
    private int loopLeftLimit = 0;
    private int loopRightLimit = 6;

    private string[] m_arrSuitName;
    /// <summary>
    /// Rooms whose anger skill is unlocked at their current lowest strength, each with its highest
    /// unlocked skill and room index. The second list holds the remaining rooms, with a preview
    /// skill taken from the set's level-5 gather config.
    /// </summary>
    private List<EquipTempleUI.DicSkillAndIndex> m_lstActiveDicSkillAndIndex = new List<EquipTempleUI.DicSkillAndIndex>();
    private List<EquipTempleUI.DicSkillAndIndex> m_lstUnActiveDicSkilAndIndex = new List<EquipTempleUI.DicSkillAndIndex>();

    private SliderPage skillSlidePage;

    /// <summary>
    /// Per-hole item config that is shown dimmed when a hole is empty. An entry is only overwritten
    /// when the job/level lookup succeeds, so it can keep a config from a room opened earlier.
    /// </summary>
    private ItemConfig[] defaultIconCfg = new ItemConfig[5];
    /// <summary>
    /// Position codes passed to getItemConfigByJob, one per hole, in the same order as
    /// m_eEquipSlot.
    /// </summary>
    private int[] equipPos = { 2, 3, 1, 4, 5 };

    private List<UnityEngine.Transform> m_lstSkillTrans;
    private List<UnityEngine.Transform> m_lstActiveSkillTrans;

    /// <summary>
    /// Slot range in the skill selector that holds active skills, set by CaluculateMinMaxIndex. It
    /// also bounds vertical dragging, and SelectSkillEvent only sends a request inside it.
    /// </summary>
    private int m_minIndex;
    private int m_maxIndex;

    private GameObject[] vfxGo = new GameObject[5];

    #region Strengthen
    /// <summary>
    /// Strength level that unlocks each of the seven reward boxes and lockable properties. Lock i
    /// is priced from the gather config at level 7 + i, which equals entry i of this table.
    /// </summary>
    private int[] m_arrPropertyLevel = new int[] { 7, 8, 9, 10, 11, 12, 13 };

    /// <summary>
    /// Lowest strength seen on the previous HandleEquipGatherData call, used to detect a rise.
    /// </summary>
    private int lastStrengthLevel = 0;
    /// <summary>
    /// Sprite per box state, indexed by the EBoxOpenStatu value (NotOpen 0, Opening 1, Opened 2).
    /// The enum order and this array must stay aligned.
    /// </summary>
    private string[] arrBoxStatuSprite = {"BAOXIANG3","BAOXIANG3Open","BAOXIANG3Opened"};
    /// <summary>
    /// Current state and flash VFX per reward box, indexed like m_arrPropertyLevel. A VFX entry
    /// exists only while its box is Opening.
    /// </summary>
    private EBoxOpenStatu[] arrEBoxOpenStatu = new EBoxOpenStatu[7];
    private Transform[] arrBoxVFX = new Transform[7];

    /// <summary>
    /// Scales given to the first and second neighbours of the selected skill icon in
    /// SetSkillIconSize. The selected icon itself is tweened to 1.2.
    /// </summary>
    private Vector3 skillIconSmall = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 skillIconSmaller = new Vector3(1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Lock flag per property. It is sent with every exercise request and adds that level's lock
    /// cost to the jade and gold totals.
    /// </summary>
    private bool[] arrlockInfo = new bool[7];
    /// <summary>
    /// Choices shown in the equip-select popup. Entry 0 is always null and stands for taking the
    /// equipped item off; entries 1 onward are matching bag items.
    /// </summary>
    private UIItem[] m_arrMacthEquip;

    /// <summary>
    /// -1 until a room is clicked. After that, every panel method reads m_arrEquipData at this
    /// index.
    /// </summary>
    private int m_lastSetIndex = -1;
    private int m_lastEquipHole = -1;
    private int m_lastEquipSelect = -1;

    private int lockPropLen;
    private ItemMallConfig m_jadeCfg;
    #endregion
    #endregion

    List<Transform> m_lstRoomTrans = new List<Transform>();
    List<EquipTempleVisitor> m_lstRoomVist = new List<EquipTempleVisitor>();
    List<EquipTempleVisitor> m_lstEquipHoleVist = new List<EquipTempleVisitor>();
    List<EquipTempleVisitor> m_lstEquipSelectVist = new List<EquipTempleVisitor>();
    /// <summary>
    /// Placeholder seven entries. RegisterEquipGatherEvent replaces the array with the visitors
    /// found under m_strengthenInfoEx, so its length follows the prefab.
    /// </summary>
    private EquipTempleVisitor[] m_strenInfoVistor = new EquipTempleVisitor[7];

    /// <summary>
    /// Hint positions for skill slots, indexed by (slot - selected slot) + 2. Offsets -2..+2
    /// therefore map to entries 0..4, and entry 2 is the selected slot.
    /// </summary>
    Vector3[] m_hitPos = {
                        new Vector3(0.0f,86.0f,0.0f),
                        new Vector3(0.0f,0.0f,0.0f),
                        new Vector3(0.0f,-110.0f,0.0f),
                        new Vector3(0.0f,-200.0f,0.0f),
                        new Vector3(0.0f,-260.0f,0.0f),
                     };
    /// <summary>
    /// Up to three reward entries, created on demand and reused on later presses. ConvertAwards
    /// never yields more than three rewards.
    /// </summary>
    Transform[] m_wardsTrans = new Transform[3];

    EquipTempleProperty[] m_arrProperty = new EquipTempleProperty[PropertyNum];

    int[] m_arrLimitLevel = new int[PropertyNum] { 5, 6, 7, 8, 9, 10, 11, 12, 13 };

    bool mbEuipEnd = true;
    /// <summary>
    /// Besides storing the flag, the setter toggles the collider on the hole container: enabled
    /// while the flag is false and disabled when it is true. Because it reads EquipGatherAccessor,
    /// setting it can create the panel.
    /// </summary>
    bool m_bEquipEnd
    {
        get
        {
            return mbEuipEnd;
        }
        set
        {
            mbEuipEnd = value;
            EquipGatherAccessor.m_equipHoleEx.GetComponent<BoxCollider>().enabled = !value;
        }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuEquipTemple;
        }
    }

    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    private bool LoopCondition()
    {
        return m_loopSliderPage.GetMemberIndex(0, true) == 0 || m_loopSliderPage.GetMemberIndex(0, true) == 5;
    }

    /// <summary>
    /// Order matters here. m_accessor must be fetched first, then ROOMNUM read and the per-room
    /// arrays allocated, because PreInit indexes m_arrTransRoom and m_accessor. Only after that are
    /// the eight global events subscribed.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null )
        {
            m_accessor = uiCtrlObj.GetComponent<EquipTempleUIAccessor>();
        }

        ROOMNUM = EquipTempleManager.SET_NUM;                                                                       
        m_arrGatherConfig = new GatherConfig[ROOMNUM * PropertyNum];
        m_arrEquipData = new EquipTempleData[ROOMNUM];
        m_arrTransRoom = new Transform[ROOMNUM];
        m_arrSuitName = new string[ROOMNUM];

        PreInit();
        GUIGlobalEvent.Instance().OnInitEquipTempleData += HandleInitEquipTempleData;
        GUIGlobalEvent.Instance().OnRefreshEquipTempleData += HandleRefreshEquipTempleData;
        GUIGlobalEvent.Instance().OnEquipGatherOnEquipRst += HandleEquipGatherOnEquip;
        GUIGlobalEvent.Instance().OnEquipGatherOffEquipRst += HandleEquipGatherOffEquip;
        GUIGlobalEvent.Instance().OnEquipGatherSelectSkillRst += HandleEquipGatherSelectSkillRst;
        GUIGlobalEvent.Instance().OnEquipGatherExerciseRst += HandleEquipGatherExerciseRst;
        GUIGlobalEvent.Instance().OnCreateRoleModle += HandleDisplayModle;
        GUIGlobalEvent.Instance().OnEquipGatherPickRewardRst += HandleEquipGatherPickRewardRst;
    }

    /// <summary>
    /// Clears the UI lists, then unsubscribes the same eight handlers InitMenuProc added, so a
    /// destroyed menu receives no more events.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        DestroyUIData();
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnInitEquipTempleData -= HandleInitEquipTempleData;
        GUIGlobalEvent.Instance().OnRefreshEquipTempleData -= HandleRefreshEquipTempleData;
        GUIGlobalEvent.Instance().OnEquipGatherOnEquipRst -= HandleEquipGatherOnEquip;
        GUIGlobalEvent.Instance().OnEquipGatherOffEquipRst -= HandleEquipGatherOffEquip;
        GUIGlobalEvent.Instance().OnEquipGatherSelectSkillRst -= HandleEquipGatherSelectSkillRst;
        GUIGlobalEvent.Instance().OnEquipGatherExerciseRst -= HandleEquipGatherExerciseRst;
        GUIGlobalEvent.Instance().OnCreateRoleModle -= HandleDisplayModle;
        GUIGlobalEvent.Instance().OnEquipGatherPickRewardRst -= HandleEquipGatherPickRewardRst;
    }

    #region InitUI

    /// <summary>
    /// Drops every room model, then recreates three models around the requested room. After the
    /// carousel has moved, it opens that room's panel through RoomOnClick. The callback uses the
    /// captured index, not the value passed to it.
    /// </summary>
    public void SetCurRoomIndex(int index)
    {
        ///删掉所有武魂
        for (int i = 0; i < ROOMNUM; i++)
        {
            DeleteRoleById(i);
        }

        ///创建3个武魂
        InitModel(index,(_index)=>
        {
            if (m_lstRoomTrans.Count > index && index > -1 && m_lstRoomTrans != null)
            {
                ///打开UI
                RoomOnClick(m_lstRoomTrans[index].gameObject);
            }
        });
    }

    /// <summary>
    /// Waits 0.1 seconds before moving the carousel, then reports the index it was asked for, not
    /// one read back from the carousel.
    /// </summary>
    private IEnumerator SetCurIndex(int index, Action<int> onEnd = null)
    {
        /// wait for while
        yield return new WaitForSeconds(0.1f);

        /// set index
        m_loopSliderPage.SetCurIndex(index);

        if (onEnd != null)
        {
            onEnd(index);
        }
    }

    /// <summary>
    /// Creates one carousel entry per room, tags its visitor with the room index, and wires click
    /// and drag on it. The label shows the bare index until InitData writes the level and suit
    /// name.
    /// </summary>
    private void PreInit()
    {
        for (int i = 0; i < ROOMNUM; i++)
        {
            Transform trans = m_accessor.m_roomEx.Add(string.Empty);
            EquipTempleVisitor tempVisitor = trans.GetComponent<EquipTempleVisitor>();
            tempVisitor.indexStr = "TempleRoom_";
            tempVisitor.Index = i;
            UIEventListener.Get(trans.gameObject).onClick = RoomOnClick;
            m_arrTransRoom[i] = trans;
            m_lstRoomVist.Add(tempVisitor);
            m_lstRoomTrans.Add(trans);

            tempVisitor.labels[0].text = i.ToString();
        }

        m_accessor.m_roomEx.repositionNow = true;

        // Dragging either the shared collider or any room entry scrolls the same carousel.
        m_loopSliderPage = LoopSliderPage.InitSliderPage(m_accessor.m_roomEx.gameObject, m_lstRoomTrans.ToArray());
        UIEventListener.Get(m_accessor.m_roomCollider).onDrag = m_loopSliderPage.OnSliderPageDragEvent;
        m_lstRoomTrans.ForEach(x =>
        {
            UIEventListener.Get(x.gameObject).onDrag = m_loopSliderPage.OnSliderPageDragEvent;
        });

        GUIHelper.RegistButtonEvent(m_accessor.m_leftArrow.gameObject, m_loopSliderPage.OnLeftClickEvent);
        GUIHelper.RegistButtonEvent(m_accessor.m_rightArrow.gameObject, m_loopSliderPage.OnRightClickEvent);
        m_loopSliderPage.OnMoveLeft = MoveLeftEvent;
        m_loopSliderPage.OnMoveLeftBefore = MoveLeftBeforeEvent;
        m_loopSliderPage.OnMoveRight = MoveRightEvent;
        m_loopSliderPage.OnMoveRightEnd = MoveRightEndEvent;
        m_loopSliderPage.m_leftArrow = m_accessor.m_rightArrow;
        m_loopSliderPage.m_rightArrow = m_accessor.m_leftArrow;
        // Looping is off. The first visible room is bounded between 0 and ROOMNUM - 3, so three
        // rooms stay visible; for example, 8 rooms allow first indices 0..5.
        m_loopSliderPage.SetLoopCondition(false, loopLeftLimit, ROOMNUM-3);

        // A click on the panel background closes the equip-select popup.
        UIEventListener.Get(EquipGatherAccessor.m_equipGather.gameObject).onClick = delegate(GameObject go) { GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect); };
        UIEventListener.Get(EquipGatherAccessor.m_select_leftArrow.gameObject).onClick = SelectLeftArrowOnClick;
        UIEventListener.Get(EquipGatherAccessor.m_select_rightArrow.gameObject).onClick = SelectRightArrowOnClick;
        UIEventListener.Get(EquipGatherAccessor.m_angryInfoBtn.gameObject).onPress = AngryInfoHint;


    }

    /// <summary>
    /// Runs once per showing, when the first data push arrives. It labels every room with level,
    /// suit name and lowest strength, locks rooms above the player's level, then builds models
    /// around the last room the player can enter.
    /// </summary>
    private void InitData(EquipTempleData[] arrEquipData)
    {
        if (m_init == true)
        {
            return;
        }
        m_init = true;

        m_arrGatherConfig = GatherConfigManager.Instance().GatherConfigs;
        m_arrSuitName = GetSuitNameByEquipLevel();
        /// label
        for (int i = 0; i < arrEquipData.Length; i++)
        {
            Transform roomTrans = m_arrTransRoom[i];
            EquipTempleVisitor visitor = roomTrans.GetComponent<EquipTempleVisitor>();
            // Example: equipment levels 7, 9, 8, 7 and 10 give nLevel 7, so the label gains " +7".
            // Any empty slot gives 0 and the suffix is dropped.
            int nLevel = CalcLowestStrenghenLevel(i);
            if (nLevel > 0)
            {
                visitor.labels[0].text = string.Format("Lv {0} {1} +{2}", arrEquipData[i].equip_limit_level, m_arrSuitName[i], nLevel);
            }
            else
            {
                visitor.labels[0].text = string.Format("Lv {0} {1}", arrEquipData[i].equip_limit_level, m_arrSuitName[i]);
            }

            // Is can open the level
            bool isOpen = (MyPlayerInfo.Instance().Level >= arrEquipData[i].equip_limit_level);
            visitor.sprites[1].enabled = !isOpen;
            visitor.sprites[2].transform.gameObject.SetActive(isOpen);
            visitor.mTrans.GetComponent<BoxCollider>().enabled = isOpen;

			visitor.m_vipFrame.gameObject.SetActive(arrEquipData[i].isVip);
        }

        // Picks the last room in array order whose level requirement the player meets. Its
        // setIndex field, not its array position, is then used as the room to centre on; with no
        // open room, room 0 is used.
        var lastEnableData = arrEquipData.LastOrDefault(x => MyPlayerInfo.Instance().Level >= x.equip_limit_level);
        int curEnableSetIndex = lastEnableData == null ? 0 : lastEnableData.setIndex;


        #region InitRoleDisplay
        #region ReflectionView
        int lockSetIndex = curEnableSetIndex;
        InitModel(lockSetIndex);
        #endregion
        #endregion

        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.EquipTemple);
    }

    /// <summary>
    /// Builds models for three consecutive rooms, with lockSetIndex as the rightmost of them.
    /// Example: 4 moves the carousel to 2 and creates rooms 2, 3 and 4. Values 0 and 1 both show
    /// rooms 0-2. CreateRoleById skips rooms that are still locked.
    /// </summary>
    private void InitModel(int lockSetIndex, Action<int> onEnd = null)
    {
        if (lockSetIndex >= 2)
        {
            StartCoroutine(SetCurIndex(lockSetIndex - 2, onEnd));
            CreateRoleById(lockSetIndex - 2);
            CreateRoleById(lockSetIndex - 1);
            CreateRoleById(lockSetIndex);
        }
        else
        {
            StartCoroutine(SetCurIndex(0,onEnd));
            CreateRoleById(0);
            CreateRoleById(1);
            CreateRoleById(2);
        }
    }

    #endregion

    #region Life Cycle
    /// <summary>
    /// Empties the visitor and transform lists, drops the cached reward entries, and finishes with
    /// the same teardown as hiding the menu.
    /// </summary>
    private void DestroyUIData()
    {
        m_lstRoomTrans.Clear();
        m_lstRoomVist.Clear();
        m_lstEquipHoleVist.Clear();
        m_lstEquipSelectVist.Clear();

        if (m_lstSkillTrans != null)
        {
            m_lstSkillTrans.Clear();
        }

        for (int i = 0; i < m_wardsTrans.Length; i++)
        {
            m_wardsTrans[i] = null;
        }

        OnHideActive();
    }
    /// <summary>
    /// Destroys every model camera and clears m_init, so the next data push rebuilds the screen.
    /// Setting m_bEquipEnd touches the panel accessor. Each room's render texture object is then
    /// destroyed.
    /// </summary>
    protected override void OnHideActive()
    {
        base.OnHideActive();
        UIModleRoot.Ins.DestroyAllCameraCtrs();
        m_init = false;

        m_bEquipEnd = true;

        for (int i = 0; i < m_lstRoomVist.Count; i++)
        {
            if (m_lstRoomVist[i].uiModelView.m_uiTexture != null)
            {
                UnityEngine.Object.Destroy(m_lstRoomVist[i].uiModelView.m_uiTexture.gameObject);
            }
        }
    }
    #endregion

    #region Loop Event
    /// <summary>
    /// The carousel keeps models only for the rooms in view. Member position 2 is the new
    /// right-hand room after a left move, so its model is created once the move finishes.
    /// </summary>
    private void MoveLeftEvent()
    {
        CreateRoleById(m_loopSliderPage.GetMemberIndex(2, true));
    }

    /// <summary>
    /// Runs before a left move, deleting the model of the room at member position 0 while it is
    /// still reported there.
    /// </summary>
    private void MoveLeftBeforeEvent()
    {
        DeleteRoleById(m_loopSliderPage.GetMemberIndex(0, true));
    }

    /// <summary>
    /// After a right move, member position 3 is the room that slid out of view, so its model is
    /// removed.
    /// </summary>
    private void MoveRightEvent()
    {
        DeleteRoleById(m_loopSliderPage.GetMemberIndex(3, true));
    }

    /// <summary>
    /// When a right move ends, the room newly at member position 0 gets its model.
    /// </summary>
    private void MoveRightEndEvent()
    {
        CreateRoleById(m_loopSliderPage.GetMemberIndex(0, true));
    }
    #endregion

    #region Angry Room

    /// <summary>
    /// If no data has arrived yet, the whole menu is hidden instead. Otherwise a model is requested
    /// only for rooms the player's level allows, so DeleteRoleById's matching check deletes exactly
    /// the ids created here.
    /// </summary>
    private void CreateRoleById(int setIdx)
    {
        if (m_arrEquipData == null)
        {
            Hide(true);
            return;
        }

        bool bEnable = (MyPlayerInfo.Instance().Level >= m_arrEquipData[setIdx].equip_limit_level);
        if (bEnable == true)
        {
            GUIGlobalEventHandler.Instance().CreateRoleById(setIdx + 400);
        }
    }

    /// <summary>
    /// Silently does nothing when there is no data. It applies the same level check as
    /// CreateRoleById before releasing id setIdx + 400.
    /// </summary>
    private void DeleteRoleById(int setIdx)
    {
        if (m_arrEquipData == null || m_arrEquipData[setIdx] == null)
        {
            return;
        }

        bool bEnable = (MyPlayerInfo.Instance().Level >= m_arrEquipData[setIdx].equip_limit_level);
        if (bEnable == true)
        {
            GUIGlobalEventHandler.Instance().DeleteRoleById(setIdx + 400);
        }
    }
    #endregion

    #region Angry Skill Select

    /// <summary>
    /// Rebuilds the vertical anger-skill selector from scratch. Each room is classed as active or
    /// inactive, ROOMNUM slots are made sure to exist, active skills go into the centred slot
    /// range, the remaining slots take inactive previews, and the slider is rebuilt. The selection
    /// is then restored from m_selectedSkillId.
    /// </summary>
    private void HandleAngry()
    {
        m_lstActiveDicSkillAndIndex.Clear();
        m_lstUnActiveDicSkilAndIndex.Clear();
        if (m_lstSkillTrans == null)
        {
            m_lstSkillTrans = new List<UnityEngine.Transform>();
        }

        if (m_lstActiveSkillTrans == null)
        {
            m_lstActiveSkillTrans = new List<UnityEngine.Transform>();
        }

        for (int i = 0; i < ROOMNUM; i++)
        {
            // FindAngrySkill takes a 1-based set number, hence i + 1. Its first entry has the
            // highest skill id among the configs unlocked at the room's lowest strength.
            List<ReactSkillConfig> lst = FindAngrySkill( i + 1 , CalcLowestStrenghenLevel(i));
            if (lst.Count != 0)
            {
                m_lstActiveDicSkillAndIndex.Add(new DicSkillAndIndex(lst[0], i));
            }
            else
            {
                EquipTempleData equipData = m_arrEquipData[i];
                // Inactive rooms show the skill from their set's gather config at strength level 5
                // as a preview. Rooms whose skill config lookup fails are left out of both lists.
                int skillId = GatherConfigManager.Instance().GetGatherConfigFromCSV(equipData.setIndex + 1, 5).skillId;
                ReactSkillConfig config = SkillConfigManager.Instance().GetSkillConfig((uint)skillId);
                if (config != null)
                {
                    m_lstUnActiveDicSkilAndIndex.Add(new DicSkillAndIndex(config, i));
                }
            }


        }
        for (int i = 0; i < ROOMNUM; i++)
        {
            EquipTempleVisitor visitor;
            // Slots are reused across calls and created only when missing. Repeated refreshes
            // therefore keep exactly ROOMNUM slots.
            if (m_lstSkillTrans.Count > i)
            {
                visitor = m_lstSkillTrans[i].GetComponent<EquipTempleVisitor>();
            }
            else
            {
                Transform tempTrans = m_accessor.m_angrySelectEx.Add(string.Empty, true);
                visitor = tempTrans.GetComponent<EquipTempleVisitor>();
                visitor.Index = i;
                m_lstSkillTrans.Add(tempTrans);
            }
            visitor.sprites[0].enabled = true;

        }
        // Copy of every slot. Slots filled by active skills are removed from it, and what remains
        // is handed to inactive skills below.
        List<Transform> tempTransLst = new List<Transform>(m_lstSkillTrans);
        // Example: 3 active skills give num 1 and mod 1; the middle is raised from 2 to 4, so
        // slots 3..5 hold them. Zero active skills still yield 4..4, but the fill loop is skipped.
        CaluculateMinMaxIndex(m_lstActiveDicSkillAndIndex.Count, out m_minIndex, out m_maxIndex);
        if (m_lstActiveDicSkillAndIndex.Count != 0)
        {
            for (int i = m_minIndex; i <= m_maxIndex; i++)
            {
                Transform trans = m_lstSkillTrans[i];
                EquipTempleVisitor visitor = trans.GetComponent<EquipTempleVisitor>();

                string atlasName = m_lstActiveDicSkillAndIndex[i-m_minIndex].skill.Icon;
                visitor.sprites[0].atlas = GUIHelper.GetSkillAtlas(atlasName);
                visitor.sprites[0].spriteName = atlasName;
                visitor.sprites[0].color = Color.white;
                visitor.mTrans.GetComponent<UIButtonColor>().enabled = true;

                visitor.SkillIndex = i - m_minIndex;

                // Remembers which slot shows this skill, so the restore step below can scroll
                // straight to the server's selection.
                m_lstActiveDicSkillAndIndex[i - m_minIndex].transIndex = i;
                tempTransLst.Remove(trans);

                UIEventListener.Get(visitor.mTrans.GetComponent<BoxCollider>().gameObject).onPress = ActiveSkillHint;

            }

        }
        // The remaining slots take inactive skills in order; slots beyond the inactive entries are
        // left empty.
        for (int i = 0; i < tempTransLst.Count; ++i)
        {
            EquipTempleVisitor visitor = tempTransLst[i].GetComponent<EquipTempleVisitor>();
            if (i >= m_lstUnActiveDicSkilAndIndex.Count)
            {
                visitor.sprites[0].enabled = false;
                UIEventListener.Get(visitor.mTrans.GetComponent<BoxCollider>().gameObject).onPress = null;
                continue;
            }
            visitor.sprites[0].spriteName = m_lstUnActiveDicSkilAndIndex[i].skill.Icon;
            visitor.mTrans.GetComponent<UIButtonColor>().enabled = false;
            visitor.sprites[0].color = Color.black;

            visitor.SkillIndex = i;

            UIEventListener.Get(visitor.mTrans.GetComponent<BoxCollider>().gameObject).onPress = UnActiveSkillHint;
        }

        // A new slider is built on every call over the same slots. Each slot's collider forwards
        // vertical drags to OnSliderPageDragEvent, which enforces the active range.
        skillSlidePage = SliderPage.InitSliderPage(m_accessor.m_angrySelectEx.gameObject, m_lstSkillTrans.ToArray());
        m_lstSkillTrans.ForEach(x =>
        {
            UIEventListener.Get(x.GetComponent<BoxCollider>().gameObject).onDrag = OnSliderPageDragEvent;
        });

        skillSlidePage.OnMoveLeft = SelectSkillEvent;
        skillSlidePage.OnMoveRight = SelectSkillEvent;

        GUIHelper.RegistButtonEvent(m_accessor.m_skillUpArrow, skillSlidePage.OnLeftClickEvent);
        GUIHelper.RegistButtonEvent(m_accessor.m_skillDownArrow, skillSlidePage.OnRightClickEvent);

        /// SelectSkill
        DicSkillAndIndex dic = m_lstActiveDicSkillAndIndex.FirstOrDefault(x => (int)x.skill.ID == m_selectedSkillId);
        if (dic != null)
        {
            skillSlidePage.SetCurIndex(dic.transIndex);
            SetSkillIconSize(dic.transIndex);
        }
        else
        {
            SetSkillIconSize(4);
            skillSlidePage.SetCurIndex(4);
        }


    }
    #endregion

    #region Sub Component Show 

    /// <summary>
    /// Renders the panel for one room. bRefresh is false when a room is opened and true after a
    /// server refresh. Holes are filled first (property text, default or equipped icon, line VFX,
    /// whether bag candidates exist). The data is then stored back, and the strength label, skill
    /// tip, skill list or lock reset, strengthen section and red point follow in that order.
    /// </summary>
    private void HandleEquipGatherData(EquipTempleData equipData, float time, bool bRefresh)
    {
        Debug.Log ("----------------HandleEquipGatherData----------------");
        Debug.Log("----------------"+equipData.stars+"------------------");

        EquipTempleVisitor[] equipHoleVisitor = EquipGatherAccessor.m_equipHoleEx.GetComponentsInChildren<EquipTempleVisitor>();
        m_lstEquipHoleVist.AddRange(equipHoleVisitor);

        // m_arrSuitName is indexed by setIndex here, matching how InitModel treats setIndex as the
        // room index.
        EquipGatherAccessor.m_lblTopRoomInfo.text = string.Format("Lv {0} {1}", equipData.equip_limit_level, m_arrSuitName[equipData.setIndex]);

        #region Set Equip Part
        for (int i = 0; i < equipHoleVisitor.Length; i++)
        {
            equipHoleVisitor[i].Index = i;
            int slot = (int)m_eEquipSlot[i];
            EquipTempleProperty equipProp = equipData.arrEquipProp[slot];
            #region EquipHolVisitor label
            // A property line is shown only when the slot has a property type and a positive
            // value. Its number is scaled with the equipped item's quality, or quality 0 when no
            // item config is present.
            if (equipProp != null && equipProp.eProperty != E_PROPERTY.NONE && equipData.arrEquipProp[slot].value > 0)
            {
                GUIHelper.ShowActive(equipHoleVisitor[i].trans[1], true);
                GUIHelper.ShowActive(equipHoleVisitor[i].labels[2].transform, false);
                uint quality = 0;
                if (equipData.arrEquip[slot] != null && equipData.arrEquip[slot].Cfg != null)
                {
                    quality = equipData.arrEquip[slot].Cfg.quality;
                }
                equipHoleVisitor[i].labels[1].text = GUIHelper.ConvertProperty(equipData.arrEquipProp[slot].eProperty,false) +
                    " +" + (int)PropertyForShow.scaleProperty(equipData.arrEquipProp[slot].value, E_PropertyScaleType.HUMAN2, (uint)equipData.arrEquipProp[slot].eProperty, quality);
            }
            else
            {
                GUIHelper.ShowActive(equipHoleVisitor[i].trans[1], false);
                GUIHelper.ShowActive(equipHoleVisitor[i].labels[2].transform, true);
            }
            #endregion
            ItemConfig tempCfg = ItemConfigManager.Instance().getItemConfigByJob(MyPlayerInfo.Instance().JobType, equipData.equip_limit_level, equipPos[i]);
            if (tempCfg != null)
            {
                defaultIconCfg[i] = tempCfg;
            }

            // Candidates are matched against the selected room, so m_lastSetIndex must already be
            // set. The hint sprites show only when at least one bag item fits; a null bag leaves
            // them as they were.
            UIItem[] macthEquips = MatchEquip(m_eEquipSlot[i], m_lastSetIndex);
            bool enableRightBg = true;
            if (macthEquips != null)
            {
                enableRightBg = macthEquips.Length == 0 ? false : true;
                m_lstEquipHoleVist[i].sprites[1].enabled = enableRightBg;
                equipHoleVisitor[i].sprites[3].enabled = enableRightBg;
            }

            // Click opens the select popup by default. For an empty hole with no candidates below,
            // the click is removed and a press hint naming the default item is shown instead.
            UIEventListener.Get(equipHoleVisitor[i].mTrans.gameObject).onClick = EquipHoleOnClick;
            UIEventListener.Get(equipHoleVisitor[i].mTrans.gameObject).onPress = null;

            #region EquipHoleVistor Sprite
            if (equipData.arrEquip != null)
            {
                UIItem tempEquip = equipData.arrEquip[slot];
                if (tempEquip != null)
                {
                    equipHoleVisitor[i].sprites[2].enabled = true;
                    equipHoleVisitor[i].sprites[3].enabled = true;
                    SetSpriteIcon(equipHoleVisitor[i].sprites[0], tempEquip.Cfg, equipHoleVisitor[i].sprites[2]);
                    ShowLeftLight(i, time);
                    equipHoleVisitor[i].labels[0].enabled = true;
                    equipHoleVisitor[i].labels[0].text = tempEquip.GetLevelString();

                    if (tempEquip.HasLineVFX)
                    {
                        // Unity's overloaded equality makes a destroyed object compare equal to
                        // null. A goVFX destroyed below is therefore recreated here rather than
                        // reused.
                        if (equipHoleVisitor[i].goVFX == null)
                        {
                            equipHoleVisitor[i].goVFX = tempEquip.GetLineVFXGo(equipHoleVisitor[i].mTrans, true);
                        }
                        else
                        {
                            tempEquip.SetLineVFXGo(equipHoleVisitor[i].goVFX);
                        }
                        GUIHelper.SetVFXShaderTop(equipHoleVisitor[i].goVFX);
                    }
                }
                else
                {
                    equipHoleVisitor[i].sprites[2].enabled = false;
                    if (equipHoleVisitor[i].goVFX != null)
                    {
                        UnityEngine.Object.Destroy(equipHoleVisitor[i].goVFX);
                    }
                    SetSpriteIcon(equipHoleVisitor[i].sprites[0], defaultIconCfg[i]);
                    equipHoleVisitor[i].sprites[0].color = GUIHelper.DisableColor;
                    equipHoleVisitor[i].labels[0].enabled = false;
                    HideLeftLight(i);
                    if (!enableRightBg)
                    {
                        UIEventListener.Get(equipHoleVisitor[i].mTrans.gameObject).onClick = null;
                        UIEventListener.Get(equipHoleVisitor[i].mTrans.gameObject).onPress = (GameObject go, bool state) =>
                        {
                            if (state)
                            {
                                string format = GUIHelper.ParseStringTable(1009003);
                                // tempCfg is captured from this loop iteration, so the hint names
                                // the default item for this hole even if the hole is pressed much
                                // later.
                                string hint = string.Format(format, tempCfg.name);
                                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(hint, false);

                                ComponentSingleton<HintBoxUI>.Ins.m_accessor.m_MSGLabel.spacingX = 2;
                            }
                            else
                            {
                                ComponentSingleton<HintBoxUI>.Ins.Hide();
                            }
                        };
                    }
                }
            }
            #endregion
        }
        #endregion


        #region Strengthen Label
        // The strength label appears from +5. The activation sound and share check fire only when
        // the level rose to 7 or more, and only on a server refresh, not when a room is opened.
        // Writes the received data back into the room array, because strength, skill, cost and
        // lock code read m_arrEquipData[m_lastSetIndex].
        m_arrEquipData[m_lastSetIndex] = equipData;
        bool showLabel = m_lowestStrengthLevel >= 5;
        EquipGatherAccessor.m_lowestLbl.enabled = showLabel;
        if (m_lowestStrengthLevel > lastStrengthLevel && m_lowestStrengthLevel >= 7 && bRefresh)
        {
            GUISFXHelper.PlaySFX(E_SfxType.shuxingjihuo);
            if (Logger.ms_bEnabled) { Logger.Log("激活套装"); }

            if (equipData != null && equipData.arrEquip != null && equipData.arrEquip[0] != null && equipData.arrEquip[0].Cfg != null)
            {
                CheckShareState((int)equipData.arrEquip[0].Cfg.level_limit);
            }
        }
        // The baseline is updated on every call, room opens included. Example: opening a room
        // already at +8 and then refreshing it still at +8 plays nothing, because 8 is not greater
        // than 8.
        lastStrengthLevel = m_lowestStrengthLevel;
        if (showLabel)
        {
            EquipGatherAccessor.m_lblInactiveTip.enabled = false;
            EquipGatherAccessor.m_strengthLightBG.transform.ShowActive(true);
            EquipGatherAccessor.m_lowestLbl.text = "+" + m_lowestStrengthLevel;
        }
        else
        {
            EquipGatherAccessor.m_lblInactiveTip.enabled = true;
            EquipGatherAccessor.m_strengthLightBG.transform.ShowActive(false);
        }
        #endregion

        // The modify button works only from +5, the same threshold as the strength label.
        GUIHelper.SetButtonActive(showLabel, EquipGatherAccessor.m_modifyBtn.GetComponent<UIButton>());

        #region Skill
        HandleSkillTip(equipData);
        #region AngryInfoBg
        // A refresh may have changed a room's lowest strength, so the skill selector is rebuilt.
        // Opening a room only clears any lock toggles left from the previous room.
        if (bRefresh)
        {
            HandleAngry();
        }
        else
        {
            ResetLockToogle();
        }
        #endregion
        #endregion
        #region Strengthen 
        HandleStrengthenInfo(equipData);
        #endregion

        JudgeRedPoint(equipData);


        m_bEquipEnd = true;

        // Reading m_countDownGo creates the object if it is missing. Destroying it here stops the
        // 5-second fallback timer started in EquipSelectOnClick, because the data it waited for
        // has arrived.
        if (m_countDownGo != null)
        {
            UnityEngine.Object.Destroy(m_countDownGo);
        }
    }

    /// <summary>
    /// Records each suit level once in PlayerPrefs, as one concatenated string under a single key.
    /// The level is appended even when sharing is not available, so the share prompt is offered at
    /// most once per recorded level. Example: an empty record and level 40 store "40"; a second
    /// call with 40 returns early.
    /// </summary>
    public void CheckShareState(int level)
    {


        string strLevel = level.ToString();
        string strShareInfo = UnityEngine.PlayerPrefs.GetString("EquipSuitLevel");

        if (Logger.ms_bEnabled) { Logger.Log(" suit level is " + strLevel + "/ShareInfoUI.CanShareInfo : " + ShareInfoUI.CanShareInfo + "/already shareinfo  " + strShareInfo); }
        if (strShareInfo.Contains(strLevel))
        {
            if (Logger.ms_bEnabled) { Logger.Log("已分享" + strLevel); }
            return;
        }

        strShareInfo = strShareInfo + strLevel;
        UnityEngine.PlayerPrefs.SetString("EquipSuitLevel", strShareInfo);

        if (ShareInfoUI.CanShareInfo)
        {
            ComponentSingleton<ShareInfoUI>.Ins.ShowASuitEquip(level);
        }

    }

    /// <summary>
    /// Centres count items on a middle slot equal to the rounded-up half of count, but never below
    /// 4. Examples: count 2 gives 3..4; count 4 gives 2..5; count 9 gives middle 5 and 1..9. Counts
    /// 0 and 1 both give 4..4.
    /// </summary>
    private void CaluculateMinMaxIndex(int count, out int minIndex, out int maxIndex)
    {
        int num = count / 2;
        int mod = count % 2;
        int middleIndex = mod > 0 ? num + 1 : num;
        if (middleIndex < 4)
        {
            middleIndex = 4;
        }

        if (num > 0)
        {
            minIndex = middleIndex - num;
            if (mod == 0)
            {
                maxIndex = middleIndex + num-1;
            }
            else
            {
                maxIndex = middleIndex + num;
            }
        }
        else
        {
            minIndex = middleIndex;
            maxIndex = middleIndex;
        }
    }

    /// <summary>
    /// Puts the skill tip into its empty state: icon and level hidden, light fill at 0, button
    /// collider off, light and strength background hidden.
    /// </summary>
    private void DisableAngryInfoTip()
    {
        EquipGatherAccessor.m_angryInfoVisitor.sprites[0].enabled = false;
        EquipGatherAccessor.m_angryInfoVisitor.labels[2].enabled = false;
        EquipGatherAccessor.m_angrySkillLight.fillAmount = 0;
        EquipGatherAccessor.m_angryInfoBtn.GetComponent<BoxCollider>().enabled = false;
        EquipGatherAccessor.m_angryInfoLight.enabled = false;
        EquipGatherAccessor.m_strengthLightBG.transform.ShowActive(false);
    }

    private void EnableAngryInfoTip()
    {
        EquipGatherAccessor.m_angryInfoVisitor.sprites[0].enabled = true;
        EquipGatherAccessor.m_angryInfoBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Fills the strengthen section. It clears old text, then shows stars (at 9, the full-level
    /// objects swap in), the star return percent, the seven property rewards, and the current and
    /// next strength details with the total return percent and extra attributes. Box states, modify
    /// info and costs follow, and finally the room's model is rebuilt.
    /// </summary>
    private void HandleStrengthenInfo(EquipTempleData data)
    {
        Debug.Log("------------HandleStrengthenInfo---------------");
        Debug.Log(data.arrEquip.Length);
        #region Improve
        EquipGatherAccessor.m_lbAttrReturn[0].text = string.Empty;
        EquipGatherAccessor.m_lbAttrReturn[1].text = string.Empty;
        EquipGatherAccessor.m_lbCurrentLevelStrength.text = string.Empty;
        EquipGatherAccessor.m_lbNextLevelStrength.text = string.Empty;
        EquipGatherAccessor.m_lbAttrReturnTip.text = string.Empty;
        EquipGatherAccessor.m_svStrengthen.GetComponent<UIScrollView>().ResetPosition();

        // 9 stars is treated as full: the objects listed in m_objHideFullLevel are hidden and the
        // full-level label is shown.
        if (data.stars == 9)
        {
            foreach (GameObject obj in EquipGatherAccessor.m_objHideFullLevel)
            {
                obj.SetActive(false);
            }
            EquipGatherAccessor.m_lbMofifyFullLevel.SetActive(true);
        }
        else
        {
            foreach (GameObject obj in EquipGatherAccessor.m_objHideFullLevel)
            {
                obj.SetActive(true);
            }
            EquipGatherAccessor.m_lbMofifyFullLevel.SetActive(false);
        }

        for (int index = 0; index < 9; index++)
        {            
            if (index < data.stars)
            {
                GUIHelper.ShowActive(EquipGatherAccessor.m_Stars[index].transform, true);
            }
            else
            {
                GUIHelper.ShowActive(EquipGatherAccessor.m_Stars[index].transform, false);
            }
        }

        int nIndex = 0;

        int uiStar = data.stars;
        GatherConfig config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, data.strengthLevel);
        if (config != null)
        {
            // Example: 4 stars with exercise_add_percent 5 show "20%". A missing config at the
            // current strength clears the label.
            int percent = uiStar * config.exercise_add_percent;
            string percentStr = percent.ToString() + "%";
            EquipGatherAccessor.m_lbAttrReturnStar.text = percentStr;
        }
        else
        {
            EquipGatherAccessor.m_lbAttrReturnStar.text = string.Empty;
        }
      
        #region Set Property info
        // Below +7 every property reward is listed in the muted colour. From +7 on, rewards whose
        // level is at or below the current strength switch to the highlight colour.
        if (data.strengthLevel < 7)
        {
            for (int i = 0; i < m_arrPropertyLevel.Length; i++)
            {
                config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, m_arrPropertyLevel[i]);
                if (config == null)
                {
                    EquipGatherAccessor.m_lbAttributes[i].text = string.Empty;
                    continue;
                }
                PropertyDescConfig propertyDescConfig = PropertyDescConfigManager.Instance().
                    GetCofig((int)config.full_add_attr_type);

                string info = "[c2b9ad]";
                float scale = PropertyForShow.scaleProperty(config.full_add_attr, E_PropertyScaleType.HUMAN, (uint)config.full_add_attr_type);
                EquipGatherAccessor.m_lbAttributes[i].text = "[c2b9ad]+" + m_arrPropertyLevel[i] + " " + propertyDescConfig.Chinese + " " + scale + "[-]";
            }
        }
        else
        {
            for (int i = 0; i < m_arrPropertyLevel.Length; i++)
            {
                config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, m_arrPropertyLevel[i]);
                if (config == null)
                {
                    EquipGatherAccessor.m_lbAttributes[i].text = string.Empty;
                    continue;
                }
                PropertyDescConfig propertyDescConfig = PropertyDescConfigManager.Instance().
                    GetCofig((int)config.full_add_attr_type);

                string info = "[c2b9ad]";
                float scale = PropertyForShow.scaleProperty(config.full_add_attr, E_PropertyScaleType.HUMAN, (uint)config.full_add_attr_type);

                if (m_arrPropertyLevel[i] <= data.strengthLevel)
                {
                    info = "[00ff00]";
                }
                EquipGatherAccessor.m_lbAttributes[i].text = string.Format("{0}+{1} {2} {3}[-]", info, 
                    m_arrPropertyLevel[i], propertyDescConfig.Chinese, scale);
            }
        }
        #endregion

        EquipGatherAccessor.m_lbAttrReturnTip.text = string.Empty;
        // Below +7 the tip previews the level-7 config, which must exist for the set because it is
        // read without a null check.
        if (data.strengthLevel < 7)
        {
            config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, 7);
            PropertyDescConfig propertyDescConfig = PropertyDescConfigManager.Instance().
                    GetCofig((int)config.full_add_attr_type);

            EquipGatherAccessor.m_lbStrengthTip.text = GUIHelper.ParseStringTable(1050405);
            float scale = PropertyForShow.scaleProperty(config.full_add_attr, E_PropertyScaleType.HUMAN, (uint)config.full_add_attr_type);
            EquipGatherAccessor.m_lbCurrentLevelStrength.text = GUIHelper.ParseStringTable(1050406) + config.full_return_percent + "%\n"
                + propertyDescConfig.Chinese + " +" + scale + "[-]";
            EquipGatherAccessor.m_lbAttrReturnTip.text = string.Empty;
        }    
        else
        {
            config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, data.strengthLevel);
            EquipGatherAccessor.m_lbStrengthTip.text = GUIHelper.ParseStringTable(1050407) + config.equipLevel.ToString() + "[-]";
            PropertyDescConfig propertyDescConfig = PropertyDescConfigManager.Instance().
                    GetCofig((int)config.full_add_attr_type);

            float scale = PropertyForShow.scaleProperty(config.full_add_attr, E_PropertyScaleType.HUMAN, (uint)config.full_add_attr_type);
            EquipGatherAccessor.m_lbCurrentLevelStrength.text = GUIHelper.ParseStringTable(1050408) + GUIHelper.ParseStringTable(1050409) + config.full_return_percent
                + "%\n[-][00ff00]" + propertyDescConfig.Chinese + " +" + scale + "[-]";

            // The next-level line is shown only when the set has a config one level above the
            // current strength; at the top level it is cleared.
            config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, data.strengthLevel + 1);

            if (config != null)
            {
                propertyDescConfig = PropertyDescConfigManager.Instance().
                        GetCofig((int)config.full_add_attr_type);

                scale = PropertyForShow.scaleProperty(config.full_add_attr, E_PropertyScaleType.HUMAN, (uint)config.full_add_attr_type);
                EquipGatherAccessor.m_lbNextLevelStrength.text = GUIHelper.ParseStringTable(1050410) + GUIHelper.ParseStringTable(1050411) + "[c2b9ad]" + config.full_return_percent
                + "%[-]\n[c2b9ad]" + propertyDescConfig.Chinese + " +" + scale + "[-]";
            }
            else
            {
                EquipGatherAccessor.m_lbNextLevelStrength.text = string.Empty;
            }

            // Total return is the config's full return plus stars times the per-star bonus.
            // Example: 30 + 3 × 5 shows 45%.
            config = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, data.strengthLevel);
            int fullReturnPercent = config.full_return_percent;
            int totalPercent = data.stars * config.exercise_add_percent;
            int totalReturnPercent = fullReturnPercent + totalPercent;
            string totalReturStr = totalReturnPercent.ToString();
            EquipGatherAccessor.m_lbAttrReturnTip.text = GUIHelper.ParseStringTable(1050412) + totalReturStr + "%[-]";

            #region SetSmallProperty
            PlayerProperty playerProperty = MyPlayerInfo.Instance().Property;

            ActorPropertyItem actorPropertyItem = playerProperty.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE_EXT);
            E_PROPERTY eScaleAttri = E_PROPERTY.NONE;
            int nScaleAttri = 0;
            // Reads scaleAttachAttrList by property enum value 1..64, so the list needs at least
            // 65 entries. Each positive value adds one line to both columns (value, then name),
            // keeping the two labels aligned row by row.
            for (int index = 1; index < 65; index++)
            {
                eScaleAttri = (E_PROPERTY)index;

                if (data.scaleAttachAttrList != null)
                {
                    nScaleAttri = (int)data.scaleAttachAttrList[index];
                }
                else
                {
                    nScaleAttri = 0;
                }

                if (nScaleAttri > 0)
                {
                    EquipGatherAccessor.m_lbAttrReturn[1].text = EquipGatherAccessor.m_lbAttrReturn[1].text + "[ffecb4]" + nScaleAttri.ToString() + "\n";

                    propertyDescConfig = PropertyDescConfigManager.Instance().GetCofig(index);
                    EquipGatherAccessor.m_lbAttrReturn[0].text = EquipGatherAccessor.m_lbAttrReturn[0].text + string.Format("[ffc766]{0}\n", propertyDescConfig.Chinese);
                }  
            }
            #endregion
        }
        #endregion

        #region Strengthen Box
        // The toggle object is renamed to the box index, because ToggleOnChange parses that name
        // to know which lock changed.
        foreach (EquipTempleVisitor visitor in m_strenInfoVistor)
        {
            visitor.Index = nIndex;
            visitor.trans[0].name = nIndex.ToString();
            visitor.labels[0].text = "+" + data.arrProperty[nIndex].level;
            EventDelegate.Add(visitor.trans[0].gameObject.GetComponent<UIToggle>().onChange, ToggleOnChange);

            // A box and its lock unlock once the lowest strength across all five items reaches the
            // box's level.
            bool isEnablePropt = (m_lowestStrengthLevel >= m_arrPropertyLevel[nIndex]);

            visitor.labels[0].text = "+" + m_arrPropertyLevel[nIndex].ToString();
            visitor.labels[1].text = " ";
            visitor.labels[2].text = " ";
            visitor.labels[3].text = visitor.labels[0].text;
            visitor.labels[4].text = " ";

            visitor.trans[1].gameObject.SetActive(isEnablePropt);
            visitor.trans[2].gameObject.SetActive(!isEnablePropt);
            // The lock toggle is deactivated here. ToggleOnChange only copies values from toggles
            // whose object is active.
            visitor.trans[0].gameObject.SetActive(false);

            SetBoxStatu(visitor, isEnablePropt, data.arrHasGot[nIndex], nIndex);

            // Boxes whose level has no gather config for this set are hidden entirely.
            bool isInactive = GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, m_arrPropertyLevel[nIndex]) != null;
            GUIHelper.ShowActive(visitor.mTrans, isInactive);
			EquipGatherAccessor.m_plStrengthen.Refresh();
            ++nIndex;
        }
        #endregion

        if (m_lowestStrengthLevel < 7)
        {
            GUIHelper.HideTransform(EquipGatherAccessor.m_modifyInfo);
        }
        else
        {
            GUIHelper.ShowTransform(EquipGatherAccessor.m_modifyInfo);
        }

        SetJadeInfo(GetCostJade(), GetJadeTotal());
        
        // Deleting and then recreating the model makes the rendered role pick up the changed
        // equipment.
        DeleteRoleById(m_lastSetIndex);
        CreateRoleById(m_lastSetIndex);
    }

    /// <summary>
    /// Decides a box's state. Unlocked and not yet collected gives Opening (clickable, full alpha,
    /// smaller button, a flash VFX created once). Collected gives Opened, and locked and not
    /// collected gives NotOpen. Any state but Opening shows the level text at 0.3 alpha and
    /// destroys the box's VFX.
    /// </summary>
    private void SetBoxStatu(EquipTempleVisitor visitor, bool isEnableProp, bool hasGot, int i)
    {
        UISprite boxSprite = visitor.sprites[0];
        UILabel techLabel = visitor.labels[0];
        visitor.buttons[0].transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        visitor.buttons[0].transform.localPosition = new Vector3(9.0f, 3.0f, 0);
        if (isEnableProp)
        {
            if (hasGot)
            {
                arrEBoxOpenStatu[i] = EBoxOpenStatu.Opened;
            }
            else
            {
                arrEBoxOpenStatu[i] = EBoxOpenStatu.Opening;
                visitor.buttons[0].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                visitor.buttons[0].transform.localPosition = new Vector3(5.0f, 0, 0);
                if (arrBoxVFX[i] == null)
                {
                    arrBoxVFX[i] = GUIHelper.LoadGUIVFX("ui_flash_02").transform;

                    if (arrBoxVFX[i].GetComponentInChildren<NcParticleSystem>() != null)
                    {
                        arrBoxVFX[i].GetComponentInChildren<NcParticleSystem>().renderer.material.shader = Shader.Find("Particles/AdditiveNGUI_50");
                    }

                    arrBoxVFX[i].parent = visitor.buttons[0].transform;
                    arrBoxVFX[i].localPosition = Vector3.zero;
                    arrBoxVFX[i].localScale = new Vector3(120f, 120f, 0.0f);
                }
            }
        }
        else
        {
            if (hasGot)
            {
                arrEBoxOpenStatu[i] = EBoxOpenStatu.Opened;
            }
            else
            {
                arrEBoxOpenStatu[i] = EBoxOpenStatu.NotOpen;
            }
        }



        if (arrEBoxOpenStatu[i] == EBoxOpenStatu.Opening)
        {
            techLabel.enabled = false;
            visitor.buttons[0].GetComponent<UIButton>().enabled = true;
            boxSprite.alpha = 1.0f;
        }
        else
        {
            techLabel.enabled = true;
            visitor.buttons[0].GetComponent<UIButton>().enabled = false;
            boxSprite.alpha = 0.3f;
            SafeDestroy(arrBoxVFX[i]);
        }
        // The enum value indexes arrBoxStatuSprite, so the sprite always matches the state just
        // chosen.
        boxSprite.spriteName = arrBoxStatuSprite[(int)arrEBoxOpenStatu[i]];
        boxSprite.MakePixelPerfect();
    }

    /// <summary>
    /// Fills the equip-select popup for one hole. Entry 0 is a dimmed default icon that means "take
    /// off"; the matching bag items follow. Children from index 1 onward are destroyed first, so
    /// the template child at index 0 survives. A null bag leaves the popup as it was.
    /// </summary>
    private void HandleEquipSelect(int equipHoleIndex)
    {
        DeleteChildren(EquipGatherAccessor.m_selectEx.transform, 1);

        UIItem[] macthEquips = MatchEquip(m_eEquipSlot[equipHoleIndex],m_lastSetIndex);
        if (macthEquips == null)
        {
            return;
        }
        // One extra entry holds the take-off choice. Example: 3 matches make 4 entries, a 414-wide
        // background and no scroll arrows.
        m_arrMacthEquip = new UIItem[macthEquips.Length + 1];
        AdjustEquipSelectBgWidth(m_arrMacthEquip.Length);
        #region MyRegion
        for (int i = 1; i < m_arrMacthEquip.Length; i++)
        {
            m_arrMacthEquip[i] = macthEquips[i - 1];
        }

        for (int i = 0; i < m_arrMacthEquip.Length; i++)
        {
            Transform go = EquipGatherAccessor.m_selectEx.Add(string.Empty,false);
            EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();
            if (visitor)
            {
                visitor.Index = i;
                visitor.EquipHoleIndex = equipHoleIndex;
                GUIHelper.RegistButtonEvent(go.gameObject, EquipSelectOnClick);
                if (i != 0)
                {
                    if (m_arrMacthEquip[i] != null)
                    {
                        SetSpriteIcon(visitor.sprites[0], m_arrMacthEquip[i].Cfg, visitor.sprites[1]);
                    }
                    visitor.labels[0].enabled = true;
                    visitor.labels[0].text = m_arrMacthEquip[i].GetLevelString();
                }
                else
                {
                    SetSpriteIcon(visitor.sprites[0], defaultIconCfg[equipHoleIndex]);
                    visitor.sprites[0].color = GUIHelper.DisableColor;
                    visitor.labels[1].enabled = true;
                }
            }
        }
        #endregion
        EquipGatherAccessor.m_selectEx.repositionNow = true;
    }

    /// <summary>
    /// Destroys every child from index onward and leaves earlier children in place. Nothing happens
    /// when childCount is at most index.
    /// </summary>
    private void DeleteChildren(Transform rootTrans, int index)
    {
        int childCount = rootTrans.childCount;
        if (childCount <= index)
        {
            return;
        }

        for(int i = index; i < childCount ; i++)
        {
            UnityEngine.Object.Destroy(rootTrans.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Keeps bag items of the player's class, for the given slot, at item level 5 or more, with
    /// quality 3 or 4, whose level_limit lies in [equip_limit_level, equip_limit_level + 10), and
    /// only while the player meets the room's open level. Example: a room limit of 40 accepts
    /// 40..49. The result is null only when the bag array is null.
    /// </summary>
    private UIItem[] MatchEquip(E_UI_ITEMS_EQUIP equipSlot, int setIndex)
    {
        UIItem[] bagItems = BagManager.Instance().bagCells;
        if (bagItems == null)
        {
            return null;
        }

        var temps = bagItems.Where(uiItem =>
                  {
                      return uiItem != null
                          && uiItem.IsMyClass()
                          && MyPlayerInfo.Instance().Level >= m_arrEquipData[setIndex].open_level
                          && uiItem.Cfg.level_limit >= m_arrEquipData[setIndex].equip_limit_level
                          && uiItem.Cfg.level_limit < m_arrEquipData[setIndex].equip_limit_level + 10

                    && uiItem.EquipSlot == equipSlot
                    && uiItem.Level >= 5 && (uiItem.Cfg.quality == 3 || uiItem.Cfg.quality == 4);
                  });

        return temps.ToArray();
    }

    /// <summary>
    /// A null config leaves the sprite untouched. Otherwise the icon and background are formatted,
    /// the tint is reset to white, and the sprite is disabled and re-enabled after the frame ends.
    /// </summary>
    private void SetSpriteIcon(UISprite sprite, ItemConfig cfg, UISprite bg = null)
    {
        if (cfg == null)
        {
            return;
        }
        if (bg != null)
        {
            bg.enabled = true;
        }
        GUIHelper.FormatEquipView(sprite, cfg, bg,true);
        sprite.color = Color.white;
        StartCoroutine(DelaySetSpriteEnable(sprite));
    }

    private IEnumerator DelaySetSpriteEnable(UISprite sprite)
    {
        yield return new WaitForEndOfFrame();
        sprite.enabled = false;
        sprite.enabled = true;
    }

    /// <summary>
    /// Recomputed on every read for the selected room, so it always reflects the latest data stored
    /// in m_arrEquipData.
    /// </summary>
    private int m_lowestStrengthLevel
    {
        get
        {
            return CalcLowestStrenghenLevel(m_lastSetIndex);
        }
    }

    /// <summary>
    /// Returns the lowest item level among the set's equipment, or 0 when the array is null or any
    /// slot is empty. Example: levels 9, 7, 12, 8, 10 return 7.
    /// </summary>
    private int CalcLowestStrenghenLevel(int setIndex)
    {
    		if (m_arrEquipData[setIndex].arrEquip == null)
    		{
    			return 0;
    		}
        if (m_arrEquipData[setIndex].arrEquip.All(x => x != null))
        {
            var temp = m_arrEquipData[setIndex].arrEquip.OrderBy(equip => equip.Level).Select(equip => equip.Level);
            return temp.ToArray()[0];
        }
        return 0;
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// Only vertical drags beyond 2 units count. A downward drag calls MoveRight unless the slider
    /// already sits at m_minIndex; an upward drag calls MoveLeft unless it is at m_maxIndex. The
    /// selection therefore cannot be dragged off the active skills.
    /// </summary>
    public void OnSliderPageDragEvent(GameObject go, Vector2 delta)
    {
        if (delta.y < -2.0f)
        {
            if (skillSlidePage.curIndex == m_minIndex)
            {
                return;
            }
            skillSlidePage.MoveRight();
        }
        else if (delta.y > 2.0f)
        {
            if (skillSlidePage.curIndex == m_maxIndex)
            {
                return;
            }
            skillSlidePage.MoveLeft();
        }
    }

    /// <summary>
    /// Runs after every slider move. It rescales the icons, then requests the selected skill for
    /// its room, sending the room index and skill id; HandleEquipGatherSelectSkillRst stores the
    /// confirmed choice.
    /// </summary>
    private void SelectSkillEvent()
    {
        SetSkillIconSize(skillSlidePage.curIndex);
        // visitor.SkillIndex indexes the active list. Slots outside m_minIndex to m_maxIndex hold
        // inactive skills and send nothing.
        EquipTempleVisitor visitor = m_lstSkillTrans[skillSlidePage.curIndex].GetComponent<EquipTempleVisitor>();
        if (visitor != null && m_lstActiveDicSkillAndIndex.Count != 0
            && skillSlidePage.curIndex >= m_minIndex && skillSlidePage.curIndex <= m_maxIndex)
        {
            m_accessor.m_skillSelectTiplbl.text = m_lstActiveDicSkillAndIndex[visitor.SkillIndex].skill.Name;

            // Stopping by name before starting restarts the fade, so the name stays on screen for
            // the full time after the latest selection.
            StopCoroutine("ShowSkillSelectTipAnim");
            StartCoroutine("ShowSkillSelectTipAnim");

            GUIGlobalEventHandler.Instance().EquipGatherSelectSkillReq(m_lstActiveDicSkillAndIndex[visitor.SkillIndex].index,
                (int)m_lstActiveDicSkillAndIndex[visitor.SkillIndex].skill.ID);
        }
        GUISFXHelper.PlaySFX(E_SfxType.louceng_huadong);
    }

    /// <summary>
    /// Snaps the tip to transparent, fades it in over 0.5 s, and starts fading it out 2.5 s after
    /// the start, the fade-in included.
    /// </summary>
    private IEnumerator ShowSkillSelectTipAnim()
    {
        TweenAlpha.Begin(m_accessor.m_skillSelectTip.gameObject, 0.0f, 0);
        TweenAlpha.Begin(m_accessor.m_skillSelectTip.gameObject, 0.5f, 1.0f);
        yield return new WaitForSeconds(2.5f);
        TweenAlpha.Begin(m_accessor.m_skillSelectTip.gameObject, 0.5f, 0.0f);
        yield return null;
    }


    private void HandleLblTweenAlpha(GameObject obj, float time, float to)
    {
        UILabel[] labels = obj.transform.GetComponentsInChildren<UILabel>();
        foreach (UILabel lbl in labels)
        {
            TweenAlpha.Begin(lbl.gameObject, time, to);
        }
    }

    /// <summary>
    /// Tweens the selected icon to 1.2 and sets up to two neighbours on each side to their fixed
    /// scales. The index checks keep edge slots from reaching outside m_members.
    /// </summary>
    private void SetSkillIconSize(int curIndex)
    {
        int length = skillSlidePage.m_members.Length;
        TweenScale.Begin(skillSlidePage.m_members[curIndex].gameObject, 0.3f, new Vector3(1.2f, 1.2f, 1.2f));
        if (curIndex - 1 >= 0)
        {
            skillSlidePage.m_members[curIndex-1].localScale = skillIconSmall;
        }
        if (curIndex - 2 >= 0)
        {
            skillSlidePage.m_members[curIndex - 2].localScale = skillIconSmaller;
        }
        if (curIndex + 1 <= length - 1)
        {
            skillSlidePage.m_members[curIndex+1].localScale = skillIconSmall;
        }
        if (curIndex + 2 <= length - 1)
        {
            skillSlidePage.m_members[curIndex + 2].localScale = skillIconSmaller;
        }
    }


    #region Improve
    private int GetJadeTotal()
    {
        int totalJadeNum = BagManager.Instance().getItemTotalNum(JADEID);
        return totalJadeNum;
    }

    /// <summary>
    /// Shows "have/need" for jade and gold, in red when the need exceeds what the player holds.
    /// Example: 3 jade against a cost of 5 shows "3/5" in red.
    /// </summary>
    private void SetJadeInfo(int costJade, int totalJade)
    {
        EquipGatherAccessor.m_lblJadeCost.color = (costJade > totalJade) ? Color.red : GUIHelper.MakeColor(255, 236, 180);
        EquipGatherAccessor.m_lblJadeCost.text = totalJade.ToString() + "/" + costJade.ToString();

        long costGold = GetCostGold();
        long totalGold = MyPlayerInfo.Instance().MyAssetProperty.gold;
        EquipGatherAccessor.m_lblGoldCost.color = (costGold > totalGold) ? Color.red : GUIHelper.MakeColor(255, 236, 180);
        EquipGatherAccessor.m_lblGoldCost.text = GUIHelper.FormatCoinStr(totalGold) + "/" + GUIHelper.FormatCoinStr(costGold);
    }

    /// <summary>
    /// Adds lockOneCostJade from the level 7 + i config for each locked property i, plus the base
    /// costJade at the current lowest strength. Example: locks 0 and 2 add the level 7 and level 9
    /// lock costs. Missing configs add nothing.
    /// </summary>
    private int GetCostJade()
    {
        int costJade = 0;
        EquipTempleData equipData = m_arrEquipData[m_lastSetIndex];
        for (var i = 0; i < arrlockInfo.Length; i++)
        {
            if (arrlockInfo[i])
            {
                GatherConfig lockOneConfig = GatherConfigManager.Instance().GetGatherConfigFromCSV(equipData.setIndex + 1,
                    7 + i);
                if (lockOneConfig != null)
                {
                    costJade += lockOneConfig.lockOneCostJade;
                }
            }
        }
        GatherConfig lowestConfig = GatherConfigManager.Instance().GetGatherConfigFromCSV(equipData.setIndex + 1, 
            m_lowestStrengthLevel);
        if (lowestConfig != null)
        {
            costJade += lowestConfig.costJade;
        }

        return costJade;
    }

    /// <summary>
    /// Same structure as GetCostJade, summing lockCostGold for each locked property plus costGold
    /// at the current lowest strength.
    /// </summary>
    private long GetCostGold()
    {
        long costGold = 0;
        EquipTempleData equipData = m_arrEquipData[m_lastSetIndex];
        for (var i = 0; i < arrlockInfo.Length; i++)
        {
            if (arrlockInfo[i])
            {
                GatherConfig lockOneConfig = GatherConfigManager.Instance().GetGatherConfigFromCSV(equipData.setIndex + 1,
                    7 + i);
                if (lockOneConfig != null)
                {
                    costGold += lockOneConfig.lockCostGold;
                }
            }
        }
        GatherConfig lowestConfig = GatherConfigManager.Instance().GetGatherConfigFromCSV(equipData.setIndex + 1,
            m_lowestStrengthLevel);
        if (lowestConfig != null)
        {
            costGold += lowestConfig.costGold;
        }

        return costGold;
    }

    /// <summary>
    /// The width grows by 90 per entry from 144 for one entry, capped at 504 from five entries up.
    /// The scroll arrows appear only at five or more entries, when the list is wider than the
    /// background.
    /// </summary>
    private void AdjustEquipSelectBgWidth(int num)
    {
        int width = 0;
        switch (num)
        {
            case 1:
                width = 144;
                break;
            case 2:
                width = 234;
                break;
            case 3:
                width = 324;
                break;
            case 4:
                width = 414;
                break;
            default:
                width = 504;
                break;
        }
        EquipGatherAccessor.m_equipSelectVistor.sprites[0].width = width;
        EquipGatherAccessor.m_equipSelectVistor.buttons[0].gameObject.SetActive(num >= 5);
        EquipGatherAccessor.m_equipSelectVistor.buttons[1].gameObject.SetActive(num >= 5);
    }

    /// <summary>
    /// Inserts a line break after every run of 23 non-whitespace characters, then appends the text
    /// to the description label in one of two colour tags depending on isActived.
    /// </summary>
    private void SetActivedAngrySkillDesc(bool isActived, string strDesc)
    {
        strDesc = Regex.Replace(strDesc, @"(\S){23}", match => match.Value + "\n");
        if (isActived)
        {
            EquipGatherAccessor.m_angryInfoVisitor.labels[1].text = EquipGatherAccessor.m_angryInfoVisitor.labels[1].text
                + "[00FF01]" + strDesc + "[-]";
        }
        else
        {
            EquipGatherAccessor.m_angryInfoVisitor.labels[1].text = EquipGatherAccessor.m_angryInfoVisitor.labels[1].text
                + "[5C5C5C]" + strDesc + "[-]";
        }
    }

    private void SetAngryTipPanelDepth(int depth)
    {
        EquipGatherAccessor.m_angryInfoTip.GetComponent<UIPanel>().depth = depth;
    }

    /// <summary>
    /// Turns the 1-based client set number into the server set id, which is the room's setIndex
    /// plus 1. It returns the skills of every config in that set unlocked at or below
    /// strengthLevel, highest skill id first. Example: skills unlocked at 5 and 8 with strength 8
    /// give both, the larger id first; strength 6 gives only the first.
    /// </summary>
    private List<ReactSkillConfig> FindAngrySkill(int setId , int strengthLevel)     //setId start with 1
    {
       
        List<ReactSkillConfig> lst = new List<ReactSkillConfig>();

        int svrSetId = getServerSetIndex(setId - 1);
        svrSetId++;             //服务器索引比客户端大 1
        var temp = m_arrGatherConfig.Where(cfg => cfg.setID == svrSetId && cfg.equipLevel <= strengthLevel
                                            && cfg.skillId != 0).OrderByDescending(cfg => cfg.skillId).Select(cfg=>cfg.skillId);

      

        foreach( int skillId in temp)
        {
            lst.Add(SkillConfigManager.Instance().GetSkillConfig((uint)skillId));
        }

        return lst;
    }

    

    /// <summary>
    /// Returns the server-side setIndex stored for the room at this 0-based position.
    /// </summary>
    private int getServerSetIndex( int uiSetIndex)//uiSetIndex start with 0
    {
        int roomCount = m_arrEquipData.Length;
        EquipTempleData data = m_arrEquipData[uiSetIndex];
        return (data.setIndex);

    }

    /// <summary>
    /// Builds the anger-skill panel. The header shows the highest unlocked skill, or the set's
    /// first skill in grey when none is unlocked, which requires the set to have at least one skill
    /// config. Below it every skill of the set is listed with its unlock level; only the entry
    /// equal to the header skill is marked active, and the last entry has no trailing line break.
    /// </summary>
    private void HandleSkillTip(EquipTempleData equipData)
    {
        var temp = m_arrGatherConfig.Where(cfg => cfg.setID == equipData.setIndex + 1 && cfg.skillId != 0);
        GatherConfig[] arrSkilltCfg = temp.ToArray();
        EquipGatherAccessor.m_angryInfoVisitor.labels[1].text = string.Empty;
        ReactSkillConfig[] skillCfg = FindAngrySkill(equipData.uiIndex + 1, m_lowestStrengthLevel).ToArray();
        bool isActived = skillCfg.Length != 0;
        bool hasSkilled = false;
        if (isActived)
        {
            // The light animates only from empty, so refreshing an already active room does not
            // replay it.
            if (EquipGatherAccessor.m_angrySkillLight.fillAmount == 0)
            {
                StartCoroutine(OneLightAnim(EquipGatherAccessor.m_angrySkillLight, 0));
            }
            hasSkilled = true;
            EnableAngryInfoTip();
        }
        else
        {
            EquipGatherAccessor.m_angrySkillLight.fillAmount = 0;
            int skillID = temp.FirstOrDefault(x => x.skillId != 0).skillId;
            skillCfg = new ReactSkillConfig[] { SkillConfigManager.Instance().GetSkillConfig((uint)skillID) };
            hasSkilled = false;
            EnableAngryInfoTip();
        }
        EquipGatherAccessor.m_angryInfoVisitor.labels[2].color = isActived ? GUIHelper.MakeColor(255, 138, 0) : Color.gray;
        EquipGatherAccessor.m_angryInfoVisitor.sprites[0].color = isActived ? Color.white : Color.black;

        EquipGatherAccessor.m_angryInfoVisitor.labels[0].text = skillCfg[0].Name;
        EquipGatherAccessor.m_angryInfoVisitor.labels[2].text = "Lv" + skillCfg[0].Level;
        EquipGatherAccessor.m_angryInfoVisitor.labels[3].text = skillCfg[0].Name + " Lv" + skillCfg[0].Level;
        EquipGatherAccessor.m_angryInfoVisitor.labels[3].color = isActived ? GUIHelper.MakeColor(145, 107, 255) : Color.gray;
        EquipGatherAccessor.m_angryInfoVisitor.labels[3].enabled = isActived;
        EquipGatherAccessor.m_angryInfoVisitor.sprites[0].spriteName = skillCfg[0].Icon;
        EquipGatherAccessor.m_angryInfoVisitor.sprites[0].atlas = GUIHelper.GetSkillAtlas(skillCfg[0].Icon);
        for (int i = 0; i < arrSkilltCfg.Length; i++)
        {
            ReactSkillConfig skill = SkillConfigManager.Instance().GetSkillConfig((uint)arrSkilltCfg[i].skillId);
            // The description format takes the base damage and the damage factor as a percent.
            // Example: a factor of 1.5 renders "150%".
            string strDesc = string.Format(skill.Desc, skill.BaseDamage, skill.DamageFactor * 100 + "%");
            if (i != arrSkilltCfg.Length - 1)
            {
                string strDetail = string.Format("+{0} Lv{1}:{2}\n", arrSkilltCfg[i].equipLevel, skill.Level, strDesc);
                bool isActive = hasSkilled && arrSkilltCfg[i].skillId == skillCfg[0].ID;
                SetActivedAngrySkillDesc(isActive, strDetail);
            }
            else
            {
                string strDetail = string.Format("+{0} Lv{1}:{2}", arrSkilltCfg[i].equipLevel, skill.Level, strDesc);
                bool isActive = hasSkilled && arrSkilltCfg[i].skillId == skillCfg[0].ID;
                SetActivedAngrySkillDesc(isActive, strDetail);
            }
        }
    }

    /// <summary>
    /// Called once, from the accessor's creation path. It wires the close and modify buttons, then
    /// collects the strengthen rows so each reward box gets click and press handlers and each row
    /// gets the full-value press hint.
    /// </summary>
    private void RegisterEquipGatherEvent()
    {
        UIEventListener.Get(EquipGatherAccessor.m_closeBtn.gameObject).onClick = EquipGatherCloseBtnOnClick;
        UIEventListener.Get(EquipGatherAccessor.m_modifyBtn.gameObject).onClick = ModifyAttBtnOnClick;

        m_strenInfoVistor = EquipGatherAccessor.m_strengthenInfoEx.GetComponentsInChildren<EquipTempleVisitor>();
        for (int i = 0; i < m_strenInfoVistor.Length; i++)
        {
            UIEventListener.Get(m_strenInfoVistor[i].buttons[0].gameObject).onClick = PickRewardOnClick;
            UIEventListener.Get(m_strenInfoVistor[i].buttons[0].gameObject).onPress = PickRewardOnPress;
            UIEventListener.Get(m_strenInfoVistor[i].mTrans.gameObject).onPress = ActiveOnPress;
        }
    }

    /// <summary>
    /// For each room, looks up the job's item at the room's level with position code 1 and takes
    /// its suit name. Vietnamese drops a fixed prefix from the name; other languages wrap it in a
    /// string-table format. The item and suit lookups must succeed for every room.
    /// </summary>
    private string[] GetSuitNameByEquipLevel()
    {
        string[] suitName = new string[m_arrEquipData.Length];
        for (int i = 0; i < m_arrEquipData.Length; i++)
        {
            ItemConfig cfg = ItemConfigManager.Instance().getItemConfigByJob(
                MyPlayerInfo.Instance().JobType, m_arrEquipData[i].equip_limit_level, 1);
            
            SuitConfig suit = EquipConfigManager.Instance().GetSuitConfigFromCSV(cfg.suit_id);
            var retSuitName = "";

            var lt = LocalizationRectiflerBase.CurLocaliztionType;
            if (lt == E_LocalizationType.Vietnamese)
                retSuitName = suit.name.Replace("Bộ ", string.Empty);
            else
                retSuitName = string.Format(GUIHelper.ParseStringTable(1050413), suit.name);

            suitName[i] = retSuitName;
        }
        return suitName;
    }

    private void SafeDestroy(Transform trans)
    {
        if (trans != null)
        {
            UnityEngine.Object.Destroy(trans.gameObject);
        }
    }

    #region LightAnimation
    /// <summary>
    /// Lights the right-side sprites for a strength level. 7 chains sprites 0-2, 8-10 light sprite
    /// level - 5 (3-5), and 11, 12 and 13 chain pairs 6-7, 8-9 and 10-11. Other levels do nothing,
    /// and HideRightLight clears the same sprites.
    /// </summary>
    private void ShowRightLight(int level, float time)
    {
        switch (level)
        {
            case 7:
                StartCoroutine(ThreeLightAnim(EquipGatherAccessor.m_rightLight[0],
                    EquipGatherAccessor.m_rightLight[1],
                    EquipGatherAccessor.m_rightLight[2], time));
                break;

            case 8:
            case 9:
            case 10:
                StartCoroutine(OneLightAnim(EquipGatherAccessor.m_rightLight[level - 5], time));
                break;

            case 11:
                StartCoroutine(TwoLightAnim(EquipGatherAccessor.m_rightLight[6],
                    EquipGatherAccessor.m_rightLight[7], time));
                break;

            case 12:
                StartCoroutine(TwoLightAnim(EquipGatherAccessor.m_rightLight[8],
                    EquipGatherAccessor.m_rightLight[9], time));
                break;

            case 13:
                StartCoroutine(TwoLightAnim(EquipGatherAccessor.m_rightLight[10],
                    EquipGatherAccessor.m_rightLight[11], time));
                break;
        }
    }

    private void HideLeftLightAmount(int index)
    {
        EquipGatherAccessor.m_rightLight[index].fillAmount = 0;
    }

    private void HideRightLight(int level)
    {
        switch (level)
        {
            case 7:
                HideLeftLightAmount(0);
                HideLeftLightAmount(1);
                HideLeftLightAmount(2);
                break;

            case 8:
                HideLeftLightAmount(3);
                break;

            case 9:
                HideLeftLightAmount(4);
                break;

            case 10:
                HideLeftLightAmount(5);
                break;

            case 11:
                HideLeftLightAmount(6);
                HideLeftLightAmount(7);
                break;

            case 12:
                HideLeftLightAmount(8);
                HideLeftLightAmount(9);
                break;

            case 13:
                HideLeftLightAmount(10);
                HideLeftLightAmount(11);
                break;
        }
    }

    /// <summary>
    /// Skips the animation when the hole's first sprite is already full, so refreshes do not replay
    /// it. Holes with 2, 3 or 4 sprites fill them one after another.
    /// </summary>
    private void ShowLeftLight(int index, float time)
    {
        int count = EquipGatherAccessor.m_leftLightVistor[index].sprites.Length;
        if (EquipGatherAccessor.m_leftLightVistor[index].sprites[0].fillAmount == 1)
        {
            return;
        }

        if (count == 2)
        {   
            StartCoroutine(TwoLightAnim(EquipGatherAccessor.m_leftLightVistor[index].sprites[0],
                EquipGatherAccessor.m_leftLightVistor[index].sprites[1], time));
        }
        if (count == 3)
        {
            StartCoroutine(ThreeLightAnim(EquipGatherAccessor.m_leftLightVistor[index].sprites[0],
                EquipGatherAccessor.m_leftLightVistor[index].sprites[1],
                EquipGatherAccessor.m_leftLightVistor[index].sprites[2], time));
        }
        if (count == 4)
        {
            StartCoroutine(FourLightAnim(EquipGatherAccessor.m_leftLightVistor[index].sprites[0],
                EquipGatherAccessor.m_leftLightVistor[index].sprites[1],
                EquipGatherAccessor.m_leftLightVistor[index].sprites[2],
                EquipGatherAccessor.m_leftLightVistor[index].sprites[3],
                time));
        }
    }
    private void HideLeftLight(int index)
    {
        for (int i = 0; i < EquipGatherAccessor.m_leftLightVistor[index].sprites.Length; i++)
        {
            EquipGatherAccessor.m_leftLightVistor[index].sprites[i].fillAmount = 0;
        }
    }

    private IEnumerator OneLightAnim(UISprite sp, float time)
    {
        StartCoroutine(TweenFillAmount(sp, time));
       
        yield return null;
    }

    /// <summary>
    /// Each later sprite starts after waiting the full duration of the previous one, so the fills
    /// run strictly in sequence.
    /// </summary>
    private IEnumerator TwoLightAnim(UISprite sp1, UISprite sp2, float time)
    {
        StartCoroutine(TweenFillAmount(sp1, time));

        yield return new WaitForSeconds(time);
       
        StartCoroutine(TweenFillAmount(sp2, time));
    }

    private IEnumerator ThreeLightAnim(UISprite sp1, UISprite sp2, UISprite sp3, float time)
    {
        StartCoroutine(TweenFillAmount(sp1, time));

        yield return new WaitForSeconds(time);
        
        StartCoroutine(TweenFillAmount(sp2, time));

        yield return new WaitForSeconds(time);

        StartCoroutine(TweenFillAmount(sp3, time));
    }

    private IEnumerator FourLightAnim(UISprite sp1, UISprite sp2, UISprite sp3, UISprite sp4, float time)
    {
        StartCoroutine(TweenFillAmount(sp1, time));

        yield return new WaitForSeconds(time);
        
        StartCoroutine(TweenFillAmount(sp2, time));

        yield return new WaitForSeconds(time);

        StartCoroutine(TweenFillAmount(sp3, time));

        yield return new WaitForSeconds(time);

        StartCoroutine(TweenFillAmount(sp4, time));
    }

    /// <summary>
    /// Increases the fill by the frame time over the duration each frame until the elapsed time
    /// passes the duration. With a duration of 0, as passed when a room is rendered, it runs for a
    /// single frame.
    /// </summary>
    private IEnumerator TweenFillAmount(UISprite sp, float duration)
    {
        float time = 0.0f;
        while (time <= duration)
        {
            time += Time.deltaTime;
            float percent = time / duration;
            sp.fillAmount = percent;
            yield return null;
        }
    }

    #endregion

    #endregion

    #endregion

    #region UI Event Handler

    /// <summary>
    /// Stores the room as m_lastSetIndex before anything else, because the rendering that follows
    /// reads it. It notifies the global handler, renders the room without the refresh-only steps,
    /// and shows the panel. Rooms above the player's open level show a level-limit line.
    /// </summary>
    private void RoomOnClick(GameObject go)
    {
        EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();
        if (visitor == null)
        {
            return;
        }

        int index = visitor.Index;

        m_lastSetIndex = index;

        EquipTempleData data = m_arrEquipData[index];
        GUIGlobalEventHandler.Instance().NoticeRoomSetIndex(index);
        HandleEquipGatherData(m_arrEquipData[index], 0, false);
        ShowEquipTemple();

        if (m_arrEquipData[index] != null && m_arrEquipData[index].open_level > MyPlayerInfo.Instance().Level)
        {
            string format = GUIHelper.ParseStringTable(1009004);
            if (!string.IsNullOrEmpty(format))
            {
                EquipGatherAccessor.m_lblPlayerLevelLimit.text = 
                    string.Format(format, m_arrEquipData[index].open_level);
            }
        }
        else
        {
            EquipGatherAccessor.m_lblPlayerLevelLimit.text = string.Empty;
        }
    }

    /// <summary>
    /// Unchecks every lock toggle and clears the matching lock flag, so costs drop back to the base
    /// price.
    /// </summary>
    private void ResetLockToogle()
    {
        for (int i = 0; i < m_strenInfoVistor.Length; i++)
        {
            if (m_strenInfoVistor[i] != null)
            {
                m_strenInfoVistor[i].trans[0].GetComponent<UIToggle>().value = false;
                arrlockInfo[i] = false;
            }
        }
    }

    /// <summary>
    /// The panel is shown by moving its root back to the origin and hidden by moving it to x =
    /// 2000; it is never deactivated. With UI animation on, it starts at zero scale so the popup
    /// animation grows it.
    /// </summary>
    private void ShowEquipTemple()
    {
        if (IsUIAnimOpen && EquipGatherAccessor.m_popupUIAnim)
        {
            EquipGatherAccessor.m_popupUIAnim.transform.localScale = Vector3.zero;
        }

        m_accessor.m_equipGatherRoot.transform.localPosition = new Vector3(0.0f, 0.0f, 0);
        if (EquipGatherAccessor.m_popupUIAnim != null)
        {
            EquipGatherAccessor.m_popupUIAnim.PlayAnim(0.0f);
        }
        GUIHelper.ShowActive(EquipGatherAccessor.m_fullValueTip, false);
    }

    private void HideEquipTemple()
    {
        m_accessor.m_equipGatherRoot.transform.localPosition = new Vector3(2000.0f, 0, 0);
    }

    /// <summary>
    /// Closing refreshes the room notifications, moves the panel away, removes every box flash and
    /// the select popup, and rewrites the room's carousel title with its current lowest strength.
    /// </summary>
    private void EquipGatherCloseBtnOnClick(GameObject go)
    {
        GUIGlobalEvent.Instance().RefreshEquipTempleNotification();
        HideEquipTemple();
        foreach (Transform vfx in arrBoxVFX)
        {
            SafeDestroy(vfx);
        }
        GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect);
        checkRoomTitle(m_lastSetIndex);
    }

    /// <summary>
    /// Rebuilds the title in the same "Lv level suit +n" format as InitData. The suffix is dropped
    /// when any slot is empty.
    /// </summary>
    private void checkRoomTitle(int setIndex)
    {
        var tempArrEquipData = m_arrEquipData;
        if (tempArrEquipData != null && tempArrEquipData.Length > m_lastSetIndex)
        {
            EquipTempleData equipData = tempArrEquipData[setIndex];
            string suitName = m_arrSuitName[setIndex];

            // update top info at the edgw of the room
            if (equipData != null)
            {
                Transform roomTrans = m_arrTransRoom[m_lastSetIndex];
                EquipTempleVisitor visitor = roomTrans.GetComponent<EquipTempleVisitor>();
                int nLevel = CalcLowestStrenghenLevel(setIndex);
                if (nLevel > 0)
                {
                    visitor.labels[0].text = string.Format("Lv {0} {1} +{2}", equipData.equip_limit_level, suitName, nLevel);
                }
                else
                {
                    visitor.labels[0].text = string.Format("Lv {0} {1}", equipData.equip_limit_level, suitName);
                }
            }
        }
    }

    /// <summary>
    /// Places the select popup beside the clicked hole: x 290 for even holes and 380 for odd holes,
    /// 20 units below the hole. Hole 4 sits at the hole's own height. The hole is then remembered
    /// for the equip and unequip requests.
    /// </summary>
    private void EquipHoleOnClick(GameObject go)
    {
        int index;
        EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();

        if (visitor == null)
        {
            return;
        }

        index = visitor.Index;

        Vector3 pos = go.transform.localPosition;
        Vector3 tempPos = new Vector3(290f, pos.y - 20f, pos.z);
        if (index % 2 == 0)
        {
            tempPos.x = 290f;
        }
        else
        {
            tempPos.x += 90f;
        }
        if (index == 4)
        {
            tempPos.y += 20f;
        }
        EquipGatherAccessor.m_equipSelect.gameObject.SetActive(true);
        EquipGatherAccessor.m_equipSelect.transform.localPosition = tempPos;
        m_lastEquipHole = index;
        HandleEquipSelect(index);
    }

    private void EquipHoleTipOnClick(GameObject go)
    {
        if (Logger.ms_bEnabled) { Logger.Log(go.name); }
    }

    /// <summary>
    /// Created on demand under the menu root and destroyed when equipment data arrives, so each
    /// equip attempt gets a fresh timer object.
    /// </summary>
    private GameObject m_countDownGo
    {
        get
        {
            if (mCountDownGo == null)
            {
                mCountDownGo = new GameObject();
                mCountDownGo.name = "mCountDownGo";
                mCountDownGo.transform.parent = m_accessor.transform;
            }
            return mCountDownGo;
        }
    }

    private GameObject mCountDownGo;

    /// <summary>
    /// After the request, a 5-second timer sets m_bEquipEnd back to true in case no data arrives.
    /// When data does arrive first, HandleEquipGatherData resets the flag and destroys the timer
    /// object.
    /// </summary>
    private void EquipSelectOnClick(GameObject go)
    {
        EquipSelect(go);

        TimeCoolDown coolTimeCtr = TimeCoolDown.Begin(m_countDownGo, 5.0f);
        coolTimeCtr.OnFinish = () =>
        {
            m_bEquipEnd = true;
        };
    }

    /// <summary>
    /// Entry 0 of the popup (null) unequips whatever the current hole holds. A bag item is equipped
    /// instead, and items that are not bound first ask for confirmation unless the player chose to
    /// ignore that prompt.
    /// </summary>
    private void EquipSelect(GameObject go)
    {
        EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();
        if (visitor == null)
        {
            return;
        }
        m_lastEquipSelect = visitor.Index;
        UIItem item = m_arrMacthEquip[visitor.Index];
        if (item != null)
        {
            m_bEquipEnd = false;
            if (!item.IsBind)
            {
                if (!MSGBoxUI.IsIgnore("EquipTemple_CheckBind"))
                {
                    Helper.ShowOpMsgWithOkAndCancelIgnore(1004018,
                                () => { SendEquipGatherEquipReq(item); },
                                () => { },
                                "EquipTemple_CheckBind");
                }
                else
                {
                    SendEquipGatherEquipReq(item);
                }
            }
            else
            {
                SendEquipGatherEquipReq(item);
            }
        }
        else
        {
            UIItem bagItem = m_arrEquipData[m_lastSetIndex].arrEquip[(int)m_eEquipSlot[m_lastEquipHole]];
            if (bagItem != null)
            {
                GUIGlobalEventHandler.Instance().EquipGatherUnEquipReq(bagItem);
                m_bEquipEnd = false;
            }
            // Raises the off-equip result locally, which runs HandleEquipGatherOffEquip and clears
            // all property locks.
            GUIGlobalEvent.Instance().EquipGatherOffEquipRst(true);
            GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect);
        }
    }

    /// <summary>
    /// Sends the chosen item together with the item now in the hole, or null when the room has no
    /// equipment array. The popup is hidden either way.
    /// </summary>
    private void SendEquipGatherEquipReq(UIItem item)
    {
        if (m_arrEquipData[m_lastSetIndex].arrEquip != null)
        {
            GUIGlobalEventHandler.Instance().EquipGatherEquipReq(item, m_arrEquipData[m_lastSetIndex].arrEquip[(int)m_eEquipSlot[m_lastEquipHole]]);
        }
        else
        {
            GUIGlobalEventHandler.Instance().EquipGatherEquipReq(item, null);
        }
        GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect);
    }

    private void EquipSelectCloseBtnOnClick()
    {
        GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect);
    }

    private void SelectLeftArrowOnClick(GameObject go)
    {
        EquipGatherAccessor.m_selectScroll.Scroll(-1.0f);
    }

    private void SelectRightArrowOnClick(GameObject go)
    {
        EquipGatherAccessor.m_selectScroll.Scroll(1.0f);
    }

    /// <summary>
    /// Maximum number of property locks, read from the VIP config for the player's current VIP
    /// level.
    /// </summary>
    private int LOCK_PROP_NUM
    {
        get
        {
            int lvl = (int)VipManager.Instance().VipLevel;
            return (int)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.BatlleSoulLockNum, lvl);
        }
    }

    #region Modify
    /// <summary>
    /// The toggle's name is its box index. Active toggles are copied into arrlockInfo, the count is
    /// taken and costs are redrawn. A new lock is then rejected when the count reaches lowest
    /// strength - 6, or exceeds the VIP maximum. Example: at +9 the limit is 3, so a third lock is
    /// undone and two remain.
    /// </summary>
    private void ToggleOnChange()
    {
        if (Logger.ms_bEnabled) { Logger.Log("UIToggle.current.name: " + UIToggle.current.name); }
        int strengthIndex;
        bool isNum = int.TryParse(UIToggle.current.name, out strengthIndex);
        if (isNum)
        {
            int lockLimitNum = m_lowestStrengthLevel - 6;
            for (int i = 0; i < m_strenInfoVistor.Length; i++)
            {
                if ((m_strenInfoVistor[i] != null)
                    && m_strenInfoVistor[i].trans[0].gameObject.activeSelf)
                {
                    arrlockInfo[i] = m_strenInfoVistor[i].trans[0].GetComponent<UIToggle>().value;
                }
            }
            lockPropLen = arrlockInfo.Where(x => x == true).ToArray().Length;
            SetJadeInfo(GetCostJade(), GetJadeTotal());
            if (lockPropLen == lockLimitNum)
            {
                Helper.showOpMsg(1009005);
                UIToggle.current.value = false;
                arrlockInfo[strengthIndex] = false;
                lockPropLen = lockPropLen - 1;
                return;
            }
            if (lockPropLen == LOCK_PROP_NUM + 1)
            {
                Helper.showOpMsg(1009002);
                UIToggle.current.value = false;
                arrlockInfo[strengthIndex] = false;
                lockPropLen = lockPropLen - 1;
                return;
            }
        }
    }

    private void ToggleLockOnClick(GameObject go)
    {
    }
    
    /// <summary>
    /// When jade is short, auto-buy is asked for exactly the missing amount and the exercise
    /// request is sent from its callback. Otherwise the request is sent at once. The button then
    /// goes on cooldown.
    /// </summary>
    private void ModifyAttBtnOnClick(GameObject go)
    {
        int jadeGap = GetCostJade() - GetJadeTotal();
        if (jadeGap > 0)
        {
            AutoBuyManager.Instance().autoBuyOne(1009001, jadeGap, JADEID, () =>
            {
                GUIGlobalEventHandler.Instance().EquipGatherExerciseReq(m_lastSetIndex, GetCostJade(), arrlockInfo);
            }, 1010506);
        }
        else
        {
            GUIGlobalEventHandler.Instance().EquipGatherExerciseReq(m_lastSetIndex, GetCostJade(), arrlockInfo);
        }
        AddButtonCD(EquipGatherAccessor.m_modifyBtn.transform);
    }

    /// <summary>
    /// Disables the button for GUIHelper.ButtonCDTime and enables it again when the timer finishes.
    /// </summary>
    private void AddButtonCD(Transform trans)
    {
        TimeCoolDown coolDown = TimeCoolDown.Begin(trans.gameObject, GUIHelper.ButtonCDTime);
        GUIHelper.SetButtonActive(false, trans.GetComponent<UIButton>());
        coolDown.OnFinish = () =>
        {
            GUIHelper.SetButtonActive(true, trans.GetComponent<UIButton>());
        };
    }

    private void DlgLackMoneyConfirmBtnOnClick()
    {
    }

    #endregion

    /// <summary>
    /// Raises the skill tip panel's depth while the info button is held, and closes the select
    /// popup.
    /// </summary>
    private void AngryInfoHint(GameObject go, bool state)
    {
        GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect);
        if (state)
        {
            SetAngryTipPanelDepth(5);
        }
        else
        {
            SetAngryTipPanelDepth(0);
        }
    }

    /// <summary>
    /// Fills the hint with the active skill's formatted description and name. SkillIndex indexes
    /// the active list here.
    /// </summary>
    private void ActiveSkillHint(GameObject go, bool state)
    {
        EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();

        if (visitor != null)
        {
            ReactSkillConfig skill = m_lstActiveDicSkillAndIndex[visitor.SkillIndex].skill;

            if (skill != null)
            {
                m_accessor.m_angrySkillHintVistor.labels[1].text = string.Format(skill.Desc, skill.BaseDamage, skill.DamageFactor * 100 + "%");
                m_accessor.m_angrySkillHintVistor.labels[0].text = m_lstActiveDicSkillAndIndex[visitor.SkillIndex].skill.Name;

                ShowAngrySkillHint(state, visitor);
            }
        }
    }

    /// <summary>
    /// For an inactive skill, the hint names the suit of the room the skill belongs to.
    /// </summary>
    private void UnActiveSkillHint(GameObject go, bool state)
    {
        EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();
        if (visitor != null)
        {

            m_accessor.m_angrySkillHintVistor.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050414), m_arrSuitName[m_lstUnActiveDicSkilAndIndex[visitor.SkillIndex].index]);
            m_accessor.m_angrySkillHintVistor.labels[0].text = m_lstUnActiveDicSkilAndIndex[visitor.SkillIndex].skill.Name;
            ShowAngrySkillHint(state, visitor);
        }
    }

    /// <summary>
    /// Example: slot 5 pressed while slot 4 is selected gives index 3, so the hint moves to (0,
    /// -200). Slots more than two away from the selection show nothing.
    /// </summary>
    private void ShowAngrySkillHint(bool state, EquipTempleVisitor visitor)
    {
        int checkIndex = (visitor.Index - skillSlidePage.curIndex) + 2;
        if (checkIndex < 0 || checkIndex > m_hitPos.Length - 1)
        {
            return;
        }
        Vector3 tragetPos = m_hitPos[checkIndex];
        if (state)
        {
            m_accessor.m_angrySkillHint.localPosition = tragetPos;
            GUISFXHelper.PlaySFX(E_SfxType.Button_Common);
        }
        else
        {
            GUIHelper.HideTransform(m_accessor.m_angrySkillHint);
        }
    }

    private void CloseColliderOnClick()
    {
        GUIHelper.HideTransform(EquipGatherAccessor.m_equipSelect);
    }

    #region Strengthen
    /// <summary>
    /// Only boxes in the Opening state send a claim, carrying the room and the box's strength
    /// level. The box index is remembered and a short VFX plays on the button.
    /// </summary>
    private void PickRewardOnClick(GameObject go)
    {
        EquipTempleVisitor parentVisitor = go.transform.parent.GetComponent<EquipTempleVisitor>();
        if ((parentVisitor != null) &&
            (arrEBoxOpenStatu[parentVisitor.Index] == EBoxOpenStatu.Opening))
        {
            GUIGlobalEventHandler.Instance().EquipGatherPickRewardReq(m_lastSetIndex,
                m_arrPropertyLevel[parentVisitor.Index]);
            m_lastPickAwardLevel = parentVisitor.Index;

            GUIHelper.PlayVFXByName("ui_cd_01", go.transform, new Vector3(150, 150, 150), Vector3.zero, 0.5f);
        }
    }

    private List<RewardItem> lstRewardItem = null;

    /// <summary>
    /// Pressing a locked box previews its rewards. The tip is 48 + 100 per reward wide and shifted
    /// 100 × (3 - count) across. Example: two rewards give width 248 at x 100. Releasing fades the
    /// tip out at once.
    /// </summary>
    private void PickRewardOnPress(GameObject go, bool state)
    {
        if (state)
        {
            EquipTempleVisitor parentVisitor = go.transform.parent.GetComponent<EquipTempleVisitor>();
            if ((parentVisitor != null) &&
            (arrEBoxOpenStatu[parentVisitor.Index] == EBoxOpenStatu.NotOpen))
            {
                EquipTempleData data = m_arrEquipData[m_lastSetIndex];
                GatherConfig cfg = GatherConfigManager.Instance().
                    GetGatherConfigFromCSV(data.setIndex + 1, m_arrPropertyLevel[parentVisitor.Index]);
                if (cfg != null)
                {
                    ConvertAwards(cfg);
                    GenerateAwards();
                    EquipGatherAccessor.m_rewardBoxTipBG.width = 48 + lstRewardItem.Count * 100;
                    EquipGatherAccessor.m_rewardBoxTip.localPosition = new Vector3(100 * (3 - lstRewardItem.Count),
                        m_strenInfoVistor[parentVisitor.Index].mTrans.localPosition.y, 0.0f);

                    if (lstRewardItem.Count > 0)
                    {
                        TweenAlpha.Begin(EquipGatherAccessor.m_rewardBoxTip.gameObject, 0.01f, 1.0f);
                    }
                }
            }
        }
        else
        {
            TweenAlpha.Begin(EquipGatherAccessor.m_rewardBoxTip.gameObject, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// While pressed, an unlocked row shows the scaled orangeMax value of its property in a tip
    /// attached to the row. Release hides the tip.
    /// </summary>
    private void ActiveOnPress(GameObject go, bool state)
    {
        EquipTempleVisitor visitor = go.GetComponent<EquipTempleVisitor>();

        if (state)
        {
            if (visitor != null)
            {
                EquipTempleData data = m_arrEquipData[m_lastSetIndex];
                int index = visitor.Index;
                if (m_lowestStrengthLevel >= m_arrPropertyLevel[index])
                {
                    EquipTempleData data1 = m_arrEquipData[m_lastSetIndex];
                    GatherConfig cfg = GatherConfigManager.Instance().
                        GetGatherConfigFromCSV(data1.setIndex + 1, m_arrPropertyLevel[index]);
                    if (cfg != null)
                    {
                        int percent = (int)PropertyForShow.scaleProperty(cfg.orangeMax, E_PropertyScaleType.HUMAN, (uint)data.arrProperty[index].eProperty);
                        EquipGatherAccessor.m_lblFullValueTip.text = string.Format(GUIHelper.ParseStringTable(1050415), percent);
                        equipGatherAccessor.m_fullValueTip.parent = go.transform;
                        equipGatherAccessor.m_fullValueTip.localPosition = new Vector3(46.0f, 4.0f, 0.0f);
                        GUIHelper.ShowActive(equipGatherAccessor.m_fullValueTip, true);
                    }
                }
            }
        }
        else
        {
            GUIHelper.ShowActive(equipGatherAccessor.m_fullValueTip, false);
        }
    }

    /// <summary>
    /// Collects up to three rewards from the config, skipping any slot whose type is -1, whose
    /// count is not positive or whose item config is missing. The list is reused, so the previous
    /// result is cleared first.
    /// </summary>
    private void ConvertAwards(GatherConfig cfg)
    {
        if (cfg == null)
        {
            return;
        }

        if (lstRewardItem == null)
        {
            lstRewardItem = new List<RewardItem>();
        }
        else
        {
            lstRewardItem.Clear();
        }
        
        RewardItem rewardItem;
        if ((cfg.reward1_type != -1) && (cfg.reward1_num > 0))
        {
            rewardItem = new RewardItem();
            rewardItem.cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)cfg.reward1_type);
            rewardItem.num = cfg.reward1_num;
            if (rewardItem.cfg != null)
            {
                lstRewardItem.Add(rewardItem);
            }
        }
        if ((cfg.reward2_type != -1) && (cfg.reward2_num > 0))
        {
            rewardItem = new RewardItem();
            rewardItem.cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)cfg.reward2_type);
            rewardItem.num = cfg.reward2_num;
            if (rewardItem.cfg != null)
            {
                lstRewardItem.Add(rewardItem);
            }
        }
        if ((cfg.reward3_type != -1) && (cfg.reward3_num > 0))
        {
            rewardItem = new RewardItem();
            rewardItem.cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)cfg.reward3_type);
            rewardItem.num = cfg.reward3_num;
            if (rewardItem.cfg != null)
            {
                lstRewardItem.Add(rewardItem);
            }
        }
    }

    /// <summary>
    /// Reuses cached entries and creates missing ones, for at most the three slots in m_wardsTrans,
    /// then hides any cached entries beyond the current reward count.
    /// </summary>
    private void GenerateAwards()
    {
        int i = 0;

        for (; i < lstRewardItem.Count; i++)
        {
            Transform trans;
            if (m_wardsTrans[i] == null)
            {
                trans = EquipGatherAccessor.m_rewardBoxEx.Add(string.Empty, true);
                m_wardsTrans[i] = trans;
            }
            else
            {
                trans = m_wardsTrans[i];
                GUIHelper.ShowActive(trans, true);
            }
            UIVisitor visitor = trans.GetComponent<UIVisitor>();
            visitor.labels[0].text = lstRewardItem[i].num.ToString();
            visitor.labels[1].text = lstRewardItem[i].cfg.name;
            visitor.sprites[0].atlas = UIAtlasManager.Ins.GetAtlas(lstRewardItem[i].cfg.icon_atlas);
            visitor.sprites[0].spriteName = lstRewardItem[i].cfg.icon;
            visitor.sprites[0].MakePixelPerfect();
        }

        for (int j = lstRewardItem.Count; j < m_wardsTrans.Length; j++)
        {
            if (m_wardsTrans[j] != null)
            {
                GUIHelper.ShowActive(m_wardsTrans[j], false);
            }
        }
    }

    //Buy Mall Goods
    private void HandlerBuyMallGoodsRst(bool auto, int result)
    {
        // Only automatic purchases continue. A successful one sends the exercise request with the
        // freshly computed cost; any other code is shown by name in a message box.
        if (!auto)
        {
            return;
        }

        EBuyMallGoodsResponseCode code = (EBuyMallGoodsResponseCode)result;
        switch (code)
        {
            case EBuyMallGoodsResponseCode.E_BMGRC_SUCCESS:
                GUIGlobalEventHandler.Instance().EquipGatherExerciseReq(m_lastSetIndex, GetCostJade(), arrlockInfo);
                break;                      
            default:
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, code.ToString());
                break;
        }
    }
    #endregion

    #endregion

    #region SetModel

    /// <summary>
    /// Maps the role id back to its room by subtracting 400. The first model for a room gets a new
    /// 256×512 render-texture view bound to that room's visitor; later models are attached to the
    /// existing camera controller.
    /// </summary>
    private void HandleDisplayModle(RoleUI.DisplayType type, ulong roleID, GameObject go)
    {
        int index = (int)(roleID - 400ul);
        Vector3 pos = new Vector3(0.0f, -2.4f, 15);
        Vector3 rot = new Vector3(0.0f, 180.0f, 0.0f);
        Vector3 scale = 2.0f * Vector3.one;

        if (go != null)
        {
            UIModleCameraController modleCameraController = UIModleCameraController.GetUIModleCameraCtr(index);
            if (modleCameraController == null)
            {
                modleCameraController = GUIHelper.CreateUIModleView(
                    new GUIHelper.UIModleViewParm()
                    {
                        modlecameraControllerIndex = index,
                        renderTexWidth = 256,
                        renderTexHeight = 512,
                        modle = go,
                        modlePos = pos, modleRot = rot, modleScale = scale,
                        modleview = m_lstRoomVist[index].uiModelView,
                        viewPlanePos = new Vector3(20.0f, 8.0f, 0.0f), viewPlaneDepth = 10, viewPlaneSize = new Vector2(242, 468), useRTT = true
                    });
            }
           else
            {
                modleCameraController.AttachModle(go, pos, rot, scale);
            }

            modleCameraController.SetCameraField(25);

        }

    }
    #endregion

    /// <summary>
    /// Stores the data before InitData reads it. A selected set of 255 is stored as -1. The
    /// selection fields are set before HandleAngry, so the rebuilt selector can restore the
    /// server's chosen skill. The red points of all rooms are then updated.
    /// </summary>
    private void HandleInitEquipTempleData(EquipTempleData[] arrTempleData, int selectSetIndex, int selectedSkillId, int defaultSkillId)
    {
        m_arrEquipData = arrTempleData;
        if (selectSetIndex == 255)
        {
            selectSetIndex = -1;
        }
        InitData(arrTempleData);
        m_selectedSkillId = selectedSkillId;
        m_selectedSetIndex = selectSetIndex;
        m_defaultSkillId = defaultSkillId;
        HandleAngry();
        JudgeRedPoint(m_arrEquipData);
    }

    #region JudgeNotice

    /// <summary>
    /// For each set, the room at its uiIndex shows a red-point sprite when the bag holds better
    /// equipment for that set.
    /// </summary>
    private void JudgeRedPoint(params EquipTempleData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            int index = 0;

            m_lstRoomVist[datas[i].uiIndex].sprites[3].enabled = NotificationManager.Instance().IsBagItemBetterEquipTemple(new EquipTempleData[] { datas[i] }, out index);
        }
    }
    #endregion

    private void HandleRefreshEquipTempleData(EquipTempleData data)
    {
        // Refresh UI until Data returned
        HandleEquipGatherData(data, 0, true);
    }

    private void HandleEquipGatherOnEquip(bool rst)
    {
    }

    private void HandleEquipGatherOffEquip(bool rst)
    {
        // Any unequip result clears every property lock and its cost.
        ResetLockToogle();
    }

    int m_selectedSkillId;
    int m_selectedSetIndex;
    int m_defaultSkillId;

    /// <summary>
    /// Only successful results replace the remembered selection; failed requests keep the previous
    /// skill.
    /// </summary>
    private void HandleEquipGatherSelectSkillRst(int setIndex, int skillId, bool rst)
    {
        if (rst)
        {
            m_selectedSetIndex = setIndex;
            m_selectedSkillId = skillId;
        }
    }

    /// <summary>
    /// Spawns a 2-second shine at the star slot equal to the current star count, which requires
    /// that count to be below the number of star objects.
    /// </summary>
    private void HandleEquipGatherExerciseRst(int setIndex, bool rst)
    {
        int uiStar = m_arrEquipData[setIndex].stars;
        Debug.Log(GetType() + uiStar.ToString() + "==========================");
        if (!EquipGatherAccessor.m_objStarShining)
        {
            Debug.Log(GetType() + "m_objStarShining is null");
            return;
        }
        GameObject go = (UnityEngine.Object.Instantiate(EquipGatherAccessor.m_objStarShining)) as GameObject;
        go.transform.parent = EquipGatherAccessor.m_Stars[uiStar].gameObject.transform;
        go.transform.localPosition = new Vector3(0.0f, 0.0f, -40.0f);
        UnityEngine.Object.Destroy(go, 2.0f);
    }

    private int m_lastPickAwardLevel;
    /// <summary>
    /// Maps the claimed level back to its box, marks the box Opened and collected, and removes its
    /// flash. Costs are redrawn, and the popup shows the rewards rebuilt from that level's config.
    /// Levels outside m_arrPropertyLevel are ignored.
    /// </summary>
    private void HandleEquipGatherPickRewardRst(bool rst, int setIndex, int level)
    {
        if (rst)
        {
            int index = GetPropertyIndex(level);
            if (index != -1)
            {
                SetBoxStatu(m_strenInfoVistor[index], true, true, index);
                m_arrEquipData[setIndex].arrHasGot[index] = true;
                SafeDestroy(arrBoxVFX[index]);
                GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
                SetJadeInfo(GetCostJade(), GetJadeTotal());

                EquipTempleData data = m_arrEquipData[m_lastSetIndex];
                ConvertAwards(GatherConfigManager.Instance().GetGatherConfigFromCSV(data.setIndex + 1, level));
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(ConvertRewardItemToUIItem());
            }
        }
    }

    /// <summary>
    /// Returns null when no rewards were ever converted; otherwise one UIItem per reward, carrying
    /// its count and config.
    /// </summary>
    private UIItem[] ConvertRewardItemToUIItem()
    {
        if (lstRewardItem == null)
        {
            return null;
        }
        int len = lstRewardItem.Count;
        UIItem[] arrUIItem = new UIItem[len];
        for (int i = 0; i < len; i++)
        {
            arrUIItem[i] = new UIItem();
            arrUIItem[i].Count = lstRewardItem[i].num;
            arrUIItem[i].Cfg = lstRewardItem[i].cfg;
        }

        return arrUIItem;
    }

    /// <summary>
    /// Example: level 9 returns 2, and a level not in the table returns -1.
    /// </summary>
    private int GetPropertyIndex(int level)
    {
        for (int i = 0; i < m_arrPropertyLevel.Length; i++)
        {
            if (m_arrPropertyLevel[i] == level)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Links a skill to its room index and, once placed, the selector slot showing it.
    /// </summary>
    class DicSkillAndIndex
    {
        public ReactSkillConfig skill;
        public int index;
        public int transIndex;
        public DicSkillAndIndex(ReactSkillConfig _skill, int _index)
        {
            skill = _skill;
            index = _index;
        }
    }

    /// <summary>
    /// The numeric values index arrBoxStatuSprite, so new states need a matching sprite at the same
    /// position.
    /// </summary>
    enum EBoxOpenStatu
    {
        NotOpen = 0,
        Opening = 1,
        Opened = 2,
    }

    struct RewardItem
    {
        public ItemConfig cfg;
        public int num;
    }
}
