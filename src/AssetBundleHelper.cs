/*
 * Static front end over the AssetBundleDownloader and BackgroundLoadManager singletons. It builds
 * platform-specific bundle paths, queues pack loads and background downloads, and wraps
 * cached-asset, CSV and reactable lookups with a recheck step or an error dialog. loadVersion must
 * run first. It wires the downloader's fail, timeout and all-packs-loaded callbacks, gives
 * BackgroundLoadManager the save, streaming and remote roots, and caches the root in FOLDER_PATH
 * that every path builder prepends. extractLevelAssets pauses the background queue, and the
 * all-packs-loaded callback resumes it. Most other methods forward straight to the downloader
 * instance.
 */
using System;
using UnityEngine;

public class AssetBundleHelper
{
    /// <summary>
    /// Callback from the last loadVersion call, kept so failCallback can rerun loadVersion with the
    /// same continuation.
    /// </summary>
    private static Action<object> LOAD_CALLBACK;
    /// <summary>
    /// Platform bundle root such as "Assetbundles/Android/", set by initAssetPath. Until then it is
    /// empty, so paths built from it have no platform prefix.
    /// </summary>
    private static string FOLDER_PATH = string.Empty;

    /// <summary>
    /// The downloader's fail and timeout handlers are set before loadChannelData starts, so they
    /// are in place if that load fails. initAssetPath runs here so FOLDER_PATH is ready for every
    /// later path builder.
    /// </summary>
    public static void loadVersion(Action<object> callback)
    {
        LOAD_CALLBACK = callback;
        AssetBundleDownloader downloader = AssetBundleDownloader.Instance();
        downloader.setFailCallback(failCallback);
        downloader.TimeoutCallback = timeoutCallback;
        downloader.loadChannelData(callback);
        BackgroundLoadManager.Instance().setPath(downloader.SavePath, downloader.StreamingPath, downloader.RemotePath);
        initAssetPath();
		
		// Background loading paused by extractLevelAssets is resumed from here once every queued
		// pack has loaded.
		downloader.setAllPackLoadedCallback(AllPackLoadedCallBack);
		
    }
	
	public static void failCallback()
	{
		// Shows message 1000010, and its OK button restarts the whole version load with the stored
		// callback. The retry repeats for as long as the load keeps failing and the user confirms.
		Helper.showOpMsgWithOK(1000010, new Action(delegate() {
            AssetBundleHelper.loadVersion(LOAD_CALLBACK);
        }));
	}
	
	public static void preloadComplete() {
		AssetBundleDownloader.Instance().preloadComplete();
	}
	
    public static void timeoutCallback()
    {
        // Handles a download timeout in three ways. Level 1001 restarts the game. A timeout while
        // in the Loading state re-enters Loading with the default city. Otherwise the game
        // restarts, unless the current level is the city level, where nothing is done.
        int levelId = GameInfo.Instance().LevelID;
        // The pending download is cancelled before any state change, so a late completion cannot
        // fire into the new state.
        AssetBundleDownloader.Instance().cancelDownload();
        if (levelId == 1001)
        {
            GameDirector.Instance().Restart();
            return;
        }
        else
        {
            EGameState state = GameDirector.Instance().CurGameState.GetGameState();
            if (state == EGameState.Loading)
            {
                GameDirector.Instance().ChangeGameState(EGameState.Loading, GameInfo.Instance().DefaultCityID);
            }
            else
            {
                if ((levelId == GameInfo.Instance().CityLevelID) && (state != EGameState.Loading))
                {
                    return;
                }
                GameDirector.Instance().Restart();
            }
        }
    }

    public static void initAssetPath()
    {
        // The result is cached, so getAssetFolderPath returns this stored value from then on
        // instead of checking the platform again.
        FOLDER_PATH = getAssetFolderPath();
    }
    /// <summary>
    /// Upzip level assets(bundle files and all its dependencies) from packages...
    /// </summary>
    public static void extractLevelAssets(string[] extractedAssets, Action<object> callback)
    {
        // A null array skips loading and calls the callback with null at once. Null entries inside
        // the array are skipped. An empty array still pauses background loading and starts an
        // empty pack load.
        if (extractedAssets != null)
        {
            foreach (string assetUrl in extractedAssets)
            {
                if (assetUrl == null)
                {
                    continue;
                }
                AssetBundleDownloader.Instance().addToPack(assetUrl,
                    AssetBundleDownloader.E_LOADTYPE.ASSETBUNDLE_EXTRACT, null, null, null);
            }
            // Background downloads are paused so the level pack loads alone;
            // AllPackLoadedCallBack, registered in loadVersion, resumes them.
            pauseBackgroundLoading(true);
            AssetBundleDownloader.Instance().loadPackNow(callback);
        }
        else if (callback != null)
        {
            callback(null);
        }
    }
	
