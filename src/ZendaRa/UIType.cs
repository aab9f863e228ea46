namespace ZendaRa
{
    /// <summary>
    /// Names a view by the Resources path of its prefab.
    /// </summary>
    public class UIType
    {
        public string Path { get; private set; }

        public UIType(string path)
        {
            Path = path;
        }
    }
}
