/*
 * Animates a chain-and-wheel set by tweening the upper and lower chain pieces between fixed
 * positions while spinning three wheels. Each Play reverses direction from the previous one. The
 * wheels stop when the lower chain tween finishes.
 */
using UnityEngine;

public class ChainWheelAnim : MonoBehaviour {

    public Transform chain_up;
    public Transform chain_down;
    public Transform wheel_big;
    public Transform wheel_small_left;
    public Transform wheel_small_right;

    public float chain_dur = 1f;
    public float wheel_big_speed = 150f;

    /// <summary>
    /// Target positions, one pair per direction; Play alternates between them.
    /// </summary>
    Vector3 chain_big_left_up = new Vector3(-85f, -72f, 0f);
    Vector3 chain_big_right_up = new Vector3(70f, 52f, 0f);
    Vector3 chain_big_left_down = new Vector3(-3f, -112f, 0f);
    Vector3 chain_big_right_down = new Vector3(88f, -40f - 0f);

    /// <summary>
    /// Direction of the next Play; flipped at the end of each call.
    /// </summary>
    bool foward = true;

    private RotateSelf wheel_big_rs;
    private RotateSelf wheel_small_left_rs;
    private RotateSelf wheel_small_right_rs;
    
    /// <summary>
    /// The RotateSelf component is fetched once from the wheel object, then cached.
    /// </summary>
    private RotateSelf Wheel_Big_RS
    {
        get
        {
            if (wheel_big_rs == null)
            {
                wheel_big_rs = RotateSelf.Get(wheel_big.gameObject);
            }

            return wheel_big_rs;
        }
        

    }

    private RotateSelf Wheel_Small_Left_RS
    {
        get
        {
            if (wheel_small_left_rs == null)
            {
                wheel_small_left_rs = RotateSelf.Get(wheel_small_left.gameObject);                
            }

            return wheel_small_left_rs;
        }
        

    }

    private RotateSelf Wheel_Small_Right_RS
    {
        get
        {
            if (wheel_small_right_rs == null)
            {
                wheel_small_right_rs = RotateSelf.Get(wheel_small_right.gameObject);
            }

            return wheel_small_right_rs;
        }
        

    }

    void SetWheelSpeed(float bigSpeed, float smallSpeed)
    {
        Wheel_Big_RS.m_rotationSpeed = bigSpeed;
        Wheel_Small_Left_RS.m_rotationSpeed = smallSpeed;
        Wheel_Small_Right_RS.m_rotationSpeed = smallSpeed;
    }

    /// <summary>
    /// The small wheels spin the opposite way at twice the big wheel's speed: with 150, big is 150
    /// and small -300, reversed on the next call.
    /// </summary>
    [ContextMenu("Play")]
	public void Play () 
    {
        float w_speed = 0f, _s_wspeed = 0f;

        if (foward)
        {
            w_speed = wheel_big_speed;
            _s_wspeed = -wheel_big_speed * 2;
        }
        else
        {
            w_speed = -wheel_big_speed;
            _s_wspeed = wheel_big_speed * 2;
        }

        SetWheelSpeed(w_speed, _s_wspeed);

        TweenPosition.Begin(chain_up.gameObject, chain_dur, foward ? chain_big_right_up : chain_big_left_up);
        TweenPosition tp_down = TweenPosition.Begin(chain_down.gameObject, chain_dur, foward ? chain_big_left_down : chain_big_right_down);
        // Registered as one-shot, so repeated plays do not stack stop handlers on the tween.
        EventDelegate.Add(tp_down.onFinished, PlayingToEnd, true);

        foward = !foward;
	}

    /// <summary>
    /// Stops all three wheels once the lower chain has arrived.
    /// </summary>
    void PlayingToEnd()
    {
        SetWheelSpeed(0f, 0f);
    }
}
