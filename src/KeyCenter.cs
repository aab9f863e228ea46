using UnityEngine;

//key center ,a class where you can save any key,values about you game
public class KeyCenter
{
    public static string FightCandidateConfigKey = "FightCandidateConfigKey";
    public static string FIRST_PURCHASE_IS_OVER= "FIRST_PURCHASE_IS_OVER";
    public static string FIRST_ENTER_GAME = "FIRST_ENTER_GAME";

    /// <summary>
    /// Deletes every PlayerPrefs entry, not only the keys listed here.
    /// </summary>
    public static void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        Init();
    }

    public static void Init()
    {
    }

    public static void ShowAllValues()
    {

    }

}
