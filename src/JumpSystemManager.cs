using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// Jumps from a button to another system, as its row in the jump table says: above the level limit
/// only, closing the calling menu (and every menu where the row asks), then calling the row's
/// method on the UI event handler and the row's method on the target menu once it is open.
/// </summary>
public class JumpSystemManager : MonoBehaviour
{
    public void JumpSystem(int jumpsystemId, Action closemenu)
    {
        JumpSystemConfig cfg = JumpSystemConfigMgr.Instance().GetJumpSystemCfg(jumpsystemId);
        if (cfg == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("no jump system " + jumpsystemId);
            }
            return;
        }
        if (MyPlayerInfo.Instance().Level < cfg.mLevelLimit)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("jump system " + jumpsystemId + " needs level " + cfg.mLevelLimit);
            }
            return;
        }
        if (closemenu != null)
        {
            closemenu();
        }
        if (cfg.mNeedCloseAll)
        {
            MenuPlatform.Ins.CloseAllMenu();
        }
        CallMethod(GUIGlobalEventHandler.Instance(), cfg.mCallMethod);
        if (!cfg.mNeedServerCallback)
        {
            CallMenuMethod(cfg);
        }
    }

    /// <summary>
    /// The row's menu method goes to the target menu when it is open (a SendMessage to its logic
    /// object).
    /// </summary>
    private static void CallMenuMethod(JumpSystemConfig cfg)
    {
        if (string.IsNullOrEmpty(cfg.mCallMenuMethod))
        {
            return;
        }
        IMenuEntry menu = MenuPlatform.Ins.FindOpenMenu((GUIMenuConfig.E_UINameType)cfg.mMenuType);
        if (menu != null)
        {
            menu.GetLogicCtrObj().SendMessage(cfg.mCallMenuMethod, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static void CallMethod(object target, string methodName)
    {
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return;
        }
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (method != null)
        {
            method.Invoke(target, null);
        }
        else if (Logger.ms_bEnabled)
        {
            Logger.LogWarning("jump method missing: " + methodName);
        }
    }
}
