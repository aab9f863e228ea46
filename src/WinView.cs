/*
 * Win screen context and view. Entering and leaving run only the base behavior, and Return loads
 * the home scene.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;

public class WinViewContext : BaseContext
{
    public WinViewContext() : base(new UIType("View/FightScene/WinView"))
    {
    }
}

public class WinView : MyView
{
    public WinView()
    {

    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

    }

    /// <summary>
    /// Unlike the pause and chapter views, this view does not destroy its object on exit.
    /// </summary>
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public void Return()
    {
        SMSceneManager.Instance.LoadScreen("HomeScene");
    }
}
