namespace ZendaRa
{
    /// <summary>
    /// What an IAP product grants; the numbers are the ones column 4 of its table holds.
    /// </summary>
    public enum ZendaRaObjectType
    {
        None = 0,
        Gold = 1
    }
}
