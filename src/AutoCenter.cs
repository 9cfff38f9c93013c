/*
 * Eases a scrollbar toward mTargetValue with SmoothDamp each frame while mNeedMove is set. When it
 * gets close, it snaps to the target, clears the flag and calls Move. Move maps the target to a
 * TypeBroadcaster and then calls HomeManager.instance.mMovePage(). Callers start a move by setting
 * mTargetValue and then mNeedMove.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoCenter : MonoBehaviour {
    public Scrollbar m_Scrollbar;
    public float mTargetValue = 0;   // 0,0.5,1
    public bool mNeedMove;              // 是否需要移动 
    const float MOVE_SPEED = 2;        // 自动移动速度
    const float SMOOTH_TIME = 0.05f;         // 自动移动时间  
    public float mMoveSpeed = 0;

    public TypeBroadcaster type;
    public ScrollRect[] scrollRects;
    public void Init()
    {
        type = TypeBroadcaster.All;
    }

    void Update()
    {
        if (mNeedMove)
        {
            // SmoothDamp only approaches the target, so within 0.01 the value is snapped and the
            // move ends.
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
            {
                Move();
                m_Scrollbar.value = mTargetValue;
                mNeedMove = false;
                return;
            }
            m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
        }
    }
    public void Move()
    {
        // The float comparisons are exact, so a target other than 0, 0.5 or 1 leaves type
        // unchanged, but mMovePage is still called.
        if (mTargetValue == 0)
        {
            type = TypeBroadcaster.Follow;
        }
        else if (mTargetValue == 0.5f)
        {
            type = TypeBroadcaster.All;
        }
        else if (mTargetValue == 1)
        {
            type = TypeBroadcaster.VR;
        }
        HomeManager.instance.mMovePage();
    }

}
