// The home scene: camera, canvas, event system and the home start, as the scene file would hold them.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds HomeScene; HomeSceneManager opens the home view on the canvas at its Start.
    /// </summary>
    static void BuildHome()
    {
        BuildScreen();
        new GameObject("HomeSceneManager").AddComponent<HomeSceneManager>();
    }
}
