/*
 * Profile editing screen showing the player's avatar, name and bio from DorteviaResultInfo.
 * UIResume reloads all three on entry and again on resume. After a name or bio editor pushed from
 * here is closed, the screen therefore shows whatever DorteviaResultInfo then holds.
 * OpenEditorName and OpenEditorBio push those editors through ContextManager.
 */
using UIFrame;
using UnityEngine;
using UnityEngine.UI;
public class EditorView : AnimateView {

    public Image avatar;
    public Text name;
    public Text bio;
   
    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);

        UIResume();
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
        UIResume();
    }

    public override void BackCallBack()
    {
        base.BackCallBack();
    }


    public void OpenEditorName()
    {
        Singleton<ContextManager>.Instance.Push(new EditoNameContext());
    }

    public void OpenEditorBio()
    {
        Singleton<ContextManager>.Instance.Push(new EditoBioContext());
    }
  
  
    public void UIResume()
    {
        HttpControl.Instance.StartDownLoadImage(DorteviaResultInfo.Instance().playerInfo.headimgurl+"?&imageView2/1/w/128/h/128/", avatar);
        name.text = DorteviaResultInfo.Instance().playerInfo.username;
        bio.text = DorteviaResultInfo.Instance().playerInfo.bio;

    }

}
