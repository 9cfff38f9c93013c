/*
 * Runs the bottom navigation bar. Init wires the home, rank, shop and task buttons. Each one
 * records a ButtonState and pushes its context onto ContextManager. Init also starts the
 * quick-game button animation and a looping iTween path for the gold image. QuickGame and
 * QuickSlot share the isClick flag, so only one quick-match request is open at a time. InvokeClick
 * clears the flag on failure, and QuickMatchSuc clears it after entering the matched room.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

public class UI_Bottom : MonoBehaviour
{
    public Button home, rank, shop, task,quickGame;
    public GameObject mGoldImage;
    /// <summary>
    /// Holds the last tab the player clicked; ChangeState reads it to decide which of home and shop
    /// is shown as selected.
    /// </summary>
    ButtonState state=ButtonState.home;
    public QuickGameAni quickGameAni;
    public GameObject quickChoose;
    public Image bg;
    public UI_label label;
    /// <summary>
    /// Set while a quick-match request is pending; QuickGame and QuickSlot return at once while it
    /// is true.
    /// </summary>
    bool isClick;

    public void Init()
    {
        gameObject.SetActive(true);
        // Only home, shop and quickGame have their listeners cleared before new ones are added, so
        // calling Init again does not stack handlers on those three buttons.
        home.onClick.RemoveAllListeners();
        shop.onClick.RemoveAllListeners();

        home.onClick.AddListener(()=> {
            state = ButtonState.home;
            HomeCallBack();
        });

        rank.onClick.AddListener(() => {
            state = ButtonState.rank;
            Rank();
        });

        shop.onClick.AddListener(() => {
            state = ButtonState.shop;
            ShopCallBack();
        });

        task.onClick.AddListener(() => {
            state = ButtonState.task;
            Task();
        });

        // Looks up the QuickGameAni on the quick-game button's parent when Init runs, instead of
        // using the quickGameAni field.
        quickGame.transform.parent.GetComponent<QuickGameAni>().Action();
        quickGame.onClick.RemoveAllListeners();
        quickGame.onClick.AddListener(() => {
            QuickGame();
        });

        Animation();
    }
    public void ShowNewUser()
    {       
        // A new_user value of 1 schedules the room entry; any other value turns the teaching touch
        // hint off.
        if (DorteviaResultInfo.Instance().playerInfo.game_config.new_user==1)
        {
            StartCoroutine(EnterRoom());
        }
        else
        {
            quickGameAni.SetTeachTouch(false);
        }
    }
    IEnumerator EnterRoom()
    {
        // Enters the room one second after ShowNewUser, not at once.
        yield return new WaitForSeconds(1f);
        HttpControl.instance.EnterBroadcasterRoomWithNewPlayer();
    }

    /// <summary>
    /// Home and shop are drawn as selected only in their own states; rank and task leave both
    /// buttons in the normal look. Only the home state also calls label.OnClick.
    /// </summary>
    void ChangeState()
    {
        switch (state)
        {
            case ButtonState.home:
                Change(true, home.transform);
                Change(false, shop.transform);
                label.OnClick();
                break;
            case ButtonState.rank:
                Change(false, home.transform);
                Change(false, shop.transform);
                break;
            case ButtonState.shop:
                Change(false, home.transform);
                Change(true, shop.transform);
                break;
            case ButtonState.task:
                Change(false, home.transform);
                Change(false, shop.transform);
                break;
        }
    }

    /// <summary>
    /// Child 0 must hold a Text and child 1 an Image. The selected look uses colour (122, 77, 255)
    /// and makes the button non-interactable, so the current tab cannot be clicked again. The
    /// normal look uses grey (152, 152, 152) and makes it clickable.
    /// </summary>
    void Change(bool isOpen,Transform tran)
    {
        if (isOpen)
        {
            tran.GetChild(0).GetComponent<Text>().color = new Color32(122, 77, 255, 255);
            tran.GetChild(1).GetComponent<Image>().color = new Color32(122, 77, 255, 255);
            tran.GetComponent<Button>().interactable = false;
        }
        else
        {
            tran.GetChild(0).GetComponent<Text>().color = new Color32(152, 152, 152, 255);
            tran.GetChild(1).GetComponent<Image>().color = new Color32(152, 152, 152, 255);
            tran.GetComponent<Button>().interactable = true;
        }           
    }

    public void HomeCallBack()
    {
        ContextManager.Instance.Push(new GoldGameEnterContext());
    }
    public void Rank()
    {
        ContextManager.Instance.Push(new RankListContext()); // 排行榜
    }
    public void ShopCallBack()
    {
        ContextManager.Instance.Push(new ShopContext()); // 点击进入商城
    }
    public void Task()
    {
        ContextManager.Instance.Push(new TaskContext());
    }
    public void MatchGameCallBack() // 快速配对
    {
        ContextManager.Instance.Push(new MatchGameContext());
    }

    public void QuickGame()
    {
        if (isClick)
        {
            return;
        }
        isClick = true;
        // Clears the stored accept-watch status before matching; QuickSlot skips this step.
        LocalSave.setAcceptWatchStatus(false);
        // A successful match goes to QuickMatchSuc and a failure goes to InvokeClick, and both
        // paths reset isClick.
        HttpControl.Instance.QuickMatch(QuickMatchSuc, InvokeClick);
        // Runs right after the request is sent, without waiting for the match result.
        EditorUserConfig();
    }
    void InvokeClick()
    {
        isClick = false;  
    }
    void QuickMatchSuc()
    {
        // Reads the stream and room ids from the shared DorteviaResultInfo, then marks the entry
        // as JOIN with gameType 1 before entering with a third argument of 0.
        DorteviaResultInfo.Instance().toy_type = TOY_TYPE.JOIN;
        string stream = DorteviaResultInfo.Instance().stream;
        string roomId = DorteviaResultInfo.Instance().room;
        DorteviaResultInfo.Instance().gameType = 1;
        HttpControl.Instance.EnterBroadcasterRoom(stream, roomId, 0);
        InvokeClick();
    }
    public void QuickSlot()
    {
        if (isClick)
        {
            return;
        }  
        isClick = true;
        // Starts the slot banner game in place of the watch-status step, then matches the same way
        // QuickGame does.
        HomeManager.instance.managerconnect.roomManager. slotUI.BannerGameStart();
        HttpControl.Instance.QuickMatch(QuickMatchSuc, InvokeClick);
        EditorUserConfig();
    }
    void EditorUserConfig()
    {
        // Posts new_user 0 only when the flag is 1; the local playerInfo value is not changed
        // here.
        if (DorteviaResultInfo.Instance().playerInfo.game_config.new_user==1)
        {
            JsonData jd = new JsonData();
            jd["new_user"] = 0;
            HttpControl.Instance.PostUserConfig(jd);
        }
    }
    public void Animation()
    {
        // Moves mGoldImage along paths for 1.5 seconds with easeOutBack and repeats the path in a
        // loop.
        Hashtable hash = new Hashtable();
        hash.Add("easeType", iTween.EaseType.easeOutBack);
        hash.Add("time", 1.5f);
        hash.Add("path", paths);
        hash.Add("movetopath", true);
        hash.Add("loopType", "loop");
        iTween.MoveTo(mGoldImage, hash);
    }
    /// <summary>
    /// Waypoints for the gold image path, in the order they are followed.
    /// </summary>
    public Transform[] paths;
}
