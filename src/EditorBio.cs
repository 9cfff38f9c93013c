using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class EditorBio : AnimateView {

    public InputField input;
    public Text number;

    static Action rs;

    Dictionary<string, string> dic = new Dictionary<string, string>();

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
        // The current bio goes into the placeholder, not the text. Before typing, the counter
        // shows the old bio's length.
        input.placeholder.GetComponent<Text>().text = DorteviaResultInfo.Instance().playerInfo.bio;
        number.text = input.placeholder.GetComponent<Text>().text.Length.ToString();
    }

    void Update()
    {

        // Recounted every frame, so the counter follows the typed text once editing starts.
        number.text = input.text.Length.ToString();
    }

    public void Save()
    {

        // The old bio is only in the placeholder, so an untouched field is refused rather than
        // sent as an empty bio.
        if (input.text.Length == 0)
        {
            TipUtilty.ShowToast("签名不能为空");
            return;
        }
        JsonData data = new JsonData();
        data["bio"] = input.text;

        // Sends the input text as is. Success closes the view and failure does nothing.
        HttpControl.Instance.EditorBioInfo(data, BackCallBack, ()=> { });


    }


   

}
