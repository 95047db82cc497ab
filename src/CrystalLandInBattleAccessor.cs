using System;
using UnityEngine;

/// <summary>
/// Widgets of the CrystalLandInBattle screen's prefab, as its screen logic reads them.
/// </summary>
public class CrystalLandInBattleAccessor : UIAccessorBase
{
    public Transform ModeRoot;
    public UIPopupList linesList;
    public UILabel currentModeLabel;
    public UISprite currentModeSprite;
    public UILabel PeaceDesLabel;
    public UILabel TeamDesLabel;
    public UILabel KillDesLabel;
    public Action<string> lineCallback;
    public EventDelegate LineClick;
    public UILabel timesLabel;
    public GameObject FollowRoot;
    public GameObject FollowTemplate;
    public UILabel RedScore;
    public UILabel BlueScore;
    public UILabel TimeCount;
    public UILabel KillCount;

    /// <summary>
    /// The panel's buttons send their "NameOnClick" messages to the battle screen.
    /// </summary>
    public void RegistEvent(GameObject receiver)
    {
        GUIHelper.RegistUIEvents(receiver, gameObject);
    }
}
