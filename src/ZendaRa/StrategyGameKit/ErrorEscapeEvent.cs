namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The wrong-press charges left changed to num.
    /// </summary>
    public delegate void ErrorEscapeEvent(int num);
}
