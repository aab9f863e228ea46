namespace ZendaRa
{
    /// <summary>
    /// Base of every table row.
    /// </summary>
    public class ZendaRaObject
    {
        public virtual ZendaRaObjectType ObjectType
        {
            get { return ZendaRaObjectType.None; }
        }
    }
}
