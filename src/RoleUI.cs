/*
 * Runs the role screen, which has a select panel listing up to five role slots and a create panel
 * for choosing a job, a name and a preview model. InitMenuProc gets the accessor, builds the UI
 * and subscribes to global events, and DestroyMenuProc removes each of those subscriptions. Server
 * data reaches RefreshRoleInfos, which fills the slot list, and the Selected setter then syncs
 * highlight, description, preview model, centering and sound. The create side keeps the chosen job
 * in m_selectOccupation, and DisplayModle stores loaded models by id. While a rotate button is
 * held, a coroutine asks the handler to rotate the role once per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色界面
/// </summary>
public class RoleUI : UILogicBase<RoleUI>
{
    //定义逻辑所处理的UI类型
    public enum MenuType
    {
        Create,
        Selecte,
    }


    public enum DisplayType
    {
        Create,
        Selected,
        Temple,
        ForceRank,
        GoodFriends,
        TotalLogin,
        WingPreview,
        Pet,
        LocalPvpRank,
        Qualifying,
    }

    /// <summary>
    /// Caps both the number of slots built in RefreshRoleInfos and the number of roles allowed
    /// before CreateRoleUIButtonOnClick refuses to open the create panel.
    /// </summary>
    private const int ConstMaxRoleNum = 5;  // 最大角色个数    


    public RoleUIAccessor m_accessor;

    /// <summary>
    /// Keyed by the id passed to DisplayModle: for create previews this is the config id from
    /// GetCFGJobID (1–4), for selected previews the role guid. The value is the "root" wrapper
    /// transform, not the model itself.
    /// </summary>
    Dictionary<UInt64, Transform> m_displayModles = new Dictionary<ulong, Transform>();

    private MenuType m_menuType;

    /// <summary>
    /// Holds an E_JOB_TYPE value as an int; SetSelectedOccu reads the old value before overwriting
    /// it.
    /// </summary>
    private int m_selectOccupation = 0;
    /// <summary>
    /// 玩家名字
    /// </summary>
    private string m_nameInput
    {
        get { return m_accessor.m_NameInput.value; }
    }

    /// <summary>
    /// 所有的角色
    /// </summary>
    List<RoleSelectItem> _roles = new List<RoleSelectItem>();
    /// <summary>
    /// 当前选中
    /// </summary>
    private RoleSelectItem _selected;
    /// <summary>
    /// Central selection point: clicks, spring-centering and refreshes all assign here, so every
    /// visual change tied to selection happens in this setter.
    /// </summary>
    private RoleSelectItem Selected
    {
        get
        {
            return _selected;
        }
        set
        {
            // Assigning the current item again returns early, so re-centering and the job sound
            // are not repeated, e.g. when SetSpringFinish settles on the item already selected.
            if (_selected == value)
            {
                return;
            }
            //将以前的选中取消
            if (_roles.Contains(_selected))
            {
                _selected.Select = false;
                //隐藏以前人物模型
                ShowSelected3DModle(false, _selected.Guid);
            }

            _selected = value;
            //选中
            if (_selected != null)
            {
                _selected.Select = true;

                // 刷新人物信息
                RefreshExplain(_selected.JobTpye);
                //displayModle
                ShowSelected3DModle(true, _selected.Guid);

                //显示人物模型
                m_accessor.showView.SetActive(_selected.Guid != 0);
                // A Guid of 0 marks an empty slot, so the create link is shown in place of the
                // role view.
                m_accessor.linkCreateView.SetActive(_selected.Guid == 0);
                //将选择移到中间
                MakeSelectInCenter(_selected);
                // Only the four known jobs play a sound; any other job type plays nothing.
                switch (_selected.JobTpye)
                {
                    case E_JOB_TYPE.WARRIOR:
                        BattleHelper.PlaySFX("zhanshi_zs");
                        break;
                    case E_JOB_TYPE.ARCHER:
                        BattleHelper.PlaySFX("zhanshi_lr");
                        break;
                    case E_JOB_TYPE.MAGICIAN:
                        BattleHelper.PlaySFX("zhanshi_fs");
                        break;
                    case E_JOB_TYPE.CIKE:
                        BattleHelper.PlaySFX("zhanshi_cike");
                        break;
                    default:
                        break;
                }
            }
        }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuRole;
        }
    }
    protected override GUIMenuConfig.E_UINameType ConflictMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAnnouncement; }
    }

    /// <summary>
    /// m_accessor must be set before InitUI, InitUIData and InitPlatform, which all dereference it.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<RoleUIAccessor>();
            // The delegate is kept in a field so DestroyMenuProc can remove the same instance from
            // onChange.
            _eventDelegate = new EventDelegate(CallBack);
            m_accessor.m_NameInput.onChange.Add(_eventDelegate);
        }
        InitUI();
        InitUIData();
        InitPlatform();

        // Each handler added here is removed in DestroyMenuProc; keep the two lists paired when
        // adding events.
        GUIGlobalEvent.Instance().OnRefreshSelectRoles += RefreshRoleInfos;
        GUIGlobalEvent.Instance().OnHandleDeleteRole += HandleDeleteRole;
        GUIGlobalEvent.Instance().OnCreateRoleModle += DisplayModle;
        GUIGlobalEvent.Instance().OnOpenRoleMenu += OpenMenu;
        GUIGlobalEvent.Instance().OnUILoadingHideCallback += RoleUI_OnUILoadingHideCallback;
        RegisterRotatePress();

        string v = GUIHelper.ParseStringTable(1050671) +
            GameInfo.Instance().ProtoVersion +
            GUIHelper.ParseStringTable(1050672) +
            GameInfo.Instance().ServerVersion;
        m_accessor.m_version.text = v;
        m_accessor.m_deleteRoleTf.gameObject.SetActive(false);
    }
    private void RoleUI_OnUILoadingHideCallback()
    {

    }


    private EventDelegate _eventDelegate;


    /// <summary>
    /// Reverses InitMenuProc: input listener first, then the global events, then the base teardown.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        if (m_accessor != null)
        {
            if (_eventDelegate != null)
                m_accessor.m_NameInput.onChange.Remove(_eventDelegate);
        }
        GUIGlobalEvent.Instance().OnRefreshSelectRoles -= RefreshRoleInfos;
        GUIGlobalEvent.Instance().OnHandleDeleteRole -= HandleDeleteRole;
        GUIGlobalEvent.Instance().OnCreateRoleModle -= DisplayModle;
        GUIGlobalEvent.Instance().OnOpenRoleMenu -= OpenMenu;
        GUIGlobalEvent.Instance().OnUILoadingHideCallback -= RoleUI_OnUILoadingHideCallback;
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Lays out the create-job entries, hides the create panel, and shows the cike button only when
    /// its world parameter equals 1; if that config is missing the button keeps its prefab state.
    /// </summary>
    private void InitUI()
    {
        InitCreateJob_Pos();

        GUIHelper.ShowActive(m_accessor.m_createRoleUI, false);

        WorldParConfig _config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.CIKE_CREATEBTN_OPEN);
        if (_config != null)
        {
            m_accessor.m_cikeBtn.SetActive(_config.parValue == 1);
        }
    }

    /// <summary>
    /// Clearing the list and dictionary drops only the references; instantiated slot objects and
    /// model roots are not destroyed here.
    /// </summary>
    private void InitUIData()
    {
        m_selectOccupation = 0;

        _roles.Clear();
        m_displayModles.Clear();
    }

    private void InitPlatform()
    {
        GUIHelper.ShowActive(m_accessor.m_editors, false);
    }

    /// <summary>
    /// Create goes through CreateRoleUIButtonOnClick, which can refuse when the role list is full;
    /// any other type returns to selection. The back button shows only for Selecte.
    /// </summary>
    void OpenMenu(MenuType type)
    {
        if (type == MenuType.Create)
            CreateRoleUIButtonOnClick();
        else
            BackButtonOnClick();
        m_accessor.backButton.SetActive(type == MenuType.Selecte);
    }
    #region interface
    /// <summary>
    /// 刷新角色信息
    /// </summary>
    private void RefreshRoleInfos(ulong[] _rolesID, string[] _rolesName, int[] jobs, int[] levels, ulong lastSelectId)
    {
        // Walks five slot indices. Example with an empty list and two ids: i=0,1 instantiate role
        // items, i=2..4 add empty Create items while Count < 5, giving five. A later refresh with
        // three ids finds the first two, writes the third into the first Guid-0 slot, and adds
        // nothing more because Count is already 5.
        for (int i = 0; i < ConstMaxRoleNum; ++i)
        {
            if (_rolesID != null && i < _rolesID.Length)
            {
                // The name, level and job arrays are indexed in step with _rolesID. A role already
                // present by guid is left as it is, without updating its name or level.
                var target = _roles.Find(x => x.Guid == _rolesID[i]);
                if (target == null)
                {
                    // An empty slot is reused before a new item is instantiated, keeping the slot
                    // total at the cap.
                    var empty = _roles.Find(x => x.Guid == 0);
                    if (empty != null)
                    {
                        empty.SetType(RoleSelectItem.EType.Role);
                        empty.SetData(_rolesID[i], _rolesName[i], "Lv" + levels[i].ToString(), (E_JOB_TYPE)jobs[i]);
                    }
                    else
                    {
                        CreatRole(i, _rolesID[i], _rolesName[i], jobs[i], levels[i]);
                    }
                }
            }
            else if (_roles.Count < ConstMaxRoleNum)
            {
                CreatRole(i);
            }
        }

        var comp = m_accessor.RoleSelectItemParent.GetComponent<UICenterOnChild>();
        if (comp != null)
        {
            // When the center-on-child spring finishes, SetSpringFinish selects whichever item
            // ended nearest the centre.
            comp.onFinished += SetSpringFinish;
        }
        Selected = GetDefaultSelect(lastSelectId);

    }

    /// <summary>
    /// Order of preference: the item matching defaultId (if nonzero), then the first item with a
    /// real guid, then the first empty slot, else null.
    /// </summary>
    RoleSelectItem GetDefaultSelect(UInt64 defaultId)
    {
        if (_roles == null)
        {
            return null;
        }
        if (defaultId != 0)
        {
            var target = _roles.Find(x => x.Guid == defaultId);
            if (target != null)
            {
                return target;
            }
        }
        foreach (var role in _roles)
        {
            if (role.Guid != 0)
            {
                return role;
            }
        }
        var target1 = _roles.Find(x => x.Guid == 0);
        return target1;
    }


    /// <summary>
    /// Time of the last handled SetSpringFinish call; 0 means it has not run yet.
    /// </summary>
    float timer = 0f;

    private void SetSpringFinish()
    {
        // Calls within 0.1 s of the last handled one are dropped; e.g. calls at 5.00 s and 5.05 s
        // handle only the first, while a call at 5.20 s is handled and resets the timer.
        if (timer == 0) { timer = Time.realtimeSinceStartup; }
        else if (Time.realtimeSinceStartup - timer < 0.1) { return; }
        timer = Time.realtimeSinceStartup;

        if (m_accessor.RoltRootPanel == null)
        {
            return;
        }
        if (_roles == null)
        {
            return;
        }
        var corners = m_accessor.RoltRootPanel.worldCorners;
        // Corners 0 and 2 are opposite corners of the panel, so their midpoint is its centre.
        var centerP = (corners[2] + corners[0]) * 0.5f;
        RoleSelectItem nearItem = null;
        foreach (var item in _roles)
        {
            if (nearItem == null)
            {
                nearItem = item;
            }
            else
            {
                // Only the vertical distance is compared, matching a vertical list; on a tie the
                // earlier item is kept.
                float d1 = Mathf.Abs(item.transform.position.y - centerP.y);
                float d2 = Mathf.Abs(nearItem.transform.position.y - centerP.y);
                if (d1 < d2)
                {
                    nearItem = item;
                }
            }
        }
        //show item
        Selected = nearItem;
    }

    /// <summary>
    /// Centering depends on the item carrying a UICenterOnClick component; without it nothing
    /// moves.
    /// </summary>
    void MakeSelectInCenter(RoleSelectItem item)
    {
        if (item == null)
        {
            return;
        }

        UICenterOnClick ctr = item.GetComponent<UICenterOnClick>();
        if (ctr != null)
        {
            ctr.OnClickExternal();
        }
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="index"></param>
    /// <param name="roleID"></param>
    /// <param name="name"></param>
    /// <param name="job"></param>
    /// <param name="level"></param>
    private void CreatRole(int index, UInt64 roleID, string name, int job, int level)
    {
        // Clones the template item under the list parent and resets its local transform so the
        // parent's layout places it; the object name is the slot index.
        GameObject _item = GameObject.Instantiate(m_accessor.RoleSelectItem.gameObject) as GameObject;
        if (_item != null)
        {
            _item.transform.parent = m_accessor.RoleSelectItemParent.transform;
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localRotation = Quaternion.identity;
            _item.transform.localScale = Vector3.one;
            _item.transform.name = index.ToString();
        }
        RoleSelectItem _control = _item.GetComponent<RoleSelectItem>();
        if (_control != null)
        {
            _control.SetType(RoleSelectItem.EType.Role);
            _control.SetData(roleID, name, "Lv" + level.ToString(), (E_JOB_TYPE)job);
            GUIHelper.RegistButtonEvent(_item.gameObject, SelectRoleEvent, false);
            // The Contains check keeps one list entry per component.
            if (!_roles.Contains(_control))
            {
                _roles.Add(_control);
            }
        }
    }

    /// <summary>
    /// Builds an empty slot: it is set to Create type and given no role data, so it counts as empty
    /// wherever the code checks for Guid 0.
    /// </summary>
    private void CreatRole(int index)
    {
        GameObject _item = GameObject.Instantiate(m_accessor.RoleSelectItem.gameObject) as GameObject;
        if (_item != null)
        {
            _item.transform.parent = m_accessor.RoleSelectItemParent.transform;
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localRotation = Quaternion.identity;
            _item.transform.localScale = Vector3.one;
            _item.transform.name = index.ToString();
        }
        RoleSelectItem _control = _item.GetComponent<RoleSelectItem>();
        if (_control != null)
        {
            _control.SetType(RoleSelectItem.EType.Create);
            GUIHelper.RegistButtonEvent(_item.gameObject, SelectRoleEvent, false);
            
            if (!_roles.Contains(_control))
            {
                _roles.Add(_control);
            }
        }
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="sender"></param>
    private void CreateBridge(GameObject sender)
    {
        RoleSelectItem _item = sender.GetComponent<RoleSelectItem>();
        if (_item != null)
        {
            Selected = _item;
        }
    }
    /// <summary>
    /// 处理删除角色
    /// </summary>
    /// <param name="_roleID"></param>
    private bool HandleDeleteRole(UInt64 _roleID)
    {
        // Turns the deleted role's slot back into an empty create slot in place, so slot count and
        // order are kept. The views are refreshed from the current selection, and the return value
        // tells whether the id was found.
        if (_roles == null)
            return false;
        for (int i = 0; i < _roles.Count; ++i)
        {
            if (_roles[i].Guid == _roleID)
            {
                _roles[i].Guid = 0;
                _roles[i].SetType(RoleSelectItem.EType.Create);
                m_accessor.showView.SetActive(_selected.Guid != 0);
                m_accessor.linkCreateView.SetActive(_selected.Guid == 0);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 显示选中的model
    /// </summary>
    /// <param name="show"></param>
    /// <param name="roleID"></param>
    private void ShowSelected3DModle(bool show, UInt64 roleID)
    {
        // Only the show branch acts; a false argument does nothing here.
        if (show)
        {
            GUIGlobalEventHandler.Instance().DisplayRole(roleID, DisplayType.Selected);
        }
    }
    /// <summary>
    /// Order matters: the old sprite and old model are switched off while m_selectOccupation still
    /// holds the old job, then the field changes and the new ones are switched on. GetOccuSprite
    /// returns null for jobs other than the four, and its result is used directly.
    /// </summary>
    private void SetSelectedOccu(int _selectOccu)
    {
        UISprite _name_init = GetOccuSprite(m_selectOccupation);
        _name_init.enabled = false;

        SetCreateUIModleActive(false);

        m_selectOccupation = _selectOccu;

        _name_init = GetOccuSprite(m_selectOccupation);
        _name_init.enabled = true;

        SetCreateUIModleActive(true);
        ChangeSelectColor(_selectOccu);
    }

    private void SetCreateUIModleActive(bool active)
    {
        // Models are looked up by config id, not enum value; e.g. MAGICIAN maps to 3. If that
        // model is already loaded it is toggled at once, and showing also asks the handler to
        // display it.
        int modelId = GetCFGJobID((E_JOB_TYPE)m_selectOccupation);
        if (m_displayModles.ContainsKey((ulong)modelId))
            GUIHelper.ShowActive(m_displayModles[(ulong)modelId], active);
        if (active)
        {
            GUIGlobalEventHandler.Instance().DisplayRole((ulong)modelId, DisplayType.Create);
        }        
    }

    /// <summary>
    /// Maps the four jobs to ids 1–4; any other type gives 0.
    /// </summary>
    private int GetCFGJobID(E_JOB_TYPE type)
    {
        switch (type)
        {
            case E_JOB_TYPE.WARRIOR:
                return 1;
            case E_JOB_TYPE.ARCHER:
                return 2;
            case E_JOB_TYPE.MAGICIAN:
                return 3;
            case E_JOB_TYPE.CIKE:
                return 4;
            default:
                return 0;
        }
    }

    private UISprite GetOccuSprite(int job)
    {
        E_JOB_TYPE Job = (E_JOB_TYPE)job;
        switch (Job)
        {
            case E_JOB_TYPE.ARCHER:
                return m_accessor.m_archerSprite;
            case E_JOB_TYPE.MAGICIAN:
                return m_accessor.m_magicianSprite;
            case E_JOB_TYPE.WARRIOR:
                return m_accessor.m_warriorSprite;
            case E_JOB_TYPE.CIKE:
                return m_accessor.m_cikeSprite;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// The chosen job's icon turns orange (203, 111, 0) and its parent scales to 1.2; all other
    /// icons go back to white and scale 1.
    /// </summary>
    private void ChangeSelectColor(int job)
    {
        E_JOB_TYPE Job = (E_JOB_TYPE)job;
        Color orangeColor = new Color(203 / 255f, 111 / 255f, 0 / 255f, 255 / 255f);
        Color defaultColor = Color.white;
        m_accessor.m_archerIconSprite.color = (Job == E_JOB_TYPE.ARCHER)? orangeColor : defaultColor;
        m_accessor.m_warriorIconSprite.color = (Job == E_JOB_TYPE.WARRIOR) ? orangeColor : defaultColor;
        m_accessor.m_magicianIconSprite.color = (Job == E_JOB_TYPE.MAGICIAN) ? orangeColor : defaultColor;
        m_accessor.m_cikeIconSprite.color = (Job == E_JOB_TYPE.CIKE) ? orangeColor : defaultColor;

        m_accessor.m_archerIconSprite.transform.parent.localScale = (Job == E_JOB_TYPE.ARCHER) ? Vector3.one * 1.2f : Vector3.one;
        m_accessor.m_warriorIconSprite.transform.parent.localScale = (Job == E_JOB_TYPE.WARRIOR) ? Vector3.one * 1.2f : Vector3.one;
        m_accessor.m_magicianIconSprite.transform.parent.localScale = (Job == E_JOB_TYPE.MAGICIAN) ? Vector3.one * 1.2f : Vector3.one;
        m_accessor.m_cikeIconSprite.transform.parent.localScale = (Job == E_JOB_TYPE.CIKE) ? Vector3.one * 1.2f : Vector3.one;
    }

    /// <summary>
    /// 显示角色的3d模型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="roleID"></param>
    private void DisplayModle(DisplayType type, UInt64 roleID, GameObject go)
    {
        // A null object is ignored. Otherwise the model is wrapped in a new "root" on layer 8
        // under the create or selected root, turned 180° on Y and scaled by 100. A later model
        // with the same id replaces the dictionary entry.
        if (go != null)
        {
            GameObject _rootGo = new GameObject("root");
            Transform _rootTf = _rootGo.transform;
            _rootGo.layer = 8;
            _rootTf.parent = (type == DisplayType.Create) ? m_accessor.m_modleRoot : m_accessor.m_selectedModleRoot;
            _rootTf.localPosition = Vector3.zero;
            _rootTf.localScale = Vector3.one;
            _rootTf.localRotation = Quaternion.identity;

            Transform _go = go.transform;
            _go.parent = _rootTf;
            _go.localPosition = Vector3.zero;
            _go.localEulerAngles = new Vector3(0, 180, 0);
            _go.localScale = new Vector3(100, 100, 100);
            m_displayModles[roleID] = _rootTf;
        }
    }


    /// <summary>
    /// Returns the first item with a nonzero guid, or null when there is none; later matches are
    /// skipped by the null check.
    /// </summary>
    private RoleSelectItem GetFirstRole()
    {
        if (_roles != null)
        {
            RoleSelectItem m_Target = null;
            foreach (var role in _roles)
            {
                if (m_Target == null&& role.Guid != 0)
                    m_Target = role;
            }
            return m_Target;
        }
        return null;
    }
    #endregion

    #region ui event
    /// <summary>
    /// 创建
    /// </summary>
    private void CreateRoleButtonOnClick()
    {        
        // An empty name shows a warning and stops. Filter returning true means the name is
        // accepted, as in CallBack, and only then is the create request sent with the chosen job.
        string _playerName = m_accessor.m_NameInput.value;

        if (_playerName == string.Empty)
        {
            m_accessor.m_warnLabel.text = GUIHelper.ParseStringTable(1050371);
            return;
        }
        else
        {
            bool _hasForbidenWords = ForbidenWordsConfigManager.Instance().Filter(_playerName);

            if (_hasForbidenWords)
            {
                GUIGlobalEventHandler.Instance().CreateRole(m_nameInput, m_selectOccupation);
            }
        }
    }

    /// <summary>
    /// Switches back to the select panel and tells the handler the select menu was entered.
    /// </summary>
    private void BackButtonOnClick()
    {
        m_menuType = MenuType.Selecte;

        GUIHelper.ShowActive(m_accessor.m_createRoleUI, false);
        GUIHelper.ShowActive(m_accessor.m_RoleSelectUI, true);
        GUIGlobalEventHandler.Instance().EnterSeleteRoleMenu();
    }

    /// <summary>
    /// NOTLIMIT hides the description block. Any other job outside the four gets an empty sprite
    /// name and empty texts.
    /// </summary>
    private void RefreshExplain(E_JOB_TYPE job)
    {
        if (job == E_JOB_TYPE.NOTLIMIT)
        {
            m_accessor.JobDesRoot.SetActive(false);
            return;
        }
        else
        {
            m_accessor.JobDesRoot.SetActive(true);
        }
        string _icon = string.Empty;
        switch (job)
        {
            case E_JOB_TYPE.WARRIOR:
                _icon = "战士";
                break;
            case E_JOB_TYPE.ARCHER:
                _icon = "弓手";
                break;
            case E_JOB_TYPE.MAGICIAN:
                _icon = "法师图标";
                break;
            case E_JOB_TYPE.CIKE:
                _icon = "刺客不带底";
                break;
            default:
                break;
        }
        m_accessor.m_explain_Icon.spriteName = _icon;
        m_accessor.m_explain_Icon.MakePixelPerfect();

        m_accessor.m_explain_job.text = GetOccuStr(job);
        m_accessor.m_explain_content.text = GetOccuContent(job);
    }

    private string GetOccuStr(E_JOB_TYPE _occu)
    {
        switch (_occu)
        {
            case E_JOB_TYPE.ARCHER:
                return GUIHelper.ParseStringTable(1050053);
            case E_JOB_TYPE.MAGICIAN:
                return GUIHelper.ParseStringTable(1050055);
            case E_JOB_TYPE.WARRIOR:
                return GUIHelper.ParseStringTable(1050054);
            case E_JOB_TYPE.CIKE:
                return GUIHelper.ParseStringTable(1050673);
            default:
                break;
        }
        return string.Empty;
    }

    private string GetOccuContent(E_JOB_TYPE _occu)
    {
        switch (_occu)
        {
            case E_JOB_TYPE.ARCHER:
                return GUIHelper.ParseStringTable(1050674);
            case E_JOB_TYPE.MAGICIAN:
                return GUIHelper.ParseStringTable(1050675);
            case E_JOB_TYPE.WARRIOR:
                return GUIHelper.ParseStringTable(1050676);
            case E_JOB_TYPE.CIKE:
                return GUIHelper.ParseStringTable(1050677);
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Archer draws from the female name pool, warrior and magician from the male pool; any other
    /// job returns an empty string.
    /// </summary>
    private string GetRandomName(E_JOB_TYPE _occu)
    {
        string _name = string.Empty;
        switch (_occu)
        {
            case E_JOB_TYPE.ARCHER:
                _name = RoleNameConfigManager.Instance().GetFemaleNameByRandom();
                break;
            case E_JOB_TYPE.WARRIOR:
            case E_JOB_TYPE.MAGICIAN:
                _name = RoleNameConfigManager.Instance().GetMaleNameByRandom();
                break;
            default:
                break;
        }
        return _name;
    }

    /// <summary>
    /// Clicking the job already chosen does nothing, so its model is not hidden and shown again.
    /// </summary>
    private void WarriorOnClick()
    {
        if (m_selectOccupation == (int)E_JOB_TYPE.WARRIOR)
            return;
        SetSelectedOccu((int)E_JOB_TYPE.WARRIOR);
        RefreshExplain(E_JOB_TYPE.WARRIOR);
    }
    private void MagicianOnClick()
    {
        if (m_selectOccupation == (int)E_JOB_TYPE.MAGICIAN)
            return;
        SetSelectedOccu((int)E_JOB_TYPE.MAGICIAN);
        RefreshExplain(E_JOB_TYPE.MAGICIAN);
    }
    private void ArcherOnClick()
    {
        if (m_selectOccupation == (int)E_JOB_TYPE.ARCHER)
            return;
        SetSelectedOccu((int)E_JOB_TYPE.ARCHER);
        RefreshExplain(E_JOB_TYPE.ARCHER);
    }
    private void CikeOnClick()
    {
        if (m_selectOccupation == (int)E_JOB_TYPE.CIKE)
            return;
        SetSelectedOccu((int)E_JOB_TYPE.CIKE);
        RefreshExplain(E_JOB_TYPE.CIKE);
    }
    private void SelectRoleEvent(GameObject go)
    {
        RoleSelectItem _select = go.GetComponent<RoleSelectItem>();
        // Clicking the selected item again is ignored; the setter also checks this.
        if (_select != null && _select != _selected)
        {
            
            Selected = _select;
        }
    }
    /// <summary>
    /// Enters the game with the selected slot's guid, which is 0 for an empty slot.
    /// </summary>
    private void GameStartButtonOnClick()
    {
        if (_selected != null)
        {
            GUIGlobalEventHandler.Instance().EnterGame(_selected.Guid);
        }
    }
    /// <summary>
    /// 返回登录界面
    /// </summary>
    private void BackLoginButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().BackLogin();   
    }
    /// <summary>
    /// 创建角色
    /// </summary>
    private void CreateRoleOnClick()
    {
        // Selects the accessor's template item, which is not one of the entries in _roles.
        Selected = m_accessor.RoleSelectItem;
    }
    /// <summary>
    /// 新建
    /// </summary>
    private void CreateRoleUIButtonOnClick()
    {
        // The limit counts the player's role list rather than the slots; when it is full a message
        // is shown and the panel stays closed.
        if (MyPlayerInfo.Instance().BasicRoleList.Count >= (int)(ConstMaxRoleNum))
        {
            Helper.showOpMsg(1000002);
            return;
        }

        m_menuType = MenuType.Create;

        GUIHelper.ShowActive(m_accessor.m_createRoleUI, true);

        //隐藏角色信息    
        GUIHelper.ShowActive(m_accessor.m_RoleSelectUI, false);

        // The first display-position parameter also gives the default job; its unsigned value is
        // cast to int and then to the enum.
        WorldParConfig defaultJob = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROLE_CREATE_DISPLAY_FIRST_POS);
        uint jobID = defaultJob.parValue;
        SetSelectedOccu((int)jobID);
        RefreshExplain((E_JOB_TYPE)(int)jobID);

        GUIGlobalEventHandler.Instance().EnterCreateRoleMenu();
    }

    /// <summary>
    /// 删除
    /// </summary>
    private void DeleteRoleButtonOnClick()
    {
        // Only slots holding a real role send a delete request; the slot is cleared later by
        // HandleDeleteRole.
        if (_selected != null && _selected.Guid != 0)
        {
            GUIGlobalEventHandler.Instance().DeleteRole(_selected.Guid);
        }
    }

    private void ReturnLoginButtonOnClick()
    {
        GameDirector.Instance().Restart();
    }
    /// <summary>
    /// 新手进入
    /// </summary>
    private void NewPlayereButtonOnClick()
    {
        GUIGlobalEventHandler.Instance().EnterNewBieGuide(m_selectOccupation);
    }

    /// <summary>
    /// Checks the name on each input change. An empty name leaves the warning label as it was;
    /// otherwise the label is cleared when the name passes and set to a warning when it fails.
    /// </summary>
    void CallBack()
    {
        string name = m_accessor.m_NameInput.value;
        if (name == string.Empty)
        {
            return;
        }
        //判断
        bool isNameOk = ForbidenWordsConfigManager.Instance().Filter(name);
        m_accessor.m_warnLabel.text = isNameOk? string.Empty: GUIHelper.ParseStringTable(1050372);
    }

    #endregion

    #region 旋转按扭
    /// <summary>
    /// 是否向左转
    /// </summary>
    bool _direciont = false;
    /// <summary>
    /// 旋转按钮
    /// </summary>
    void RegisterRotatePress()
    {
        if (m_accessor == null
            || m_accessor.LeftRotate == null
            || m_accessor.RightRotate == null)
        {
            return;
        }

        // Plain assignment replaces any onPress handler already on these listeners.
        m_accessor.LeftRotate.onPress = LeftRotatePress;
        m_accessor.RightRotate.onPress = RightRotatePress;
    }

    void LeftRotatePress(GameObject sender, bool press)
    {
        if (press)
        {
            _direciont = true;
            // Started by name so the matching StopCoroutine(string) on release can stop it.
            StartCoroutine("RotateCoroutine");
        }
        else
        {
            StopCoroutine("RotateCoroutine");
        }
    }

    void RightRotatePress(GameObject sender, bool press)
    {
        if (press)
        {
            _direciont = false;
            StartCoroutine("RotateCoroutine");
        }
        else
        {
            StopCoroutine("RotateCoroutine");
        }
    }
    /// <summary>
    /// Sends one rotate request per frame until stopped by a button release.
    /// </summary>
    IEnumerator RotateCoroutine()
    {
        while (true)
        {
            GUIGlobalEventHandler.Instance().RotateRole(_direciont);
            yield return 1;
        }
    }

    #endregion

    /// <summary>
    /// Four world parameters give the job order. Each job's transform keeps x and z while y is set
    /// to 90, 0, -90 and -180 for positions 0 to 3.
    /// </summary>
    private void InitCreateJob_Pos()
    {
        E_JOB_TYPE[] jobList = new E_JOB_TYPE[4];
        WorldParConfig jobpos = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROLE_CREATE_DISPLAY_FIRST_POS);
        jobList[0] = (E_JOB_TYPE)jobpos.parValue;

        jobpos = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROLE_CREATE_DISPLAY_SENCOND_POS);
        jobList[1] = (E_JOB_TYPE)jobpos.parValue;

        jobpos = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROLE_CREATE_DISPLAY_THIRD_POS);
        jobList[2] = (E_JOB_TYPE)jobpos.parValue;

        jobpos = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ROLE_CREATE_DISPLAY_FOURTH_POS);
        jobList[3] = (E_JOB_TYPE)jobpos.parValue;

        for (int i=0; i<4; ++i)
        {
            Transform tf = GetCreateJobTransform(jobList[i]);
            if (tf != null)
            {
                Vector3 pos = tf.localPosition;
                pos.y = 90 - i * 90;
               
                tf.localPosition = pos;
            }
        }
    }

    private Transform GetCreateJobTransform(E_JOB_TYPE job)
    {
        switch (job)
        {
            case E_JOB_TYPE.WARRIOR:
            case E_JOB_TYPE.MAGICIAN:
            case E_JOB_TYPE.ARCHER:
            case E_JOB_TYPE.CIKE:
                // The job enum value is used directly as the array index, so m_createRoleTrans
                // needs an entry at each of the four jobs' values.
                return m_accessor.m_createRoleTrans[(int)job];
            default:
                return null;
        }
    }
}
