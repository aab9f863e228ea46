// The host's scenes: what Unity's scene files would hold, built with just the objects the game's
// code finds or needs. HomeScene is in HomeScene.cs, the chapters' fight scenes in FightScene.cs.
using UnityEngine;
using UnityEngine.SceneManagement;
using ZendaRa;

public static partial class Scenes
{
    /// <summary>
    /// Registers every scene, puts the framework's start object into the first scene and loads it.
    /// </summary>
    public static void Boot()
    {
        EngineHost.RegisterScene("HomeScene", BuildHome);
        for (int i = 1; i <= 3; i++)
        {
            EngineHost.RegisterScene("fight_" + i, BuildFight);
        }
        GameObject root = new GameObject("ZendaRaFramework");
        root.AddComponent<ZendaRaFramework>();
        root.AddComponent<UmengManager>();
        SceneManager.LoadScene("HomeScene");
    }
}
