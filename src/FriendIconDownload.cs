using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads friends' profile pictures by URL and hands each texture back with its owner's id.
/// </summary>
public class FriendIconDownload : MonoBehaviour
{
    public void GetIcon(string id, string url, Action<string, Texture2D> callback)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        StartCoroutine(Download(id, url, callback));
    }

    IEnumerator Download(string id, string url, Action<string, Texture2D> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && callback != null)
        {
            callback(id, www.texture);
        }
        www.Dispose();
    }
}
