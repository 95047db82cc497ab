/*
 * Plain data holder for one server list entry, including address, port, group, texts, state,
 * recommendation and maintenance flag.
 */
using UnityEngine;

public class ServerListItemConfig
{
    public int index;
    public string name;
    public string ip;
    public int port;
    public string domain;
    public int srvGroupID;
    public string activity;
    public string notice;
    public long roomID;
    public string state;
    
    public int recommend; // 是否推荐
    public bool isMaintain; // 是否维护中
}
