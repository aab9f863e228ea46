using UnityEngine;
using ZendaRa;
using UnityEngine.UI;

/// <summary>
/// The home screen: the gold count, the chapter, reward-ad and shop buttons. Escape opens the quit
/// dialog, once until the dialog clears isShowingQuit.
/// </summary>
public class HomeSceneMainView : MyView
{
    public static HomeSceneMainView instance;
    public bool isShowingQuit;
    public GoldPanel goldPanel;
    public ShopView shopView;
    public Button chapterButton;
    public Button adsButton;
    public Button shopButton;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        instance = this;
        chapterButton.onClick.AddListener(() =>
        {
            ContextManager.Instance.Push(new ChapterViewContext());
        });
        adsButton.onClick.AddListener(() =>
        {
            ContextManager.Instance.Push(new AdsRewardViewContext());
        });
        shopButton.onClick.AddListener(() =>
        {
            shopView.gameObject.SetActive(true);
        });
        shopView.Init();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isShowingQuit)
        {
            isShowingQuit = true;
            ContextManager.Instance.Push(new QuitGameContext());
        }
    }
}
