/*
 * A view whose enter and resume hooks return early for tip-type contexts and otherwise do nothing;
 * going back pops the shared context manager.
 */
using UnityEngine;
using UIFrame;

public class AnimateView : BaseView
{

    private string viewName;
    public override void OnEnter(BaseContext context)
    {
        if (context.ViewType.type == Type.Tip)
        {
            return;
        }
    }

    public override void OnExit(BaseContext context)
    {
    }

    public override void OnPause(BaseContext context)
    {
    }

    public override void OnResume(BaseContext context)
    {
        if (context.ViewType.type == Type.Tip)
        {
            return;
        }
    }

    public override void BackCallBack()
    {
        base.BackCallBack();
        // Base back handling runs first, then the top context is popped.
        Singleton<ContextManager>.Instance.Pop();
    }
}
