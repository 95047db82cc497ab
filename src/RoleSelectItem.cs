/*
 * Shows one entry of a role selection list, either an existing role with its name, level and job
 * watermark or a create-new slot, and changes its look when selected.
 */
using UnityEngine;

public class RoleSelectItem : MonoBehaviour
{
    public ulong Guid;
    public enum EType
    {
        Role,
        Create,
    }

    private EType _type;
    public UISprite backGroundSprite;
    public UISprite waterMarkSprite;
    public UILabel roleNamelLabel;
    public UILabel roleLevelLabel;
    public UILabel createNameLabel;
    public UISprite createTagSprite;
    private bool _select;
    private E_JOB_TYPE _jobType = E_JOB_TYPE.NOTLIMIT;
    public E_JOB_TYPE JobTpye
    {
        get
        {
            return _jobType;
        }
    }

    public void SetType(EType type)
    {
        _type = type;
        // Role mode shows the watermark, name and level, while Create mode shows only the create
        // label and tag.
        bool roleMode = type == EType.Role;
        waterMarkSprite.enabled = roleMode;
        roleNamelLabel.enabled = roleMode;
        roleLevelLabel.enabled = roleMode;
        createNameLabel.enabled = !roleMode;
        createTagSprite.enabled = !roleMode;
    }

    public void SetData(ulong guid, string name, string level, E_JOB_TYPE jobType)
    {
        Guid = guid;
        roleNamelLabel.text = name;
        roleLevelLabel.text = level;
        _jobType = jobType;
        // A job outside these four keeps the previous watermark sprite.
        switch (jobType)
        {
            case E_JOB_TYPE.WARRIOR:
                waterMarkSprite.spriteName = "zhanshidd";
                break;
            case E_JOB_TYPE.ARCHER:
                waterMarkSprite.spriteName = "gongshoudd";
                break;
            case E_JOB_TYPE.MAGICIAN:
                waterMarkSprite.spriteName = "fashidd";
                break;
            case E_JOB_TYPE.CIKE:
                waterMarkSprite.spriteName = "cike";
                break;
        }

    }

    public bool Select
    {
        get
        {
            return _select;
        }
        set
        {
            if (_select)
            {
                waterMarkSprite.color = Color.white;
            }
            else
            {
                waterMarkSprite.color = new Color(203.0f/255.0f, 111.0f/255.0f, 0, 1);
            }
            _select = value;

            // Selection swaps the background sprite and scales the item to 1.2 times; deselecting
            // returns it to scale 1.
            backGroundSprite.spriteName = _select ? "dlxuanzhong" : "dlweixuanzhong";
            transform.localScale = _select ? 1.2f * Vector3.one : Vector3.one;
        }
    }
}
