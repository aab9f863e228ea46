/*
 * A quit confirmation dialog. Enabling it stops game time unless an SMFadeTransition instance
 * exists. Confirm kills the current process; cancel clears the home view's isShowingQuit flag and
 * pops this context. Disabling restores the time scale unless a pause view exists, and clears the
 * static Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
public class QuitGameView : MyView
{
    public static QuitGameView Instance;
    Button quitYes;
    Button quitNo;
    Text describe;
    Text quitYesText;
    Text quitNoText;
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        // These paths are relative to this view; if a child is missing, Find returns null and
        // GetComponent throws.
        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Title").GetComponent<Text>();
        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();
        quitYes.onClick.AddListener(() => {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        });
        quitNo.onClick.AddListener(() => {
            HomeSceneMainView.instance.isShowingQuit = false;
            ContextManager.Instance.Pop();
        });
    }

    void OnEnable()
    {
        if(SMFadeTransition.Instance == null)
        {
            // A time scale of 0 freezes scaled deltaTime and physics, but not unscaled time.
            Time.timeScale = 0;
        }
    }
    void OnDisable()
    {
        if (PauseView.Instance == null)
        {
            Time.timeScale = 1f;
        }
        Instance = null;
    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Requests an interstitial ad at the GameMiddle position every time the dialog is entered.
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        gameObject.SetActive(true);

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);

        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);

    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
