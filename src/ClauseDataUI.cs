/*
 * Shows two agreement texts, each with a toggle, and enables the OK button only while both toggles
 * are on. Start loads the texts from Resources into the third label of each UIVisitor, and the
 * first Update sizes those labels' colliders. Pressing OK stores 1 under the Korea_Clause
 * PlayerPrefs key, calls OnOkayDelegate once, resets the toggles and hides the panel, while
 * ResetCache writes 0 under the same key.
 */
using UnityEngine;
using System;

public class ClauseDataUI : MonoBehaviour
{
    public const string Korea_Clause = "ShowAndConfirm";
    private string LeftTogglePath = "Config/leftClause";
    private const string RightTextPath = "Config/rightClause";
    public UIVisitor leftinfonode;
    public UIVisitor rightinfonode;
    public UIButton OkButton;
    public UIToggle leftToggle;
    public UIToggle RightToggle;

    bool isfrist = true;
    public Action OnOkayDelegate;
    void Start()
    {
        GUIHelper.SetButtonActive(false, OkButton);
        try
        {
            rightinfonode.labels[2].text = Resources.Load(RightTextPath).ToString();
            leftinfonode.labels[2].text = Resources.Load(LeftTogglePath).ToString();
        }
        catch (Exception ex)
        {
            Logger.LogError("ClauseUIError : error = " + ex.ToString());
            // Unity's Destroy takes effect at the end of the frame, so the listener registrations
            // below still run.
            Destroy(gameObject);
        }
        UIEventListener.Get(OkButton.gameObject).onClick += OnOkBtnClick;
        UIEventListener.Get(leftToggle.gameObject).onClick += OnToggleClick;
        UIEventListener.Get(RightToggle.gameObject).onClick += OnToggleClick;
    }

    void OnToggleClick(GameObject go)
    {
        // Checked on every toggle click, so unticking either box disables OK again.
        if (leftToggle.value && RightToggle.value)
            GUIHelper.SetButtonActive(true, OkButton);
        else
            GUIHelper.SetButtonActive(false, OkButton);
    }

    void Update()
    {
        if (isfrist)
        {
            // Runs once, after Start has set the texts: a label 200 high gets a collider of 355 by
            // 200 centred at (177.5, -100), spanning 0 to 355 across and 0 to -200 down from the
            // label's origin.
            rightinfonode.labels[2].gameObject.GetComponent<BoxCollider>().size = new Vector3(355, rightinfonode.labels[2].height, 0);
            rightinfonode.labels[2].gameObject.GetComponent<BoxCollider>().center = new Vector3(177.5f, -rightinfonode.labels[2].height / 2, 0);
            leftinfonode.labels[2].gameObject.GetComponent<BoxCollider>().size = new Vector3(355, leftinfonode.labels[2].height, 0);
            leftinfonode.labels[2].gameObject.GetComponent<BoxCollider>().center = new Vector3(177.5f, -leftinfonode.labels[2].height / 2, 0);
            isfrist = false;
        }
    }
    void OnOkBtnClick(GameObject go)
    {
        PlayerPrefs.SetInt(Korea_Clause, 1);
        if (OnOkayDelegate != null)
        {
            OnOkayDelegate();
            // Cleared after the call so a later OK press does not run the same callback again.
            OnOkayDelegate = null;
        }
        leftToggle.value = false;
        RightToggle.value = false;
        GUIHelper.SetButtonActive(false, OkButton);
        gameObject.SetActive(false);
    }

    public static void ResetCache()
    {
        PlayerPrefs.SetInt(Korea_Clause, 0);
    }
}
