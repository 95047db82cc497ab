/*
 * Drives the scene minimap: each frame it shifts the map sprite opposite to the player and places
 * an icon for every tracked actor. SetMinMapBG supplies the background together with the
 * meter-to-pixel scale and offset that both coordinate conversions use. AddMonsterIcon clones a
 * hidden icon template under the map for a target. LateUpdate then follows that target, and queues
 * icons whose target has been destroyed for delayed deletion.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景小地图图标控制器
/// </summary>
public class MinMapCtrl : MonoBehaviour 
{
    public Transform m_Player;

    /// <summary>
    /// Only this icon's rotation is updated. Its position stays fixed while the map moves beneath
    /// it.
    /// </summary>
    public Transform m_PlayerIcon;
    public Transform m_MonsterIcon;

    private Transform m_SelfTrans;
	public UISprite m_UISprite;

    private float m_fMeterToPixel = 2.3f;
    private Vector3 m_offset = Vector3.zero;

    /// <summary>
    /// Maps each tracked actor to its icon. Adding the same target again replaces its icon entry.
    /// </summary>
    public Dictionary<Transform, Transform> m_MonsterIcons = new Dictionary<Transform, Transform>();
	public enum E_Actor_Type
	{
		Moster = 0,	//小怪
        Boss	= 1,	//BOSS
		NPC	= 2,	//NPC
		Team = 3,   //组队
	}
    private List<Transform> m_DeletePool = new List<Transform>();

    void Awake()
    {
        m_SelfTrans = transform;
		if(m_UISprite == null)
		{
			m_UISprite = this.gameObject.GetComponent(typeof(UISprite)) as UISprite;
		}
        // The template icon is hidden. AddMonsterIcon activates each clone it makes.
        m_MonsterIcon.gameObject.SetActive(false);
    }

    public void SetMinMapBG(UIAtlas atlas, string spriteName, float meterToPixel, Vector3 offset)
    {
        this.m_UISprite.atlas = atlas;
        this.m_UISprite.spriteName = spriteName;
        // Resizes the sprite to its source pixel size before the scale and offset are stored.
        m_UISprite.MakePixelPerfect();
        m_fMeterToPixel = meterToPixel;
         m_offset = offset;
    }
    void LateUpdate()
    {
        if (m_Player != null)
        {
            Vector3 playerPos = m_Player.localPosition;
            // The map moves opposite to the player. A player at x=10, z=20, with scale 2.3 and
            // zero offset, puts the map at (-23, -46, 0).
            m_SelfTrans.localPosition = new Vector3(-playerPos.x, -playerPos.z, 0) * m_fMeterToPixel - m_offset;

            m_PlayerIcon.localRotation = _WorldRotToMapRot(m_Player.rotation);


        }
        if (m_MonsterIcons.Count > 0)
        {
            foreach (KeyValuePair<Transform, Transform> iconPair in m_MonsterIcons)
            {
                Transform monster = iconPair.Key;
                Transform icon = iconPair.Value;
                // A destroyed target compares equal to null, so its icon is queued for deletion
                // instead of being moved.
                if (monster == null)
                {
                    if (icon != null && !m_DeletePool.Contains(icon))
                        m_DeletePool.Add(icon);    //目标消失的图标，放到删除池子里
                    continue;
                }
                icon.localPosition = _WorldPosToMapPos(monster.position);
                icon.localRotation = _WorldRotToMapRot(monster.rotation);
                icon.localScale = new Vector3(1, 1, 1);

            }
        }
        if (m_DeletePool.Count > 0)
        {
            foreach (Transform icon in m_DeletePool)
            {
                // Each queued icon is destroyed one second later. The pool is then cleared for the
                // next frame.
                Destroy(icon.gameObject, 1);    //延时删除
            }
            m_DeletePool.Clear();
        }

    }

    public void AddMonsterIcon(Transform target,E_Actor_Type type)
    {
        // Icons are parented under the map, so positions from _WorldPosToMapPos move along with
        // the map shift.
        GameObject Object = Instantiate(m_MonsterIcon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        Object.SetActive(true);
        Object.transform.parent = m_SelfTrans;

        UISprite s = Object.GetComponent<UISprite>();
        s.spriteName = GetIconName(type);
        s.MakePixelPerfect();
        m_MonsterIcons[target] = Object.transform;
    }

    string GetIconName(E_Actor_Type type)
    {
        switch (type)
        {
            case E_Actor_Type.Boss:
                // NPC and any unlisted type fall through to the default "enemy" sprite.
                return "boss";
            case E_Actor_Type.Moster:
                return "enemy";
            case E_Actor_Type.Team:
                return "team";
            default:
                return "enemy";
        }
    }

    public void RemoveMonsterIcon(Transform target)
    {
        if (m_MonsterIcons.ContainsKey(target))
        {
            Transform ico = m_MonsterIcons[target];
            m_MonsterIcons.Remove(target);
            if (ico != null)
                Destroy(ico.gameObject, 1);                 //销毁小地图图标
        }
    }

    Vector3 _WorldPosToMapPos(Vector3 worldPos)
    {
        // World x and z become map x and y. For example, (10, _, 20) at scale 2.3 plus offset (5,
        // 0, 0) gives (28, 46, 0).
        Vector3 pos2 = new Vector3(worldPos.x, worldPos.z, 0) * m_fMeterToPixel + m_offset;
        return pos2;
    }

    Quaternion _WorldRotToMapRot(Quaternion worldRot)
    {
        Vector3 targetAngle = worldRot.eulerAngles;
        // World yaw becomes a spin around the screen axis, negated. A yaw of 90 gives z = -90.
        // Pitch in x is kept.
        targetAngle.z = -targetAngle.y;
        targetAngle.y = 0;

        Quaternion qua = new Quaternion();
        qua.eulerAngles = targetAngle;

        return qua;
    }
}
