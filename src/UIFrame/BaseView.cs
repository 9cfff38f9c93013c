using UnityEngine;

namespace UIFrame
{
    /// <summary>
    /// The view of a context. ContextManager calls these as its context is pushed (OnEnter), covered
    /// by another (OnPause), uncovered (OnResume) and popped (OnExit); each view shows and hides itself.
    /// </summary>
    public abstract class BaseView : MonoBehaviour
    {
        public virtual void OnEnter(BaseContext context)
        {
        }

        public virtual void OnExit(BaseContext context)
        {
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }

        /// <summary>
        /// Back pressed on this view. It does not pop: AnimateView pops after calling it.
        /// </summary>
        public virtual void BackCallBack()
        {
        }
    }
}
