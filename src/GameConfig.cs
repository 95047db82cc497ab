/*
 * Static name and URL of the current server, empty until set.
 */
using UnityEngine;

public class GameConfig
{
    public static string SERVER_NAME = string.Empty; //当前进入的服务器
    public static string SERVER_URL = string.Empty;
}
