/*
 * Shows one ranked fan entry from a Guardian list: the name, the avatar, a crown and tint chosen
 * by rank, and a click that opens that user's details.
 */
using UnityEngine;
using UnityEngine.UI;
public class Fansdata : MonoBehaviour
{
#pragma warning disable 649  
    //用户ID
    public int user_id;
    //名字
    public Text _name;
    //头像
    public Image head;

    public Image mask;
    //皇冠
    public GameObject crown;
    //点击按钮
    public Button mButton;
    /// <summary>
    /// 加载粉丝数据 赋值
    /// </summary>
    /// <param name="list">粉丝列表</param>
    /// <param name="index">排名序号</param>
    public void SetData(System.Collections.Generic.List<Guardian> list, int index)
    {
        // Clearing first keeps a reused entry from stacking listeners across SetData calls.
        mButton.onClick.RemoveAllListeners();//移除所有点击事件
        user_id = list[index].id;
        _name.text = list[index].username;
        crown.SetActive(false);

        // The delegate reads the user_id field when clicked, not the value it had when added.
        mButton.onClick.AddListener(delegate
        {
            OpenInfo(user_id);
        });

        // Only index 0 shows the crown with a cyan mask; every other index gets a gray mask.
        switch (index)
        {
            case(0):
                mask.color = new Color32(39, 254, 254, 255);
                crown.SetActive(true);
                break;
            default:
                crown.SetActive(false);
                mask.color = new Color32(165, 165, 165, 255);
                break;
        }
       

        // PictureSplice requests a 128x128 avatar, and an empty URL falls back to a default
        // picture.
        HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(list[index].headimgurl, 128, 128), head);
    }
    //打开用户详情
    void OpenInfo(int id) {
        HomeManager.instance.OpenUserInfo(id);
     }
}
