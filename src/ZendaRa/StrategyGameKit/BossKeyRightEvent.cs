namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A boss prompt at index was pressed right.
    /// </summary>
    public delegate void BossKeyRightEvent(int index);
}
