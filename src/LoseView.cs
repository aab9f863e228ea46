/*
 * Closes a lost fight. On entry it wires the restart and quit buttons, scales the run's coins by
 * the character's bonus and credits them to profile "0". It then shows the coins, the kill count
 * and the cause of death. Restart reloads the current scene only after a rewarded ad completes.
 * Quit requests an interstitial ad and loads the home scene.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using ZendaRa.StrategyGameKit;
using LitJson;

public class LoseViewContext : BaseContext
{
    public LoseViewContext() : base(new UIType("View/FightScene/LoseView"))
    {
    }

  

}


public class LoseView : BaseView
{
    public Text getCoinText;
    public Text killNum;
    public Text gameOverText;

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        transform.Find("Image/Restart").GetComponent<Button>().onClick.AddListener(Restart);
        transform.Find("Image/Quit").GetComponent<Button>().onClick.AddListener(Return);
        // Coins are multiplied by one plus addCoinValue and truncated, so 45 coins with a 0.5
        // bonus become 67. The scaled value is also written back to the manager.
        FightSceneManager.instance.coin =(int) (FightSceneManager.instance.coin * (1+CustomData.Instance.dataUnion.mainCharacter.addCoinValue));
        GameData.Instance.profileDictionary["0"].Gold += (int)FightSceneManager.instance.coin;
        getCoinText.text = string.Empty + FightSceneManager.instance.coin;
        killNum.text = string.Empty + FightSceneManager.instance.killNum;
        gameOverText.text =CustomData.Instance.dataUnion.deadType==DeadType.PressError?"WRONG DIRECTION": "YOU ARE DEAD";
    }

    public void OnEnable()
    {

    }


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
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        SMSceneManager.Instance.LoadScreen("HomeScene");     
    }


    public void RestartSuccess()
    {
        SMSceneManager.Instance.LoadScreen(SMSceneManager.Instance.CurrentScene);
    }

    public void Restart()
    {
        PluginManager.Instance.ShowRewardAds(() =>
            {
                RestartSuccess();
            }
        );
    }
}