	public static void loadActivityFile()
	{
		// A server index of zero or less falls back to 1, so an unset index of 0 loads server 1's
		// file.
		int serverIndex = GameInfo.Instance().ServerIndex;
		if(serverIndex <= 0)
			serverIndex = 1;
		if(Logger.ms_bEnabled)
			Logger.Log("loadActivityFile~~~:"+serverIndex);
		AssetBundleDownloader.Instance().loadActivityFile(serverIndex);
	}
	
	public static void loadNoticeFile()
	{
		int serverIndex = GameInfo.Instance().ServerIndex;
		if(serverIndex <= 0)
			serverIndex = 1;
		if(Logger.ms_bEnabled)
			Logger.Log("loadNoticeFile~~~:"+serverIndex);
		AssetBundleDownloader.Instance().loadNoticeFile(serverIndex, noticeLoaded);
	}
	
	public static void noticeLoaded(object obj)
	{
		// While the popup is already showing, the notice is neither parsed nor shown again.
		if(ComponentSingleton<PopupUI>.Ins.IsShow)
			return;
		if(Logger.ms_bEnabled)
			Logger.Log("noticeLoaded");
		// The notice is parsed first, so NoticePopUpData holds this notice's popups when it is
		// read below. The popup opens only when there is at least one entry.
		NoticeManager.Instance().parseNotice();
		PopupData[] popupDatas = NoticeManager.Instance().NoticePopUpData;
		if(popupDatas!=null && popupDatas.Length>0)
		{
			PopupUI popupUI = ComponentSingleton<PopupUI>.Ins;
			popupUI.Show();
			GUIGlobalEvent.Instance().PopupDataToUI(popupDatas, null, true);
		}
		else
		{
			if(Logger.ms_bEnabled)
				Logger.Log("no pop up data");
		}
	}

    /// <summary>
    /// Save level assets(bundle files and all its dependencies) to streaming path from packages...
    /// </summary>
    public static void saveLevelAssets(string[] savedAssets, Action<object> callback)
    {
        // Works like extractLevelAssets but uses the save load type and leaves background loading
        // running.
        if (savedAssets != null)
        {
            foreach (string assetUrl in savedAssets)
            {
                if (assetUrl == null)
                {
                    continue;
                }
                AssetBundleDownloader.Instance().addToPack(assetUrl,
                    AssetBundleDownloader.E_LOADTYPE.ASSETBUNDLE_SAVE, null, null, null);
            }
            AssetBundleDownloader.Instance().loadPackNow(callback);
        }
        else if (callback != null)
        {
            callback(null);
        }
    }
	
	public static string getActivityPicPath()
	{
		return AssetBundleDownloader.Instance().ActivityPicPath;
	}

    public static void loadIndicateTypeAssets(string[] assets, bool[] forceStates, AssetBundleDownloader.E_LOADTYPE type, Action<object> callback, Action<object> allCallback)
    {
        // forceStates runs parallel to assets, so it must be at least as long, or an index past
        // its end throws. A null forceStates forces every asset. callback is attached to each
        // asset, and allCallback runs once the whole pack is done.
        if (assets != null)
        {
            int size = assets.Length;
            string url = null;
			for(int i=0;i<size;i++)
			{
                url = assets[i];
                if (url == null)
                {
                    continue;
                }
                AssetBundleDownloader.Instance().addToPack(url, type, null, null, callback, forceStates == null ? true : forceStates[i]);
            }
            AssetBundleDownloader.Instance().loadPackNow(allCallback);
        }
        else if (allCallback != null)
        {
            allCallback(null);
        }
    }

    public static void loadSingleTypeAsset(string url, AssetBundleDownloader.E_LOADTYPE type, Action<object> callback, bool isFullUrl)
    {
        if (url != null)
        {
            // The callback is attached to this one asset, so the pack itself is started with no
            // completion callback.
            AssetBundleDownloader.Instance().addToPack(url, type, null, null, callback, true, isFullUrl);
            AssetBundleDownloader.Instance().loadPackNow(null);
        }
        else if (callback != null)
        {
            callback(null);
        }
    }

