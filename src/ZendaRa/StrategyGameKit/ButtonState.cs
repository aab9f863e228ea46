namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// State of an input button.
    /// </summary>
    public enum ButtonState
    {
        NONE,
        DOWN,
        HELD,
        UP
    }
}
