// Stand-in for the scene-manager asset's SMSceneManager: loads screens (scenes) by name.
using UnityEngine.SceneManagement;

/// <summary>Loads the game's screens; a screen is a scene of the same name.</summary>
public class SMSceneManager
{
    static SMSceneManager instance;

    public static SMSceneManager Instance
    {
        get
        {
            if (instance == null) instance = new SMSceneManager();
            return instance;
        }
    }

    /// <summary>The name of the scene now loaded.</summary>
    public string CurrentScene => SceneManager.GetActiveScene().name;

    /// <summary>Loads the named screen in place of the current one.</summary>
    public void LoadScreen(string screenId)
    {
        SceneManager.LoadScene(screenId);
    }
}
