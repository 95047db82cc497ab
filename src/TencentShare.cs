/*
 * Names the four share kinds that TencentUserManager.ShareMsg dispatches on.
 */
using UnityEngine;
using System;

public class TencentShare
{
    public enum Type
    {
        QQ结构化分享 = 0,
        QQ大图分享 = 1,
        Wx结构化分享 = 2,
        Wx大图分享 = 3,
    }
}
