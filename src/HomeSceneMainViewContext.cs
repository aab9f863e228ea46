/*
 * Context that opens the home scene's main view prefab.
 */
using UnityEngine.UI;
using UnityEngine;
using ZendaRa;
using UnityEngine.Events;

public class HomeSceneMainViewContext : BaseContext
{
    public HomeSceneMainViewContext() : base(new UIType("View/HomeScene/HomeSceneMainView"))
    {
        
    }
}
