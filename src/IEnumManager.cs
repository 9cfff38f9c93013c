using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 房间动画协程: the magic stones flying between the broadcaster and the player after a win or a
/// loss, and the head pictures of the point ranking.
/// </summary>
public class IEnumManager : MonoBehaviour
{
    public static IEnumManager Instance;

    private Coroutine gemRoutine;

    void Awake()
    {
        Instance = this;
    }

    public void InitGemstone()
    {
        if (gemRoutine != null)
        {
            StopCoroutine(gemRoutine);
            gemRoutine = null;
        }
        RoomManager.Instance().roomUI.gemstone.SetActive(false);
        RoomManager.Instance().roomUI.alteration.gameObject.SetActive(false);
    }

    /// <summary>
    /// The stones fly to who won them, showing the amount.
    /// </summary>
    public void StartGemIEnum(WHO who, double number)
    {
        gemRoutine = StartCoroutine(GemIEnum(who, number));
    }

    IEnumerator GemIEnum(WHO who, double number)
    {
        RoomUI roomUI = RoomManager.Instance().roomUI;
        Transform from = who == WHO.PLAYER ? roomUI.fly_BPoint : roomUI.fly_PPoint;
        Transform to = who == WHO.PLAYER ? roomUI.fly_PPoint : roomUI.fly_BPoint;
        roomUI.gemstone.transform.position = from.position;
        roomUI.gemstone.SetActive(true);
        roomUI.alteration.gameObject.SetActive(true);
        roomUI.alteration.ShowNumber(((long)Math.Abs(number)).ToString());
        iTween.MoveTo(roomUI.gemstone, iTween.Hash("position", to.position, "easetype", iTween.EaseType.easeInOutSine, "time", 1f));
        yield return new WaitForSeconds(1.5f);
        roomUI.gemstone.SetActive(false);
        roomUI.alteration.gameObject.SetActive(false);
    }

    /// <summary>
    /// 同步nameplate头像: loads the pictures of the ranking rows whose player changed.
    /// </summary>
    public void SyncPointPlayerHead()
    {
        Toy105PointRank[] rows = RoomManager.Instance().toy105UI.pointRank;
        for (int i = 0; i < rows.Length; i++)
        {
            if (rows[i].loadHeadimg)
            {
                rows[i].loadHeadimg = false;
                StartCoroutine(Tool.LoadLocalImage(rows[i].HeadImgUrl, rows[i].head));
            }
        }
    }
}
