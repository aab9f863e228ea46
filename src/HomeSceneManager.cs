using UnityEngine;
using ZendaRa;

/// <summary>
/// The home scene's start: takes the scene's canvas and opens the home view on it.
/// </summary>
public class HomeSceneManager : MonoBehaviour
{
    void Start()
    {
        UIManager.Instance.Init();
        ContextManager.Instance.Push(new HomeSceneMainViewContext());
    }
}
