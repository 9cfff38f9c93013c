/*
 * Lets the player edit their username. On entry the current name goes into the input's placeholder
 * and its length into number. Save sends the typed text under "username" through
 * HttpControl.EditorBioInfo and closes the view on success. An empty field only shows a toast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class EditorName : AnimateView
{

    public InputField input;
    public Text number;
 
    static Action ru;

    Dictionary<string, string> dic = new Dictionary<string,string>();

    public override void OnEnter(UIFrame.BaseContext context)
    {

        base.OnEnter(context);
        gameObject.SetActive(true);
        Init();
    }

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }


    public override void OnPause(UIFrame.BaseContext context)
    {
        base.OnPause(context);

    }


    public override void OnResume(UIFrame.BaseContext context)
    {
        base.OnResume(context);

    }

    public override void BackCallBack()
    {
        base.BackCallBack();
    }

    public void Init()
    {
        input.placeholder.GetComponent<Text>().text = DorteviaResultInfo.Instance().playerInfo.username;
        number.text = input.placeholder.GetComponent<Text>().text.Length.ToString();
    }

    /// <summary>
    /// Runs every frame while the object is active, so the placeholder length set by Init is soon
    /// replaced by the typed length, which is 0 for an empty field.
    /// </summary>
    void  Update()
    {
        
        number.text = input.text.Length.ToString();
    }

    public void Save()
    {
      
        // The old name is only in the placeholder, so an untouched field is refused rather than
        // sent as an empty name.
        if (input.text.Length == 0)
        {
            TipUtilty.ShowToast("昵称不能为空");
            return;
        }
        JsonData data = new JsonData();
        data["username"] = input.text;

        // Success closes the view and failure goes to RequestFailuer.
        HttpControl.Instance.EditorBioInfo(data, BackCallBack, RequestFailuer);

       
     }

    public void RequestSuccess()
    {
        Debug.Log("修改成功");
        BackCallBack();
    }

    /// <summary>
    /// Failure callback of Save's request: it shows a network error toast and leaves the view open
    /// with the typed text kept.
    /// </summary>
    public void RequestFailuer()
    {
        TipUtilty.ShowToast("网络链接失败");
    }


  
}
