namespace UIFrame
{
    /// <summary>
    /// A page on the context stack: which UI it shows (ViewType).
    /// </summary>
    public class BaseContext
    {
        public UIType ViewType { get; private set; }

        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }
    }
}
