/*
 * Lists the chapters a player can pick to start a fight. On entry, CheckBanner sets each entry's
 * button sprite, label, lock banner and video banner. It also wires each button to record the
 * stage and load the matching fight scene. The quit button pops the view only while a context of
 * this type is on top. The context stores its latest instance in a static field for that check.
 */
using UnityEngine.UI;
using UnityEngine;
using ZendaRa;
using UnityEngine.Events;
using System.Collections.Generic;

public class ChapterViewContext : BaseContext
{
    public static ChapterViewContext publicTypeInstance;

    public ChapterViewContext() : base(new UIType("View/HomeScene/ChapterView"))
    {
        publicTypeInstance = this;
    }
}

public class ChapterView : MyView
{
    public List<Transform> chapterList = new List<Transform>();
    public Button quit;
    int quitTime = 0;

  

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        CheckBanner();
    }

    

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(this.gameObject);
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public void CheckBanner()
    {
        for (int i = 0; i < chapterList.Count; i++)
        {
            GameObject confirm = chapterList[i].Find("Confirm").gameObject;
            if (i<2)
            {
                confirm.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[i];
            }
            else
            {
                confirm.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[2];
            }
            chapterList[i].Find("Text").GetComponent<Text>().text = "Chapter" + (i + 1);
            CheckLockBanner(chapterList[i], i);
            CheckVedioBanner(chapterList[i], i);
            // The loop variable is shared across iterations, so it is copied here; without the
            // copy, every listener would see the final index.
            int tempI = i;
            confirm.GetComponent<Button>().onClick.AddListener(() =>
            {
                // ToFightScene overwrites this value, so after a click currEnterScene holds "10"
                // plus the chapter index. For example, index 1 loads "fight_2" and stores "101".
                CustomData.Instance.dataUnion.currEnterScene = GameData.Instance.stageDataList[tempI].Id;
                ToFightScene(tempI);
            });
        }
        quit.onClick.AddListener(Quit);
    }

    /// <summary>
    /// Index 0 hides the video banner. Index 1 shows it, and a click plays a rewarded ad and hides
    /// the banner once the ad completes. Other indexes keep the prefab's state.
    /// </summary>
    public void CheckVedioBanner(Transform target, int index)
    {
        switch (index)
        {
            case 0:
                target.Find("VedioBanner").gameObject.SetActive(false);
                break;
            case 1:
                GameObject targetGameObj = target.Find("VedioBanner").gameObject;
                targetGameObj.SetActive(true);
                targetGameObj.GetComponent<Button>().onClick.AddListener(delegate
                {
                    PluginManager.Instance.ShowRewardAds(() =>
                    {
                        VedioFinished(targetGameObj);
                    });
                });
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// Index 0 hides the lock banner and index 1 shows it. Later indexes keep the prefab's state.
    /// </summary>
    public void CheckLockBanner(Transform target, int index)
    {
        switch (index)
        {
            case 0:
                target.Find("LockBanner").gameObject.SetActive(false);
                break;
            case 1:
                target.Find("LockBanner").gameObject.SetActive(true);
                break;
            case 2:
                break;
        }
    }

    private void ToFightScene(int chapter)
    {
        SMSceneManager.Instance.LoadScreen("fight_" + (chapter + 1));
        CustomData.Instance.dataUnion.currEnterScene = "10" + chapter.ToString();
    }

    void Quit()
    {
        // This compares types, not instances, so any ChapterViewContext on top of the stack allows
        // the pop.
        var currContextType = ContextManager.Instance.PeekOrNull().GetType();
        var storedContextType = ChapterViewContext.publicTypeInstance.GetType();
        if (currContextType == storedContextType)
            ContextManager.Instance.Pop();
    }

    void VedioFinished(GameObject target)
    {
        target.SetActive(false);
    }

}
