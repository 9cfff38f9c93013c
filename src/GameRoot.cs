/*
 * Creates the UI and context manager singletons on start and pops the context manager on a back
 * action: Escape on Android, W in the Windows editor, the public CallBack, or a long rightward
 * swipe. The swipe path follows one touch, storing where it began and, when it ends or is
 * cancelled, classifying the movement by its dominant axis.
 */
using UnityEngine;
using UIFrame;

public class GameRoot : MonoBehaviour
{
    Vector2 m_screenPos = new Vector2();    //屏幕接触点的位置
    /// <summary>
    /// Minimum horizontal distance, in screen pixels, a rightward swipe must exceed to trigger a
    /// pop.
    /// </summary>
    float sensitiveness = 540f;

	// Use this for initialization
	public void Start()
    {
        Singleton<UIManager>.Create();
        Singleton<ContextManager>.Create();
	}

    // Update is called once per frame
    void Update()
    {
        // The platform is checked first, so each key acts only on its own platform.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<ContextManager>.Instance.Pop();
        }
        else if(Application.platform == RuntimePlatform.WindowsEditor&&Input.GetKeyDown(KeyCode.W))
        {
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    public void CallBack()
    {
        Singleton<ContextManager>.Instance.Pop();
    }
    void MobileInput()       //手机端
    {
        if (Input.touchCount > 0)    //触摸点大于0
        {
            if (Input.touchCount == 1)     //只有一个触摸点时
            {
                if (Input.touches[0].phase == TouchPhase.Began)    //开始触摸
                {
                    Debug.Log("Began");
                    m_screenPos = Input.touches[0].position;       //存储开始触摸的位置
                }
                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)    //手指离开屏幕或短暂停止
                {
                    Debug.Log("Ended");
                    Vector2 tempPos = Input.touches[0].position;    //获取当前屏幕接触点的位置
                    gDefine.Direction direction = HandDirection(m_screenPos, tempPos);   //获取滑动的方向                       
                    Debug.Log("mDirection: " + direction.ToString());             //返回方向
                }
            }
            else if (Input.touchCount > 1)  //触摸点大于1个时
            {
                // Multi-touch is ignored and the stored start position is left unchanged.
                return;
            }
        }
    }

    /// <summary>
    /// 手机滑动方向判断计算
    /// </summary>
    gDefine.Direction HandDirection(Vector2 StartPos, Vector2 EndPos)
    {
        gDefine.Direction dir;
        // Whichever axis moved further decides the direction, and a tie falls to the vertical
        // branch. Example: start (100,500), end (700,520) gives 600 horizontally against 20
        // vertically, so Right, and 600 > 540 pops.
        if (Mathf.Abs(StartPos.x - EndPos.x) > Mathf.Abs(StartPos.y - EndPos.y))    //x轴方向比y轴上的滑动距离大
        {
            if (StartPos.x > EndPos.x)
            {
                dir = gDefine.Direction.Left;
            }
            else
            {
                dir = gDefine.Direction.Right;
                Debug.Log("滑动x轴的距离 : " + Mathf.Abs(StartPos.x - EndPos.x));
                if (Mathf.Abs(StartPos.x - EndPos.x) > sensitiveness)
                {
                    Singleton<ContextManager>.Instance.Pop();
                    return dir;
                }
                return dir;
            }
        }
        else
        {
            if (m_screenPos.y > EndPos.y)
            {
                dir = gDefine.Direction.Down;
                return dir;
            }
            else
            {
                dir = gDefine.Direction.Up;
                return dir;
            }
        }
        return dir;
    }
}
