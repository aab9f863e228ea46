namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// States an AI or a hurt box puts a character in.
    /// </summary>
    public enum CharacterState
    {
        Default,
        Ground,
        Dead
    }
}
