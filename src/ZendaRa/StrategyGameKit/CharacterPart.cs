namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Body part a hurt box covers.
    /// </summary>
    public enum CharacterPart
    {
        Body
    }
}
