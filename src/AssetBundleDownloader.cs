/*
 * Downloads, caches and unpacks game data through one persistent MonoBehaviour. Requests are
 * queued as tasks with only one in flight, and Update polls that task each frame until it
 * finishes, fails or stalls, then sends it to a handler by load type. Handlers save bytes under
 * SAVE_ROOT, cache the objects of extracted asset bundles in memory, unpack zips or parse JSON
 * settings. Startup is a chain in which each handler queues the next request: channel config,
 * shutdown notice, picture list, then the version file, whose entries form a pack of tasks with
 * one completion callback. Failures retry on a two-second timer that can switch between two
 * resource base URLs, and zip work pauses the queue through static flags. Static URLs and file
 * names are overwritten by the bundled config, the channel config and the server list, so the
 * order of these loads decides where later requests go.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using React;
using System.Security.Cryptography;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Object = UnityEngine.Object;

/// <summary>
/// One instance is registered as m_instance in Awake and kept across scene loads. The component
/// stays disabled while idle, so Update runs only while addLoadTask or loadPackNow has work queued,
/// and updateList disables it again once every list is empty.
/// </summary>
public class AssetBundleDownloader : MonoBehaviour
{
    /// <summary>
    /// Where a task's bytes come from, which decides the URL form in executeDownload. REMOTE
    /// prefixes RES_URL or WEB_INIT_URL, STREAMING and PERSISTENT read local files through WWW,
    /// WEB, APK and the three notice kinds build query-string URLs, and RESOURCES creates no
    /// request at all.
    /// </summary>
    public enum E_FILE_ROOTTYPE
    {
        MISSING,        //不存在
        REMOTE,         //远程cdn
        STREAMING,      //streamingassets
        PERSISTENT,     //persistent
        RESOURCES,      //resources
        WEB,            //web
        APK,            //apk
        NOTICE,         //公告
        ACTIVITY,       //活动
       	PICTURE,		//图片
    }

    /// <summary>
    /// Selects the handler Update calls when a task finishes. Version files store these values as
    /// integers that are cast back with (E_LOADTYPE)int.Parse, so the order of the members is part
    /// of the file format: inserting or reordering members changes which handler a published entry
    /// reaches.
    /// </summary>
    public enum E_LOADTYPE
    {
        VERSION,
        SERVER_LIST,
        LUA,
        LUAZIP,
        RES,
        PIC,
        TXT,
        SCENE_LEVEL,
        ASSETBUNDLE_SAVE,
        ASSETBUNDLE_EXTRACT,
        RESOURCES_FILE,
        CFG_ZIP,
        REACTOR_ZIP,
        NOTICE,
        ACTIVITY,
        REACT_FILE,
        ACTIVITY_PIC,
        SHUTDOWN_NOTICE,
        SERVER_LIST_WEB,
        APK_FILE,
        APK_UPDATE_CFG,
        CHANNEL_CFG,
        VERSION_JSON,
        PIC_LIST,
        MINI_PACK_LIST,
        UIFONT_HOLDER,
        UIATLAS_HOLDER,
        AUDIO_CONTROLLER,
        BG_MUSIC
    }

    /// <summary>
    /// One queued request. www or abr holds the running operation. isLoaded marks it finished, and
    /// it is also set up front when the url is already in the extracted-asset cache, so no request
    /// is made. isPack ties the task to the active pack's counters.
    /// </summary>
    class DownloadTask
    {
        public string desc;
        public WWW www;
        public AssetBundleCreateRequest abr;
        public string url;
        public string reurl;
        public E_LOADTYPE type;
        public bool isLoaded = false;
        /// <summary>
        /// When set, a task that has used up its retries makes Update throw instead of taking the
        /// per-type give-up handling.
        /// </summary>
        public bool isNecessary = false;
        public System.Action<object> callback;
        /// <summary>
        /// Set only by addToPack; loadedCheck then advances m_taskPack, and Update adds the
        /// response size to its byte count.
        /// </summary>
        public bool isPack = false;
        public E_FILE_ROOTTYPE rtype;
        public bool isUpdate = false;
        /// <summary>
        /// When true, a REMOTE task requests url exactly as given, with only the ver stamp added.
        /// picLoaded then saves the bytes under reurl instead of under url.
        /// </summary>
        public bool isFullUrl = false;
        /// <summary>
        /// Expected digest as hex text. A null value means no check: fileMd5Check returns true for
        /// null and checkMd5AndRetry skips an empty value.
        /// </summary>
        public string md5;
        public int ver;
        public string cacheUrl;
    }

    /// <summary>
    /// Counts the tasks that addToPack adds between two loadPackNow calls. loadedCheck raises
    /// numLoaded, and when it reaches numTotal it fires callBack once and moves on to the next pack
    /// in m_taskPackList.
    /// </summary>
    class DownloadTaskPack
    {
        private int _numTotal;
        public int numLoaded;
        public bool isLoaded = false;
        public System.Action<object> callBack;
        public int packVersion;
        public int bytesLoaded;
        public bool isPreloadPack = false;
        public int numTotal
        {
            get
            {
                return this._numTotal;
            }
            set
            {
                this._numTotal = value;
            }
        }
    }

    //-----------------------------------------type
    private const string PREFIX = "file:///";
    private const string FILE_PRE = "file://";
    /// <summary>
    /// Splits the plain-text version file into blocks. versionLoaded splits on this first and then
    /// splits each block on newlines.
    /// </summary>
    private const string LINE_SEP = "\n######\n";
    private const string PARAM_SEP = "\n";
    private const string NOTI_PATH = "AllNoti/";
    private const int MAX_COCURRENT = 1;
    private const int MAX_RETRY = 3;
    /// <summary>
    /// Seconds a REMOTE task may stall before Update declares a timeout. It trips only while fewer
    /// than 10 bytes have arrived, and getPackLoadPercent resets the timer whenever the shown
    /// percentage changes.
    /// </summary>
    private const int TIMEOUT_SECS = 15;
    /// <summary>
    /// Chunk size for the synchronous local reads in getScriptableAsset, getSceneAsset and
    /// getPicAsset.
    /// </summary>
    private const int BUFF_SIZE = 4 * 1024;
    //-----------------------------------------retry
    public static int BASE_VERSION = 1013118;
    public static int BASE_VERSION_SOLID; //从配置文件或者远端读取到的基础版本不可改变保存
    /// <summary>
    /// Gates only checkMd5AndRetry, which ASSETBUNDLE_SAVE tasks use. The configs and reactables
    /// handlers check their md5 through fileMd5Check whatever this flag says.
    /// </summary>
    public static bool ENABLE_MD5_CHECK = false;
    //---------------------------------------------- static data
    private static string WEB_URL = "http://203.0.113.10/mu";
    /// <summary>
    /// Prefixed to every REMOTE task that is not isFullUrl. It is assigned by loadAssetBundleUrl,
    /// loadResourcesConfig, setPlatformServerData, channelCfgLoaded, serverListLoadedNew,
    /// delayLoadRetry and cancelDownload, so its value depends on which of these ran last.
    /// </summary>
    private static string RES_URL = "http://203.0.113.10/mu/";
    /// <summary>
    /// RES_URL_CH1 and RES_URL_CH2 are the two bases that delayLoadRetry swaps between. A null CH2
    /// turns the swap off, and channelCfgLoaded treats an asset2 value shorter than 10 characters
    /// as absent.
    /// </summary>
    private static string RES_URL_CH1 = "http://203.0.113.10/mu/";
    private static string RES_URL_CH2 = null;
    /// <summary>
    /// When not null, addToPack sends NOTICE, ACTIVITY and ACTIVITY_PIC tasks to query-string
    /// requests on this endpoint instead of files under RES_URL.
    /// </summary>
    private static string NOTICE_URL = null;
    private static string VERSION_NAME = "mu_version.txt";
    private static string SERVERLIST_NAME = "ServerList.json";
    private static string CHANNEL_DATA = "channel_data_english_android.json";
    private static string PIC_LIST_NAME = "tw_pic_list.json";
    private static string CONFIG_NAME = "configs_e.zip";
    /// <summary>
    /// When the channel config sets INIT_LOAD_FROM_WEB, REMOTE tasks of type CHANNEL_CFG,
    /// APK_UPDATE_CFG, SERVER_LIST and SHUTDOWN_NOTICE are fetched from WEB_INIT_URL instead of
    /// RES_URL.
    /// </summary>
    private static string WEB_INIT_URL = string.Empty;
    private static bool INIT_LOAD_FROM_WEB = false;
    /// <summary>
    /// Controls the ?ver=&lt;seconds&gt; suffix on REMOTE requests only. WEB, APK and notice URLs
    /// always carry their own ver parameter.
    /// </summary>
    private static bool STAMP_ENABLE = true;
    /// <summary>
    /// Set in Awake: the persistent data path on Android and iOS, the streaming assets folder
    /// elsewhere. Every saved file and every local lookup is resolved against it, so it must be set
    /// before any download runs.
    /// </summary>
    private static string SAVE_ROOT = null;
    private static string STREAMING_ROOT = Application.streamingAssetsPath + "/";
    private static string RESOURCE_ROOT = Application.dataPath + "/Resources/";
    private static string PERSISTENT_ROOT = Application.persistentDataPath + "/";
    private static string TEMP_ROOT = Application.temporaryCachePath + "/";
    private static string[] UPDATE_SEP = new string[] { "," };
    /// <summary>
    /// Subtracted from the current time to get the whole seconds used as the ver query value. That
    /// value changes every second, so repeated requests for one file carry different query strings.
    /// </summary>
    private static DateTime TIME_START = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
    private static string UPDATE_APK_CFG = "UpdateApkList.json";
    //---------------------------------------------- member data
    private static AssetBundleDownloader m_instance;
    /// <summary>
    /// Seconds the current REMOTE task has run. executeDownload and a change of the shown
    /// percentage reset it to zero.
    /// </summary>
    private float m_timeout = 0f;
    /// <summary>
    /// Set on a timeout and on every retry path. While it is true, Update skips the loading list
    /// until delayLoadRetry clears it, and this is how a pending retry pauses the queue.
    /// </summary>
    private bool m_isTimeout = false;
    /// <summary>
    /// Retries left for the current task. updateList resets it to 3 for each new task but sets 0
    /// for NOTICE, ACTIVITY, ACTIVITY_PIC and APK_UPDATE_CFG, so those take the give-up path on
    /// their first error.
    /// </summary>
    private int m_retry = 3;
    /// <summary>
    /// Only m_loadingList[0] is ever polled. updateList moves waiting tasks over one at a time, and
    /// m_backgroundList is used only when the waiting list is empty and background loading is not
    /// paused.
    /// </summary>
    private List<DownloadTask> m_loadingList;
    private List<DownloadTask> m_waitingList;
    private List<DownloadTask> m_backgroundList;
    /// <summary>
    /// Relative paths that ship in streaming assets, read from the packInitAssetbundles resource.
    /// getFileRootType maps them to STREAMING, and assetBundleExtractLoadedNew removes an entry
    /// once its bundle has been saved locally.
    /// </summary>
    private List<string> m_initPackUrlList;
    private List<string> m_towerMonsterList;
    /// <summary>
    /// m_waitingPack gathers the tasks added by addToPack until loadPackNow promotes it to
    /// m_taskPack, the pack whose counters loadedCheck advances.
    /// </summary>
    private DownloadTaskPack m_taskPack;
    private DownloadTaskPack m_waitingPack;
    /// <summary>
    /// While true, loadPackNow only attaches its callback to the waiting pack, so the running pack
    /// is not replaced.
    /// </summary>
    private bool m_isPackLoading = false;
    private bool m_isBackgroundPause = false;
    /// <summary>
    /// True from the moment Update finishes a task until loadedCheck calls updateList. While it is
    /// set, loadPackNow skips its own updateList, so the loading list is not advanced twice for one
    /// task.
    /// </summary>
    private bool m_updateLoadMark = false;
    /// <summary>
    /// Set by a handler that has scheduled a retry of the same task. Update then skips loadedCheck
    /// once, so the task is not removed from the head of the list.
    /// </summary>
    private bool m_jumpLoadCheck = false;
    /// <summary>
    /// Shared with the unzip and decrypt work. While either flag is set Update does nothing, and
    /// m_coroutinePercent supplies the current task's partial progress in getPackLoadPercent.
    /// </summary>
    private static int m_coroutinePercent = 0;
    private static bool m_isDecryptCoroutine = false;
    private static bool m_isUnzipCoroutine = false;
    private List<DownloadTaskPack> m_taskPackList;
    /// <summary>
    /// Highest version found in the version file. Only preloadComplete stores it under the ver key,
    /// so parsing alone never commits an update.
    /// </summary>
    private int m_latestVer;
    private string m_gameVersionString;
    private ServerListItemConfig[] m_serverList;
    private string m_platformStr;
    private string m_serverIdStr;
    private int m_serverGroupId;
    private string m_verFileName;
    private bool m_isCleanCache = false;
    private string m_areaId = null;
    private string m_channelId = null;
    private string m_updateUrl = null;
    private string m_updateFileName = null;
    private string m_updateApkMD5 = null;
    private int m_updateApkSize = 0;
    private int m_updateBaseVer = 0;
    private bool m_updateDlOrJump = true;
    /// <summary>
    /// The task Update looked at last. delayLoadRetry and the native-download callbacks restart
    /// this task in place, so it must still be at the head of the loading list when they run.
    /// </summary>
    private DownloadTask m_dt;
    private bool m_alwaysRemote = false;
    /// <summary>
    /// Totals across packs for the progress display. addToPack raises m_totalNum and loadedCheck
    /// raises m_loadedNum. Both return to zero when a pack completes and in clear and
    /// cancelDownload.
    /// </summary>
    private int m_totalNum;
    private int m_loadedNum;
    private int m_loadPercent;
    private string m_loadPercentStr;
    private int m_prevLoadedBytes;
    /// <summary>
    /// Set in Awake when no ver is stored or the stored one is below BASE_VERSION. It makes
    /// checkNewInstallProcess delete saved downloads, changes how addToPack resolves configs and
    /// reactables, and is cleared after the first version parse.
    /// </summary>
    private bool m_isNewInstalled = false;
    private List<string> m_enterSceneDLLog;
    private Action m_allPackLoadedCallback;
    private Action m_timeoutCallback;
    private Action m_renewLoadingSliderCallback;
    private Action m_failCallback;
    private string m_notiPath;
    private string m_activityPath;
    private string m_activityPicPath;
    private byte[] m_noticeCache;
    private byte[] m_activityCache;
    private byte[] m_activityPicCache;
    private int m_recommendIdx = 0;
    /// <summary>
    /// Lower-cased URLs of scene bundles that are kept loaded. addToPack skips scene URLs already
    /// in it, so a scene is never queued twice.
    /// </summary>
    private List<string> m_loadedSceneList;
    /// <summary>
    /// Flat list of pairs from the picture check: an even index holds the full download URL and the
    /// next odd index holds the local path passed as reurl.
    /// </summary>
    private List<string> m_picUpdateList;
    private byte[] m_picListBytes;
    /// <summary>
    /// Maps a bundle URL to its objects keyed by lower-cased name. A URL present here counts as
    /// already loaded in checkInMemory.
    /// </summary>
    private Dictionary<string, Dictionary<string, UnityEngine.Object>> m_loadedCacheAssets;
    private List<AssetBundle> m_delayRemoveAssetbundles;
    private Dictionary<string, string> m_csvDict; //缓存configs解压出来的csv
    private bool m_isNativeDownload = false;

    private static Action bkg;
    public List<string> m_DataType = new List<string>();

    public Action TimeoutCallback
    {
        set
        {
            this.m_timeoutCallback = value;
        }
    }

    public Action renewLoadingSliderCallback
    {
        set
        {
            this.m_renewLoadingSliderCallback = value;
        }
    }
    
    /// <summary>
    /// Returns the instance registered in Awake, or null before Awake has run.
    /// </summary>
    public static AssetBundleDownloader Instance()
    {
        return AssetBundleDownloader.m_instance;
    }

    /// <summary>
    /// Reads the bundled AssetBundleUrl text and then lets loadResourcesConfig overwrite RES_URL
    /// and m_platformStr, so ResourceConfig decides both. The two list resources are split on
    /// newlines with empty entries kept, so a trailing newline adds an empty string to the list.
    /// </summary>
    private void loadAssetBundleUrl()
    {

        string[] LINE_SPLIT = new string[] { "\n" };
        TextAsset txt = Resources.Load( "AssetBundleUrl" ) as TextAsset;
        RES_URL = txt.text;
        m_platformStr = "2_activity";
        m_serverIdStr = "S1";
        loadResourcesConfig();

        TextAsset initPack = Resources.Load("packInitAssetbundles") as TextAsset;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("packInitAssetbundles:" + initPack);
        }
        if (initPack != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("init bundle:\n" + initPack.text);
            }
            string content = initPack.text;
            string[] info = content.Split(LINE_SPLIT, System.StringSplitOptions.None);
            m_initPackUrlList = new List<string>(info.Length);
            m_initPackUrlList.AddRange(info);
        }

        TextAsset towerMonsterList = Resources.Load("towerMonsterList") as TextAsset;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("towerMonsterList:" + towerMonsterList);
        }
        if (towerMonsterList != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("tower monster:\n" + towerMonsterList.text);
            }
            string content = towerMonsterList.text;
            string[] info = content.Split(LINE_SPLIT, System.StringSplitOptions.None);
            m_towerMonsterList = new List<string>(info.Length);
            m_towerMonsterList.AddRange(info);
        }
    }

    /// <summary>
    /// Reads the bundled JSON settings. The keys url, platform, ver_name, server_list, base_ver and
    /// clear are read without a check, so a missing one throws. web_url falls back to url, area_id
    /// to 4 and channel_id to 1.
    /// </summary>
    void loadResourcesConfig()
    {
        TextAsset txt = Resources.Load( "ResourceConfig" ) as TextAsset;
        Hashtable info = JsonSerializer.Decode( txt.text ) as Hashtable;
        RES_URL = info[ "url" ].ToString();
        if (info.ContainsKey("web_url"))
        {
            WEB_URL = info["web_url"].ToString();
        }
        else
        {
            WEB_URL = RES_URL;
        }
        NOTICE_URL = null;

        if (info.ContainsKey("area_id"))
        {
            m_areaId = info["area_id"].ToString();
        }
        else
        {
            m_areaId = "4";
        }

        if (info.ContainsKey("channel_id"))
        {
            m_channelId = info["channel_id"].ToString();
        }
        else
        {
            m_channelId = "1";
        }
        m_platformStr = info[ "platform" ].ToString();
        VERSION_NAME = info[ "ver_name" ].ToString();
        SERVERLIST_NAME = info[ "server_list" ].ToString();
        BASE_VERSION = int.Parse( info[ "base_ver" ].ToString() );

        // A value of 1 sets m_isCleanCache and anything else clears it. BASE_VERSION_SOLID keeps
        // the bundled base, which setPlatformServerData cannot change; checkApkVersion compares
        // against it.
        int cacheStatus = int.Parse(info["clear"].ToString());
        m_isCleanCache = cacheStatus == 1 ? true : false;
        BASE_VERSION_SOLID = BASE_VERSION;
    }

    /// <summary>
    /// Overrides the same statics from a JSON string given by the caller. asset_url, platform,
    /// serverlist_url, version_url and base_ver are required, and the other keys replace values
    /// only when present. Calling it after Awake does not repeat the new-install check that Awake
    /// already ran.
    /// </summary>
    public void setPlatformServerData(string content)
    {
        Hashtable info = JsonSerializer.Decode(content) as Hashtable;
        RES_URL = info[ "asset_url" ].ToString();
        m_platformStr = info[ "platform" ].ToString();
        SERVERLIST_NAME = info[ "serverlist_url" ].ToString();
        VERSION_NAME = info[ "version_url" ].ToString();
        BASE_VERSION = int.Parse(info[ "base_ver" ].ToString());
        if (info.ContainsKey("web_url"))
        {
            WEB_URL = info["web_url"].ToString();
        }
        if (info.ContainsKey("area_id"))
        {
            m_areaId = info["area_id"].ToString();
        }
        if (info.ContainsKey("channel_id"))
        {
            m_channelId = info["channel_id"].ToString();
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("setPlatformServerData res:" + RES_URL + " plat:" + m_platformStr + " serverlist:" + SERVERLIST_NAME + " ver_txt:" + VERSION_NAME + " baseVer:" + BASE_VERSION);
        }
    }

    /// <summary>
    /// Prefix for per-platform bundle paths, for example Assetbundles/Android/ on Android. The
    /// macOS editor shares the iOS folder, and any other platform gets Assetbundles/ with no
    /// platform folder.
    /// </summary>
    public string getDeviceFolder()
    {
        string folder = "Assetbundles/";
        if (Application.platform == RuntimePlatform.Android)
        {
            folder = folder + "Android/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            folder = folder + "iPhone/";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            folder = folder + "StandaloneWindows/";
        }
        return folder;
    }

    /// <summary>
    /// The steps run in a fixed order. Static settings are loaded before SAVE_ROOT and the stored
    /// version are examined, and checkNewInstallProcess runs after m_isNewInstalled is decided but
    /// before any download. The component ends disabled, so Update waits for the first task.
    /// </summary>
    void Awake()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("persistent path:" + Application.persistentDataPath);
        }
        m_instance = this;
        loadAssetBundleUrl();
        DontDestroyOnLoad(AssetBundleDownloader.m_instance);

        //初始化加载base directory
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            SAVE_ROOT = Application.persistentDataPath + "/";
        }
        else
        {
            SAVE_ROOT = Application.streamingAssetsPath + "/";
        }

        // On first launch BASE_VERSION is stored as the current version, so the first version file
        // is compared against the shipped base.
        if (!PlayerPrefs.HasKey(E_LOCAL_DATA.ver.ToString()))
        {
            PlayerPrefs.SetInt(E_LOCAL_DATA.ver.ToString(), BASE_VERSION);
            if (Logger.ms_bEnabled)
            {
                Logger.Log("no ver local data");
            }
            this.m_isNewInstalled = true;
        }
        else
        {
            // A stored version below the shipped base counts as a new install. For example, stored
            // 2005000 with BASE_VERSION 2006000 stores the new base, deletes the map preload
            // status and marks the install as new.
            if (PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString()) < BASE_VERSION)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("base version new clean cache:");
                }
                PlayerPrefs.SetInt(E_LOCAL_DATA.ver.ToString(), BASE_VERSION);
                PlayerPrefs.DeleteKey(E_LOCAL_DATA.mapPreload_status.ToString());
                this.m_isNewInstalled = true;
            }

            if (Logger.ms_bEnabled)
            {
                Logger.Log("has ver local data");
            }
        }

        // Must follow the version check above, because it reads m_isNewInstalled to decide whether
        // saved bundles and configs are deleted.
        this.checkNewInstallProcess();
        this.m_loadingList = new List<DownloadTask>();
        this.m_waitingList = new List<DownloadTask>();
        this.m_backgroundList = new List<DownloadTask>();
        this.m_loadedCacheAssets = new Dictionary<string, Dictionary<string, UnityEngine.Object>>();
        this.m_taskPack = new DownloadTaskPack();
        this.m_taskPackList = new List<DownloadTaskPack>();
        this.m_retry = 3;
        this.enabled = false;
        this.m_loadPercentStr = string.Empty;
    }

    void Start()
    {
    }
    
    void Update()
    {
        // Unzip and decrypt run through coroutines that this method must not overlap. The queue
        // resumes once they clear their flags.
        if (m_isDecryptCoroutine || m_isUnzipCoroutine)
        {
            return;
        }

        // A download handed to the Android activity is in progress, and the native callbacks
        // restart the task themselves.
        if (m_isNativeDownload)
        {
            return;
        }

        if (m_loadingList.Count > 0 && !m_isTimeout)
        {
            DownloadTask curTask = m_loadingList[0];
            m_dt = curTask;
            if (curTask.rtype == E_FILE_ROOTTYPE.REMOTE && !curTask.isLoaded)
            {
                // Only unloaded REMOTE tasks count time, and the timeout trips only when almost
                // nothing has arrived, so a slow download that is still moving is never cut off.
                this.m_timeout += Time.deltaTime;
                if (this.m_timeout > TIMEOUT_SECS && curTask.www != null && !curTask.www.isDone && curTask.www.bytesDownloaded < 10)
                {
                    this.m_isTimeout = true;
                }
            }

            if (curTask.isLoaded || (curTask.www != null && curTask.www.isDone) || (curTask.abr != null && curTask.abr.isDone) || (curTask.www != null && !string.IsNullOrEmpty(curTask.www.error)) || this.m_isTimeout)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("url:" + curTask.url);
                }
                // The failure branch also covers timeouts, and it is tested before success, so a
                // finished request that reports an error is never treated as loaded.
                if ((!curTask.isLoaded && curTask.www != null && !string.IsNullOrEmpty(curTask.www.error)) || this.m_isTimeout)
                {
                    Logger.LogError(curTask.url + " err:" + curTask.www.error);
                    // Out of retries, the outcome depends on the type. Optional items give up
                    // quietly, pictures and the APK list answer their callback with null, the web
                    // server list falls back to the CDN list, and any other task asks the player
                    // whether to retry.
                    if (this.m_retry <= 0)
                    {
                        curTask.www.Dispose();
                        curTask.www = null;
                        if (curTask.isNecessary)
                        {
                            throw new Exception("fail to download:" + curTask.url);
                        }
                        else
                        {
                            if (Logger.ms_bEnabled)
                            {
                                Logger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~failed:" + curTask.url);
                            }
                            this.m_retry = 3;
                            // Counting an isUpdate task as loaded keeps its pack able to complete
                            // despite the failure.
                            if (curTask.isUpdate)
                            {
                                this.loadedCheck(curTask);
                            }
                            else if (curTask.type == E_LOADTYPE.NOTICE || curTask.type == E_LOADTYPE.ACTIVITY || curTask.type == E_LOADTYPE.ACTIVITY_PIC || curTask.type == E_LOADTYPE.PIC || curTask.type == E_LOADTYPE.SERVER_LIST_WEB || curTask.type == E_LOADTYPE.APK_UPDATE_CFG)
                            {
                                //notice/pic/serverlist下载失败，不要做任何操作
                                if (curTask.type == E_LOADTYPE.ACTIVITY_PIC || curTask.type == E_LOADTYPE.PIC || curTask.type == E_LOADTYPE.APK_UPDATE_CFG)
                                {
                                    //图片下载失败回空
                                    if (curTask.callback != null)
                                    {
                                        curTask.callback(null);
                                    }
                                }
                                else if (curTask.type == E_LOADTYPE.SERVER_LIST_WEB)
                                {
                                    // Rewrites the task in place into a CDN server-list fetch. It
                                    // stays at the head of the list and is restarted by
                                    // delayLoadRetry two seconds later, using one more retry.
                                    this.changeServerListWebToCDN(curTask);
                                    this.m_isTimeout = true;
                                    this.loadFailedRetry();
                                    this.m_retry--;
                                    return;
                                }

                                // Counting the failed task as loaded keeps the pack total
                                // reachable, so the pack callback still fires.
                                this.loadedCheck(curTask);
                            }
                            else if (curTask.type == E_LOADTYPE.SHUTDOWN_NOTICE)
                            {
                                this.shutdownNoticeLoaded(curTask);
                                this.loadedCheck(curTask);
                            }
                            else if (curTask.type == E_LOADTYPE.PIC_LIST)
                            {
                                // picListCfgLoaded loads the version file even when the picture
                                // list failed, and it clears the queues itself, so loadedCheck
                                // must not run here.
                                this.picListCfgLoaded(curTask);
                            }
                            else
                            {
                                this.m_isTimeout = true;
                                // m_isTimeout stays set, so Update idles until the player chooses.
                                // OK restarts the task through loadFailedRetry and cancel runs the
                                // timeout callback.
                                Helper.ShowMsgWithOkAndCancelDirect(curTask.url + GUIHelper.ParseStringTable(1050154, new object[0]), this.loadFailedRetry, this.m_timeoutCallback);
                            }

                            return;
                        }
                    }

                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(curTask.url + "加载失败，正在重试！");
                    }
                    // Normal retry: pause the queue, restart the same task after two seconds and
                    // use up one retry. Starting from 3, the first three failures retry and the
                    // fourth finds 0 and takes the give-up branch above.
                    this.m_isTimeout = true;
                    this.loadFailedRetry();
                    this.m_retry--;
                }
                else
                {
                    // Marks that loadedCheck is still to come, so a loadPackNow called from inside
                    // a handler does not advance the list on its own.
                    this.m_updateLoadMark = true;
                    if (!curTask.isLoaded)
                    {
                        if (curTask.isPack)
                        {
                            m_taskPack.bytesLoaded += curTask.www.size;
                        }
                        curTask.isLoaded = true;
                        switch (curTask.type)
                        {
                            // Both version handlers remove the head task themselves and start a
                            // new pack, so they return without loadedCheck.
                            case E_LOADTYPE.VERSION:
                                this.versionLoaded(curTask);
                                return;

                            case E_LOADTYPE.VERSION_JSON:
                                this.versionLoadedJson(curTask);
                                return;

                            case E_LOADTYPE.SCENE_LEVEL:
                                {
                                    this.sceneLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.SERVER_LIST:
                            case E_LOADTYPE.SERVER_LIST_WEB:
                                {
                                    this.serverListLoadedNew(curTask);
                                    break;
                                }

                            case E_LOADTYPE.LUA:
                                {
                                    this.luaLoaded(curTask, false);
                                    break;
                                }

                            case E_LOADTYPE.LUAZIP:
                                {
                                    this.luaLoaded(curTask, true);
                                    break;
                                }

                            case E_LOADTYPE.RES:
                                {
                                    this.resLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.PIC:
                                {
                                    this.picLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.TXT:
                                {
                                    break;
                                }

                            case E_LOADTYPE.ASSETBUNDLE_SAVE:
                                {
                                    this.assetBundleLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.ASSETBUNDLE_EXTRACT:
                                {
                                    this.assetBundleExtractLoadedNew(curTask);
                                    break;
                                }

                            case E_LOADTYPE.CFG_ZIP:
                                {
                                    this.gameConfigLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.REACTOR_ZIP:
                                {
                                    this.reactorConfigLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.REACT_FILE:
                                {
                                    this.reactSingleFileLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.NOTICE:
                                {
                                    this.noticeLoaded(curTask);
                                    break;
                                }

                            case E_LOADTYPE.ACTIVITY:
                                {
                                    this.activityLoaded(curTask);
                                    break;
                                }
                            
							case E_LOADTYPE.ACTIVITY_PIC:
                                {
                                    this.activityPicLoaded(curTask);
                                    break;
                                }
                            // Returning leaves the task at the head with isLoaded set. On the next
                            // frame Update skips this switch and runs loadedCheck, which then
                            // starts the picture-list task the handler queued.
                            case E_LOADTYPE.SHUTDOWN_NOTICE:
                                {
                                    this.shutdownNoticeLoaded(curTask);
                                    return;
                                }
                            case E_LOADTYPE.APK_UPDATE_CFG:
                                {
                                    this.apkUpdateCfgLoaded(curTask);
                                    break;
                                }
                            case E_LOADTYPE.CHANNEL_CFG:
                                {
                                    this.channelCfgLoaded(curTask);
                                    break;
                                }
                            // picListCfgLoaded has already cleared the queues and started the
                            // version task, and a loadedCheck here would remove that new task.
                            case E_LOADTYPE.PIC_LIST:
                                {
                                    this.picListCfgLoaded(curTask);
                                    return;
                                }
                        }
                    }

                    // A handler that scheduled a retry sets m_jumpLoadCheck so the task stays at
                    // the head. The flag is used up here.
                    if (!this.m_jumpLoadCheck)
                    {
                        this.loadedCheck(curTask);
                    }
                    else
                    {
                        this.m_jumpLoadCheck = false;
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// InvokeRepeating with a two-second delay. delayLoadRetry cancels the repetition on its first
    /// call, so it acts as one delayed call.
    /// </summary>
    private void loadFailedRetry()
    {
        base.InvokeRepeating("delayLoadRetry", 2f, 2f);
    }

    /// <summary>
    /// Counts the head task as done, completes the active pack when its count is reached, and then
    /// lets updateList remove the head and start the next task. For example, a pack with numTotal 3
    /// fires its callback on the third call, after which checkHasNextPack moves to the next pack.
    /// </summary>
    private void loadedCheck(DownloadTask dt)
    {

        this.m_loadedNum++;
        if (dt.isPack)
        {
            this.m_taskPack.numLoaded++;
            if (m_taskPack.numTotal == 0)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("m_taskPack.numTotal == 0 :" + dt.url);
                }
            }

            if (this.m_taskPack.numLoaded == this.m_taskPack.numTotal)
            {
                // Zeroing numTotal means later stray pack tasks cannot match again, because
                // numLoaded is already above zero.
                this.m_taskPack.numTotal = 0;
                this.m_taskPack.isLoaded = true;
                if (m_taskPackList.Count <= 1)
                {
                    this.m_isPackLoading = false;
                }
                this.m_totalNum = 0;
                this.m_loadedNum = 0;
                
                if (this.m_taskPack.callBack != null)
                {
                    this.m_taskPack.callBack(null);
                }
                // Runs after the pack callback, so a callback that queues and starts a new pack
                // does so before the finished pack leaves m_taskPackList.
                if (checkHasNextPack())
                {
                }
            }
        }
        this.m_updateLoadMark = false;
        this.updateList();
    }

    /// <summary>
    /// Restarts m_dt in place after the pause. executeDownload gets isAdd false because the task is
    /// still at the head of m_loadingList.
    /// </summary>
    private void delayLoadRetry()
    {
        this.m_isTimeout = false;
        CancelInvoke("delayLoadRetry");


        // With a second base configured, every retry swaps RES_URL between the two channel bases,
        // so the next REMOTE attempt goes to the other server.
        if (null != RES_URL_CH2)
        {
            if (RES_URL == RES_URL_CH2)
            {
                RES_URL = RES_URL_CH1;
            }
            else
            {
                RES_URL = RES_URL_CH2;
            }
        }

        this.m_dt.isLoaded = false;
        // A failed local read from streaming assets is retried from the server instead.
        if (this.m_dt.rtype == E_FILE_ROOTTYPE.STREAMING)
        {
            this.m_dt.rtype = E_FILE_ROOTTYPE.REMOTE;
        }

        this.executeDownload(m_dt, false);
    }

    public void setFailCallback(Action callback)
    {
        this.m_failCallback = callback;
    }
    
    public void setAllPackLoadedCallback(Action callback)
    {
        this.m_allPackLoadedCallback = callback;
    }

    public string SavePath
    {
        get
        {
            return SAVE_ROOT;
        }
    }

    public string StreamingPath
    {
        get
        {
            return STREAMING_ROOT;
        }
    }

    public string RemotePath
    {
        get
        {
            return RES_URL;
        }
    }
    
    /// <summary>
    /// m_taskPackList[0] is the pack that just finished. Removing it exposes the next pack, which
    /// becomes active with its loaded count reset. Returns true whenever a pack was removed, even
    /// the last one, and emptying the list raises the all-packs callback.
    /// </summary>
    private bool checkHasNextPack()
    {
        if (this.m_taskPackList.Count > 0)
        {
            this.m_taskPackList.RemoveAt(0);
            if (this.m_taskPackList.Count > 0)
            {
                this.m_taskPack = this.m_taskPackList[0];
                this.m_taskPack.numLoaded = 0;
                this.m_prevLoadedBytes = 0;
            }
            else
            {
                if (this.m_allPackLoadedCallback != null)
                {
                    this.m_allPackLoadedCallback();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// When the bundle is already extracted, the callback gets the cached name-to-object
    /// dictionary. Otherwise a forced remote extract task is queued, and its handler calls back
    /// with null, so callers then read objects through getCachedAssetByUrl.
    /// </summary>
    public void loadAssets(string url, System.Action<object> callback = null)
    {
        if (m_loadedCacheAssets.ContainsKey(url))
        {
            if (callback != null)
            {
                callback(m_loadedCacheAssets[url]);
            }
            return;
        }
        this.addLoadTask(url, E_LOADTYPE.ASSETBUNDLE_EXTRACT, null, callback, true);
    }
    
    /// <summary>
    /// Removes only the dictionary entry and resets the progress counters. Non-scene bundles were
    /// already unloaded with Unload(false) during extraction.
    /// </summary>
    public void unloadAsset(string url)
    {
        if (m_loadedCacheAssets != null && m_loadedCacheAssets.ContainsKey(url))
        {
            m_loadedCacheAssets.Remove(url);
            this.clear();
        }
    }
    
    /// <summary>
    /// Entry point for a single task outside any pack. Without isForce, a file found in Resources
    /// is loaded at once and returned through the callback with no task created. With isForce the
    /// task is always REMOTE.
    /// </summary>
    public void addLoadTask(string url, E_LOADTYPE type, string desc, System.Action<object> callback = null, bool isForce = false)
    {
        E_FILE_ROOTTYPE type2;
        if (!isForce)
        {
            type2 = this.getFileRootType(url);
            if (type2 == E_FILE_ROOTTYPE.RESOURCES && callback != null)
            {
                callback(this.loadResourceFile(url));
                return;
            }
        }
        else
        {
            type2 = E_FILE_ROOTTYPE.REMOTE;
        }

        // A url already loading or waiting is dropped, and its callback is never called, so two
        // callers asking for one url get one answer.
        if (this.checkInLoadingList(url))
        {
            return;
        }

        DownloadTask downloadTask = new DownloadTask();
        downloadTask.url = url;
        downloadTask.type = type;
        downloadTask.desc = desc;
        downloadTask.callback = callback;
        downloadTask.rtype = type2;

        if (!this.enabled)
        {
            this.enabled = true;
        }

        // The task starts at once only when nothing is loading; otherwise updateList starts it in
        // turn.
        if (this.m_loadingList.Count < 1)
        {
            this.executeDownload(downloadTask, true);
        }
        else
        {
            this.m_waitingList.Add(downloadTask);
        }
    }

    public void loadChannelData(Action<object> callback)
    {
        this.addLoadTask(CHANNEL_DATA, E_LOADTYPE.CHANNEL_CFG, null, callback, true);
    }

    public void loadShutdownNotice(Action<object> callback)
    {
        this.addLoadTask("shutdown_notice.json", E_LOADTYPE.SHUTDOWN_NOTICE, null, callback, true);
    }

    /// <summary>
    /// Picks the JSON parser when VERSION_NAME contains .json after its first character, and the
    /// line-based parser otherwise.
    /// </summary>
    public void loadVersion(Action<object> callback)
    {
        if (VERSION_NAME.IndexOf(".json") > 0)
        {
            this.addLoadTask(VERSION_NAME, E_LOADTYPE.VERSION_JSON, null, callback, true);
        }
        else
        {
            this.addLoadTask(VERSION_NAME, E_LOADTYPE.VERSION, null, callback, true);
        }
    }

    public void loadPicCfg(Action<object> callback)
    {
        this.addLoadTask(PIC_LIST_NAME, E_LOADTYPE.PIC_LIST, null, callback, true);
    }

    /// <summary>
    /// The lookup order decides the source. A copy saved under SAVE_ROOT wins, reported as
    /// PERSISTENT on devices and STREAMING elsewhere because SAVE_ROOT is then the streaming
    /// folder. After that come the shipped init list, Resources, the persistent folder, and finally
    /// REMOTE.
    /// </summary>
    private E_FILE_ROOTTYPE getFileRootType(string url)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("getFileRootType 0_0");
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("init count:"+m_initPackUrlList.Count);
        }
        if (File.Exists(SAVE_ROOT + url))
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("getFileRootType persistent");
            }
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return E_FILE_ROOTTYPE.PERSISTENT;
            }
            return E_FILE_ROOTTYPE.STREAMING;
        }
        if (this.m_initPackUrlList.Contains(url))
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("getFileRootType 0");
            }
            return E_FILE_ROOTTYPE.STREAMING;
        }
        else if (File.Exists(PREFIX + RESOURCE_ROOT + url))
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("getFileRootType 2");
            }
            return E_FILE_ROOTTYPE.RESOURCES;
        }
        else if (File.Exists(PREFIX + PERSISTENT_ROOT + url))
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("getFileRootType 4");
            }
            return E_FILE_ROOTTYPE.PERSISTENT;
        }
        else
        {
            return E_FILE_ROOTTYPE.REMOTE;
        }
    }

    /// <summary>
    /// Adds a task to m_waitingPack, creating that pack and appending it to m_taskPackList on first
    /// use. Nothing starts until loadPackNow, and some branches below finish the work at once
    /// without adding a task or counting it.
    /// </summary>
    public void addToPack(string url, E_LOADTYPE type, string desc, string needMd5, System.Action<object> callback = null, bool isForce = false, bool isFullUrl = false, string reurl = null)
    {
        // Scene URLs that are already kept loaded are skipped before counting, so they do not
        // enlarge the pack total.
        bool isScene = (url.IndexOf("/scene/") > 0);
        if (isScene && m_loadedSceneList != null && m_loadedSceneList.Contains(url.ToLower()))
        {
            return;
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("addToPack force:" + isForce + " url:" + url);
        }
        E_FILE_ROOTTYPE type2;
        if (!isForce)
        {
            type2 = this.getFileRootType(url);

            // Configs zip on devices: a file not saved locally is read from streaming assets. A
            // saved copy is decrypted straight from disk with no task, except on a new install,
            // where the shipped copy is used.
            if (type == E_LOADTYPE.CFG_ZIP)
            {
                if (type2 == E_FILE_ROOTTYPE.REMOTE)
                {
                    //从streaming assets加载
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        type2 = E_FILE_ROOTTYPE.STREAMING;
                    }
                }
                else if (type2 == E_FILE_ROOTTYPE.PERSISTENT)
                {
                    //从persistent解压
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        if (!this.m_isNewInstalled)
                        {
                            this.decryptoZip(null, SAVE_ROOT + url, true);
                            return;
                        }
                        else
                        {
                            type2 = E_FILE_ROOTTYPE.STREAMING;
                        }
                    }
                }
            }

            // Reactables on devices: when the zip exists locally no task is created, and it is
            // unpacked again only if one of the expected folders is missing.
            if (type == E_LOADTYPE.REACTOR_ZIP)
            {
                //直接从persistent解压
                if (type2 == E_FILE_ROOTTYPE.PERSISTENT)
                {
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        if (!randomCheckReactableFolders())
                        {
                            UnzipFile(SAVE_ROOT + url, getDeviceFolder() + "Reactables", true);
                        }
                        return;
                    }
                }
            }

            if (type2 == E_FILE_ROOTTYPE.RESOURCES && callback != null)
            {
                callback(this.loadResourceFile(url));
                return;
            }
            //unity android bug版本中调用assetBundle读取streaming中的ab文件一直返回null
            if (type == E_LOADTYPE.ASSETBUNDLE_SAVE)
            {
                if (type2 == E_FILE_ROOTTYPE.STREAMING)
                {
                    return;
                }
            }

        }
        else
        {
            type2 = E_FILE_ROOTTYPE.REMOTE;
        }

        // These overrides apply to forced tasks as well, because they choose the URL form in
        // executeDownload rather than where the file lives.
        if (type == E_LOADTYPE.SERVER_LIST_WEB)
        {
            type2 = E_FILE_ROOTTYPE.WEB;
        }
        else if (type == E_LOADTYPE.APK_FILE)
        {
            type2 = E_FILE_ROOTTYPE.APK;
        }
        else if (NOTICE_URL != null)
        {
            if (type == E_LOADTYPE.NOTICE)
            {
                type2 = E_FILE_ROOTTYPE.NOTICE;
            }
            else if (type == E_LOADTYPE.ACTIVITY)
            {
                type2 = E_FILE_ROOTTYPE.ACTIVITY;
            }
            else if (type == E_LOADTYPE.ACTIVITY_PIC)
            {
                type2 = E_FILE_ROOTTYPE.PICTURE;
            }
        }

        // Bundles already in the extracted cache still count toward the pack but are marked
        // loaded, so Update completes them on the next frame without a request.
        bool isLoaded = this.checkInMemory(url);
        if (this.m_waitingPack == null)
        {
            this.m_waitingPack = new DownloadTaskPack();
            this.m_taskPackList.Add(this.m_waitingPack);
            int count = this.m_taskPackList.Count;
        }

        DownloadTask downloadTask = new DownloadTask();
        downloadTask.url = url;
		downloadTask.reurl = reurl;
        downloadTask.type = type;
        downloadTask.isPack = true;
        downloadTask.desc = desc;
        downloadTask.callback = callback;
        downloadTask.rtype = type2;
        downloadTask.isFullUrl = isFullUrl;
        downloadTask.md5 = needMd5;
        // Reactables and the channel config go to the front of the waiting list and run before the
        // tasks already queued.
        if (downloadTask.type == E_LOADTYPE.REACTOR_ZIP || downloadTask.type == E_LOADTYPE.CHANNEL_CFG)
        {
            this.m_waitingList.Insert(0, downloadTask);
        }
        else
        {
            this.m_waitingList.Add(downloadTask);
        }
        m_waitingPack.numTotal++;
        this.m_totalNum ++;

        if (isLoaded)
        {
            downloadTask.isLoaded = true;
        }
    }

    /// <summary>
    /// Starts the pack built by addToPack. With nothing queued the callback runs at once with null.
    /// If a pack is already running, the waiting pack only receives the callback and is detached;
    /// it stays in m_taskPackList and becomes active through checkHasNextPack.
    /// </summary>
    public void loadPackNow(System.Action<object> packCallback)
    {
        if (this.m_waitingPack != null && m_waitingPack.numTotal > 0)
        {
            if (!this.enabled)
            {
                this.enabled = true;
            }

            if (this.m_isPackLoading)
            {
                this.m_waitingPack.callBack = packCallback;
                this.m_waitingPack = null;
                return;
            }

            m_prevLoadedBytes = 0;
            this.m_isPackLoading = true;
            this.m_taskPack = this.m_waitingPack;
            this.m_waitingPack = null;
            this.m_taskPack.numLoaded = 0;
            this.m_taskPack.callBack = packCallback;

            // Skipped while a task completion is in progress, because loadedCheck calls updateList
            // next and starts the first waiting task itself.
            if (!this.m_updateLoadMark)
            {
                this.updateList();
            }
            return;
        }
        
        if (packCallback != null)
        {
            packCallback(null);
        }
    }

    /// <summary>
    /// Returns the whole-pack percentage for the loading bar and refreshes the text from
    /// getPackLoadPercentStr. It returns 100 while the component is disabled.
    /// </summary>
    public int getPackLoadPercent()
    {
        if (this.enabled)
        {
            float taskProgress = 0;
            float loadProgress = 0;
            int currentTotalBytes = 0;
            if (m_dt != null)
            {
                if (!m_dt.isLoaded && m_dt.www != null)
                {
                    loadProgress = m_dt.www.progress;
                    currentTotalBytes = m_dt.www.bytesDownloaded;
                }
                else if (m_dt.abr != null)
                {
                    loadProgress = m_dt.abr.progress;
                }
                taskProgress = loadProgress / m_totalNum;
            }
            float realTimePercent = 0;
            int percentTemp = 0;
            if (!m_isUnzipCoroutine && !m_isDecryptCoroutine)
            {
                // Finished tasks over total, plus the current task's fraction scaled to one task's
                // share. For example, 2 of 4 done with the current WWW at 0.5 gives 2/4 + 0.5/4 =
                // 0.625, reported as 62.
                realTimePercent = (((float)m_loadedNum)/((float)m_totalNum)) + (taskProgress);
                if (realTimePercent > 1)
                {
                    realTimePercent = 1;
                }
            }
            else
            {
                // During unzip or decrypt the coroutine percentage takes the place of the WWW
                // progress. For example, 2 of 4 done and m_coroutinePercent 50 gives 0.625.
                realTimePercent = (((float)m_loadedNum)/((float)m_totalNum)) + (((float)m_coroutinePercent/100)/((float)m_totalNum));
                if (realTimePercent > 1)
                {
                    realTimePercent = 1;
                }
            }
            percentTemp = (int)(realTimePercent * 100);
            // A change in the percentage counts as activity and restarts the stall timer that
            // Update checks.
            if(percentTemp != m_loadPercent)
            {
                m_timeout = 0;
            }
            m_loadPercent = percentTemp;
            int speed = 0;
            m_loadPercentStr = "  " + (loadProgress*100).ToString("0.00") + "%(" + m_loadedNum + "/" + m_totalNum + ") " + speed + "KB/S    ";
            return m_loadPercent;
        }
        return 100;
    }

    public string getPackLoadPercentStr()
    {
        return m_loadPercentStr;
    }

    /// <summary>
    /// Matches exact url strings in the loading and waiting lists only; background tasks are not
    /// checked.
    /// </summary>
    private bool checkInLoadingList(string url)
    {
        int count = this.m_loadingList.Count;
        DownloadTask downloadTask = null;
        for (int i = 0; i < count; i++)
        {
            downloadTask = this.m_loadingList[i];
            if (downloadTask != null && downloadTask.url == url)
            {
                return true;
            }
        }
        count = this.m_waitingList.Count;
        for (int i = 0; i < count; i++)
        {
            downloadTask = this.m_waitingList[i];
            if (downloadTask != null && downloadTask.url == url)
            {
                return true;
            }
        }
        return false;
    }

    bool checkInMemory(string url)
    {
        if (url == null) return false;
        if (this.m_loadedCacheAssets.ContainsKey(url))
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("in memory:" + url);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes the finished head and, when nothing else is loading, starts the next waiting task,
    /// else the next background task, else goes idle. Every new task starts with a fresh retry
    /// count.
    /// </summary>
    private void updateList()
    {
        //clear retry
        DownloadTask currentTask = null;
        this.m_retry = 3;
        if (this.m_loadingList.Count > 0)
        {
            this.m_loadingList.RemoveAt(0);
        }

        if (this.m_loadingList.Count < 1)
        {
            if (this.m_waitingList.Count > 0)
            {
                currentTask = this.m_waitingList[0];
                // These optional downloads get no retries, so their first error takes the quiet
                // give-up path in Update.
                if (currentTask.type == E_LOADTYPE.NOTICE || currentTask.type == E_LOADTYPE.ACTIVITY || currentTask.type == E_LOADTYPE.ACTIVITY_PIC || currentTask.type == E_LOADTYPE.APK_UPDATE_CFG)
                {
                    this.m_retry = 0;
                }
                
                if (currentTask.isPack)
                {
                    this.m_isPackLoading = true;
                }
                // executeDownload adds the task to the loading list before it leaves the waiting
                // list.
                this.executeDownload(currentTask, true);
                this.m_waitingList.RemoveAt(0);
            }
            else if (!this.m_isBackgroundPause && this.m_backgroundList.Count > 0)
            {
                this.executeDownload(this.m_backgroundList[0], true);
                this.m_backgroundList.RemoveAt(0);
            }
            else
            {
                // Idle: disabling stops Update until addLoadTask or loadPackNow enables the
                // component again, and pack records are dropped.
                this.enabled = false;
                this.m_taskPackList.Clear();
            }
        }
    }

    /// <summary>
    /// Creates the request for a task and, when isAdd is true, appends it to the loading list.
    /// Retries pass false because the task is already at the head. Any earlier WWW is disposed
    /// first. A RESOURCES task gets no request, leaving www and abr null.
    /// </summary>
    private void executeDownload(DownloadTask task, bool isAdd = true)
    {
        if (task.www != null)
        {
            task.www.Dispose();
        }

        DateTime d = System.DateTime.UtcNow;
        int ver = (int)(d - TIME_START).TotalSeconds;
        int typeV = (int)task.rtype;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("execute download rtype:" + task.rtype.ToString() + " url:" + task.url);
        }

        // A url already in the extracted cache is marked loaded and gets no request, so Update
        // finishes it on the next frame.
        if (this.checkInMemory(task.url))
        {
            task.isLoaded = true;
        }

        this.m_timeout = 0f;
        this.m_isTimeout = false;
        if (!task.isLoaded)
        {
            // For example, 1500000000 seconds gives the suffix ?ver=1500000000. STAMP_ENABLE off
            // drops it for REMOTE tasks only.
            string verStr = "?ver=" + ver;
            if (!STAMP_ENABLE)
            {
                verStr = string.Empty;
            }
            switch (task.rtype)
            {
                case E_FILE_ROOTTYPE.REMOTE:
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("execute download remote");
                        }
                        if (!task.isFullUrl)
                        {
                            // The web init host serves only the four startup settings files; every
                            // other type still goes to RES_URL.
                            if (INIT_LOAD_FROM_WEB)
                            {
                                if (task.type == E_LOADTYPE.CHANNEL_CFG || task.type == E_LOADTYPE.APK_UPDATE_CFG ||
                                    task.type == E_LOADTYPE.SERVER_LIST || task.type == E_LOADTYPE.SHUTDOWN_NOTICE)
                                {
                                    task.www = new WWW(WEB_INIT_URL + task.url + verStr);
                                }
                                else
                                {
                                    if (task.type == E_LOADTYPE.SCENE_LEVEL)
                                    {
                                        if (Logger.ms_bEnabled)
                                        {
                                            Logger.Log("execute download scene files remote:" + RES_URL + task.url);
                                        }
                                        task.www = new WWW(RES_URL + task.url + verStr);
                                    }
                                    else
                                    {
                                        task.www = new WWW(RES_URL + task.url + verStr);
                                    }
                                }
                            }
                            else
                            {
                                if (task.type == E_LOADTYPE.SCENE_LEVEL)
                                {
                                    if (Logger.ms_bEnabled)
                                    {
                                        Logger.Log("execute download scene files remote:" + RES_URL + task.url);
                                    }
                                    task.www = new WWW(RES_URL + task.url + verStr);
                                }
                                else
                                {
                                    task.www = new WWW(RES_URL + task.url + verStr);
                                }
                            }
                        }
                        else
                        {
                            task.www = new WWW(task.url + verStr);
                        }

                        break;
                    }

                case E_FILE_ROOTTYPE.STREAMING:
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("execute download streaming");
                        }
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            if (task.type == E_LOADTYPE.SCENE_LEVEL)
                            {
                                if (Logger.ms_bEnabled)
                                {
                                    Logger.Log("execute download scene files stream:" + RES_URL + task.url);
                                }
                                task.www = new WWW(FILE_PRE + STREAMING_ROOT + task.url);
                            }
                            else
                            {
                                task.www = new WWW(FILE_PRE + STREAMING_ROOT + task.url);
                            }
                        }
                        else
                        {
                            if (task.type == E_LOADTYPE.SCENE_LEVEL)
                            {
                                if (Logger.ms_bEnabled)
                                {
                                    Logger.Log("execute download scene files stream:" + RES_URL + task.url);
                                }
                                task.www = new WWW(STREAMING_ROOT + task.url);
                            }
                            else
                            {
                                task.www = new WWW(STREAMING_ROOT + task.url);
                            }
                        }
                        break;
                    }

                case E_FILE_ROOTTYPE.RESOURCES:
                    {
                        break;
                    }

                case E_FILE_ROOTTYPE.PERSISTENT:
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("execute download persistent");
                        }
                        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            task.www = new WWW(PREFIX + PERSISTENT_ROOT + task.url);
                        }
                        else
                        {
                            task.www = new WWW(PREFIX + PERSISTENT_ROOT + task.url);
                        }
                        break;
                    }
                // WEB requests always carry areaid and ver, whatever STAMP_ENABLE says.
                case E_FILE_ROOTTYPE.WEB:
                    {
                        task.www = new WWW(WEB_URL + task.url + "?areaid=" + m_areaId + "&ver=" + ver);
                        break;
                    }
                case E_FILE_ROOTTYPE.APK:
                    {

                        task.www = new WWW(task.url + "?ver="+ver);
                        break;
                    }
                // The three notice types call the same NOTICE_URL and differ only in nType (3
                // notice, 2 activity, 1 picture) and in the server group taken from the server
                // list. task.url is not used.
                case E_FILE_ROOTTYPE.NOTICE:
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("execute download notice:" + NOTICE_URL + "?groupId=" + this.m_serverGroupId + "&nType=3&ver=" + ver);
                        }
                        task.www = new WWW(NOTICE_URL + "?groupId=" + this.m_serverGroupId + "&nType=3&ver=" + ver);
                        break;
                    }
                case E_FILE_ROOTTYPE.ACTIVITY:
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("execute download notice:" + NOTICE_URL + "?groupId=" + this.m_serverGroupId + "&nType=2&ver=" + ver);
                        }
                        task.www = new WWW(NOTICE_URL + "?groupId=" + this.m_serverGroupId + "&nType=2&ver=" + ver);
                        break;
                    }
				case E_FILE_ROOTTYPE.PICTURE:
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("execute download notice:" + NOTICE_URL + "?groupId=" + this.m_serverGroupId + "&nType=1&ver=" + ver);
                        }
                        task.www = new WWW(NOTICE_URL + "?groupId=" + this.m_serverGroupId + "&nType=1&ver=" + ver);
                        break;
                    }
            }
        }

        if (Logger.ms_bEnabled)
        {
            Logger.Log("execute download url:" + task.url);
        }
        // Retries pass false here, because adding the task again would put a second copy behind
        // the head.
        if (isAdd)
        {
            this.m_loadingList.Add(task);
        }
    }

    /// <summary>
    /// Shows an OK-only message box whose OK quits the application; the callback argument is not
    /// used.
    /// </summary>
    private void retryParseVersionFile(Action<object> callback)
    {
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050155, new object[0]));
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = delegate
        {
            Application.Quit();
        };
    }

    /// <summary>
    /// The text holds blocks separated by LINE_SEP, newest first. Each block starts with its
    /// version on the first line, followed by triples of file name, load type number and
    /// description. Reading stops at the first block that is not newer than the stored ver, so only
    /// missing updates are queued.
    /// </summary>
    private void versionLoaded(DownloadTask task)
    {
        string versionStr = task.www.text;
        string[] versionInfoList = null;
        string sep = LINE_SEP;
        if (string.IsNullOrEmpty(sep))
        {
            sep = LINE_SEP;
            Logger.LogError("line_sep is null");
        }
        try
        {
            versionInfoList = versionStr.Split(new string[] { sep }, System.StringSplitOptions.None);
        }
        catch (Exception e)
        {
            Logger.LogError(e.Message + " failstr:" + versionStr + " sep:" + sep + " op:" + System.StringSplitOptions.None);
            this.retryParseVersionFile(task.callback);
            return;
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("strlen:" + versionInfoList.Length);
        }
        foreach (string str in versionInfoList)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log(str);
            }
        }
        int latestVersion = 0;
        int verData = PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString());
        this.m_latestVer = verData;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("latestVer :" + latestVersion);
        }
        if (this.m_loadingList == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("versionLoaded loadingList is null");
            }
            this.m_loadingList = new List<DownloadTask>();
        }

        // The head task is removed here rather than through loadedCheck, because this method
        // queues and starts a new pack itself.
        if (this.m_loadingList.Count > 0)
        {
            this.m_loadingList.RemoveAt(0);
        }
        m_alwaysRemote = false;
        E_LOADTYPE type2;
        string url;
        string description;
        bool hasConfigZip = false;
        bool hasReactableZip = false;
        bool hasChannelCfg = false;
        string param_sep = "\n";
        if (string.IsNullOrEmpty(param_sep))
        {
            param_sep = "\n";
            Logger.LogError("param_sep is null");
        }
        string[] INFO_SPLIT = new string[] { param_sep };
        string[] paramList;
        for (int i = 0, n = versionInfoList.Length; i < n; i++)
        {
            try
            {
                paramList = versionInfoList[i].Split(INFO_SPLIT, System.StringSplitOptions.None);
            }
            catch (Exception e)
            {
                Logger.LogError(e.Message + " failstr:" + versionInfoList[i] + " paramSplit:" + param_sep);
                this.retryParseVersionFile(task.callback);
                return;
            }
            // A block whose first line is empty, such as a trailing separator, is skipped.
            if (string.IsNullOrEmpty(paramList[0]))
            {
                continue;
            }
            //version info:ver,fileName,type
            latestVersion = int.Parse(paramList[0]);
            if (i == 0)
            {
                if (latestVersion > AssetBundleDownloader.BASE_VERSION)
                {
                    this.m_latestVer = latestVersion;
                }
                if (this.m_taskPack != null)
                {
                    this.m_taskPack.packVersion = latestVersion;
                }
            }
            // For example, with BASE_VERSION 100, a stored ver of 105 and blocks 107, 106 and 105,
            // blocks 107 and 106 queue their files, 105 ends the loop, and m_latestVer becomes
            // 107.
            if (latestVersion <= verData)
            {
                break;
            }
            else
            {
                // j steps by 3 over the (name, type, description) triples that follow the version
                // line.
                for (int j = 1, paramCount = paramList.Length; j < paramCount; j += 3)
                {
                    if (string.IsNullOrEmpty(paramList[j]))
                    {
                        continue;
                    }

                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log("j:" + j);
                    }
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(paramList[j]);
                    }
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(paramList[j + 1]);
                    }
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(paramList[j + 2]);
                    }
                    // Bundle and scene entries are all queued as ASSETBUNDLE_SAVE under the device
                    // folder, so they are saved to disk, not extracted. CFG_ZIP and REACTOR_ZIP
                    // entries only set flags, and one combined task for each is added after the
                    // loop.
                    type2 = (E_LOADTYPE)int.Parse(paramList[j + 1]);
                    url = paramList[j];
                    if (url == "new")
                    {
                        continue;
                    }

                    if (type2 == E_LOADTYPE.SERVER_LIST)
                    {
                        continue;
                    }

                    if (type2 == E_LOADTYPE.CFG_ZIP)
                    {
                        hasConfigZip = true;
                    }

                    if (type2 == E_LOADTYPE.CHANNEL_CFG)
                    {
                        hasChannelCfg = true;
                    }
                    if (type2 == E_LOADTYPE.REACTOR_ZIP)
                    {
                        hasReactableZip = true;
                    }
                    else if (type2 == E_LOADTYPE.ASSETBUNDLE_SAVE || type2 == E_LOADTYPE.ASSETBUNDLE_EXTRACT || type2 == E_LOADTYPE.SCENE_LEVEL)
                    {
                        url = getDeviceFolder() + url;
                        addToPack(url, E_LOADTYPE.ASSETBUNDLE_SAVE, paramList[j + 2], null, null, true);
                    }
                    else if (type2 == E_LOADTYPE.REACT_FILE)
                    {
                        url = getDeviceFolder() + url;
                        addToPack(url, E_LOADTYPE.REACT_FILE, paramList[j + 2], null, null, true);
                    }
                }
            }
        }

        // The configs zip is always queued: forced remote when a newer block lists it, otherwise
        // resolved locally by addToPack, which on devices may decrypt the saved copy without a
        // task.
        if (hasConfigZip)
        {
            addToPack(CONFIG_NAME, E_LOADTYPE.CFG_ZIP, string.Empty, null, null, true);
        }
        else
        {
            addToPack(CONFIG_NAME, E_LOADTYPE.CFG_ZIP, string.Empty, null, null, false);
        }

        if (hasReactableZip)
        {
            addToPack(getDeviceFolder() + "reactables.zip", E_LOADTYPE.REACTOR_ZIP, string.Empty, null, null, true);
        }
        else if (!m_isNewInstalled || !randomCheckReactables())
        {
            addToPack(getDeviceFolder() + "reactables.zip", E_LOADTYPE.REACTOR_ZIP, string.Empty, null, null, false);
        }

        // Every version load ends with the web server list, the APK update list and the first
        // notice, all forced, so they are fetched again each time.
        addToPack("Serverlist", E_LOADTYPE.SERVER_LIST_WEB, string.Empty, null, null, true);
        addToPack(UPDATE_APK_CFG, E_LOADTYPE.APK_UPDATE_CFG, string.Empty, null, null, true);

        this.loadFirstNotice();
        // Cleared only after a version parse, so the new-install rules above apply to the first
        // parse only.
        this.m_isNewInstalled = false;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("ver parsed");
        }
        m_updateLoadMark = false;
        // Clearing the mark lets loadPackNow call updateList, which starts the first task of the
        // new pack; the version task was already removed above.
        this.loadPackNow(task.callback);

        this.genVersionString();
        task.www.Dispose();
    }

    /// <summary>
    /// Rewrites the failed web server-list task into a REMOTE SERVER_LIST fetch of SERVERLIST_NAME.
    /// serverListLoadedNew handles both types.
    /// </summary>
    void changeServerListWebToCDN(DownloadTask dt)
    {
        dt.url = SERVERLIST_NAME;
        dt.rtype = E_FILE_ROOTTYPE.REMOTE;
        dt.type = E_LOADTYPE.SERVER_LIST;
        dt.md5 = null;
    }

    /// <summary>
    /// Queued before the server list has been parsed. serverListLoadedNew later points this waiting
    /// task at the chosen server's notice folder.
    /// </summary>
    private void loadFirstNotice()
    {
        string url = this.getNoticeNotiPath();
        this.addToPack(url, E_LOADTYPE.NOTICE, string.Empty, null, null, true);
    }

    private string getNoticeNotiPath()
    {
        string platformFolder = string.Empty;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("loadFirstNotice platform:" + GameInfo.Instance().PlatformType.ToString());
        }
        EPlatformType platformType = GameInfo.Instance().PlatformType;
        switch (platformType)
        {
            case EPlatformType.E_PT_TX_MQQ:
                {
                    platformFolder = "qq/";
                    break;
                }
            case EPlatformType.E_PT_TX_WX:
                {
                    platformFolder = "weixin/";
                    break;
                }
            case EPlatformType.E_PT_NULL:
                {
                    platformFolder = m_platformStr + "/";
                    break;
                }
            case EPlatformType.E_PT_VIETNAM:
                {
                    platformFolder = "vietnam_sg94/";
                    break;
                }
            case EPlatformType.E_PT_XIAOMI:
                {
                    platformFolder = "xiaomi/";
                    break;
                }
            default:
                {
                    platformFolder = platformType.ToString() + "/";
                    break;
                }
        }
        platformFolder = m_platformStr + "/";
        string channelNotiFolder = string.Empty;
        channelNotiFolder = "android/";

        // The path is built from m_platformStr, the AllNoti and android folders and m_serverIdStr.
        // m_serverIdStr starts as S1 and is replaced by the chosen server's notice value once the
        // server list has been parsed.
        string url = platformFolder + "/" + NOTI_PATH + channelNotiFolder + this.m_serverIdStr + "/";
        return url + "NoticeBoard.txt";
    }

    /// <summary>
    /// JSON form of the version file: an array of objects with ver, file, type, desc and an
    /// optional md5. Unlike the text form, every entry is read instead of stopping at the first old
    /// one, so entry order does not matter, and md5 values travel with their tasks.
    /// </summary>
    private void versionLoadedJson(DownloadTask task)
    {
        string versionStr = task.www.text;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("versionLoadedJson:" + versionStr);
        }
        ArrayList ArrF = JsonSerializer.Decode(versionStr) as ArrayList;
        // A body that is not a JSON array pauses the queue and shows a message whose buttons both
        // restart the version download.
        if (ArrF == null)
        {
            Logger.LogError("version error json:" + versionStr);
            this.m_isTimeout = true;
            Helper.ShowMsgWithOkAndCancelDirect(GUIHelper.ParseStringTable(1050156, new object[0]), delegate
            {
                this.delayLoadRetry();
            }, delegate
            {
                this.delayLoadRetry();
            });
            return;
        }
        if (this.m_loadingList == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("versionLoaded loadingList is null");
            }
            this.m_loadingList = new List<DownloadTask>();
        }

        if (this.m_loadingList.Count > 0)
        {
            this.m_loadingList.RemoveAt(0);
        } 

        {
            string[] arrStr1 = null;
            int latestVersion = 0;
            int verData = PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString());
            if (Logger.ms_bEnabled)
            {
                Logger.Log("latestVer :" + latestVersion);
            }
            this.m_alwaysRemote = false;
            string[] array;
            E_LOADTYPE type2;
            string url;
            bool hasConfigZip = false;
            bool hasReactableZip = false;
            string configMD5 = null;
            string reactableMD5 = null;
            List<string> recommandList = new List<string>();

            Hashtable info = null;
            int littleVer = verData;
            this.m_latestVer = verData;
            for (int i = 0; i < ArrF.Count; i++)
            {
                info = ArrF[ i ] as Hashtable;
                if (info == null)
                {
                    continue;
                }

                latestVersion = int.Parse( info[ "ver" ].ToString( ) );
                // m_latestVer and the pack version end as the largest ver above the stored one.
                // For example, a stored 105 and entries 106, 108 and 107 give 108.
                if (latestVersion > littleVer)
                {
                    this.m_latestVer = latestVersion;
                    if (this.m_taskPack != null)
                    {
                        this.m_taskPack.packVersion = latestVersion;
                    }
                    littleVer = latestVersion;
                }
                // Entries not newer than the stored version are skipped, but the loop goes on to
                // the next entry.
                if (latestVersion <= verData)
                {
                    continue;
                }
                else
                {
                    string url2 = info[ "file" ].ToString( );
                    E_LOADTYPE type3 = ( E_LOADTYPE )int.Parse( info[ "type" ].ToString( ) );
                    string desc = info[ "desc" ].ToString( );
                    string md5 = null;
                    if (info.ContainsKey("md5"))
                    {
                        md5 = info["md5"].ToString();
                    }
                    if (string.IsNullOrEmpty(url2))
                    {
                        continue;
                    }
                    url = url2;
                    type2 = type3;
                    if (url == "new")
                    {
                        continue;
                    }

                    if (type2 == E_LOADTYPE.SERVER_LIST)
                    {
                        continue;
                    }
                    if (type2 == E_LOADTYPE.CFG_ZIP)
                    {
                        hasConfigZip = true;
                        configMD5 = md5;
                    }
                    if (type2 == E_LOADTYPE.REACTOR_ZIP)
                    {
                        hasReactableZip = true;
                        reactableMD5 = md5;
                    }
                    else if (type2 == E_LOADTYPE.ASSETBUNDLE_SAVE || type2 == E_LOADTYPE.ASSETBUNDLE_EXTRACT || type2 == E_LOADTYPE.SCENE_LEVEL)
                    {
                        url2 = getDeviceFolder() + url;
                        // Unlike the text parser, the listed type is kept, so ASSETBUNDLE_EXTRACT
                        // and SCENE_LEVEL entries reach their own handlers.
                        addToPack(url2, type2, desc, md5, null, true);
                    }
                    else if (type2 == E_LOADTYPE.REACT_FILE)
                    {
                        url2 = getDeviceFolder() + url;
                        addToPack(url2, type2, desc, md5, null, true);
                    }
                }
            }
            
            if (hasConfigZip)
            {
                this.addToPack(CONFIG_NAME, E_LOADTYPE.CFG_ZIP, string.Empty, configMD5, null, true);
            }
            else
            {
                this.addToPack(CONFIG_NAME, E_LOADTYPE.CFG_ZIP, string.Empty, configMD5, null, false);
            }

            if (hasReactableZip)
            {
                this.addToPack(getDeviceFolder() + "reactables.zip", E_LOADTYPE.REACTOR_ZIP, string.Empty, reactableMD5, null, true);
            }
            else if (!m_isNewInstalled || !randomCheckReactables())
            {
                this.addToPack(getDeviceFolder() + "reactables.zip", E_LOADTYPE.REACTOR_ZIP, string.Empty, reactableMD5, null, false);
            }

            this.addToPack("Serverlist", E_LOADTYPE.SERVER_LIST_WEB, string.Empty, null, null, true);
            this.addToPack(UPDATE_APK_CFG, E_LOADTYPE.APK_UPDATE_CFG, string.Empty, null, null, true);
            this.loadFirstNotice();
            // Picture updates found by picListCfgLoaded are appended as full-URL PIC tasks, read
            // in pairs of download URL and local save path.
            if (this.m_picUpdateList != null)
            {
                for (int i = 0; i < m_picUpdateList.Count; i += 2)
                {
                    addToPack(m_picUpdateList[i], E_LOADTYPE.PIC, string.Empty, null, null, true, true, m_picUpdateList[i + 1]);
                }
            }
            this.m_isNewInstalled = false;

            if (Logger.ms_bEnabled)
            {
                Logger.Log("ver parsed");
            }
            m_updateLoadMark = false;
            this.loadPackNow(task.callback);

            this.genVersionString();
            task.www.Dispose();
        }
    }

    /// <summary>
    /// Commits the new version and the picture list. The ver key written here is the same key that
    /// E_LOCAL_DATA.ver.ToString() names, and until this runs the next version parse still compares
    /// against the old value. A null picture list saves nothing.
    /// </summary>
    public void preloadComplete()
    {
        PlayerPrefs.SetInt("ver", m_latestVer);
        this.saveBytesToLocal(this.m_picListBytes, PIC_LIST_NAME);
    }

    /// <summary>
    /// Chooses the server whose index equals serverIdx and builds the notice, activity and picture
    /// folders from its notice and activity values.
    /// </summary>
    void checkNotiPath(int serverIdx)
    {
        if (this.m_serverList == null)
        {
            return;
        }

        int count = this.m_serverList.Length;
        ServerListItemConfig content = null;
        // The loop leaves content at the matching server, or at the last entry when nothing
        // matches, so an unknown serverIdx uses the last server.
        for (int i = 0; i < count; i++)
        {
            //取当前服的notice
            content = this.m_serverList[i];
            if (content != null && content.index == serverIdx)
            {
                break;
            }
        }

        if (content == null)
        {
            content = this.m_serverList[count - 1];
        }

        this.m_serverGroupId = content.srvGroupID;
        string platformFolder = string.Empty;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("checkNotiPath platform:" + GameInfo.Instance().PlatformType.ToString());
        }
        EPlatformType platformType = GameInfo.Instance().PlatformType;
        switch (platformType)
        {
            case EPlatformType.E_PT_TX_MQQ:
                {
                    platformFolder = "qq/";
                    break;
                }
            case EPlatformType.E_PT_TX_WX:
                {
                    platformFolder = "weixin/";
                    break;
                }
            case EPlatformType.E_PT_NULL:
                {
                    platformFolder = m_platformStr + "/";
                    break;
                }
            case EPlatformType.E_PT_VIETNAM:
                {
                    platformFolder = "vietnam_sg94/";
                    break;
                }
            case EPlatformType.E_PT_XIAOMI:
                {
                    platformFolder = "xiaomi/";
                    break;
                }
            default:
                {
                    platformFolder = platformType.ToString() + "/";
                    break;
                }
        }
        platformFolder = m_platformStr + "/";
        string channelNotiFolder = string.Empty;
        channelNotiFolder = "android/";

        // m_serverGroupId, set above, also becomes the groupId in NOTICE_URL requests.
        this.m_notiPath = platformFolder + NOTI_PATH + channelNotiFolder + content.notice + "/";
        this.m_activityPath = platformFolder + NOTI_PATH + channelNotiFolder + content.activity + "/";
        this.m_activityPicPath = platformFolder + "pictures/";
    }

    /// <summary>
    /// Queues a one-task pack for the notice board and starts it at once.
    /// </summary>
    public void loadNoticeFile(int serverIdx, Action<object> callback)
    {
        checkNotiPath(serverIdx);
        this.addToPack(this.m_notiPath + "NoticeBoard.txt", E_LOADTYPE.NOTICE, string.Empty, null, null, true);
        this.loadPackNow(callback);
    }

    /// <summary>
    /// Queues the activity and picture notice tasks but does not start them, so a later loadPackNow
    /// call is needed.
    /// </summary>
    public void loadActivityFile(int serverIdx)
    {
        checkNotiPath(serverIdx);
        this.addToPack(this.m_activityPath + "Activity.txt", E_LOADTYPE.ACTIVITY, string.Empty, null, null, true);
        this.addToPack(this.m_activityPath + "PictureNoticeBoard.txt", E_LOADTYPE.ACTIVITY_PIC, string.Empty, null, null, true);
    }

    public string ActivityPicPath
    {
        get
        {
            return this.m_activityPicPath;
        }
    }

    /// <summary>
    /// Called from Awake once the version comparison is done. On a new install it deletes the whole
    /// saved Assetbundles folder and the saved configs zip, so downloads kept from an older base
    /// are not used.
    /// </summary>
    public void checkNewInstallProcess()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("checkNewInstallProcess newInstall:" + m_isNewInstalled.ToString());
        }
        if (m_isNewInstalled)
        {
            cleanSpecificDir(SAVE_ROOT + "Assetbundles/");
            if (File.Exists(SAVE_ROOT + CONFIG_NAME))
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("remove old configs_e.zip");
                }
                File.Delete(SAVE_ROOT + CONFIG_NAME);
            }
        }
    }

    private void saveUpdateToPref(string url, bool isRemove = false)
    {
    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, so that case yields a
    /// single empty entry rather than null.
    /// </summary>
    private string[] loadUpdateFromPref()
    {
        string updateStr = PlayerPrefs.GetString(E_LOCAL_DATA.needupdate_list.ToString());
        if (updateStr != null)
        {
            string[] arrStr = updateStr.Split(UPDATE_SEP, System.StringSplitOptions.None);
            return arrStr;
        }
        return null;
    }

    /// <summary>
    /// On a hash mismatch with retries left, the same task is retried after two seconds. Once
    /// retries are gone, a REMOTE task with an md5 switches to the streaming-assets copy with the
    /// hash requirement dropped and is tried again. Otherwise the bytes are saved and decrypted.
    /// </summary>
    private void gameConfigLoaded(DownloadTask task)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("gameConfigLoaded");
        }
        bool md5Result = fileMd5Check(task.md5, SAVE_ROOT + task.url, task.www.bytes);
        if (!md5Result && this.m_retry > 0)
        {
            task.www.Dispose();
            m_jumpLoadCheck = true;
            this.m_isTimeout = true;
            this.loadFailedRetry();
            this.m_retry--;
            Logger.LogError("Gameconfig md5 verify failed!!!");
            return;
        }

        // The bytes are checked directly, so filePath is read only when no bytes are passed.
        if (task.md5 != null && !md5Result && task.rtype == E_FILE_ROOTTYPE.REMOTE)
        {
            task.rtype = E_FILE_ROOTTYPE.STREAMING;
            task.md5 = null;
            m_jumpLoadCheck = true;
            this.m_isTimeout = true;
            this.loadFailedRetry();
            this.m_retry--;
            return;
        }
        this.m_retry = 3;
        this.saveBytesToLocal(task.www.bytes, task.url);
        // Decryption runs through the coroutine path and fills m_csvDict.
        this.decryptoZip(task.www.bytes, null, true);
        task.www.Dispose();
    }

    /// <summary>
    /// Same retry and streaming fallback as gameConfigLoaded. The zip is saved under its url and
    /// then unpacked into the device folder's Reactables directory under the persistent data path.
    /// </summary>
    private void reactorConfigLoaded(DownloadTask task)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("reactorZipLoaded");
        }
        bool md5Result = fileMd5Check(task.md5, SAVE_ROOT + getDeviceFolder() + task.url, task.www.bytes);
        if (!md5Result && this.m_retry > 0)
        {
            task.www.Dispose();
            m_jumpLoadCheck = true;
            this.m_isTimeout = true;
            this.loadFailedRetry();
            this.m_retry--;
            Logger.LogError("ReactorZip md5 verify failed!!!");
            return;
        }

        if (task.md5 != null && !md5Result && task.rtype == E_FILE_ROOTTYPE.REMOTE)
        {
            task.rtype = E_FILE_ROOTTYPE.STREAMING;
            task.md5 = null;
            m_jumpLoadCheck = true;
            this.m_isTimeout = true;
            this.loadFailedRetry();
            this.m_retry--;
            return;
        }
        this.m_retry = 3;
        this.saveBytesToLocal(task.www.bytes, task.url);
        this.UnzipFile(SAVE_ROOT + task.url, getDeviceFolder() + "Reactables", true);
        task.www.Dispose();
    }

    /// <summary>
    /// Single reactable files are saved as-is under their url, with no unpacking.
    /// </summary>
    private void reactSingleFileLoaded(DownloadTask task)
    {
        this.saveBytesToLocal(task.www.bytes, task.url);
        task.www.Dispose();
    }

    /// <summary>
    /// Reads a saved bundle synchronously, loads all its objects and unloads the bundle while
    /// keeping them. The first object is returned when it is a ScriptableObject, otherwise the
    /// second. Returns null when the file cannot be opened.
    /// </summary>
    public ScriptableObject getScriptableAsset(string file)
    {
        var path = file.Replace('\\', '/');
        
        FileStream abFile = null;
        try
        {
            abFile = File.OpenRead(SAVE_ROOT + path);
        }
        catch (Exception e)
        {
            Logger.LogError(e.ToString());
        }
        if (abFile == null)
        {
            return null;
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log(string.Empty);
        }
        byte[] buffer = new byte[BUFF_SIZE];
        

        MemoryStream mss = new MemoryStream();
        int size = 0;
        while ((size = abFile.Read(buffer, 0, BUFF_SIZE)) > 0)
        {
            mss.Write(buffer, 0, size);
        }
        
        byte[] bytes = mss.GetBuffer();
        
        AssetBundle ab = AssetBundle.CreateFromMemoryImmediate(bytes);
        
        mss.Close();
        abFile.Close();
        Object[] ary = ab.LoadAll();
        ab.Unload(false);
        if (ary.Length > 0)
        {
            
            if (ary[0] is ScriptableObject)
                return ary[0] as ScriptableObject;
            else
                return ary[1] as ScriptableObject;
        }
        return null;
    }

    /// <summary>
    /// Reads a saved bundle from under the device folder and leaves it loaded, which makes its
    /// contents available to later loads. Returns false only when the file cannot be opened.
    /// </summary>
    public bool getSceneAsset(string file)
    {
        var path = file.Replace('\\', '/');

        FileStream abFile = null;
        try
        {
            abFile = File.OpenRead(SAVE_ROOT + getDeviceFolder() + path);
        }
        catch (Exception e)
        {
            Logger.LogError(e.ToString());
        }
        if (abFile == null)
        {
            return false;
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log(string.Empty);
        }
        byte[] buffer = new byte[BUFF_SIZE];


        MemoryStream mss = new MemoryStream();
        int size = 0;
        while ((size = abFile.Read(buffer, 0, BUFF_SIZE)) > 0)
        {
            mss.Write(buffer, 0, size);
        }

        byte[] bytes = mss.GetBuffer();

        mss.Close();
        abFile.Close();

        AssetBundle ab = AssetBundle.CreateFromMemoryImmediate(bytes);
        Object[] ary = ab.LoadAll();
        return true;
    }
    
    /// <summary>
    /// Keeps the raw bytes for NoticeCache; the text is read only for logging.
    /// </summary>
    private void noticeLoaded(DownloadTask task)
    {
        string noticeStr = task.www.text;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("notice:" + noticeStr);
        }
        this.m_noticeCache = task.www.bytes;
        task.www.Dispose();
    }
    public byte[] NoticeCache
    {
        get
        {
            return m_noticeCache;
        }
    }
    public byte[] ActivityCache
    {
        get
        {
            return m_activityCache;
        }
    }
    public byte[] ActivityPicCache
    {
        get
        {
            return this.m_activityPicCache;
        }
    }

    private void activityLoaded(DownloadTask task)
    {
        string noticeStr = task.www.text;
        m_activityCache = task.www.bytes;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("noticeStr:" + noticeStr);
        }
        task.www.Dispose();
    }

    private void activityPicLoaded(DownloadTask task)
    {
        string noticeStr = task.www.text;
        m_activityPicCache = task.www.bytes;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("activityPicStr:" + noticeStr);
        }
        task.www.Dispose();
    }

    /// <summary>
    /// Expects a JSON object with shutdown and notice fields. A shutdown of 1 shows the notice and
    /// ends the startup chain. A failed request, bad JSON or any other value goes on to the picture
    /// list. Update also calls it on final failure, where the error check skips straight to the
    /// next step.
    /// </summary>
    private void shutdownNoticeLoaded(DownloadTask task)
    {
        if (task.www != null && string.IsNullOrEmpty(task.www.error))
        {
            string shutdownNoticeStr = task.www.text;
            if (Logger.ms_bEnabled)
            {
                Logger.Log("shutdownNoticeStr:" + shutdownNoticeStr);
            }
            task.www.Dispose();
            if (shutdownNoticeStr != null)
            {
                object returnValue = JsonSerializer.Decode(shutdownNoticeStr);
                if (returnValue != null)
                {
                    Hashtable info = null;
                    info = returnValue as Hashtable;
                    if (info != null)
                    {
                        int shutdown = int.Parse(info["shutdown"].ToString());
                        string notice = info["notice"].ToString();
                        if (shutdown == 1)
                        {
                            Helper.ShowMsgBoxDirectly(notice, null);
                            return;
                        }
                    }
                }

            }
        }
        // Continues the startup chain; the callback is passed along until the version pack
        // completes.
        this.loadPicCfg(task.callback);
    }

    private void serverListLoaded(DownloadTask task)
    {
    }

    public int RecommendIndex
    {
        get
        {
            return this.m_recommendIdx;
        }
    }
    /// <summary>
    /// Parses a JSON array of servers into m_serverList and chooses the current server. An empty
    /// list from the web endpoint queues the CDN list with addToPack, without calling loadPackNow,
    /// and calls back at once.
    /// </summary>
    private void serverListLoadedNew(DownloadTask task)
    {
        string serverlistStr = task.www.text;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("serverlist:" + serverlistStr + " areaId:" + m_areaId);
        }
        ArrayList ArrF = JsonSerializer.Decode(serverlistStr) as ArrayList;
        if (ArrF != null)
        {
            int len = ArrF.Count;
            if (task.type == E_LOADTYPE.SERVER_LIST_WEB && len == 0)
            {
                addToPack(SERVERLIST_NAME, E_LOADTYPE.SERVER_LIST, string.Empty, null, task.callback, true);
                if (task.callback != null)
                {
                    task.callback(null);
                }
                return;
            }
            this.m_serverList = new ServerListItemConfig[len];
            Hashtable info = null;
            ServerListItemConfig config = null;
            // Drawn once per parse: when it is 0, every server with a usable ip2 switches to ip2,
            // port2 and domain2, so about half of the parses use the second addresses. An ip2 that
            // is empty or 0 keeps the first address.
            int rand = UnityEngine.Random.Range(0, 2);
            int prefer = 0;
            bool hasDomain = false;
            for (int i = 0; i < len; i++)
            {
                info = ArrF[i] as Hashtable;
                hasDomain = false;
                config = new ServerListItemConfig();
                config.index = int.Parse(info["index"].ToString());
                config.name = info["name"].ToString();
                string domain = null;
                if (info.ContainsKey("domain"))
                {
                    domain = info["domain"].ToString();
                    if (!string.IsNullOrEmpty(domain) && domain != "0")
                    {
                        hasDomain = true;
                        config.domain = domain;
                    }
                }
                config.ip = info["ip"].ToString();
                config.port = int.Parse(info["port"].ToString());

                if (info.ContainsKey("groupid"))
                {
                    config.srvGroupID = int.Parse(info["groupid"].ToString());
                }
                if (info.ContainsKey("state"))
                {
                    config.state = info["state"].ToString();
                }
                else
                {
                    config.state = "hot";
                }
                if (info.ContainsKey("ip2"))
                {
                    string ip2 = info["ip2"].ToString();
                    if (!string.IsNullOrEmpty(ip2) && rand == 0 && ip2 != "0")
                    {
                        hasDomain = false;
                        if (info.ContainsKey("domain2"))
                        {
                            domain = info["domain2"].ToString();
                            if (!string.IsNullOrEmpty(domain) && domain != "0")
                            {
                                hasDomain = true;
                                config.domain = domain;
                            }
                        }
                        config.ip = info["ip2"].ToString();
                        config.port = int.Parse(info["port2"].ToString());
                    }
                }
                // Any entry carrying res_url replaces RES_URL; with several entries, the last one
                // wins.
                if (info.ContainsKey("res_url"))
                {
                    RES_URL = info["res_url"].ToString();
                }
                config.notice = info["notice"].ToString();
                config.activity = info["activity"].ToString();
                if (info.ContainsKey("roomID"))
                {
                    config.roomID = long.Parse( info["roomID"].ToString() );
                }
                // m_recommendIdx ends as the index of the last server whose recommend value is
                // above 0, or stays unchanged when there is none.
                if (info.ContainsKey("recommend"))
                {
                    int.TryParse(info["recommend"].ToString(), out config.recommend);
                    if (config.recommend > 0)
                    {
                        this.m_recommendIdx = config.recommend >= 1 ? config.index : 0;
                    }
                }

                if (info.ContainsKey("state_flag"))
                {
                    // state_flag 0 marks the server as under maintenance; any other value, or no
                    // value, leaves isMaintain at its default.
                    config.isMaintain = info["state_flag"].ToString() == "0";
                }
                this.m_serverList[i] = config;
            }

            if (len > 0)
            {
                // The stored index is 1-based, and 0, a missing key or an out-of-range value picks
                // the last server. For example, with 5 servers a stored 2 picks m_serverList[1],
                // and a stored 5 also ends at index 4 because idx >= Length.
                int idx = PlayerPrefs.GetInt(E_LOCAL_DATA.server_idx.ToString());
                if (idx <= 0 || idx >= this.m_serverList.Length)
                {
                    idx = this.m_serverList.Length - 1;
                    config = this.m_serverList[idx];
                }
                else
                {
                    //client server idx start at 1
                    config = this.m_serverList[idx - 1];
                }
                this.m_serverIdStr = config.notice;
                this.m_serverGroupId = config.srvGroupID;
                DownloadTask dt = null;
                // Points the NOTICE task already waiting in the queue at the chosen server's
                // notice folder, and switches it to the notice endpoint when one is configured.
                for (int i = 0; i < m_waitingList.Count; i++)
                {
                    dt = m_waitingList[i];
                    if (dt.type == E_LOADTYPE.NOTICE)
                    {
                        string url = getNoticeNotiPath();
                        dt.url = url;
                        if (NOTICE_URL != null)
                        {
                            dt.rtype = E_FILE_ROOTTYPE.NOTICE;
                        }

                        break;
                    }
                }
            }
            if (task.callback != null)
            {
                task.callback(null);
            }
        }
    }

    /// <summary>
    /// Records the scene URL so addToPack skips it later and keeps the bundle loaded; the WWW is
    /// not disposed.
    /// </summary>
    private void sceneLoaded(DownloadTask task)
    {
        if (m_loadedSceneList == null)
        {
            m_loadedSceneList = new List<string>();
        }
        m_loadedSceneList.Add(task.url.ToLower());
        if (Logger.ms_bEnabled)
        {
            Logger.Log("sceneLoaded url:"+task.url);
        }
        AssetBundle ab = task.www.assetBundle;
        ab.LoadAll();
        if (task.callback != null)
        {
            task.callback(null);
        }
    }

    /// <summary>
    /// A zip is written to disk, unpacked synchronously into the persistent data path, and its
    /// saved copy is then deleted.
    /// </summary>
    private void luaLoaded(DownloadTask task, bool isZip)
    {
        byte[] bytes = task.www.bytes;
        this.saveBytesToLocal(bytes, task.url);
        if (isZip)
        {
            this.UnzipFile(SAVE_ROOT + task.url, string.Empty, false);
            File.Delete(SAVE_ROOT + task.url);
        }
        task.www.Dispose();
    }

    private void resLoaded(DownloadTask task)
    {
        byte[] bytes = task.www.bytes;
        this.saveBytesToLocal(bytes, task.url);
        task.www.Dispose();
    }

    /// <summary>
    /// Full-URL pictures are saved under reurl and others under their own url. The callback
    /// receives a texture decoded from the response before the WWW is disposed.
    /// </summary>
    private void picLoaded(DownloadTask task)
    {
        if (!task.isFullUrl)
        {
            this.saveBytesToLocal(task.www.bytes, task.url);
        }
        else if (task.reurl != null)
        {
            this.saveBytesToLocal(task.www.bytes, task.reurl);
        }

        if (task.callback != null)
        {
            Texture2D tex = task.www.texture;
            task.callback(tex);
        }
        task.www.Dispose();
    }

    /// <summary>
    /// A failed hash check has already scheduled a retry, so the bytes are neither saved nor
    /// disposed here.
    /// </summary>
    private void assetBundleLoaded(DownloadTask task)
    {
        if (!checkMd5AndRetry(task))
        {
            Logger.LogError("ab md5 check failed :" + task.url + " needMd5:" + task.md5);
            return;
        }
        this.saveBytesToLocal(task.www.bytes, task.url);
        task.www.Dispose();
    }

    /// <summary>
    /// Stores the update data of the entry whose id equals m_channelId, ignoring empty and 0, for
    /// checkApkVersion to use. jump 1 sets m_updateDlOrJump to false. When several entries match,
    /// the last one wins.
    /// </summary>
    private void apkUpdateCfgLoaded(DownloadTask task)
    {
        string apkCfg = task.www.text;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("apk cfg:" + apkCfg);
        }
        
        ArrayList ArrF = JsonSerializer.Decode(apkCfg) as ArrayList;
        if (ArrF == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("apkUpdateCfg error");
            }
            Logger.LogError("apkcfg:"+apkCfg);
            m_jumpLoadCheck = true;
            m_isTimeout = true;
            Helper.ShowMsgWithOkAndCancelDirect(GUIHelper.ParseStringTable(1050157, new object[0]), delegate
            {
                this.delayLoadRetry();
            }, delegate
            {
                this.delayLoadRetry();
            });
            return;
        }

        int len = ArrF.Count;
        Hashtable info = null;
        string channelId = null;
        for (int i = 0; i < len; i++)
        {
            info = ArrF[i] as Hashtable;
            channelId = info["id"].ToString();
            // Empty and 0 ids never match, so a channel set to 0 never gets update data.
            if ( !string.IsNullOrEmpty(channelId) && channelId != "0" && channelId == m_channelId)
            {
                this.m_updateApkMD5 = info["md5"].ToString();
                this.m_updateUrl = info["url"].ToString();
                this.m_updateFileName = info["filename"].ToString();
                int.TryParse(info["size"].ToString(), out m_updateApkSize);
                int.TryParse(info["base_ver"].ToString(), out m_updateBaseVer);
                int.TryParse(info["size"].ToString(), out m_updateApkSize);
                this.m_updateDlOrJump = info["jump"].ToString() == "1" ? false : true;
            }
        }
    }

    /// <summary>
    /// Matches the downloaded channel list against the channel id and rewrites the base URLs,
    /// notice endpoint, file names, area and platform from that entry. Whether or not an entry
    /// matched, the chain goes on to the shutdown notice. Invalid JSON offers to load the channel
    /// config again.
    /// </summary>
    private void channelCfgLoaded(DownloadTask task)
    {
        string channelCfg = task.www.text;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("channel cfg:" + channelCfg);
        }
        ArrayList ArrF = JsonSerializer.Decode(channelCfg) as ArrayList;
        if (ArrF == null)
        {
            Logger.LogError("channel cfg loaded Error cfg:" + channelCfg);
            Helper.ShowMsgWithOkAndCancelDirect(GUIHelper.ParseStringTable(1050158, new object[0]), delegate
            {
                this.loadChannelData(task.callback);
            }, delegate
            {
                this.loadChannelData(task.callback);
            });
            return;
        }


        if (Logger.ms_bEnabled)
        {
            Logger.Log("m_channelId:" + m_channelId);
        }
        int len = ArrF.Count;
        Hashtable info = null;
        string channelId = null;
        // A positive GameInfo.CHANNEL_ID replaces the configured id before matching.
        if (GameInfo.CHANNEL_ID > 0)
        {
            m_channelId = GameInfo.CHANNEL_ID.ToString();
        }
        for (int i = 0; i < len; i++)
        {
            info = ArrF[i] as Hashtable;
            if (info != null)
            {
                channelId = info["ch_id"].ToString();
                if (channelId == m_channelId)
                {
                    RES_URL = info["asset"].ToString();
                    RES_URL_CH1 = RES_URL;
                    if (info.ContainsKey("asset2"))
                    {
                        RES_URL_CH2 = info["asset2"].ToString();
                        // A short or empty second base turns off the base swap in delayLoadRetry.
                        if (string.IsNullOrEmpty(RES_URL_CH2) || RES_URL_CH2.Length < 10)
                        {
                            RES_URL_CH2 = null;
                        }
                    }
                    else
                    {
                        RES_URL_CH2 = null;
                    }

                    WEB_URL = info[ "web" ].ToString( );
                    if ( info.ContainsKey( "notice" ) )
                    {
                        NOTICE_URL = info[ "notice" ].ToString( );
                    }
                    else
                    {
                        NOTICE_URL = null;
                    }

                    SERVERLIST_NAME = info["svr"].ToString();
                    VERSION_NAME = info["ver"].ToString();
                    this.m_areaId = info["area"].ToString();
                    this.m_platformStr = info["platform"].ToString();
                    if (info.ContainsKey("cfg_name"))
                    {
                        CONFIG_NAME = info["cfg_name"].ToString();
                    }
                    // init_from_web 1 turns on the web init host. An empty web_init_url keeps the
                    // earlier value, and web_init_url is read whenever init_from_web is present.
                    if (info.ContainsKey("init_from_web"))
                    {
                        string initFormWeb = info["init_from_web"].ToString();
                        if (initFormWeb == "1")
                        {
                            INIT_LOAD_FROM_WEB = true;
                        }
                        string webUrl = info["web_init_url"].ToString();
                        if (!string.IsNullOrEmpty(webUrl))
                        {
                            WEB_INIT_URL = webUrl;
                        }
                    }
                    if (info.ContainsKey("stamp_enable"))
                    {
                        string stampEnable = info["stamp_enable"].ToString();
                        if (!string.IsNullOrEmpty(stampEnable))
                        {
                            STAMP_ENABLE = (stampEnable == "1") ? true : false;
                        }
                    }
                    // Background loading gets the updated paths, so it must run after RES_URL has
                    // been replaced.
                    BackgroundLoadManager.Instance().setPath(this.SavePath, this.StreamingPath, this.RemotePath);
                    break;
                }
            }
        }
        // Runs even when no channel entry matched, keeping the bundled settings.
        loadShutdownNotice(task.callback);
    }

    public bool checkIsNoticeUrlNull()
    {
        return (NOTICE_URL == null);
    }

    /// <summary>
    /// Checks the list against local pictures through PicLoadManager and keeps the raw bytes so
    /// preloadComplete can save them. It then resets every queue and counter before loading the
    /// version file, so the version pack starts from an empty state; a failed list takes the same
    /// path with no picture updates.
    /// </summary>
    private void picListCfgLoaded(DownloadTask dt)
    {
        if (dt.www != null && string.IsNullOrEmpty(dt.www.error))
        {
            string picListStr = dt.www.text;
            if (Logger.ms_bEnabled)
            {
                Logger.Log("PicListCfgLoaded:" + picListStr);
            }
            this.m_picUpdateList = PicLoadManager.Instance().checkUpdates(PIC_LIST_NAME, picListStr);
            m_picListBytes = dt.www.bytes;
        }
        // Also returns RES_URL to the first channel base, undoing any swap made by retries of the
        // earlier steps.
        this.cancelDownload();
        this.loadVersion(dt.callback);
    }

    /// <summary>
    /// objName must be lower case, because keys were lower-cased during extraction.
    /// </summary>
    public UnityEngine.Object getCachedAssetByUrl(string url, string objName)
    {
        Dictionary<string, UnityEngine.Object> dicCache;
        if (m_loadedCacheAssets != null && m_loadedCacheAssets.TryGetValue(url, out dicCache))
        {
            Object target = null;
            if (dicCache.TryGetValue(objName, out target))
            {
                return target;
            }
        }
        return null;
    }

    public void removeCachedAssetByUrl(string url)
    {
        if (m_loadedCacheAssets != null && m_loadedCacheAssets.ContainsKey(url))
        {
            m_loadedCacheAssets.Remove(url);
            this.clear();
        }
    }

    /// <summary>
    /// Records bundle URLs so that removeLoggedCachedAssets can drop all of them from the cache in
    /// one call; a null array adds nothing.
    /// </summary>
    public void addAssetToLog(string[] assetList)
    {
        if (Logger.ms_bEnabled) { Logger.Log("addAssetToLog~~~"); }
        int len = (assetList != null) ? assetList.Length : 0;
        string str = null;
        if (this.m_enterSceneDLLog == null)
        {
            this.m_enterSceneDLLog = new List<string>();
        }

        for (int i = 0; i < len; i++)
        {
            str = assetList[i];
            this.m_enterSceneDLLog.Add(str);
        }
    }

    /// <summary>
    /// Removes every logged URL from the extracted cache, empties the log and resets the progress
    /// counters.
    /// </summary>
    public void removeLoggedCachedAssets()
    {
        if (Logger.ms_bEnabled) { Logger.Log("removeLoggedCachedAssets~~~"); }
        int len = (this.m_enterSceneDLLog != null) ? this.m_enterSceneDLLog.Count : 0;
        string str = null;
        for (int i = 0; i < len; i++)
        {
            str = this.m_enterSceneDLLog[i];
            if (this.m_loadedCacheAssets.ContainsKey(str))
            {
                this.m_loadedCacheAssets.Remove(str);
            }
        }
        if (this.m_enterSceneDLLog != null)
        {
            this.m_enterSceneDLLog.Clear();
        }
        this.clear();
    }

    /// <summary>
    /// Remote and streaming bundles are saved to disk before extraction. Every object is cached by
    /// its lower-cased name, keeping the first one when names repeat. Adding a URL already in the
    /// cache throws, which checkInMemory normally prevents by marking such tasks loaded so this
    /// handler is not reached.
    /// </summary>
    private void assetBundleExtractLoadedNew(DownloadTask task)
    {
        AssetBundle ab = null; 
        if (task.abr == null)
        {
            if (task.rtype == E_FILE_ROOTTYPE.REMOTE || task.rtype == E_FILE_ROOTTYPE.STREAMING)
            {
                // Once saved, a bundle is taken off the shipped init list so later lookups find
                // the saved copy first.
                this.saveBytesToLocal(task.www.bytes, task.url);
                if (this.m_initPackUrlList.Contains(task.url))
                {
                    m_initPackUrlList.Remove(task.url);
                }
            }
            ab = task.www.assetBundle;
            if (Logger.ms_bEnabled)
            {
                Logger.Log("assetBundleExtractLoaded www-");
            }
        }
        else
        {
            ab = task.abr.assetBundle;
            if (Logger.ms_bEnabled)
            {
                Logger.Log("assetBundleExtractLoaded ab-");
            }
        }

        Object[] objAry = ab.LoadAll();

        string strKey = null;

        Dictionary<string, Object> loadedCache = new Dictionary<string, Object>();
        foreach (UnityEngine.Object o in objAry)
        {
            if (o != null)
            {
                if (o.name == null)
                {
                    continue;
                }
                // Keys are lower-cased, so two objects whose names differ only in case share one
                // key and only the first is kept.
                strKey = o.name.ToLower();
                if (!loadedCache.ContainsKey(strKey))
                {
                    loadedCache.Add(strKey, o);
                }
            }
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("extracted url:" + task.url);
        }
        m_loadedCacheAssets.Add(task.url, loadedCache);
        // Scene bundles stay loaded and are recorded so they are not queued again.
        if (task.url.IndexOf("/scene/") >= 0)
        {
            if (this.m_loadedSceneList == null)
            {
                this.m_loadedSceneList = new List<string>();
            }
            this.m_loadedSceneList.Add(task.url.ToLower());
            if (task.www != null)
            {
                task.www.Dispose();
            }
        }
        else
        {
            // Unload(false) frees the bundle but keeps the extracted objects held in the cache
            // alive.
            if (ab != null)
            {
                ab.Unload(false);
            }
            if (task.www != null)
            {
                task.www.Dispose();
            }
        }

        if (task.callback != null)
        {
            task.callback(null);
        }
    }

    public void delayRemoveScene()
    {
        if (Logger.ms_bEnabled) { Logger.Log("delayRemoveScene"); }
    }

    /// <summary>
    /// Removes only the named entries from one bundle's object dictionary. The names must be lower
    /// case, and an unknown url does nothing.
    /// </summary>
    public void unloadSpecificAssets(string url, string[] assetList)
    {
        Dictionary<string, UnityEngine.Object> dicCache;
        if (m_loadedCacheAssets.TryGetValue(url, out dicCache))
        {
            int len = assetList.Length;
            string keyName = null;
            for (int i = 0; i < len; i++)
            {
                keyName = assetList[i];
                if (dicCache.ContainsKey(keyName))
                {
                    dicCache.Remove(keyName);
                }
            }
        }
    }

    /// <summary>
    /// Splits the stored ver into parts of three digits each. For example, 2005007 gives major 2,
    /// feature 5 and trick 7, so "2.5.7". It reads the stored value, which changes only when
    /// preloadComplete commits.
    /// </summary>
    private void genVersionString()
    {
        int gameVer = PlayerPrefs.GetInt("ver");
        int trick = gameVer % 1000;
        int feature = (gameVer % 1000000) / 1000;
        int major = (gameVer / 1000000);
        m_gameVersionString = major.ToString() + "." + feature.ToString() + "." + trick.ToString();
    }

    public string getVersionString()
    {
        return m_gameVersionString;
    }

    public ServerListItemConfig[] serverConfigList
    {
        get
        {
            return this.m_serverList;
        }
    }

    /// <summary>
    /// savePath is relative to SAVE_ROOT, and its folders are created first. Null bytes do nothing.
    /// A write failure shows a message and returns, so no exception reaches the caller.
    /// </summary>
    public void saveBytesToLocal(byte[] bytes, string savePath)
    {
        if (bytes != null)
        {
            string path = savePath;
            if (Logger.ms_bEnabled) { Logger.Log("save file:" + SAVE_ROOT + path); }
            // A bare file name has an empty directory part, so no folder is created.
            string dir = Path.GetDirectoryName(path);
            if (dir.Length > 0)
            {
                try
                {
                    Directory.CreateDirectory(SAVE_ROOT + dir);
                }
                catch (Exception e)
                {
                    if (Logger.ms_bEnabled) { Logger.Log(e.Message); }
                }
            }
            // File.Create replaces an existing file, so a newer download overwrites the copy saved
            // earlier.
            try
            {
                FileStream fs = File.Create(SAVE_ROOT + path);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }
            catch (Exception e)
            {
                if (Logger.ms_bEnabled) { Logger.Log(e.Message); }
                Helper.ShowMsgBoxDirectly(GUIHelper.ParseStringTable(1050159, new object[0]), null);
                return;
            }
        }
    }

    public void clear()
    {
        this.m_totalNum = 0;
        this.m_loadedNum = 0;
    }

    /// <summary>
    /// Returns the downloader to idle: cancels a pending retry, clears the loading and waiting
    /// lists and every pack, and clears the coroutine flags. Background tasks are kept, and a
    /// coroutine that is already running is not stopped.
    /// </summary>
    public void cancelDownload()
    {
        this.m_totalNum = 0;
        this.m_loadedNum = 0;
        base.CancelInvoke("delayLoadRetry");
        this.enabled = false;
        this.m_isTimeout = false;
        m_isUnzipCoroutine = false;
        m_isDecryptCoroutine = false;
        if (this.m_loadingList.Count > 0)
        {
            this.m_loadingList.Clear();
        }
        if (this.m_waitingList.Count > 0)
        {
            this.m_waitingList.Clear();
        }
        this.m_taskPack = null;
        this.m_waitingPack = null;
        if (this.m_taskPackList.Count > 0)
        {
            this.m_taskPackList.Clear();
        }
        this.m_isPackLoading = false;
        this.m_updateLoadMark = false;
        // Any swap made by retries is undone, so the next request starts from the first channel
        // base.
        RES_URL = RES_URL_CH1;
    }

    /// <summary>
    /// A null needMd5 passes. Bytes that are passed in are hashed directly; otherwise the file at
    /// filePath is read. The expected value is lower-cased and compared with the lower-case hex
    /// digest.
    /// </summary>
    private bool fileMd5Check(string needMd5, string filePath, byte[] fileBytes)
    {
        //if override file md5 is null means ignore this setting so return YES
        if (needMd5 == null)
        {
            return true;
        }
        if (fileBytes != null)
        {
            string fileMd5 = MD5Bytes(fileBytes);
            if (fileMd5 == needMd5.ToLower())
            {
                return true;
            }
        }
        else
        {
            byte[] fileBytesTmp = null; ;
            //get config file md5
            FileStream fs = null;
            try
            {
                fs = File.OpenRead(filePath);
                fileBytesTmp = new byte[(int)fs.Length];
                fs.Read(fileBytesTmp, 0, fileBytesTmp.Length);
                fs.Close();
            }
            catch (IOException io)
            {
                Logger.LogError(io.Message);
            }
            catch (Exception e)
            {
                Logger.LogError(e.Message);
            }
            string fileMd5 = MD5Bytes(fileBytesTmp);
            if (needMd5.ToLower() == fileMd5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the whole file when no bytes are passed, then subtracts a fixed value from every byte,
    /// wrapping modulo 256, to get the zip data. For example, a stored byte 5 becomes 251.
    /// </summary>
    private void decryptoZip(byte[] zipBytes, string filePath, bool isCoroutine = false)
    {
        byte[] readBytes = null;
        int readLen = 0;
        if (zipBytes == null)
        {
            FileStream file = File.OpenRead(filePath);
            byte[] fileBuff = new byte[(int)file.Length];
            while (readLen < fileBuff.Length)
            {
                int n = file.Read(fileBuff, readLen, fileBuff.Length - readLen);
                if (n <= 0)
                {
                    break;
                }
                readLen += n;
            }
            readBytes = fileBuff;
            file.Close();
        }
        else
        {
            readBytes = zipBytes;
            readLen = readBytes.Length;
        }

        byte[] descryptoBytes = new byte[readLen];
        byte key = 10;
        for (int j = 0; j < readLen; j++)
        {
            // The int result is cast back to byte, which is where the wrap happens.
            descryptoBytes[j] = (byte)((int)readBytes[j] - key);
        }

        if (isCoroutine)
        {
            m_isDecryptCoroutine = true;
            // StartCoroutine runs the body up to its first yield at once, so decryptoProcess
            // finishes inside this call and clears the flag itself.
            StartCoroutine("decryptoCoroutine", descryptoBytes);
            return;
        }

        decryptoProcess(descryptoBytes);
    }

    private IEnumerator decryptoCoroutine(byte[] deBytes)
    {
        decryptoProcess(deBytes);
        yield return null;
    }

    public Dictionary<string, string> CSVDict
    {
        get
        {
            return m_csvDict;
        }
    }

    /// <summary>
    /// Reads every file entry of the zip into a new m_csvDict keyed by lower-cased entry name,
    /// replacing the earlier dictionary; nothing is written to disk. Ends by clearing the decrypt
    /// flag and raising EndReadRemoteConfigs.
    /// </summary>
    private void decryptoProcess(byte[] deBytes)
    {
        MemoryStream memoryStream = new MemoryStream(deBytes);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        string savePath = "configs";
        if (Logger.ms_bEnabled) { Logger.Log("decrypto :"+SAVE_ROOT + CONFIG_NAME); }

        this.m_csvDict = new Dictionary<string, string>();
        m_coroutinePercent = 0;
        using (ZipInputStream zipStream = new ZipInputStream(memoryStream))
        {

        ZipEntry info;
        string savedir = UnityEngine.Application.persistentDataPath + "/" + savePath;
        savedir += "/";

        string thepath = null;
        MemoryStream mem = null;
        while ((info = zipStream.GetNextEntry()) != null)
        {
            string directoryName = Path.GetDirectoryName(info.Name);
            string fileName = Path.GetFileName(info.Name);
            if (fileName != String.Empty)
            {
                int readLength = 2048;
                byte[] data = new byte[2048];
                mem = new MemoryStream();
                while (true)
                {
                    readLength = zipStream.Read(data, 0, data.Length);
                    if (readLength > 0)
                    {
                        mem.Write(data, 0, readLength);
                    }
                    else
                    {
                        break;
                    }
                }
                    mem.Position = 0;
                    StreamReader sr = new StreamReader(mem);
                    string content = sr.ReadToEnd();
                    // Dictionary.Add throws when two entries have the same lower-cased name.
                    this.m_csvDict.Add(info.Name.ToLower(), content);
                    sr.Close();
                    mem.Close();
                    // Adds 2 per file and stops at 100, so any zip with 50 or more files shows 100
                    // before it is done.
                    m_coroutinePercent += 2;
                    if (m_coroutinePercent > 100)
                    {
                        m_coroutinePercent = 100;
                    }
                }
            }
        }
        m_coroutinePercent = 100;
        m_isDecryptCoroutine = false;
        Debug.Log("GlobalEvent.Instance().EndReadRemoteConfigs();");
        GlobalEvent.Instance().EndReadRemoteConfigs();
    }

    /// <summary>
    /// fileName must match the lower-cased entry name including its folders in the zip. Returns
    /// null when nothing is cached.
    /// </summary>
    public string getCsvCache(string fileName)
    {
        string val = null;
        if (this.m_csvDict != null && this.m_csvDict.TryGetValue(fileName, out val))
        {
            return val;
        }
        return null;
    }
    
    /// <summary>
    /// The dictionary is dropped once its last entry is removed, so getCsvCache returns null for
    /// everything afterwards.
    /// </summary>
    public void removeCsvCache(string fileName)
    {
        if (this.m_csvDict != null && m_csvDict.ContainsKey(fileName))
        {
            m_csvDict.Remove(fileName);
            if (m_csvDict.Count == 0)
            {
                this.m_csvDict = null;
            }
        }
    }
    
    /// <summary>
    /// Both paths run the same extraction synchronously, because StartCoroutine executes
    /// unzipCoroutine up to its yield before returning.
    /// </summary>
    public void UnzipFile(string zipPath, string dir, bool isCoroutine = false)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Unzip :" + zipPath);
        }
        if (isCoroutine)
        {
            m_isUnzipCoroutine = true;
            StartCoroutine("unzipCoroutine", new string[] { zipPath, dir });
            return;
        }

        unzipProcess(zipPath, dir);
    }

    IEnumerator unzipCoroutine(string[] paramList)
    {
        string zipPath = paramList[0];
        string dir = paramList[1];
        unzipProcess(zipPath, dir);

        yield return null;
    }

    /// <summary>
    /// Extracts every entry into dir under the persistent data path, even on platforms where
    /// SAVE_ROOT is the streaming folder. Folder entries only create folders, and files are written
    /// in 2048-byte chunks.
    /// </summary>
    private void unzipProcess(string zipPath, string dir)
    {
        m_coroutinePercent = 0;
        FileStream file = File.OpenRead(zipPath);
        using (ZipInputStream zipStream = new ZipInputStream(file))
        {
            ZipEntry info;
            // dir is relative, for example Assetbundles/Android/Reactables.
            string savedir = UnityEngine.Application.persistentDataPath + "/" + dir;
            if (!Directory.Exists(savedir))
            {
                Directory.CreateDirectory(savedir);
            }
            savedir += "/";

            string thepath = null;
            while ((info = zipStream.GetNextEntry()) != null)
            {
                // Entries whose names resolve outside savedir, such as ones containing .. or an
                // absolute path, are logged and not written.
                if (!isInsideFolder(savedir, savedir + info.Name))
                {
                    Logger.LogError("skip zip entry outside target folder:" + info.Name);
                    continue;
                }
                string directoryName = Path.GetDirectoryName(info.Name);
                string fileName = Path.GetFileName(info.Name);
                if (!Directory.Exists(savedir + directoryName))
                {
                    Directory.CreateDirectory(savedir + directoryName);
                }
                if (directoryName == String.Empty)
                {
                    thepath = savedir;
                }
                else
                {
                    thepath = savedir;
                }
                if (fileName != String.Empty)
                {
                    using (FileStream fs = File.Create(thepath + info.Name))
                    {
                        int readLength = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            readLength = zipStream.Read(data, 0, data.Length);
                            if (readLength > 0)
                            {
                                fs.Write(data, 0, readLength);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                m_coroutinePercent += 2;
                if (m_coroutinePercent > 100)
                {
                    m_coroutinePercent = 100;
                }
            }
        }
        m_coroutinePercent = 100;
        m_isUnzipCoroutine = false;
    }

    /// <summary>
    /// Both paths are made absolute, and the base gets a trailing separator. Example: base /data/R/
    /// with entry ../x resolves to /data/x, which does not start with /data/R/, and a sibling
    /// folder /data/R2 cannot match either. The comparison is ordinal and case-sensitive.
    /// </summary>
    private static bool isInsideFolder(string baseDir, string path)
    {
        string fullBase = Path.GetFullPath(baseDir);
        if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && !fullBase.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            fullBase += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
    }

    private Object loadResourceFile(string url)
    {
        return Resources.Load(url);
    }

    private void unloadResourceFile(Object obj)
    {
        Resources.UnloadAsset(obj);
    }

    /// <summary>
    /// Deletes the folder with everything under it; a missing folder does nothing.
    /// </summary>
    private void cleanSpecificDir(string dir)
    {
        if (Logger.ms_bEnabled) { Logger.Log("cleanSpecificDir dir:" + dir); }
        if (Directory.Exists(dir))
        {
            if (Logger.ms_bEnabled) { Logger.Log("cleanSpecificDir 1"); }
            Directory.Delete(dir, true);
        }
    }

    private bool randomCheckConfigs()
    {
        if (File.Exists(SAVE_ROOT + CONFIG_NAME))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decrypts the saved configs zip synchronously, refilling m_csvDict; returns false when there
    /// is no saved zip.
    /// </summary>
    public bool recheckConfigs()
    {
        if (File.Exists(SAVE_ROOT + CONFIG_NAME))
        {
            this.decryptoZip(null, SAVE_ROOT + CONFIG_NAME);
            return true;
        }
        return false;
    }

    private bool randomCheckReactables()
    {
        if (File.Exists(SAVE_ROOT + getDeviceFolder() + "reactables.zip"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks only that the Reactables folder and its AI, Level and Skills subfolders exist, not
    /// what they contain.
    /// </summary>
    private bool randomCheckReactableFolders()
    {
        string folder = SAVE_ROOT + getDeviceFolder();
        if (!Directory.Exists(folder + "Reactables/"))
        {
            return false;
        }
        if (!Directory.Exists(folder + "Reactables/AI/"))
        {
            return false;
        }
        if (!Directory.Exists(folder + "Reactables/Level/"))
        {
            return false;
        }
        if (!Directory.Exists(folder + "Reactables/Skills/"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unpacks the saved reactables zip synchronously into the device folder; returns false when
    /// there is no saved zip.
    /// </summary>
    public bool recheckReactables()
    {
        if (File.Exists(SAVE_ROOT + getDeviceFolder() + "reactables.zip"))
        {
            this.UnzipFile(SAVE_ROOT + getDeviceFolder() + "reactables.zip", getDeviceFolder() + "Reactables");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Deletes the saved copy under the device folder so that the next lookup falls back to another
    /// source.
    /// </summary>
    public void checkAndRemoveBrokenFile(string url)
    {
        string localPath = SAVE_ROOT + getDeviceFolder() + url;
        if (File.Exists(localPath))
        {
            File.Delete(localPath);
        }
    }

    /// <summary>
    /// Only URLs named in the bundled towerMonsterList are loaded from Resources; anything else
    /// returns null.
    /// </summary>
    public Object checkInTowerMonsterList(string url)
    {
        if (this.m_towerMonsterList != null && this.m_towerMonsterList.IndexOf(url) >= 0)
        {
            return this.loadResourceFile(url);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Reads a saved image synchronously and decodes it into a texture. Returns null when the file
    /// cannot be opened.
    /// </summary>
    public Texture2D getPicAsset(string file)
    {
        var path = file.Replace('\\', '/');
        
        FileStream fs = null;
        try
        {
            fs = File.OpenRead(SAVE_ROOT + path);
        }
        catch (Exception e)
        {
            Logger.LogError(e.ToString());
        }
        if (fs == null)
        {
            return null;
        }

        if (Logger.ms_bEnabled)
        {
            Logger.Log(string.Empty);
        }
        byte[] buffer = new byte[BUFF_SIZE];
        
        
        MemoryStream mss = new MemoryStream();
        int size = 0;
        while ((size = fs.Read(buffer, 0, BUFF_SIZE)) > 0)
        {
            mss.Write(buffer, 0, size);
        }
        
        byte[] bytes = mss.GetBuffer();

        Texture2D img = new Texture2D(1,1);
        // LoadImage resizes the 1x1 placeholder to the image's real size.
        img.LoadImage(bytes);
        mss.Close();
        fs.Close();
        return img;
    }

    /// <summary>
    /// Reads a saved text file; returns null and logs when the file cannot be read.
    /// </summary>
    public string getLocalTxtAsset(string file)
    {
        var path = file.Replace('\\', '/');
        StreamReader sr = null;
        string content = null;
        try
        {
            sr = new StreamReader(SAVE_ROOT + path);
            content = sr.ReadToEnd();
            sr.Close();
        }
        catch (Exception e)
        {
            Logger.LogError(e.ToString());
        }
        return content;
    }

    /// <summary>
    /// Backslashes are turned into forward slashes before the lookup under SAVE_ROOT.
    /// </summary>
    public bool checkFileExist(string reurl)
    {
        var path = reurl.Replace('\\', '/');
        try
        {
            return File.Exists(SAVE_ROOT + path);
        }
        catch (Exception e)
        {
            Logger.LogError(e.ToString());
        }
        return false;
    }

    /// <summary>
    /// Calls the activity's downloadApkUpdate only when the update list names a base above the
    /// bundled base, so resource-only updates never reach it. It passes the values stored by
    /// apkUpdateCfgLoaded.
    /// </summary>
    public void checkApkVersion()
    {
        if (m_updateBaseVer > BASE_VERSION_SOLID)
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject androidJavaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    androidJavaObject.Call("downloadApkUpdate", m_updateUrl, m_updateFileName, m_updateApkMD5, m_updateApkSize, m_updateDlOrJump);
                }
            }
        }
    }

    /// <summary>
    /// Hands the download to the Android activity and sets m_isNativeDownload, which idles Update
    /// until nativeDownloadComplete or nativeDownloadFailed clears it.
    /// </summary>
    private void nativeDownloadStart(DownloadTask dt)
    {
        int ver = (int)(System.DateTime.Now - TIME_START).TotalSeconds;
        string url = RES_URL + dt.url + "?ver=" + ver;
        string savePath = SAVE_ROOT + dt.url;

        using (AndroidJavaClass javaC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activty = javaC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                this.m_isNativeDownload = true;
                activty.Call("nativeDownload", url, savePath);
            }
        }
    }

    /// <summary>
    /// Clears the native flag and offers a retry; OK schedules delayLoadRetry for m_dt.
    /// </summary>
    public void nativeDownloadFailed(string content)
    {
        m_isNativeDownload = false;
        Helper.ShowMsgWithOkAndCancelDirect(m_dt.url + GUIHelper.ParseStringTable(1050160, new object[0]) + content + GUIHelper.ParseStringTable(1050161, new object[0]), delegate
        {
            this.loadFailedRetry();
            }, this.m_timeoutCallback);
    }

    public void nativeDownloadProgress(string content)
    {
        
    }

    /// <summary>
    /// The activity has saved the file, so m_dt is run again in place as a PERSISTENT read of that
    /// file.
    /// </summary>
    public void nativeDownloadComplete(string content)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("!!!nativeDownloadComplete");
        }
        m_isNativeDownload = false;
        m_isTimeout = false;
        this.m_dt.rtype = E_FILE_ROOTTYPE.PERSISTENT;
        this.m_dt.isLoaded = false;
        this.executeDownload(m_dt, false);
    }

    /// <summary>
    /// Returns false only when checking is on, an md5 is given, retries remain and the hash
    /// differs, after scheduling a retry of the same task.
    /// </summary>
    private bool checkMd5AndRetry(DownloadTask task)
    {
        if (ENABLE_MD5_CHECK && !string.IsNullOrEmpty(task.md5) && this.m_retry > 0 && !checkMd5(task.www.bytes, task.md5))
        {
            task.www.Dispose();
            m_jumpLoadCheck = true;
            this.m_isTimeout = true;
            this.loadFailedRetry();
            this.m_retry--;
            Logger.LogError("error:" + task.url + " md5check failed needMd5:" + task.md5);
            return false;
        }
        return true;
    }

    private bool checkMd5(byte[] fileBytes, string needMd5)
    {
        string fileMd5 = MD5Bytes(fileBytes);
        return fileMd5.ToLower() == needMd5.ToLower();
    }

    /// <summary>
    /// Builds the lower-case hex digest two digits per byte; for example, a byte 0x0a becomes 0a.
    /// </summary>
    private static string MD5Bytes(byte[] fileBytes)
    {
        byte[] md5Bytes = fileBytes;
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(md5Bytes);
        string s = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            s += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        var result = s.PadLeft(32, '0');
        return result;
    }

    public IEnumerator SendThailandData()
    {
        WWW httpGet = new WWW("");
        yield return httpGet;
        if (httpGet.error != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("数据统计上传失败：" + httpGet.error);
            }
        }
        else
        {
            if (Logger.ms_bEnabled)
            {
               Logger.Log("数据统计上传成功！");
            }
        }
    }
}
