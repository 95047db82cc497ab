/*
 * Downloads a queue of bundle files one at a time in the background and writes each to local
 * storage through AssetBundleDownloader. Queued urls are fetched from the remote root, and files
 * already present under the save root are not queued. The component's enabled flag drives the
 * work: Update processes the head task only while enabled, and pause or clean disable it.
 * Completion, failure and progress are reported through the callbacks and getPercent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

class BGDownloadTask
{
    public string url;
    public WWW www;
    /// <summary>
    /// 1 selects the streaming root and 2 the remote root in executeDownload.
    /// </summary>
    public int pathType;
}

public class BackgroundLoadManager : MonoBehaviour
{
    private static BackgroundLoadManager m_instance;    
    private string m_streamingPath;
    private string m_remotePath;
    private string m_savePath;
    private List<BGDownloadTask> m_loadList;
    /// <summary>
    /// Head task last seen by Update; updateList clears it when that task is removed.
    /// </summary>
    private BGDownloadTask m_dt;
    /// <summary>
    /// Remaining retries for the head task. Each failed attempt while it is positive restarts the
    /// download and decrements it.
    /// </summary>
    private int m_retry;
    /// <summary>
    /// Queue length at the moment loadAllTask started, used as the denominator for progress.
    /// </summary>
    private int m_totalNum;
    private Action<object> m_allCallback;
    private Action m_failCallback;
    private bool m_isLoading;

    /// <summary>
    /// Set in Awake, so it is null until a scene object with this component has awakened.
    /// </summary>
    public static BackgroundLoadManager Instance()
    {
        return m_instance;
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void Start()
    {
        // Disabled at start so Update does nothing until loadAllTask enables it. The queue list is
        // created here, so tasks can be queued only after Start.
        this.enabled = false;
        m_loadList = new List<BGDownloadTask>();
    }

    private void Update()
    {
        if (m_loadList != null && m_loadList.Count > 0)
        {
            m_dt = m_loadList[0];
            if (m_dt != null && m_dt.www != null)
            {
                // On error, the task is retried while retries remain. Otherwise the queue is
                // cleared, the manager disabled and failCallback run, so the success callback
                // never fires for this batch.
                if (!string.IsNullOrEmpty(m_dt.www.error))
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log("bg load failed:" + m_dt.www.url);
                    }
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(m_dt.www.error);
                    }
                    if (m_retry > 0)
                    {
                        m_retry--;
                        executeDownload(m_dt);
                    }
                    else
                    {
                        Logger.LogError("can not load file:" + m_dt.www.url);
						clean();
						if(m_failCallback != null)
						{
							m_failCallback();
						}
                    }
                }
                else if (m_dt.www.isDone)
                {
                    // A finished download is saved and disposed, then removed from the queue, and
                    // the next download starts.
                    taskLoaded(m_dt);
                    updateList();
                }
            }
            else
            {
                updateList();
            }
        }
    }

    public void setPath(string savePath, string streamingPath, string remotePath)
    {
        m_savePath = savePath;
        m_streamingPath = streamingPath;
        m_remotePath = remotePath;
    }

    public void addTask(string url)
    {
        // A file already under the save path is skipped. Every other url is queued with pathType
        // 2, so it always comes from the remote root.
        int type = checkInStreaming(url);
        if (type == 0)
        {
            return;
        }
        type = 2;
        BGDownloadTask dt = new BGDownloadTask();
        dt.url = url;
        dt.pathType = type;
        m_loadList.Add(dt);
    }

    public void loadAllTask(Action<object> callback,Action failCallback)
    {
        if (m_loadList.Count == 0)
        {
			if(callback != null)
			{
				callback(null);
			}
            return;
        }
        this.enabled = true;
        BGDownloadTask dt = m_loadList[0];
        // The total is captured now, so tasks added later are not counted in the percentage.
        m_totalNum = m_loadList.Count;
        m_allCallback = callback;
		m_failCallback = failCallback;
        // Only the head download is started here; Update starts each following one after the
        // previous one finishes.
        executeDownload(dt);
    }

    public void removeLoadedTask(string url)
    {
        int size = m_loadList.Count;
        BGDownloadTask dt = null;
        for (int i = 0; i < size; i++)
        {
            dt = m_loadList[i];
            if (dt != null && dt.url == url)
            {
                // Only the first task with a matching url is removed.
                m_loadList.RemoveAt(i);
                break;
            }
        }
    }

    public void pause()
    {
        this.enabled = false;
    }

    public void resume()
    {
        if (m_loadList.Count > 0)
        {
            if (m_dt != null && !string.IsNullOrEmpty(m_dt.www.error))
            {
                executeDownload(m_loadList[0]);
            }
            this.enabled = true;
        }
    }

    public void clean()
    {
        this.enabled = false;
        m_loadList.Clear();
    }

    public int getPercent()
    {
        if (m_loadList != null && m_loadList.Count > 0 && m_totalNum > 0)
        {
            // left is really the count of finished tasks. With 4 queued and 3 still in the list,
            // it is 1, giving 25 percent. The result is capped at 100.
            int left = m_totalNum - m_loadList.Count;
            float percent = ((float)left) / ((float)m_totalNum);
            int leftper = 0;
            if (m_dt != null && m_dt.www != null)
            {
                if (!string.IsNullOrEmpty(m_dt.www.error))
                {
                    leftper = Mathf.FloorToInt(m_dt.www.progress / m_totalNum);
                }
            }
            int tper = Mathf.FloorToInt(percent * 100) + leftper;
            if(tper > 100)
            {
                tper = 100;
            }
            if (Logger.ms_bEnabled)
            {
                Logger.Log("[BackgroundLoadManager] getPercent tper:" + tper);
            }
            return tper;
        }
        return 0;
    }

    private int checkInStreaming(string url)
    {
        // A url whose file already exists under m_savePath returns 0. Any other non-null url
        // returns 1.
        if (File.Exists(m_savePath + url))
        {
            return 0;
        }
        if (url != null)
        {
            return 1;
        }
        return 2;
    }

    private void updateList()
    {
        m_dt = null;
        if (m_loadList.Count > 0)
        {
            // Drops the finished head and starts the next download. When the queue empties the
            // manager disables itself, and the disabled state triggers the all-done callback.
            m_loadList.RemoveAt(0);
            if (m_loadList.Count > 0)
            {
                executeDownload(m_loadList[0]);
            }
            else
            {
                this.enabled = false;
            }
        }
        else
        {
            this.enabled = false;
        }
        if (!this.enabled && m_allCallback != null)
        {
            m_allCallback(null);
        }
    }

    private void executeDownload(BGDownloadTask dt)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("[BackgroundManager]executeDownload url:" + dt.url);
        }

        // Any pathType other than 1 or 2 starts no request, and such a task stays at the head of
        // the queue.
        switch (dt.pathType)
        {
            case 1:
                dt.www = new WWW(m_streamingPath + dt.url);
                break;
            case 2:
                dt.www = new WWW(m_remotePath + dt.url);
                break;
        }
    }
	
	

    private void taskLoaded(BGDownloadTask dt)
    {
        this.getPercent();

        if (Logger.ms_bEnabled)
        {
            Logger.Log("[BackgroundLoadManager] taskLoaded url:" + dt.url);
        }
		//saveAssetbundle to local
		this.saveBytesToLocal(dt.www.bytes,dt.url);
        dt.www.Dispose();
    }

    private void saveBytesToLocal(byte[] bytes,string savePath)
    {
        AssetBundleDownloader.Instance().saveBytesToLocal(bytes,savePath );
    }
}
