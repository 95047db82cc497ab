using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes a companion object follow its master actor's head transform, switching between a move mode
/// that chases it and an idle mode that bobs in place. A static map from master to companion holds
/// one companion per master: Start immediately destroys an earlier one, OnDestroy removes the
/// entry, and FindByMaster looks it up. When the followed transform is gone, the companion destroys
/// itself.
/// </summary>
public class Guardian : MonoBehaviour
{
	/// <summary> 
	/// 保存一个全局的 主角 宠物 映射字典
	/// 方便回收  和 主角之间距离快速查询使用
	/// </summary>
	private static Dictionary< Actor, Guardian > m_dictGuardians 
	= new Dictionary<Actor, Guardian>();
	
    protected Transform m_FollowTarget;
    protected Transform m_Transform;
    protected Vector3 m_IdlePos;
    protected bool m_bInMove;

    protected float m_fIdleElapsed;

    public Actor Master
    {
        get;
        set;
    }

    public GuardianConfig Config
    {
        get;
        set;
    }

	void Start () 
	{
	    m_FollowTarget = Master.HeadTransform;
        m_Transform = transform;
        m_IdlePos = m_Transform.position;
		
		//清理之前清理
		if(m_dictGuardians.ContainsKey( Master))
		{			
			DestroyImmediate(m_dictGuardians[Master].gameObject);
			m_dictGuardians.Remove(Master);
		}
		
		m_dictGuardians[Master] = this;
	}
	
	//回收时移除 防止影响查询
	void OnDestroy()
	{
		if(m_dictGuardians.ContainsKey( Master))
		{
			m_dictGuardians.Remove(Master);
		}	
	}
	
	///////////方便在actor内部查询对应的宠物使用
	public static Guardian FindByMaster(Actor actor  )
	{
		Guardian result = null;
		
		m_dictGuardians.TryGetValue(actor, out result);
		
		return result;
	}

    void Update()
    {
        if (m_FollowTarget == null)
        {
            Destroy(gameObject);
            return;
        }

        if (m_bInMove)
        {
            _UpdateMove();
        }
        else
        {
            _UpdateIdle();
        }
    }

    private void _UpdateMove()
    {
        Vector3 vDelta = m_FollowTarget.position - m_Transform.position;
        float fDelta = vDelta.magnitude;

        // Arriving within 1.1 units switches to idle and records the current height as the bobbing
        // base. Being more than 8 units away teleports the companion to the target.
        if (fDelta < 1.1f)
        {
            m_bInMove = false;
            m_IdlePos = m_Transform.position;
            m_fIdleElapsed = 0f;
        }
        else if (fDelta > 8.0f)
        {
            m_Transform.position = m_FollowTarget.position;
        }
        else
        {
            vDelta /= fDelta;

            float fSpeed = Master.ActorData.Speed ;
            if (fDelta < 3.0f)
            {
                // Inside 3 units the speed ramps down: at 2 units it is half the master's speed,
                // and at 1.1 units it is 5 percent.
                fSpeed = fSpeed * (fDelta - 1.0f) / 2.0f;
            }

            Quaternion targetRotation = Quaternion.LookRotation(vDelta);
            // Turns at most 360 degrees per second toward the direction of travel.
            m_Transform.rotation = Quaternion.RotateTowards(m_Transform.rotation, targetRotation, 360.0f * Time.deltaTime);

            vDelta *= fSpeed * Time.deltaTime;
            m_Transform.position += vDelta;
        }
    }

    private void _UpdateIdle()
    {
        m_fIdleElapsed += Time.deltaTime;

        float fDelta = ActorHelper.SimpleVec3Distance(m_Transform.position, m_FollowTarget.position);
        // Moving starts only beyond 2.5 units while stopping needs less than 1.1, so small
        // movements of the master don't toggle the mode.
        if (fDelta > 2.5f)
        {
            m_bInMove = true;
        }
        else
        {
            Vector3 vPos = m_Transform.position;
            
            // Bobs 0.25 units above and below the height stored on arrival, with one cycle about
            // every 3.14 seconds.
            vPos.y = m_IdlePos.y + Mathf.Sin( m_fIdleElapsed * 2.0f ) * 0.25f;
            
            m_Transform.position = vPos;
        }
    }
}
