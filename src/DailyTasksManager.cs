/*
 * A singleton drives a 24-grid board walk for daily tasks, reached from the city. InitGrid first
 * asks LoadDailyTaskScene to load the board scene additively, and returns early while that runs.
 * When loading ends, delayCreateGridElement builds the grid effects, arrows and treasure box, then
 * calls InitGrid again through the stored callback. RefPlayerAndSpwan then clones the local player
 * onto the current grid, applies the board fog and camera, and opens the task UI. After a roll,
 * MarkWalkingPath tints the arrows and HandleWalkingAfterRoll starts HandleMove. Each arrival
 * raises custom event 10087, which triggers the next step until the target grid is reached, and
 * UnRefPlayerAndResume restores the city camera, render settings and scene visibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyTasksManager
{
    /// <summary>
    /// Holds one full set of fog, ambient and camera values so SetRenderSettings can switch between
    /// the city and the board; lienFogStart and lineFogEnd feed fogStartDistance and
    /// fogEndDistance.
    /// </summary>
    private class RenderSettingParms {
        public bool fog;
        public Color fogColor;
        public FogMode fogMode;
        public float fogDensity;
        public float lienFogStart;
        public float lineFogEnd;
        public Color AmbientLight;
        public Color cameraColor;
        public float cameraClippingFar;
    }

    /// <summary>
    /// Pairs one grid's arrow with the materials found on its renderers, so HandleMarkWalkingPath
    /// and ResumeMarkWalkingPath can recolour it.
    /// </summary>
    private class GridArrow{
        public Transform m_arrow;
        public Material[] materials;
        public DailyTaskGridSpawn dtgs;

        /// <summary>
        /// Writes the colour into _TintColor of every cached material; it does nothing when no
        /// renderers were collected.
        /// </summary>
        public void ChangeArrowColor(Color c){
            if(materials != null){
                for(int i = 0,imax = materials.Length; i < imax; i++){
                    materials[i].SetColor("_TintColor",c);
                }
            }
        }
    }

    /// <summary>
    /// Custom event id passed to the clone's move for every step except the last;
    /// HandleOnCustomEvent reacts only to this id.
    /// </summary>
    private const int STEPTOSTEPEVENTID = 10087;
    /// <summary>
    /// Walk speed given to the clone in TeleportDailyTaskPlayer.
    /// </summary>
    private const float dailyTaskSpeed = 15f;

    private const string DAILYTASKWORKSNAME = "DailyTaskWorks";

    private static DailyTasksManager m_instance;

    //grid 
    public Transform m_GridSpawns;

    //rcrw
    public Transform m_rcrw;
    private readonly string DTSCENE_PATH = "Scrcrw";
    public bool markGetRoundAwardTip;

    /// <summary>
    /// Both colours are built from 0-255 channel values; the normal tint is restored by
    /// ResumeMarkWalkingPath and the mark tint is set by HandleMarkWalkingPath.
    /// </summary>
    private Color arrowNormalColor = GUIHelper.MakeColor(0,206,1,96);
    private Color arrowMarkColor = GUIHelper.MakeColor(206,81,0,96);

    /// <summary>
    /// Keyed by the grid's mIndex; SetArrow overwrites an entry if two spawns share an index.
    /// </summary>
    private Dictionary<int, GridArrow> gridArrows;
    /// <summary>
    /// Arrows tinted by HandleMarkWalkingPath, in marking order, so ResumeMarkWalkingPath can reset
    /// them.
    /// </summary>
    private List<GridArrow> cacheMarkArrows;

    //fxs
    private string MISSION_MODEL_PATH = "Prefabs/Day_mission/";
    private string DailyTaskWorksPath = "Prefabs/DailyTaskWorks";

    //daily task logic 
    private LocalPlayerUI player;
    /// <summary>
    /// Grid index (1..24) the clone stands on, or is moving to once HandleMove has started a step.
    /// </summary>
    private int curPlayerIndex;
    /// <summary>
    /// Lap count used for the progress display; HandleMove adds one each time the walk wraps from
    /// grid 24 back to 1.
    /// </summary>
    private int beginRound;
    /// <summary>
    /// Steps left in the current walk; HandleMove decrements it once per step and stops when it
    /// goes below zero.
    /// </summary>
    private int allStep;
    private int targetIndex;
    /// <summary>
    /// Event id from the roll, passed to the final step's move instead of 10087.
    /// </summary>
    private int cacheIEvent;

    //camera 
    private TargetFollowCamera tfCamera;
    private GodLookCamera godLookCamera;
    private MUPhoneInput phoneInput;
    //渲染
    private RenderSettingParms m_cityRSP;
    private RenderSettingParms m_rcrwRSP;

    //fxs
    private string DT_VFX_PATH = "Prefabs/VFX/common/";

    private Transform targetMarker;
    private DailyTaskGridSpawn cacheMissionSpawn;
    private Vector3 endFlyPos;
    private Vector3 flyOffset;

    /// <summary>
    /// True from the start of the scene load until grid elements are built; while set,
    /// LoadDailyTaskScene refuses to start another load.
    /// </summary>
    private bool isInitGriding;
    // The board's scene held no board (the scene is not shipped): its screen opens without it and
    // a roll arrives at once.
    private bool m_noBoard;

    /// <summary>
    /// Callback stored by LoadDailyTaskScene and run after the board is built, which is how
    /// InitGrid resumes after loading.
    /// </summary>
    private System.Action OnInitGridEnd;

    //Treasure Box
    private Transform m_treasureBox;
    private Transform m_treasureOpenVFX;
    private Animation m_treasureAnim;
    private BoxCollider m_treasureCollider;

    /// <summary>
    /// Set when the clone and board view are active; RefPlayerAndSpwan and UnRefPlayerAndResume
    /// each act only in the matching state, so repeated calls do nothing.
    /// </summary>
    private bool m_bInDailyTaskUI;
    /// <summary>
    /// Counts how many times HandleOnCustomEvent has been subscribed. It stays at 0 or 1, so a
    /// delayed retry of RefPlayerAndSpwan does not subscribe twice.
    /// </summary>
    private int regisetCustomEventCount;
    /// <summary>
    /// Set when a step wraps past grid 24, so the next HandleMove call refreshes the award state
    /// before moving on.
    /// </summary>
    private bool markRefreshAwardState;

    private Collider lastPressCollider;
    /// <summary>
    /// Time of the last press on an open treasure box; 0 means no press counts, and a release
    /// within 0.5 s of this time claims a chest.
    /// </summary>
    private float lastValueBoxPressTime;

    public DailyTasksManager()
    {
        // Screen centre in pixels, read once at construction.
        endFlyPos = new Vector3(Screen.width * 0.5f,
                                Screen.height * 0.5f,
                                0f);
    }

    public static DailyTasksManager Instance()
    {
        // Created lazily on the first call; the constructor does no scene work.
        if (m_instance == null)
            m_instance = new DailyTasksManager();

        return m_instance;
    }

    private List<DailyTaskGridSpawn> dailyTaskGridSpawns
    {
        get { return DailyTaskGridSpawn.s_DialyTaskGridSpawns; }
    }

    /// <summary>
    /// It can take two passes. If the scene is not loaded yet, LoadDailyTaskScene starts the load
    /// and returns false, and the load later calls InitGrid again with the board present.
    /// </summary>
    public void InitGrid()
    {
        if(!LoadDailyTaskScene(InitGrid)){
            return;
        }

        //daily task logic 
        if(tfCamera == null){
            Transform parent = Camera.main.transform.parent;
            if(parent == null)
                return;

            tfCamera = parent.GetComponent<TargetFollowCamera>();
            if(godLookCamera == null){
                godLookCamera = Helper.MUGetComponent<GodLookCamera>(parent.gameObject);
            }

            if(phoneInput == null){
                phoneInput = InputSubject.Instance().PhoneInput;
            }

            // Routes god-look presses and releases to HandleGridPress, the only input for grid
            // hints and the treasure box.
            godLookCamera.OnPressEvent = HandleGridPress;
        }

        RefPlayerAndSpwan();

        //设置宝箱
        SetTreasureBoxState();
        SetMissionModel();
    }

    /// <summary>
    /// Adds a task model to every normal grid that has none yet, and hides the one under the
    /// player's current grid.
    /// </summary>
    public void SetMissionModel()
    {
        for(int i = 0,max = DailyTaskGridSpawn.s_DialyTaskGridSpawns.Count; i < max; i++){
            DailyTaskGridSpawn dtgs = DailyTaskGridSpawn.s_DialyTaskGridSpawns[i];
            // createModle marks grids already done, so calling this again after each InitGrid adds
            // no duplicates.
            if(dtgs != null && !dtgs.createModle){
                GridConfigForDailyTaskConfig gridCfg = DailyTasksConfigManager.Instance().GetGridConfigForDailyTaskConfig(dtgs.mIndex);
                // Random grids and the origin grid get no task model; they are dressed by
                // InstantiateGridObject instead.
                if(gridCfg != null && !gridCfg.isRandGird && gridCfg.quality != (int)GridQualityForDailyTask.Grid_Origin_DailyTask){
                    // taskList is indexed directly by the grid's mIndex.
                    uint taskID = DailyTaskInfo.Instance().taskList[dtgs.mIndex];
                    TaskConfigForDailyTaskConfig taskCfg = DailyTasksConfigManager.Instance().GetTaskConfigForDailyTaskConfig((int)taskID);
                    if(taskCfg != null){
                        string path = MISSION_MODEL_PATH + taskCfg.prefabPath;

                        // Task models are placed at scale 2, and InstantiateGridModel also lifts
                        // them 0.5 and adds the quality effect.
                        InstantiateGridModel(path,dtgs.mTrans,dtgs,new Vector3(2,2,2),gridCfg);

                        dtgs.createModle = true;
                    }
                }
            }
        }


        DailyTaskGridSpawn spwan = GetDTGS(curPlayerIndex);

        // Hides the element and disables triggering on the grid the player stands on, except at
        // the origin.
        if(spwan != null && !spwan.isOrigin()){
            ActiveSpwanElement(spwan,false);
        }
    }

    /// <summary>
    /// Runs the callback at once, in the same call, with no bundle work in between.
    /// </summary>
    private void LoadDailyTaskSceneAssetbundle(Action callback)
    {
        if(callback != null){
            callback();
        }
    }

    //Initialization 
    public bool LoadDailyTaskScene(Action callback)
    {
        // The callback is stored even when this returns false, so the most recent caller is the
        // one run after loading.
        OnInitGridEnd = callback;

        if(isInitGriding)
            return false;

        // A load is started only when no board is known, the board has not been found missing, and
        // no DailyTaskWorks object is already in the scene.
        if(m_GridSpawns == null && !m_noBoard){
            GameObject oldWorks = GameObject.Find(DAILYTASKWORKSNAME);
            if(oldWorks == null){
                isInitGriding = true;
                if(Logger.ms_bEnabled)
                    Logger.Log("--------++++++++++++++++++++++++++++++LoadDailyTaskScene");
                LoadDailyTaskSceneAssetbundle(delegate () {
                    GameDirector.Instance().StartCoroutine(handleLoadScene());
                });

                // False tells InitGrid to stop; it resumes through OnInitGridEnd once
                // delayCreateGridElement finishes.
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Replaces the DailyTaskWorks object from the loaded scene with the Resources prefab, at the
    /// old object's position, rotation and scale. If the scene has no such object, m_GridSpawns
    /// stays null and the board is treated as missing.
    /// </summary>
    private void ChangeDailyWorks()
    {
        GameObject oldWorks = GameObject.Find(DAILYTASKWORKSNAME);

        if(oldWorks != null){
            Vector3 position = oldWorks.transform.position;
            Quaternion rotation = oldWorks.transform.rotation;
            Vector3 localscale = oldWorks.transform.localScale;

            GameObject.Destroy(oldWorks);

            // The static spawn list is emptied together with the destroyed object.
            // CreateGridElement reads it again only after a 0.1 s wait.
            DailyTaskGridSpawn.s_DialyTaskGridSpawns.Clear();

            GameObject go = Resources.Load(DailyTaskWorksPath) as GameObject;
            if(go != null){
                GameObject gogo = UnityEngine.Object.Instantiate(go) as GameObject;
                Transform tf = gogo.transform;
                tf.name = DAILYTASKWORKSNAME;
                tf.position = position;
                tf.rotation = rotation;
                tf.localScale = localscale;

                m_GridSpawns = tf;

                flyOffset = m_GridSpawns.position;
            }
        }
    }

    /// <summary>
    /// Clearing isInitGriding before the callback matters: InitGrid runs again inside it, and
    /// LoadDailyTaskScene would still return false if the flag were set.
    /// </summary>
    private IEnumerator delayCreateGridElement()
    {
        yield return new WaitForSeconds(0.1f);
        CreateGridElement();
        isInitGriding = false;

        if(OnInitGridEnd != null)
            OnInitGridEnd();

        // If the player left the board screen while loading, the freshly built board is hidden
        // again.
        if(!m_bInDailyTaskUI)
            ActiveSceneRendering(false);
    }

    private void CreateGridElement()
    {
        if(DailyTaskGridSpawn.s_DialyTaskGridSpawns.Count > 0){
            // Walks indices 1..Count and looks each up by mIndex, so it assumes spawns are
            // numbered from 1; an index with no spawn is skipped.
            for(int i = 1,imax = DailyTaskGridSpawn.s_DialyTaskGridSpawns.Count; i <= imax; i++){
                DailyTaskGridSpawn dtgs = GetDailyTaskGridSpawn(i); 
                if(dtgs != null){
                    GridConfigForDailyTaskConfig gridCfg = DailyTasksConfigManager.Instance().GetGridConfigForDailyTaskConfig(i);
                    dtgs.gridCfg = gridCfg;

                    InstantiateGridObject(gridCfg,dtgs);

                    SetArrow(dtgs);
                }
            }
        }
    }

    /// <summary>
    /// Moves the grid's arrow under the grid's parent and records its materials so the arrow can be
    /// tinted later.
    /// </summary>
    private void SetArrow(DailyTaskGridSpawn stgs){
        Transform arrow = stgs.GetArrow();

        if(arrow != null){
            Transform aarow = arrow;
            aarow.parent = stgs.mTrans.parent;

            GridArrow ga = new GridArrow();
            ga.m_arrow = aarow;
            ga.dtgs = stgs;

            Renderer[] rds = aarow.GetComponentsInChildren<Renderer>();
            if(rds != null){
                ga.materials = new Material[rds.Length];
                for(int i = 0,imax = rds.Length; i < imax; i++){
                    // Renderer.material gives a per-renderer material instance, so tinting one
                    // arrow does not change others sharing the asset.
                    ga.materials[i] = rds[i].material;
                }
            }

            gridArrows[stgs.mIndex] = ga;
        }
    }

    /// <summary>
    /// Adds the fixed effects. The origin grid with ID 1 gets the start effect at half scale plus
    /// the treasure box. Random grids get the completion effect at scale 3. Any other grid leaves
    /// path empty, so InstantiateGridModel returns without adding anything.
    /// </summary>
    private void InstantiateGridObject(GridConfigForDailyTaskConfig cfg,DailyTaskGridSpawn dtgs){
        Transform tf = dtgs.mTrans;
        string path = string.Empty;
        Vector3 scale = Vector3.one;

        // path keeps the start-effect value after this block, so unless the grid is also random,
        // the call below instantiates it once more as the grid model.
        if(cfg.quality == (int)GridQualityForDailyTask.Grid_Origin_DailyTask && cfg.ID == 1){
            path = "Prefabs/VFX/common/battle_start";

            UnityEngine.Object obj = PrefabCache.Instance().LoadPrefab(path,E_LOADASSET_TYPE.UNKNOW);
            if(obj != null){
                GameObject go = UnityEngine.Object.Instantiate(obj, tf.position, Quaternion.identity) as GameObject;
                Transform gotf = go.transform;

                gotf.parent = tf;
                gotf.localPosition = Vector3.zero;
                gotf.localScale = new Vector3(0.5f,0.5f,0.5f);
            }

            //tmp add 
            CreateTreasureBox(tf);
        }

        if(cfg.isRandGird){
            scale = new Vector3(3,3,3);
            path = "Prefabs/VFX/common/quest_complete";
        }

        InstantiateGridModel(path,tf,dtgs,scale,cfg);
    }

    /// <summary>
    /// Instantiates the model at the grid and records it in m_GriElement and AttachGridGameObject,
    /// which is what ActiveSpwanElement later shows and hides.
    /// </summary>
    private void InstantiateGridModel(string path,Transform parent,DailyTaskGridSpawn dtgs,Vector3 scale,GridConfigForDailyTaskConfig cfg){
        if(string.IsNullOrEmpty(path))
            return;

        UnityEngine.Object obj = PrefabCache.Instance().LoadPrefab(path,E_LOADASSET_TYPE.UNKNOW);
        if(obj != null){
            GameObject go = UnityEngine.Object.Instantiate(obj, parent.position, Quaternion.identity) as GameObject;
            Transform gotf = go.transform;
            dtgs.m_GriElement = gotf;

            dtgs.AttachGridGameObject(gotf);

            gotf.parent = parent;

            Vector3 position = Vector3.zero;
            // Everything except the origin grid is raised 0.5 above the grid centre.
            if(cfg.quality != (int)GridQualityForDailyTask.Grid_Origin_DailyTask){
                position.y += 0.5f;
            }

            gotf.localPosition = position;
            gotf.localScale = scale;
        
            //attach normal vfx
            if(!cfg.isRandGird){
                string vfx = string.Empty; 
                // Only the blue, green, orange, purple and blank qualities have a ground effect;
                // any other quality, including the origin, gets none.
                switch((GridQualityForDailyTask)cfg.quality)
                {
                    case GridQualityForDailyTask.Grid_Blue_DailyTask:
                        vfx = DT_VFX_PATH + "dm_blue";
                        break;
                    case GridQualityForDailyTask.Grid_Green_DailyTask:
                        vfx = DT_VFX_PATH + "dm_gre";
                        break;
                    case GridQualityForDailyTask.Grid_Orange_DailyTask:
                        vfx = DT_VFX_PATH + "dm_or";
                        break;
                    case GridQualityForDailyTask.Grid_Purple_DailyTask:
                        vfx = DT_VFX_PATH + "dm_pur";
                        break;
                    case GridQualityForDailyTask.Grid_Blank_DailyTask:
                        vfx = DT_VFX_PATH + "dm_white";
                        break;
                }
                    
                if(!string.IsNullOrEmpty(vfx)){
                    UnityEngine.Object vfxObj = PrefabCache.Instance().LoadPrefab(vfx,E_LOADASSET_TYPE.UNKNOW);
                    GameObject vfxgo = UnityEngine.Object.Instantiate(vfxObj, parent.position, Quaternion.identity) as GameObject;
                    Transform vfxtf = vfxgo.transform;

                    dtgs.AttachGridGameObject(vfxtf);

                    vfxtf.parent = parent;
                    vfxtf.localPosition = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Places the box at a fixed offset, scale and rotation from the start grid. The added trigger
    /// collider is what HandleGridPress compares raycast hits against.
    /// </summary>
    private void CreateTreasureBox(Transform parent)
    {
        UnityEngine.Object obj = PrefabCache.Instance().LoadPrefab("Prefabs/Day_mission/TreasureBox",E_LOADASSET_TYPE.UNKNOW);
        GameObject gogo = UnityEngine.Object.Instantiate(obj, parent.position, Quaternion.identity) as GameObject;

        m_treasureBox = gogo.transform;
        m_treasureBox.parent = parent;

        m_treasureBox.localPosition = new Vector3(3.32f,-0.11f,-0.85f);
        m_treasureBox.localScale = new Vector3(2f,2f,2f);
        m_treasureBox.localEulerAngles = new Vector3(0f,300f,0f);

        m_treasureAnim = m_treasureBox.GetComponent<Animation>();

        m_treasureCollider = gogo.AddComponent<BoxCollider>();
        m_treasureCollider.size = new Vector3(2f,4f,2f);
        m_treasureCollider.isTrigger = true;
    }

    /// <summary>
    /// Created lazily on the first open and parented 0.5 above the box; later opens only toggle it.
    /// </summary>
    private void AttachTreasureBoxOpenVFX()
    {
        if(m_treasureBox == null)
            return;

        UnityEngine.Object obj = PrefabCache.Instance().LoadPrefab("Prefabs/VFX/ui/box_fx",E_LOADASSET_TYPE.UNKNOW);
        GameObject gogo = UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;

        m_treasureOpenVFX = gogo.transform;
        m_treasureOpenVFX.parent = m_treasureBox;

        m_treasureOpenVFX.localPosition = new Vector3(0f,0.5f,0f);
        m_treasureOpenVFX.localScale = Vector3.one;
        m_treasureOpenVFX.localEulerAngles = Vector3.zero;
    }

    private void ActiveTreasureBoxOpenVFX(bool active)
    {
        if(m_treasureOpenVFX != null){
            GUIHelper.ShowActive(m_treasureOpenVFX,active);
        }
    }

    /// <summary>
    /// Matches the box to DailyTaskInfo's state: Close shows the closed pose and hides the effect,
    /// Disable hides the box, and Open shows the open pose and the effect. Nothing happens until
    /// the box, collider and animation all exist.
    /// </summary>
    public void SetTreasureBoxState()
    {
        if(m_treasureBox && m_treasureCollider && m_treasureAnim){
            DailyTaskInfo.E_BoxModleState state = DailyTaskInfo.Instance().CheckBoxModleState();
            switch (state)
            {
                case DailyTaskInfo.E_BoxModleState.Close:
                    GUIHelper.ShowActive(m_treasureBox,true);
                    m_treasureAnim.Play("close");

                    if(m_treasureOpenVFX != null)
                        ActiveTreasureBoxOpenVFX(false);
                    break;
                case DailyTaskInfo.E_BoxModleState.Disable:
                    GUIHelper.ShowActive(m_treasureBox,false);
                    break;
                case DailyTaskInfo.E_BoxModleState.Open:
                    {
                        GUIHelper.ShowActive(m_treasureBox,true);
                        m_treasureAnim.Play("open");

                        //add vfx
                        ActiveTreasureBoxOpenVFX();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Animated transition used when a walk wraps past the start, instead of jumping straight to
    /// the open pose.
    /// </summary>
    public void PlayTreasureBoxOpen()
    {
        if(m_treasureBox && m_treasureCollider && m_treasureAnim){
            m_treasureAnim.CrossFade("closetoopen");

            ActiveTreasureBoxOpenVFX();
        }
    }

    private void ActiveTreasureBoxOpenVFX()
    {
        if(m_treasureOpenVFX == null){
            AttachTreasureBoxOpenVFX();
        }else{
            ActiveTreasureBoxOpenVFX(true);
        }
    }

    /// <summary>
    /// Enters board mode. It subscribes to custom events once, clones the local player if needed,
    /// places the clone on the current grid, switches to god-look, and opens the UI.
    /// </summary>
    private void RefPlayerAndSpwan()
    {
        if(!m_bInDailyTaskUI){
            LocalPlayer.ms_ActiveTargetFollwoCamera = false;

            if(regisetCustomEventCount == 0){
                GamePlayEvent.Instance().OnCustomEvent += HandleOnCustomEvent;
                regisetCustomEventCount++;
            }

            bool needDelay = false;
            // needDelay records that the clone was just created, so teleporting waits until the
            // end of the frame.
            if(player == null)
            {
                needDelay = true;

                LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
                if (localPlayer == null)
                {
                    // With no local player yet, this retries after 0.1 s and returns before
                    // m_bInDailyTaskUI is set.
                    GameDirector.Instance().StartCoroutine(DelayReRefPlayer());
                    return;
                }
                Wing localplayerWing = localPlayer.Wing;

                //设置本地玩家隐藏
                if (localPlayer != null)
                    localPlayer.enabled = false;

                // The player and wing components are disabled while cloning so the copies start
                // disabled, then re-enabled on the original.
                if(localplayerWing != null)
                    localplayerWing.enabled = false;

                //克隆出一个本地玩家
                GameObject cube = UnityEngine.Object.Instantiate(localPlayer.gameObject) as GameObject;

                if (localPlayer != null)
                    localPlayer.enabled = true;

                if (localplayerWing != null)
                    localplayerWing.enabled = true;

                //重置本地玩家数据
                if (cube != null)
                {
                    LocalPlayer cloneLocalPlayer = cube.GetComponent<LocalPlayer>();

                    if (cloneLocalPlayer == null)
                        Logger.LogError("clone local player fail!!");
                    else
                        cloneLocalPlayer.ActorCfg = localPlayer.ActorCfg;

                    // The clone's LocalPlayer component is removed and replaced by LocalPlayerUI,
                    // so the clone is driven as a board figure, with an ID one above the real
                    // player's.
                    UnityEngine.Object.DestroyImmediate(cloneLocalPlayer);

                    player = cube.GetComponent<LocalPlayerUI>();

                    //设置克隆出来的人物信息
                    if(player == null)
                        player = cube.AddComponent<LocalPlayerUI>();

                    player.ActorCfg = localPlayer.ActorCfg;
                    player.ID = localPlayer.ID + 1;
                    player.JobCfg = localPlayer.JobCfg;
                }
            }

            if(player != null){
                ActiveSceneRendering(true);

                // The start grid comes from DailyTaskInfo, overwriting any value set by
                // SetStartGridIndex.
                curPlayerIndex = DailyTaskInfo.Instance().curGirdID;

                DailyTaskGridSpawn spwan = GetDTGS(curPlayerIndex);
                if(spwan != null){
                    AcitivePetMesh(false);

                    cacheMissionSpawn = spwan;

                    if(needDelay){
                        GameDirector.Instance().StartCoroutine(DelayTeleportPlayer(spwan.mTrans.position));
                    }else{
                        TeleportDailyTaskPlayer(spwan.mTrans.position);
                    }

                    GameStateCity.Instance().OpenDailyTaskUI();


                    SetRenderSettings(m_rcrwRSP);
                }
                else if(m_noBoard){
                    GameStateCity.Instance().OpenDailyTaskUI();
                }
            }

            m_bInDailyTaskUI = true;


            if (MyPlayerInfo.Instance().wingData.refWingData.isShow)
                ActorHelper.BindWing(player, MyPlayerInfo.Instance().wingData.cfg, MyPlayerInfo.Instance().SuperWingID);
        }
    }

    //延迟ref player 作为容错处理
    private IEnumerator DelayReRefPlayer()
    {
        // Retries every 0.1 s until a local player exists; each retry logs an error.
        yield return new WaitForSeconds(0.1f);
        Logger.LogError("----------DelayReRefPlayer----------");
        RefPlayerAndSpwan();
    }

    private IEnumerator DelayTeleportPlayer(Vector3 target)
    {
        yield return new WaitForEndOfFrame();
        TeleportDailyTaskPlayer(target);
    }

    /// <summary>
    /// Order matters: the clone is placed and faces the next grid before god-look reads its
    /// CamFocus position.
    /// </summary>
    private void TeleportDailyTaskPlayer(Vector3 target)
    {
        player.OnTeleport(target);

        player.ActorData.Speed = dailyTaskSpeed;

        LookAtNextGrid();

        EnterToGodLook();
    }

    /// <summary>
    /// Checks up to three times, two frames apart, that the god-look focus matches the clone. The
    /// focus x is compared with CamFocus x and the focus y with CamFocus z; a difference over 0.1
    /// re-applies HandleSetGodLook, and a match stops early.
    /// </summary>
    private IEnumerator CheckAndCorrectEnterToGodLook(){
        if(player == null || godLookCamera == null)
            yield break;

        for(int i = 0; i < 3; i++){
            yield return null;
            yield return null;

            if(Mathf.Abs(godLookCamera.m_focus.x - player.CamFocus.position.x) > 0.1f ||
               Mathf.Abs(godLookCamera.m_focus.y - player.CamFocus.position.z) > 0.1f)
            {
                HandleSetGodLook();
            }else{
                break;
            }
        }
    }

    /// <summary>
    /// Undoes RefPlayerAndSpwan. It unsubscribes, drops the cached mission grid, gives the follow
    /// camera back to the real player with city render settings, shows pets, and hides the board.
    /// </summary>
    public void UnRefPlayerAndResume(bool bTeleport = true)
    {
        if(m_bInDailyTaskUI){
            LocalPlayer.ms_ActiveTargetFollwoCamera = true;

            if(regisetCustomEventCount > 0){
                GamePlayEvent.Instance().OnCustomEvent -= HandleOnCustomEvent;
                regisetCustomEventCount--;
            }

            cacheMissionSpawn = null;

            // Render settings are restored only when a follow camera was found, matching where
            // InitGrid set up the cameras.
            if(tfCamera != null){
                //回复相机设置
                OutFromGodLook();
                Transform moveTarget = ActorManager.Instance().LocalPlayer.CamFocus;
                tfCamera.SetTarget(moveTarget, GamePlayConfig.CityCameraOffset, 0f);
                tfCamera.enabled = true;
                //回复渲染设置
                SetRenderSettings(m_cityRSP);
            }

            AcitivePetMesh(true);
            ActiveSceneRendering(false);

            m_bInDailyTaskUI = false;
        }
    }

    /// <summary>
    /// Shows or hides the board environment and the grid root together; either may be null.
    /// </summary>
    private void ActiveSceneRendering(bool rendering){
        if(m_rcrw != null){
            GUIHelper.ShowActive(m_rcrw,rendering);
        }

        if(m_GridSpawns != null){
            GUIHelper.ShowActive(m_GridSpawns,rendering);
        }
    }

    /// <summary>
    /// Hides the clone's pet meshes on the board and shows them again on exit.
    /// </summary>
    private void AcitivePetMesh(bool active){
        if(MyPlayerInfo.Instance().PetData != null && player != null){
            Pet pet = ActorManager.Instance().GetPetByMaster(player);
            if(pet != null){
                pet.HideMeshes(!active);
            }
        }
    }

    // Public interface 
    public DailyTaskGridSpawn GetDailyTaskGridSpawn(int index)
    {
        return dailyTaskGridSpawns.Find(x => x.mIndex == index);
    }

    /// <summary>
    /// Loads the board scene additively, swaps in the prefab board, finds the rcrw environment,
    /// prepares render settings and arrow lists, and then builds grid elements after a short delay.
    /// </summary>
    private IEnumerator handleLoadScene()
    {
        AsyncOperation asyjnc = Application.LoadLevelAdditiveAsync(DTSCENE_PATH);
        yield return asyjnc;

        ChangeDailyWorks();
        // This is the only place m_noBoard is set. Once true, LoadDailyTaskScene never tries the
        // load again.
        m_noBoard = m_GridSpawns == null;

        var rwGO = GameObject.Find("rcrw");
        if(rwGO != null)
        {
            m_rcrw = rwGO.transform;
        }           

        SetDailyTaskRenderSettings();

        InitLists();

        GameDirector.Instance().StartCoroutine_Auto(delayCreateGridElement());
    }

    /// <summary>
    /// Reuses the collections across loads and clears them, since SetArrow fills gridArrows again
    /// for the new board.
    /// </summary>
    private void InitLists()
    {
        if (gridArrows == null)
            gridArrows = new Dictionary<int, GridArrow>();
        else
            gridArrows.Clear();

        if (cacheMarkArrows == null)
            cacheMarkArrows = new List<GridArrow>();
        else
            cacheMarkArrows.Clear();
    }

    // 判断Player是否正在向目标移动,移动中不能退出
    public bool CheckCanExit()
    {
        if (player == null)
            return true;
        // Exit is blocked only while the clone's move state is heading to a target.
        if (player.State == EActorState.Move)
        {
            PlayerStateMove ds = player.GetState(EActorState.Move) as PlayerStateMove;
            if(ds != null && ds.IsMoveToTarget()) 
                return false;
        }
        return true;
    }

    /// <summary>
    /// The city values are captured only once, at the first board load, so later loads never record
    /// board settings as the city's.
    /// </summary>
    private void SetDailyTaskRenderSettings()
    {
        if(m_cityRSP == null){
            m_cityRSP = new RenderSettingParms();
            m_cityRSP.fog = RenderSettings.fog;
            m_cityRSP.fogColor = RenderSettings.fogColor;
            m_cityRSP.fogDensity = RenderSettings.fogDensity;
            m_cityRSP.fogMode = RenderSettings.fogMode;
            m_cityRSP.lienFogStart = RenderSettings.fogStartDistance;
            m_cityRSP.lineFogEnd = RenderSettings.fogEndDistance;
            m_cityRSP.AmbientLight = RenderSettings.ambientLight;
            m_cityRSP.cameraColor = Camera.main.backgroundColor;
            m_cityRSP.cameraClippingFar = 45f;
        }

        // Board values are fixed: linear fog from 13 to 44 with a far clip of 45, and fogDensity 0
        // because linear fog does not use density.
        if(m_rcrwRSP == null){
            m_rcrwRSP = new RenderSettingParms();
            m_rcrwRSP.fog = true;
            m_rcrwRSP.fogColor = GUIHelper.MakeColor(0,82,103,255);
            m_rcrwRSP.fogDensity = 0f;
            m_rcrwRSP.fogMode = FogMode.Linear;
            m_rcrwRSP.lienFogStart = 13f;
            m_rcrwRSP.lineFogEnd = 44f;
            m_rcrwRSP.AmbientLight = GUIHelper.MakeColor(64,24,24);
            m_rcrwRSP.cameraColor = GUIHelper.MakeColor(0,82,103,5);
            m_rcrwRSP.cameraClippingFar = 45f;
        }
    }

    /// <summary>
    /// Applies every field of the snapshot to RenderSettings and the main camera; parms must not be
    /// null.
    /// </summary>
    private void SetRenderSettings(RenderSettingParms parms)
    {
        RenderSettings.fog = parms.fog;
        RenderSettings.fogColor = parms.fogColor;
        RenderSettings.fogDensity = parms.fogDensity;
        RenderSettings.fogMode = parms.fogMode;
        RenderSettings.fogStartDistance = parms.lienFogStart;
        RenderSettings.fogEndDistance = parms.lineFogEnd;
        RenderSettings.ambientLight = parms.AmbientLight;

        Camera.main.backgroundColor = parms.cameraColor;
        Camera.main.farClipPlane = parms.cameraClippingFar;
    }

    private IEnumerator CheckDailyTaskPlayerMoveSpeed()
    {
        while(m_bInDailyTaskUI)
        {
            yield return null;
            if(m_bInDailyTaskUI && ActorManager.Instance().LocalPlayer.Speed != dailyTaskSpeed)
            {
                ActorManager.Instance().LocalPlayer.ActorData.Speed = dailyTaskSpeed;
            }
        }
    }

    public void SetBeginRound(int round)
    {
        // beginRound is taken from DailyTaskInfo's current round; HandleMove then advances it on
        // wrap-around for the progress count.
        beginRound = DailyTaskInfo.Instance().round;
    }

    public void SetStartGridIndex(int index)
    {
        curPlayerIndex = index;
    }

    /// <summary>
    /// Sets the walk length and tints the path arrows one by one; a step of zero or less does
    /// nothing and leaves allStep unchanged.
    /// </summary>
    public void MarkWalkingPath(int step,Action callback)
    {
        if(step <= 0)
            return;

        allStep = step;

        GameDirector.Instance().StartCoroutine_Auto(HandleMarkWalkingPath(curPlayerIndex,step,callback));
    }

    private IEnumerator HandleMarkWalkingPath(int startIndex,int step,Action callback)
    {
        for(int i = 0; i < step; i++){
            // Marking starts at the current grid, not the next one. For example, at grid 23 with
            // three steps, this tints 23, 24 and 1, since 25 clamps to 1.
            int index = startIndex + i;
            
            ClampIndex(ref index);

            GridArrow ga = GetGridArrow(index);
            DailyTaskGridSpawn dgts = GetDailyTaskGridSpawn(index);

            if(ga != null && dgts){
                ga.ChangeArrowColor(arrowMarkColor);
                ga.dtgs = dgts;
                if(!dgts.isOrigin())
                    ActiveSpwanElement(ga.dtgs,false);
                cacheMarkArrows.Add(ga);
            }

            // The 0.2 s pause between grids animates the marking; the callback runs one frame
            // after the last grid.
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;

        if(callback != null)
            callback();
    }

    /// <summary>
    /// Restores the normal tint and shows the hidden elements on every arrow marked so far.
    /// </summary>
    public void ResumeMarkWalkingPath()
    {
        if(cacheMarkArrows != null && cacheMarkArrows.Count > 0){
            for(int i = 0,imax = cacheMarkArrows.Count; i < imax; i++){
                cacheMarkArrows[i].ChangeArrowColor(arrowNormalColor);
                if(cacheMarkArrows[i].dtgs != null && !cacheMarkArrows[i].dtgs.isOrigin())
                    ActiveSpwanElement(cacheMarkArrows[i].dtgs,true);
            }
        }
    }

    private GridArrow GetGridArrow(int index){
        GridArrow ga;
        if(gridArrows != null && gridArrows.TryGetValue(index,out ga)){
            return ga;
        }

        return null;
    }

    /// <summary>
    /// Entry point after a roll. It stores the target and the event id, shows the target marker,
    /// and starts the first step. With no board, it hands the event id straight to GameStateCity so
    /// the flow continues without movement.
    /// </summary>
    public void HandleWalkingAfterRoll(int target,int iEventID)
    {
        targetIndex = target;
        if(Logger.ms_bEnabled)
            Logger.Log("HandleWalkingAfterRoll -=-=-=-=-=-=- beginRound : " + beginRound );
        
        cacheIEvent = iEventID;

        MarkTargetGrid();

        if(player != null && m_GridSpawns != null)
            HandleMove();
        else if(m_noBoard)
            GameStateCity.Instance().HandleOnCustomEvent(null, iEventID);
    }

    /// <summary>
    /// The marker is created on first use, then re-parented one unit below the target grid for each
    /// roll.
    /// </summary>
    private void MarkTargetGrid()
    {
        if (targetMarker == null)
        {
            var path = "Prefabs/VFX/common/jiantou_head";
            UnityEngine.Object obj = PrefabCache.Instance().LoadPrefab(path,E_LOADASSET_TYPE.UNKNOW);

            if (obj != null)
            {
                GameObject go = UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
                targetMarker = go.transform;
            }
        }

        DailyTaskGridSpawn spwan = GetDTGS(targetIndex);
        if (spwan != null && targetMarker != null)
        {
            GUIHelper.ShowActive(targetMarker, true);
            targetMarker.parent = spwan.mTrans;
            targetMarker.localPosition = new Vector3(0, -1, 0);
        }
    }

    /// <summary>
    /// Runs when the clone finishes a step. It shows the mission element hidden by
    /// FlyMissionScroll, then starts the next step at the end of the frame.
    /// </summary>
    private void HandleOnCustomEvent(Actor actor, int iEventID)
    {
        if (iEventID != STEPTOSTEPEVENTID)
            return;

        if(Logger.ms_bEnabled)
            Logger.Log("HandleOnCustomEvent " + regisetCustomEventCount );

        RevertMissionScroll ();
        GameDirector.Instance().StartCoroutine(DelayHandleMove());
    }

    private IEnumerator DelayHandleMove(){
        yield return new WaitForEndOfFrame();
        HandleMove ();
    }

    /// <summary>
    /// Performs one step: it updates the step display and progress, handles wrap-around, moves
    /// curPlayerIndex to the next grid, and sends the clone there.
    /// </summary>
    private void HandleMove()
    {
        // Stops once the steps run out or the clone is already on the target, reporting completion
        // to GameStateCity with id 10086.
        if(allStep < 0 || curPlayerIndex == targetIndex){
            
            GameStateCity.Instance().HandleOnCustomEvent(null, 10086);
            if(Logger.ms_bEnabled)
                Logger.Log("HandleMove end end-=-=-=---= ");
            return;
        }

        if(Logger.ms_bEnabled)
            Logger.Log("HandleMove -=-=-=-=-=-=- beginRound : " + beginRound );



        // Post-decrement: the display shows the count before this step. With allStep at 3, steps
        // show 3, 2 and 1, and a fourth call would show an empty string.
        int step = allStep--;

        GUIGlobalEvent.Instance().RefreshDailyTasksStep((step <= 0)? string.Empty : step.ToString() );

        GUIGlobalEvent.Instance().SetDailyTaskProgress(GUIHelper.CalcuteRewardCount(beginRound,curPlayerIndex),DailyTaskInfo.Instance().maxRewardGridCount);

        if(markRefreshAwardState){
            markRefreshAwardState = false;
            GameStateCity.Instance().RefreshAwardState();
        }

        int next = GetNextIndex();
        // Moving from 24 to 1 gives next below the current index, which counts as a completed lap.
        if(next < curPlayerIndex){
            beginRound ++;
            markRefreshAwardState = true;
        }

        DailyTaskGridSpawn spwan = GetDTGS(next);
        if(spwan != null){
            Vector3 pos = spwan.mTrans.position;

            int actual = curPlayerIndex;

            curPlayerIndex = GetNextIndex();

            // The treasure box opens when a step wraps past grid 24 during rounds 1 to 6, and the
            // award tip is flagged for the UI.
            if(actual > curPlayerIndex && (DailyTaskInfo.Instance().round <= 6)){
                PlayTreasureBoxOpen();
                markGetRoundAwardTip = true;
            }
            
            // The last step passes the roll's event id; every other step passes 10087, which
            // brings control back through HandleOnCustomEvent.
            GameDirector.Instance().StartCoroutine(player.AI_MoveToPosition(pos.x, pos.y, pos.z, (next == targetIndex)? cacheIEvent : STEPTOSTEPEVENTID));
        }
            
    }

    public void LookAtNextGrid()
    {
        //Turn off the target mark, because it looks weird if it moves with the player's look at 
        if (targetMarker != null)
            GUIHelper.ShowActive(targetMarker, false);

        if (player != null)
        {
            var spawn = GetDTGS(GetNextIndex());
            if (spawn != null)
                player.transform.LookAt(spawn.mTrans);
        }
    }

    /// <summary>
    /// Hides the element on the given grid and remembers it for RevertMissionScroll. The action
    /// runs whether or not the grid exists.
    /// </summary>
    public void FlyMissionScroll(int gridIndex,Action action)
    {
        DailyTaskGridSpawn spawn = GetDailyTaskGridSpawn(gridIndex);

        if(spawn != null){
            cacheMissionSpawn = spawn;

            ActiveSpwanElement(cacheMissionSpawn,false);

            if(action != null)
                action();
        }else{
            if(action != null)
                action();
        }
    }

    public void RevertMissionScroll(){
        if(cacheMissionSpawn != null){
            ActiveSpwanElement(cacheMissionSpawn,true);
            cacheMissionSpawn = null;
        }
    }

    /// <summary>
    /// Toggles triggering and visibility together, so a hidden element never opens a grid hint;
    /// spwan must not be null.
    /// </summary>
    private void ActiveSpwanElement(DailyTaskGridSpawn spwan,bool active){
        spwan.SetCanTrigger(active);
        spwan.ActiveGameObject(active);
    }

    private int GetNextIndex()
    {
        return CalculateNextIndex(curPlayerIndex);
    }

    private int CalculateNextIndex(int curIndex)
    {
        int index = curIndex + 1;
        ClampIndex(ref index);

        return index;
    }

    /// <summary>
    /// Wraps an index into 1..24 with a single subtraction: 25 becomes 1 and 30 becomes 6, while 0
    /// or below becomes 1. Only values up to 48 land in range.
    /// </summary>
    private void ClampIndex(ref int index){
        if(index > 24){
            index = index - 24;
        }

        if(index <= 0){
            index = 1;
        }
    }

    private DailyTaskGridSpawn GetDTGS(int index)
    {
        return DailyTaskGridSpawn.s_DialyTaskGridSpawns.Find(x => x.mIndex == index);
    }

    /// <summary>
    /// Needs input, god-look and follow cameras all present. It disables the follow camera, then
    /// focuses on the clone and checks the result over the next frames.
    /// </summary>
    public void EnterToGodLook()
    {
        if(phoneInput && godLookCamera && tfCamera)
        {
            tfCamera.m_active = false;
            
            HandleSetGodLook();

            GameDirector.Instance().StartCoroutine(CheckAndCorrectEnterToGodLook());
        }
    }

    /// <summary>
    /// Focuses free mode on the clone's CamFocus, using its x and z as the focus and its y as the
    /// height. Focus limits are fixed at x -15..40 and y 130..190.
    /// </summary>
    private void HandleSetGodLook()
    {
        godLookCamera.ToFreeMode(new Vector2(player.CamFocus.position.x, player.CamFocus.position.z), player.CamFocus.position.y);

        GodLookParms parms = new GodLookParms();
        parms.m_focusXLimitMin = -15;
        parms.m_focusXLimitMax = 40;
        parms.m_focusYLimitMin = 130;
        parms.m_focusYLimitMax = 190;

        godLookCamera.SetParms(parms);
    }

    public void EnterToFollowLook()
    {
        if(tfCamera != null)
        {
            tfCamera.SetBehindCamera(player.CamFocus,16,14);
        }
    }

    /// <summary>
    /// Ends free mode and sends a synthetic release, so any grid hint left open is closed.
    /// </summary>
    public void OutFromGodLook()
    {
        if(phoneInput && godLookCamera && tfCamera)
        {
            godLookCamera.OutFreeMode();
            tfCamera.m_active = true;

            HandleGridPress(false,default(RaycastHit),Vector2.zero);
        }
    }

    /// <summary>
    /// A press shows a grid hint or handles the treasure box; a release hides the hint. A press and
    /// release on an open box within 0.5 s claims the first open chest.
    /// </summary>
    private void HandleGridPress(bool press,RaycastHit hit,Vector2 screenPressPos){
        if(press){
            // Hits on the UI layer are ignored so UI taps do not also select grids.
            if(hit.transform.gameObject.layer == (int)EUNITY_LAYER.UILayer)
                return;
            
            if(hit.collider == m_treasureCollider){
                if(Logger.ms_bEnabled)
                    Logger.Log("m_treasureCollider is hit");

                DailyTaskInfo.E_BoxModleState state = DailyTaskInfo.Instance().CheckBoxModleState();
                
                if(state == DailyTaskInfo.E_BoxModleState.Close){
                    int actual = DailyTaskInfo.Instance().GetNextCloseBoxPos();
                    if(Logger.ms_bEnabled)
                        Logger.Log("Close State Pos : " + actual);
                    
                    // A position of -1 means no closed box can be shown, so no event is sent.
                    if(actual > -1){
                        GUIGlobalEvent.Instance().DailyTaskBoxModlePressEvent(screenPressPos,actual);
                    }
                }else if(state == DailyTaskInfo.E_BoxModleState.Open){
                    lastValueBoxPressTime = Time.realtimeSinceStartup;
                }else{
                    // Any other box state clears the press time, so a later release cannot claim a
                    // chest.
                    lastValueBoxPressTime = 0f;
                }
                
            }else{
                DailyTaskGridSpawn dtgs = hit.transform.GetComponent<DailyTaskGridSpawn>();
                // Grids hidden by marking or FlyMissionScroll have triggering off and show no
                // hint.
                if(dtgs != null && dtgs.CanTrigger){
                    GUIGlobalEvent.Instance().RefreshDailyTaskGridHint(dtgs,screenPressPos);
                    GUIGlobalEvent.Instance().DailyTaskGridHintPressEvent(press);
                }
            }
        }else{            
            GUIGlobalEvent.Instance().DailyTaskGridHintPressEvent(press);

            // Claiming requires the release to hit the box as well, after a recorded press, with
            // the box still open.
            if(hit.collider == m_treasureCollider && lastValueBoxPressTime != 0f
               && DailyTaskInfo.Instance().CheckBoxModleState() == DailyTaskInfo.E_BoxModleState.Open){
                float intervalTime = Time.realtimeSinceStartup - lastValueBoxPressTime;
                if(intervalTime < 0.5f){
                    int actual = DailyTaskInfo.Instance().GetFirstOpenBoxPos();                    
                    if(actual > -1){
                        if(Logger.ms_bEnabled)
                            Logger.Log("GetFirstOpenBox Award : " + actual);
                        GameStateCity.Instance().RequestGetChest(actual);
                    }
                }
            }
        }

        // Kept from every call, including the synthetic release from OutFromGodLook, where the hit
        // is empty.
        lastPressCollider = hit.collider;
    }

}
