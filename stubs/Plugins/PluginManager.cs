// Stand-in for the native ad, billing and leaderboard plugins' PluginManager: a reward ad reports it was watched, a purchase is never paid.
using UnityEngine;
using UnityEngine.Events;

/// <summary>Where an interstitial ad is shown.</summary>
public enum AdsPosition
{
    GameMiddle,
}

/// <summary>The native plugins: ads, in-app purchases and the leaderboard. Every call is logged.</summary>
public class PluginManager
{
    static PluginManager instance;

    public static PluginManager Instance
    {
        get
        {
            if (instance == null) instance = new PluginManager();
            return instance;
        }
    }

    /// <summary>Shows a reward ad; it is watched to the end at once, and onWatched is called.</summary>
    public void ShowRewardAds(UnityAction onWatched)
    {
        Debug.Log("PluginManager: reward ad watched");
        if (onWatched != null) onWatched();
    }

    /// <summary>Asks for an interstitial ad; none is shown here, the request is only logged.</summary>
    public void RequestInterstitial(AdsPosition position)
    {
        Debug.Log("PluginManager: interstitial requested at " + position);
    }

    /// <summary>Starts buying a product; the store always answers that it was not paid, so nothing is granted.</summary>
    public void BuyProduct(string productId)
    {
        Debug.Log("PluginManager: purchase of " + productId + " not paid");
    }

    /// <summary>Sends a score to the leaderboard; it is logged.</summary>
    public void SubmitScore(int score)
    {
        Debug.Log("PluginManager: score " + score + " submitted");
    }
}