    public static string getMonsterPrefabRawName(string petPath)
    {
        // Returns the last "/" segment, for example "pets/fire/Dragon" gives "Dragon". A path with
        // no "/" is returned whole.
        string[] petNameArray = petPath.Split(new string[] { "/" }, StringSplitOptions.None);
        return petNameArray[petNameArray.Length - 1];
    }

    public static string getMonsterAssetbundlePath(string petPath)
    {
        string[] petNameArray = petPath.Split(new string[] { "/" }, StringSplitOptions.None);
        return getMonsterFolderPath() + petNameArray[petNameArray.Length - 1] + ".assetbundle";
    }

    public static string getMonsterFolderPath()
    {
        string loadPath = FOLDER_PATH;
        loadPath += "monster/";
        return loadPath;
    }

    public static string getMonsterLoadPathByRawName(string rawName)
    {
        return getMonsterFolderPath() + rawName + ".assetbundle";
    }

    public static string getAssetFolderPath()
    {
        // Returns the cached root once set. Before that it builds one from the platform, for
        // example "Assetbundles/iPhone/" on iOS. Platforms not listed here, such as the macOS
        // editor, get only "Assetbundles/".
        if (!string.IsNullOrEmpty(FOLDER_PATH))
            return FOLDER_PATH;
        string loadPath = "Assetbundles/";
        if (Application.platform == RuntimePlatform.Android)
        {
            loadPath += "Android/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            loadPath += "iPhone/";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            loadPath += "StandaloneWindows/";
        }
        return loadPath;
    }

    public static string getDesignWorkABPath(string designWork)
    {
        if (string.IsNullOrEmpty(designWork))
        {
            return null;
        }
        string loadPath = FOLDER_PATH;
        loadPath += "designwork/";
        return loadPath + getDesignWorkName(designWork) + ".assetbundle";
    }

    public static string getDesignWorkName(string designWork)
    {
        if (designWork == null)
        {
            return null;
        }
        // Joins the last two "/" segments with "_", for example "char/hero/idle" gives
        // "hero_idle". The input needs at least one "/", or index Length - 2 is out of range.
        string[] nameListWithoutBundleVer = designWork.Split(new string[] { "/" }, StringSplitOptions.None);
        string charName = nameListWithoutBundleVer[nameListWithoutBundleVer.Length - 2];
        string workName = nameListWithoutBundleVer[nameListWithoutBundleVer.Length - 1];
        return charName + "_" + workName;
    }

    public static string getReactableABPath(string reactPath)
    {
        return FOLDER_PATH + reactPath + ".assetbundle";
    }

    public static void cancelDownload()
    {
        AssetBundleDownloader.Instance().cancelDownload();
    }

    public static void unloadAsset(string url)
    {
        AssetBundleDownloader.Instance().unloadAsset(url);
    }

