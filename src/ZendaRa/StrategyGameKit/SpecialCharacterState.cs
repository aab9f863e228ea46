namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Special behaviour state of a character.
    /// </summary>
    public enum SpecialCharacterState
    {
        None
    }
}
