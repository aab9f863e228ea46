using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Data shared across the game's scenes.
/// </summary>
public class CustomData
{
    public static CustomData Instance
    {
        get { return Singleton<CustomData>.Instance; }
    }

    public DataUnion dataUnion = new DataUnion();

    public class DataUnion
    {
        /// <summary>
        /// The player of the current fight.
        /// </summary>
        public Character mainCharacter;
        /// <summary>
        /// How the player last died.
        /// </summary>
        public DeadType deadType;
        /// <summary>
        /// Id of the stage being entered.
        /// </summary>
        public string currEnterScene;
    }
}