    public static UnityEngine.Object getAsset(string name, E_LOADASSET_TYPE type, string url = null)
    {
        //check if in tower..
        UnityEngine.Object towerObj = AssetBundleDownloader.Instance().checkInTowerMonsterList(name);
        if (towerObj != null)
            return towerObj;
        string assetUrl = url == null ? name : url;
        // A url given explicitly is used unchanged. Only when none is given (or it equals the
        // name) is the bundle path built from the type.
        if (assetUrl == name)
        {
            switch (type)
            {
                case E_LOADASSET_TYPE.AVATAR:
                    // A trailing ".prefab" is dropped from the bundle file name, so
                    // "w_characterbase.prefab" maps to FOLDER_PATH +
                    // "Avatar/w_characterbase.assetbundle". The asset is still looked up by the
                    // full lowercased name.
                    if (name.IndexOf(".prefab") >= 0)
                    {
                        assetUrl = FOLDER_PATH + "Avatar/" + name.Replace(".prefab", string.Empty) + ".assetbundle";
                    }
                    else
                    {
                        assetUrl = FOLDER_PATH + "Avatar/" + name + ".assetbundle";
                    }
                    break;
                case E_LOADASSET_TYPE.SCENE:
                    assetUrl = FOLDER_PATH + "scene/" + name + ".assetbundle";
                    break;
                case E_LOADASSET_TYPE.MONSTER:
                    assetUrl = FOLDER_PATH + "monster/" + name + ".assetbundle";
                    break;
                case E_LOADASSET_TYPE.DESIGNWORKS:
                    assetUrl = FOLDER_PATH + "designwork/" + name + ".assetbundle";
                    break;
                case E_LOADASSET_TYPE.REACTABLES:
                    // Reactables keep their whole relative path in the bundle url but are looked
                    // up by the lowercased last segment. For example, "react/Door" reads bundle
                    // FOLDER_PATH + "react/Door.assetbundle", asset "door".
                    string rawName = getMonsterPrefabRawName(name);
                    assetUrl = FOLDER_PATH + name + ".assetbundle";
                    return AssetBundleDownloader.Instance().getCachedAssetByUrl(assetUrl, rawName.ToLower());
                default:
                    break;
            }
        }
        if (assetUrl != null && AssetBundleDownloader.Instance() != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("getAsset url:" + assetUrl + " name:" + name.ToLower());
            }
            // Cached asset names are matched in lowercase, so callers may pass any casing.
            return AssetBundleDownloader.Instance().getCachedAssetByUrl(assetUrl, name.ToLower());
        }
        return null;
    }

    public static void unloadCachedAssetByType(string name, E_LOADASSET_TYPE type)
    {
        string assetUrl = null;
        // Builds the same urls as getAsset, so a cached entry is removed under the key it was
        // loaded with. Reactables and other types build no url and are left cached.
        switch (type)
        {
            case E_LOADASSET_TYPE.AVATAR:
                if (name.IndexOf(".prefab") >= 0)
                {
                    assetUrl = FOLDER_PATH + "Avatar/" + name.Replace(".prefab", string.Empty) + ".assetbundle";
                }
                else
                {
                    assetUrl = FOLDER_PATH + "Avatar/" + name + ".assetbundle";
                }
                break;
            case E_LOADASSET_TYPE.SCENE:
                assetUrl = FOLDER_PATH + "scene/" + name + ".assetbundle";
                break;
            case E_LOADASSET_TYPE.MONSTER:
                assetUrl = FOLDER_PATH + "monster/" + name + ".assetbundle";
                break;
            case E_LOADASSET_TYPE.DESIGNWORKS:
                assetUrl = FOLDER_PATH + "designwork/" + name + ".assetbundle";
                break;
            default:
                break;
        }
        if (assetUrl != null && AssetBundleDownloader.Instance() != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("removeAsset url:" + assetUrl + " name:" + name.ToLower());
            }
            AssetBundleDownloader.Instance().removeCachedAssetByUrl(assetUrl);
        }
    }

    public static void unloadCachedAssetByUrl(string url)
    {
        AssetBundleDownloader.Instance().removeCachedAssetByUrl(url);
    }

    public static void addAssetListToLog(string[] assetList)
    {
        AssetBundleDownloader.Instance().addAssetToLog(assetList);
    }

    public static void unloadAllLoggedAsset()
    {
        AssetBundleDownloader.Instance().removeLoggedCachedAssets();
    }

    public static string getCsvCache(string fileName)
    {
        // On a miss the downloader's configs are rechecked once and the lookup retried, and after
        // a successful recheck the result may still be null. If the recheck fails, an OK-only box
        // is shown whose OK does nothing, and null is returned.
        string cache = AssetBundleDownloader.Instance().getCsvCache(fileName);
        if (cache == null)
        {
            if (AssetBundleDownloader.Instance().recheckConfigs())
            {
                cache = AssetBundleDownloader.Instance().getCsvCache(fileName);
            }
            else
            {
                Logger.LogError("[Quit] loadFailed.:" + fileName);
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050162) + fileName + GUIHelper.ParseStringTable(1050163));
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = null;
                return null;
            }
        }
        return cache;
    }

    public static void removeCsvCache(string fileName)
    {
    }

    public static byte[] getNoticeCache()
    {
        return AssetBundleDownloader.Instance().NoticeCache;
    }
	public static byte[] getActivityCache()
	{
		return AssetBundleDownloader.Instance().ActivityCache;
	}
	public static byte[] getActivityPicCache()
	{
		return AssetBundleDownloader.Instance().ActivityPicCache;
	}

    public static ScriptableObject getReactAsset(string filePath)
    {
        // Same recheck-and-retry pattern as getCsvCache, but if the recheck fails, OK on the error
        // box quits the application through loadFailCallback.
        ScriptableObject so = AssetBundleDownloader.Instance().getScriptableAsset(FOLDER_PATH + filePath + ".assetbundle");
        if (so == null)
        {
            if (AssetBundleDownloader.Instance().recheckReactables())
            {
                so = AssetBundleDownloader.Instance().getScriptableAsset(FOLDER_PATH + filePath + ".assetbundle");
                if (so == null)
                {
                    return null;
                }
            }
            else
            {
                Logger.LogError("[Quit] loadFailed.:" + filePath);
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050164) + filePath + "!");
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = loadFailCallback;
                return null;
            }
        }
        return so;
    }
    public static void loadFailCallback()
    {
        Application.Quit();
    }
    public static Texture2D getPicAsset(string relativePath)
    {
        return AssetBundleDownloader.Instance().getPicAsset(relativePath);
    }

    public static string getTxtAsset(string relativePath)
    {
        return AssetBundleDownloader.Instance().getLocalTxtAsset(relativePath);
    }
	
	public static bool checkFileExist(string relativePath)
    {
        return AssetBundleDownloader.Instance().checkFileExist(relativePath);
    }

    public static void checkNewInstallProcess()
    {
        AssetBundleDownloader.Instance().checkNewInstallProcess();
    }

    //background loading cmd
    public static void addToBackgroundLoading(string[] urlList, Action<object> callback, Action failCallback)
    {
        // A null list counts as a failure and runs failCallback. Null urls are skipped, and files
        // already saved locally are not queued by addTask. If nothing ends up queued, loadAllTask
        // calls the success callback at once.
        if (urlList == null)
        {
            if (failCallback != null)
            {
                failCallback();
            }
            return;
        }

        int size = urlList.Length;
        string url = null;
        for (int i = 0; i < size; i++)
        {
            url = urlList[i];
            if (url != null)
            {
                BackgroundLoadManager.Instance().addTask(url);
            }
        }
        BackgroundLoadManager.Instance().loadAllTask(callback, failCallback);
    }

    public static void removeFromBackgroundLoading(string url)
    {
        BackgroundLoadManager.Instance().removeLoadedTask(url);
    }

    public static void cancelBackgroundLoading()
    {
        BackgroundLoadManager.Instance().clean();
    }

    public static void pauseBackgroundLoading(bool isPause)
    {
        // Pausing only disables the manager's Update. The current request keeps downloading, and
        // its result is handled after resume.
        if (isPause)
        {
            BackgroundLoadManager.Instance().pause();
        }
        else
        {
            BackgroundLoadManager.Instance().resume();
        }
    }
	
	public static void AllPackLoadedCallBack()
	{
		BackgroundLoadManager.Instance().resume();
	}
	
	public static void checkAndRemoveBrokenFile(string url)
	{
		AssetBundleDownloader.Instance().checkAndRemoveBrokenFile(url);
	}
	
	public static int getLoadPercent()
	{
		return AssetBundleDownloader.Instance().getPackLoadPercent();
	}
	
	public static int getBackgroundLoadPercent()
	{
		return BackgroundLoadManager.Instance().getPercent();
	}
	
	public static void delayRemoveSceneCache()
	{
		AssetBundleDownloader.Instance().delayRemoveScene();
	}

    public static void setPlatformServerData(string content)
    {
        if (AssetBundleDownloader.Instance() != null)
        {
			AssetBundleDownloader.Instance().setPlatformServerData(content);
        }
    }

    public static string getServerNameByGroupID(int groupId)
    {
        ServerListItemConfig[] configList = AssetBundleDownloader.Instance().serverConfigList;
        // Group ids map to a key such as "S3", which is compared against each config's activity
        // field. The matching config's display name is returned, and "S3" itself is returned when
        // nothing matches or the list is null.
        string className = "S" + groupId.ToString();
        if (configList != null)
        {
            ServerListItemConfig config = null;
            for (int i = 0; i < configList.Length; i++)
            {
                config = configList[i];
                if (config.activity == className)
                {
                    return config.name;
                }
            }
        }
        return className;
    }
	
	public static int getRecommendServerIndex()
	{
		return AssetBundleDownloader.Instance().RecommendIndex;
	}
	
	public static void checkApkVersion()
	{
		AssetBundleDownloader.Instance().checkApkVersion();
	}
}
