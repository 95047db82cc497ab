/*
 * Keeps a list of picture entries parsed from a JSON config and works out which entries must be
 * downloaded. checkUpdates parses the locally stored config and the new host config. It marks each
 * new entry as needing an update unless an old entry with the same reurl has the same ver, and
 * returns the marked url and reurl pairs. It then replaces the kept list. getPicById searches that
 * kept list, so it needs checkUpdates to have run first. Texture and text loading go through
 * AssetBundleHelper.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using React;

public class PicLoadManager {

        private static PicLoadManager m_instance;
        private TWPicItem[] m_picList;
        
        private PicLoadManager()
        {

        }
        public int picListLength
        {
            get {
                if (m_picList == null)
                {
                    return 0;
                }
                return m_picList.Length;
            }
        }

        public static PicLoadManager Instance()
        {
            if(m_instance == null)
            {
                m_instance = new PicLoadManager();
            }
            return m_instance;
        }
        public Texture2D getPicById(int id)
        {
            TWPicItem t = null;
            // m_picList is null until checkUpdates has run, so this method depends on that call;
            // null slots left by parsing are skipped.
            for (int i = 0; i < m_picList.Length; ++i)
            {
                t = m_picList[i];
                if (t != null && t.id == id)
                {
                    // The first entry whose id matches wins, and the texture is loaded by its
                    // reurl.
                    return AssetBundleHelper.getPicAsset(t.reurl);
                }
            }
            return null;
        }

        public Texture2D getPicByReurl(string url)
        {

            // Loads by reurl directly, without consulting the parsed config list.
            return AssetBundleHelper.getPicAsset(url);
        }
        /// <param name="reurl">已有配置的文件</param>
        /// <param name="content">主机配置文件</param>
        public List<string> checkUpdates(string reurl, string content)
        {
            string old = AssetBundleHelper.getTxtAsset(reurl);
            TWPicItem[] oldPicList = null;
            if (old != null)
            {
                oldPicList = parsePicLoadCfg(old);
            }

            TWPicItem[] curPicList = parsePicLoadCfg(content);

            List<string> urlList = new List<string>();
            TWPicItem item = null;
            TWPicItem r = null;
            for (int i = 0; i < curPicList.Length; ++i)
            {
                item = curPicList[i];
                // Starts as true, so an entry is downloaded when there is no old config or no old
                // entry with the same reurl.
                item.needUpdate = true;

                if (oldPicList != null)
                {
                    for (int j = 0; j < oldPicList.Length; ++j)
                    {
                        r = oldPicList[j];
                        // Entries are matched by reurl, not by id; only a differing ver string
                        // marks a matched entry for update.
                        if (item.reurl == r.reurl)
                        {
                            if (item.ver != r.ver)
                            {
                                item.needUpdate = true;
                            }
                            else
                            {
                                item.needUpdate = false;
                            }
                            break;
                        }
                    }
                }

                if (item.needUpdate)
                {
                    // The result is flat: each entry that needs updating adds its url and then its
                    // reurl, so two stale entries give four strings to read in pairs.
                    urlList.Add(item.url);
                    urlList.Add(item.reurl);
                }
            }
            // Stored even when nothing needs updating, so later getPicById calls see the new
            // config.
            m_picList = curPicList;

            return urlList;
        }

        private TWPicItem[] parsePicLoadCfg(string content)
        {
            // The content must decode to a JSON array whose elements are objects with id, url,
            // reurl and ver keys.
            ArrayList list = React.JsonSerializer.Decode(content) as ArrayList;
            int len = list.Count;

            Hashtable item = null;
            TWPicItem p = null;
            TWPicItem[] picList = new TWPicItem[len];
            for (int i = 0; i < len; ++i)
            {
                item = list[i] as Hashtable;
                // A non-object element leaves a null slot at its index, so the array length always
                // equals the element count.
                if (item != null)
                {
                    p = new TWPicItem();
                    p.id = int.Parse(item["id"].ToString());
                    p.url = item["url"].ToString();
                    p.reurl = item["reurl"].ToString();
                    p.ver = item["ver"].ToString();
                    picList[i] = p;
                }
            }

            return picList;
        }
    }

    /// <summary>
    /// Plain record for one config entry; needUpdate is written only by checkUpdates.
    /// </summary>
    class TWPicItem
    {
        public int id;
        public string url;
        public string reurl;
        public string ver;
        public bool needUpdate;
    }
