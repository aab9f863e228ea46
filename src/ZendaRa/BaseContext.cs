namespace ZendaRa
{
    /// <summary>
    /// One entry of the ContextManager stack; ViewType names the view that shows it.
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
