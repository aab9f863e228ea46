/*
 * Holds the player's save state (gold, day counters, ad count and chosen team) as a serializable
 * object. The Gold, MissionDay, AccumulatedDay, HuntDay and AdsCount setters store the value and
 * then call WriteToProtobuf. Gold also reports the change through goldRefreshEvent, and AdsCount
 * then fires AdsFinishedEvent. CurrentPlayerTeam saves its array through PlayerPrefsX under a
 * fixed key.
 */
using UnityEngine;
using System;

[Serializable]
public class StrategyGameProfile
{
    public Action<int> goldRefreshEvent;
    public bool testMode;
    public int testMainMissionDay;
    const string PLAYER_TEAM_KEY = "player_team";
    const int PLAYER_TEAM_MAX_SIZE = 4;
    public int stageIndex;
    public int id;
    [SerializeField]
    int gold;
    public int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            // The delta is taken before the field is overwritten, so listeners get the change
            // rather than the new total: going from 100 to 70 passes -30.
            int goldDelta = value - gold;
            gold = value;
            if (goldRefreshEvent != null)
            {
                goldRefreshEvent(goldDelta);
            }
            
            WriteToProtobuf();
        }
    }

    [SerializeField]
    int missionDay;

    public int MissionDay
    {
        get
        {
            return missionDay;
        }
        set
        {
            missionDay = value;
            WriteToProtobuf();
        }
    }

    [SerializeField]
    int accumulatedDay;

    public int AccumulatedDay
    {
        get
        {
            return accumulatedDay;
        }
        set
        {
            accumulatedDay = value;
            WriteToProtobuf();
        }
    }

    [SerializeField]
    int huntDay;

    public int HuntDay
    {
        get
        {
            return huntDay;
        }
        set
        {
            huntDay = value;
            WriteToProtobuf();
        }
    }


    /// <summary>
    /// Unlike the other counters this private field has no SerializeField, so Unity does not
    /// serialize it.
    /// </summary>
    int adsCount;

    public int AdsCount
    {
        get
        {
            return adsCount;
        }
        set
        {
            adsCount = value;
            WriteToProtobuf();
            // Runs after WriteToProtobuf on every assignment, even when the value is unchanged.
            if (AdsFinishedEvent != null) {
                AdsFinishedEvent();
            }
         }
    }
    [SerializeField]
    string[] currentPlayerTeam;

    public string[] CurrentPlayerTeam
    {
        get
        {
            return currentPlayerTeam;
        }
        set
        {
            currentPlayerTeam = value;
            // Only this setter saves to PlayerPrefs, so changing an element inside the returned
            // array alters the field without saving it.
            ZendaRa.PlayerPrefsX.SetStringArray(PLAYER_TEAM_KEY, currentPlayerTeam);
        }
    }

    [UnityEngine.HideInInspector]
    public Action AdsFinishedEvent;


    /// <summary>
    /// Writes the backing fields directly, so it raises neither goldRefreshEvent nor
    /// AdsFinishedEvent and does not call WriteToProtobuf.
    /// </summary>
    public void Copy(int id, int gold, int missionDay, int accumulatedDay, int huntDay, int adsCount)
    {
         this.id= id;
         this.gold = gold;
         this.missionDay = missionDay;
         this.accumulatedDay = accumulatedDay;
         this.adsCount = adsCount;
         this.huntDay = huntDay;
        
    }

    public void Init() {
    }

    public void ReadFromProtobuf()
    {

    }

    public void WriteToProtobuf()
    {
        
    }
}
