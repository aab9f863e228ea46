/*
 * Gives the fight scene screen the view resource path "View/FightScene/FightSceneView" and adds
 * nothing else.
 */
using UnityEngine;
using ZendaRa;

public class FightSceneViewContext : ZendaRa.BaseContext
{
    public FightSceneViewContext() : base(new UIType("View/FightScene/FightSceneView"))
    {
    }
}
