/*
 * Gives the quit-confirmation screen the view resource path "View/Common/QuitGameView".
 */
using UnityEngine;
using ZendaRa;
public class QuitGameContext : BaseContext
{
    public QuitGameContext() : base(new UIType("View/Common/QuitGameView"))
    {

    }
}
