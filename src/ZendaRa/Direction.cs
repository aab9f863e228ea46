namespace ZendaRa
{
    /// <summary>
    /// A move direction on screen; None stands still.
    /// </summary>
    public enum Direction
    {
        None,
        Up,
        Down,
        Left,
        Right
    }
}
