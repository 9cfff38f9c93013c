/*
 * Drives the in-room settings panel, where each toggle flips one preference and shows it through a
 * pair of "on"/"off" child objects. SetRes runs on every OnEnable and redraws all toggles from
 * LocalSave and managerConnect, so reopening the panel shows the stored state. Each Click_ handler
 * reads the old value, shows and saves its negation, and then applies the side effect. For
 * example, the join toggle also posts the new value to the server, and the music toggle switches
 * every AudioSource. The button methods move between the main panel, child views such as
 * suggestions or questions, and a closed state.
 */
using System;
using LitJson;
using Pomelo.DotNetClient;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间设置
/// </summary>
public class RoomSetting : MonoBehaviour
{
    public GameObject setParent;
    public GameObject setPanel;
    public GameObject set_open;
    public GameObject set_close;
    public GameObject JoinOnOff;
    public GameObject WatchOnOff;
    public GameObject GiftOnOff;
    public GameObject MusicOnOff;
    public GameObject BradgeOnOff;
    public GameObject GyroOnOff;
    /// <summary>
    /// Background audio sources that Click_OnOffMusic enables or disables as a group.
    /// </summary>
    public AudioSource[] allMusic;

    public GameObject settingSuggestView;
    public InputField suggest;
    public InputField qq;

    public GameObject settingQuestionView;
    public Text telephone;
    public Text qqNumber;
    public Text qqFlock;
    public Text rules;
    /// <summary>
    /// Local barrage flag that click_OnOffBarrage flips and then copies into
    /// managerConnect.isShowBarrage. SetRes reads the managerConnect copy, not this field.
    /// </summary>
    public bool isShowBarrage = true;

    void OnEnable()
    {
        // Redraw the toggles each time the object becomes active, so they match saved state
        // changed elsewhere.
        SetRes();
    }

    public void STATUS(bool status)
    {
        gameObject.SetActive(status);
    }

    public void SetRes()
    {
        SetOnOff(BradgeOnOff, managerConnect.isShowBarrage);
        SetOnOff(JoinOnOff, LocalSave.acceptGameStatus());
        SetOnOff(GiftOnOff, LocalSave.acceptGiftStatus());
        SetOnOff(WatchOnOff, LocalSave.IsWatch);
        SetOnOff(MusicOnOff, LocalSave.acceptMusicStatus());
        SetOnOff(GyroOnOff, LocalSave.acceptGyroStatus());
    }
    /// <summary>
    /// 设置接受游戏
    /// </summary>
    public void Click_OnOffJoin()
    {
        // wasOn holds the old value: true means the player was accepting games, which is now
        // switched off. The UI and local save then get !wasOn, the new state.
        bool wasOn = false;
        // Any value other than 1 counts as off, so it becomes 1. For example, accept_game 1
        // becomes 0 and accept_game 0 becomes 1.
        if (ProfileInfo.Instance().player.accept_game == 1)
        {
            wasOn = true;
            ProfileInfo.Instance().player.accept_game = 0;
        }
        else
        {
            wasOn = false;
            ProfileInfo.Instance().player.accept_game = 1;
        }
        
        SetOnOff(JoinOnOff, !wasOn);
        LocalSave.setAcceptGameStatus(!wasOn);
        JsonObject obj = new JsonObject();
        obj["accept_game"] = ProfileInfo.Instance().player.accept_game;
        // The new value is already on screen and saved locally before this request goes out. The
        // callback only reports a failure.
        AuthRequest.Request(HttpConfig.room_AcceptGame, obj, AcceptGameCallback);
    }
    
    /// <summary>
    /// 设置接受游戏回调函数
    /// </summary>
    void AcceptGameCallback(Pomelo.DotNetClient.Message result)
    {
        // The response counts as success only when its "code" matches RoomModel.SUCCESS. Any other
        // code shows a three-second tip.
        if (Convert.ToInt32(result.jsonObj["code"]) == RoomModel.SUCCESS)
        {
            Debug.Log(result.rawString);
            JsonData data = JsonMapper.ToObject(result.rawString);
        }
        else
        {
            RoomTip.Instance.ShowTip("游戏设置失败", 3f);
        }
    }

    /// <summary>
    /// 设置接受旁观
    /// </summary>
    public void Click_OnOffWatch()
    {
        bool wasOn = LocalSave.IsWatch;
        SetOnOff(WatchOnOff, !wasOn);
        LocalSave.setAcceptWatchStatus(!wasOn);
        // Changing watch mode resets the bet multiples, so betUI redraws for the new mode.
        RoomManager.Instance().betUI.MultipleReset();
    }

