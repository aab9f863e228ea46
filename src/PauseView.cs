/*
 * Pause overlay for a fight. Entering pauses time and sets the static Instance; leaving unpauses
 * and destroys the object. Restart and quit unpause before loading a scene, while continue pops
 * the context so OnExit does the unpausing.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseViewContext : BaseContext
{
    public PauseViewContext():base(new UIType("View/FightScene/PauseView"))
    {
    }
}

public class PauseView : MyView
{
    public Button continue_Button;
    public Button restart_Button;
    public Button quit_Button;

    public static PauseView Instance;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Instance = this;
        // This is paired with UnPause in OnExit; PauseGame pauses again without leaving the view.
        TimeManager.Instance.Pause();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause();
        Destroy(gameObject);
    }

    public void PauseGame()
    {
        TimeManager.Instance.Pause();
    }

    public void RestartGame()
    {
        TimeManager.Instance.UnPause();
        SMSceneManager.Instance.LoadScreen(SMSceneManager.Instance.CurrentScene);
    }

    public void QuitGame()
    {
        TimeManager.Instance.UnPause();
        SMSceneManager.Instance.LoadScreen("HomeScene");
    }
    public void ContinueGame() {
        ContextManager.Instance.Pop ();
    }
}
