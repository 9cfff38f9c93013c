/*
 * Defines the context and view for the red-packet rules screen. On enter the view shows itself and
 * fills rule with config.award after removing every double-quote character; on exit it hides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UIFrame;


public class RedDetailsContext : BaseContext
{
    public RedDetailsContext():base(UIType.RedDetailsView){}
}
public class RedDetailsView : AnimateView {

	public Text rule;
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        rule.text = DorteviaResultInfo.Instance().config.award.Replace("\"", string.Empty);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false); 
    }
    public override void BackCallBack()
    {
        base.BackCallBack();
    }
}