    /// <summary>
    /// 设置接受礼物
    /// </summary>
    public void Click_OnOffGift()
    {
        bool wasOn = LocalSave.acceptGiftStatus();
        SetOnOff(GiftOnOff, !wasOn);
        LocalSave.setGiftStatus(!wasOn);
    }

    /// <summary>
    /// 设置背景音乐
    /// </summary>
    public void Click_OnOffMusic()
    {
        bool wasOn = LocalSave.acceptMusicStatus();
        SetOnOff(MusicOnOff, !wasOn);
        LocalSave.setMusicStatus(!wasOn);
        // Reads the value back from LocalSave after saving it, so the audio sources follow the
        // stored state.
        if (LocalSave.acceptMusicStatus())
        {
            for (int i = 0; i < allMusic.Length; i++)
            {
                allMusic[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < allMusic.Length; i++)
            {
                allMusic[i].enabled = false;
            }
        }
    }
    /// <summary>
    /// 显示弹幕系统
    /// </summary>
    public void click_OnOffBarrage()
    {
        print("----");
        // Flips the field's current value, which starts as true, rather than reading LocalSave as
        // the other toggles do.
        isShowBarrage = !isShowBarrage;
        managerConnect.isShowBarrage = isShowBarrage;
        if (isShowBarrage)
        {
            BradgeOnOff.transform.Find("off").gameObject.SetActive(false);
            BradgeOnOff.transform.Find("on").gameObject.SetActive(true);
            // The barrage controller may not exist yet, so its visibility is changed only when the
            // instance is present.
            if (BarrageCtr.instance != null)
            {
                BarrageCtr.instance.transform.gameObject.SetActive(true);
            }
        }
        else
        {
            BradgeOnOff.transform.Find("off").gameObject.SetActive(true);
            BradgeOnOff.transform.Find("on").gameObject.SetActive(false);
            if (BarrageCtr.instance != null)
            {
                BarrageCtr.instance.transform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置摄像机重力感应
    /// </summary>
    public void Click_OnOffGyro()
    {
        bool wasOn = LocalSave.acceptGyroStatus();
        SetOnOff(GyroOnOff, !wasOn);
        LocalSave.setGyroStatus(!wasOn);
        // The camera's gyro flag follows the value that was just saved.
        if (LocalSave.acceptGyroStatus())
        {
            CameraControl.Instance().gyinfo = true;
        }
        else
        {
            CameraControl.Instance().gyinfo = false;
        }
    }

    /// <summary>
    /// 统一设置UI状态
    /// </summary>
    void SetOnOff(GameObject gb, bool isOn)
    {
        // Requires children named exactly "off" and "on". Transform.Find returns null otherwise,
        // and the SetActive call would then throw.
        gb.transform.Find("off").gameObject.SetActive(!isOn);
        gb.transform.Find("on").gameObject.SetActive(isOn);
    }

    /// <summary>
    /// 设置UI状态
    /// </summary>
    public void ClickSettingBtn()
    {
        setParent.SetActive(true);
         setPanel.SetActive(true);
        TurnState(true);
        // Opening settings also closes the room popups through RoomUI.CloseAllPopups, so none
        // stays on top of the panel.
        RoomManager.Instance().roomUI.CloseAllPopups();
    }

    /// <summary>
    /// 关闭设置UI
    /// </summary>
    public void CloseSettingBtn()
    {
        setParent.SetActive(false);
        TurnState(false);
        setPanel.SetActive(false);
    }
    /// <summary>
    /// 点击提交按钮
    /// </summary>
    public void ClickChildBtn(GameObject obj)
    {
        // Keeps the parent active and swaps the main panel for the given child view. The header
        // button then shows its open state again.
        setParent.SetActive(true);
        setPanel.SetActive(false);
        obj.SetActive(true);
        TurnState(false);
    }
    /// <summary>
    /// 关闭提交UI
    /// </summary>
    public void CloseChildBtn()
    {
        // Hides only the parent. The child view stays active under it, so it reappears the next
        // time the parent is shown.
        setParent.SetActive(false);
    }
    /// <summary>
    /// 统一设置按钮状态
    /// </summary>
    void TurnState(bool open = true)
    {
        set_open.SetActive(open);
        // activeSelf already holds the value set on the line above, so set_close always ends
        // opposite to set_open.
        set_close.SetActive(!set_open.activeSelf);
    }

    public void ShowRule()
    {
        // Removes every double-quote character from the configured rule text before showing it.
        rules.text = DorteviaResultInfo.Instance().config.rule.Replace("\"", string.Empty);
    }
}
