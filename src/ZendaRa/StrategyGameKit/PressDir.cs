namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Direction of a key prompt or a press. The four directions go counter-clockwise from Up, so a
    /// prompt's arrow turns 90 degrees per step; Middle is a press too short to have a direction.
    /// </summary>
    public enum PressDir
    {
        Up,
        Left,
        Down,
        Right,
        Middle
    }
}
