using System.Collections.Generic;
using System.Linq;

namespace UIFrame
{
    /// <summary>
    /// The stack of open pages. The top context's view is the one in front; the bottom one (the home
    /// page) is never popped, so Back at home loses nothing.
    /// </summary>
    public class ContextManager
    {
        /// <summary>
        /// The same object as Singleton&lt;ContextManager&gt;.Instance, which GameRoot creates.
        /// </summary>
        public static ContextManager Instance
        {
            get { return Singleton<ContextManager>.Instance; }
        }

        private Stack<BaseContext> _contextStack = new Stack<BaseContext>();

        private ContextManager()
        {
        }

        /// <summary>
        /// The page in front, or null before the first push.
        /// </summary>
        public BaseContext curContext
        {
            get { return _contextStack.Count > 0 ? _contextStack.Peek() : null; }
        }

        /// <summary>
        /// The page under the one in front: the one Pop goes back to.
        /// </summary>
        public BaseContext lastContext
        {
            get { return _contextStack.Count > 1 ? _contextStack.ToArray()[1] : null; }
        }

        /// <summary>
        /// The page most recently popped off the stack.
        /// </summary>
        public BaseContext nextContext { get; private set; }

        public void Push(BaseContext nextContext)
        {
            if (_contextStack.Count > 0)
            {
                BaseContext curContext = _contextStack.Peek();
                GetView(curContext).OnPause(curContext);
            }
            _contextStack.Push(nextContext);
            GetView(nextContext).OnEnter(nextContext);
        }

        public void Pop()
        {
            if (_contextStack.Count <= 1)
            {
                return;
            }
            BaseContext curContext = _contextStack.Pop();
            nextContext = curContext;
            GetView(curContext).OnExit(curContext);

            BaseContext lastContext = _contextStack.Peek();
            GetView(lastContext).OnResume(lastContext);
        }

        /// <summary>
        /// Closing an H5 page: its view exits like any other, and the web view that shows the page is
        /// closed too, as the page's view (AcitivityView) also does when it exits.
        /// </summary>
        public void Pop(bool isH5)
        {
            Pop();
            if (isH5)
            {
                UniWebViewControl.Instance().Destroy();
            }
        }

        /// <summary>
        /// Whether a page of this view is on the stack, in front or under others.
        /// </summary>
        public bool Contains(UIType viewType)
        {
            return _contextStack.Any(c => c.ViewType == viewType);
        }

        public BaseView PeekView()
        {
            return _contextStack.Count > 0 ? GetView(_contextStack.Peek()) : null;
        }

        private BaseView GetView(BaseContext context)
        {
            return Singleton<UIManager>.Instance.GetSingleUI(context.ViewType).GetComponent<BaseView>();
        }
    }
}
