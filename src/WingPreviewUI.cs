/*
 * A wing preview window filled from global events. InitMenuProc subscribes three handlers and
 * DestroyMenuProc removes the same three, so events reach the window only while it exists.
 * SetProperty splits property lines into two columns, and SetCoolDown starts a countdown label.
 * ShowPlayerModel places the role model either on an existing UI camera or on a newly built
 * render-texture view, then sets its scale, spin target and autoplay.
 */
using UnityEngine;
using System;
public class WingPreviewUI : UILogicBase<WingPreviewUI>
{
    private WingPreviewAccessor _accessor;
    /// <summary>
    /// ShowPlayerModel overwrites this for two job types, and the new value stays for later calls.
    /// </summary>
    private Vector3 modelPos = new Vector3(0, -1.9f, 13.5f);
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (null == _accessor)
        {
            _accessor = uiCtrlObj.GetComponent<WingPreviewAccessor>();
        }

        GUIGlobalEvent.Instance().OnCreateRoleModle += ShowPlayerModel;
        GUIGlobalEvent.Instance().OnWingPreviewPropertyDelegate += SetProperty;
        GUIGlobalEvent.Instance().OnWingPreviewCooldownDelegate += SetCoolDown;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnCreateRoleModle -= ShowPlayerModel;
        GUIGlobalEvent.Instance().OnWingPreviewPropertyDelegate -= SetProperty;
        GUIGlobalEvent.Instance().OnWingPreviewCooldownDelegate -= SetCoolDown;
        base.DestroyMenuProc();
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuWingPreview;
        }
    }

    void SetProperty(string title, string[] property, float[] proValues)
    {
        _accessor.TitleLabel.text = title;
        string stringPro = String.Empty;
        string stringVal = String.Empty;
        // Entries alternate between the columns: with three values, indices 0 and 2 go to the left
        // label and index 1 to the right. property is read at the same index, so it needs at least
        // as many entries as proValues.
        if (proValues.Length > 0)
        {
            for (int i = 0; i < proValues.Length; i++)
            {
                if (i % 2 == 0)
                {
                    stringPro += GetProString(property[i], proValues[i]);
                }
                else
                {
                    stringVal += GetProString(property[i], proValues[i]);
                }
            }
        }
        _accessor.LeftPropertyLabel.text = stringPro;
        _accessor.RihgtPropertyLabel.text = stringVal;
    }
    string GetProString(string _proTitle, float _v)
    {
        // Each entry is one line of NGUI colour markup: the title in one colour, then a plus sign
        // and the value in another.
        return "[FFC766]" + _proTitle + "[-][FFECB4]+" + _v.ToString() + "[-]\n";
    }

    void SetCoolDown(double countTime)
    {
        // The uint cast truncates the seconds to a whole number.
        TimeCoolDown t = TimeCoolDown.Begin(_accessor.CountDownLabel, (uint)countTime);
        t.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
    }

    //GUIGlobalEvent.CreateRoleModleDelegate; 模型展示接口
    void ShowPlayerModel(RoleUI.DisplayType type, ulong roleID, UnityEngine.GameObject model)
    {
        MyPlayerInfo playerData = MyPlayerInfo.Instance();
        if (playerData != null)
        {
            // Both of these job types lift the model to y = -1; any other job keeps the current
            // modelPos.
            if (playerData.JobType == (int)E_ProfessionType.MuQin)
            {
                modelPos = new Vector3(0, -1, 13.5f);
            }
            else
            {
                if (playerData.JobType == (int)E_ProfessionType.MengFa)
                   modelPos = new Vector3(0, -1, 13.5f);
            }
        }

        if (null != model && type == RoleUI.DisplayType.WingPreview)
        {
            UIModleCameraController cameraControl = UIModleCameraController.GetUIModleCameraCtr(0);
            // When a UI texture exists and a camera controller is at index 0, the model is
            // attached directly. Otherwise a 512 by 512 render-texture view is built on ModelRoot
            // with the same position, rotation and scale.
            if (_accessor.ModelRoot.IsHasUITex() && null != cameraControl)
            {
                cameraControl.AttachModle(model, modelPos, new Vector3(0, 180, 0), new Vector3(1f, 1f, 1f));
            }
            else
            {
                GUIHelper.UIModleViewParm param = new GUIHelper.UIModleViewParm();
                param.modlecameraControllerIndex = 0;
                param.renderTexWidth = 512;
                param.renderTexHeight = 512;
                param.modle = model;
                param.modlePos = modelPos;
                param.modleRot = new Vector3(0, 180, 0);
                param.modleScale = new Vector3(1f, 1f, 1f);
                param.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 0xff);
                param.modleview = _accessor.ModelRoot;
                param.viewPlanePos = new Vector3(0f, 53f, 0);
                param.viewPlaneDepth = 6;
                param.viewPlaneSize = new Vector2(456, 456);
                param.useRTT = true;
                GUIHelper.CreateUIModleView(param);
            }
        }
        // The scaling, spin handle and animation setting below apply only to a wing preview model.
        if (null == model || type != RoleUI.DisplayType.WingPreview)
            return;
        if (playerData != null)
        {
            if (playerData.JobType == (int)E_ProfessionType.MuQin)
            {
                // The scale is 1.07 for this job type, 1.06 for the other, and left unchanged for
                // any other job.
                model.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
            }
            else
            {
                if (playerData.JobType == (int)E_ProfessionType.MengFa)
                    model.transform.localScale = new Vector3(1.06f, 1.06f, 1.06f);
            }
        }

        // The spin handle and the animation setting also use model.
        SpinWithMouse spinComponent = _accessor.ModelRoot.GetComponent<SpinWithMouse>();
        if (null != spinComponent)
        {
            // Dragging on ModelRoot then turns this model.
            spinComponent.target = model.transform;
        }
        Animation anim = model.GetComponent<Animation>();
        if (anim != null)
        {
            // The model's default clip will not start by itself.
            anim.playAutomatically = false;
        }
    }

    void ConfirmOnClick()
    {
        // Closing goes through the global handler rather than hiding the window here.
        GUIGlobalEventHandler.Instance().SetWingPreviewClose();
    }
}
