/*
 * Runs the on-screen layer of a fight. Start sets the static Instance, initializes the fight
 * manager, builds the escape icons from the main character's counts and picks a random background.
 * OnEnable subscribes to the win, lose and enemy-creation events and starts the background music;
 * OnDisable undoes both. Each frame, Update eases the skill gauge toward the kill ratio and swaps
 * in the skill button once the gauge is full; a click on that button starts the skill and resets
 * the gauge. Creating an enemy spawns key objects, one per press entry for a boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine.Events;

public class FightSceneView : ZendaRa.BaseView
{
    /// <summary>
    /// Assigned in Start, so it is unset until this view's first frame; because it is static, it
    /// otherwise keeps whatever it last held.
    /// </summary>
    public static FightSceneView Instance;
    public XJText enemyLocalizationText;
    public Sprite[] bgs;
    public GameObject[] cloudObjs;
    public Transform[] keyList;
    public Text killNumText;
    public Transform keys;
    public Button timeButton;
    public Image skillImage;
    public float skillTargetProcess;

    public Transform errorEscapeRoot;
    public GameObject errorEscapePrefab;
    /// <summary>
    /// Filled in InitData in creation order; the handlers below show the first num icons and hide
    /// the rest.
    /// </summary>
    private List<GameObject> errorEscapeList = new List<GameObject>();

    public Transform knifeEscapeRoot;
    public GameObject knifeEscapePrefab;
    private List<GameObject> knifeEscapeList = new List<GameObject>();

    private Character character;
    public Animator judgeLevelAni;
    public Transform testRoot;
    public GameObject teacher_mask;

    void Awake()
    {
        
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    void Start()
    {
        Instance = this;
        // A click starts the skill, blocks UI presses on the main character and swaps the button
        // back for an empty gauge.
        timeButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Debugx.Log("start to timeReduce");
            FightSceneManager.instance.StartSkill();
            CustomData.Instance.dataUnion.mainCharacter.pressAttacks.isCanPressForUI = false;
            timeButton.gameObject.SetActive(false);
            skillImage.transform.parent.gameObject.SetActive(true);
            skillImage.fillAmount = 0;

        });
        // Both branches initialize the same way. Only a nonzero "isFirstHelp" also sets
        // isCanStartNormal here; otherwise TipView.StartGame sets it.
        int isFirst = PlayerPrefs.GetInt("isFirstHelp");
        if (isFirst==0)
        {
            FightSceneManager.instance.Init();
            InitData();
        }
        else
        {
            FightSceneManager.instance.Init();
            InitData();
            FightSceneManager.instance.isCanStartNormal = true;
        }

        // One random index picks both the sprite and the cloud object, so cloudObjs needs at least
        // as many entries as bgs.
        int bgIndex = Random.Range(0, bgs.Length);
        ExtensionMethods.FindDeepChild(this.transform, "sceneBg").GetComponent<Image>().sprite = bgs[bgIndex];
        cloudObjs[bgIndex].SetActive(true);
    }

    public void InitData()
    {
        CustomData.Instance.dataUnion.mainCharacter.errorEscape += HandleErrorEscape;
        int errorEscapeCount = CustomData.Instance.dataUnion.mainCharacter.CurrErrorEscape;
        errorEscapeRoot.transform.gameObject.SetActive(errorEscapeCount>0);
        for (int i = 0; i < errorEscapeCount; i++)
        {
            var go = Instantiate(errorEscapePrefab);
            go.transform.SetParent(errorEscapeRoot, false);
            // Icons sit 100 units apart from the root's origin, so the third icon is at x = 200.
            // The root is hidden when the count is zero.
            go.transform.localPosition = Vector3.zero + Vector3.right * i * 100;
            errorEscapeList.Add(go);
        }

        CustomData.Instance.dataUnion.mainCharacter.knifeEscape += HandleKnifeEscape;
        int knifeEscapeCount = CustomData.Instance.dataUnion.mainCharacter.CurrKnifeEscape;
        knifeEscapeRoot.transform.gameObject.SetActive(knifeEscapeCount > 0);
        for (int i = 0; i < knifeEscapeCount; i++)
        {
            var go = Instantiate(knifeEscapePrefab);
            go.transform.SetParent(knifeEscapeRoot, false);
            go.transform.localPosition = Vector3.zero + Vector3.right * i * 100;
            knifeEscapeList.Add(go);
        }

        skillImage.fillAmount = 0;

    }

    /// <summary>
    /// With 3 icons and num 1, icon 0 is shown and icons 1 and 2 are hidden. Icons without a
    /// ToggleShowObj are skipped.
    /// </summary>
    public void HandleErrorEscape(int num)
    {
        for (int i = 0; i < errorEscapeList.Count; i++)
        {
            var toggle = errorEscapeList[i].GetComponent<ToggleShowObj>();
            if(toggle!=null)
            {
                if (i < num)
                {
                    toggle.Display(true);
                }
                else
                {
                    toggle.Display(false);
                }
            }
        }
    }

    public void HandleKnifeEscape(int num)
    {
        for (int i = 0; i < knifeEscapeList.Count; i++)
        {
            var toggle = knifeEscapeList[i].GetComponent<ToggleShowObj>();
            if (toggle != null)
            {
                if (i < num)
                {
                    toggle.Display(true);
                }
                else
                {
                    toggle.Display(false);
                }
            }
        }
    }

    public void TimeReduce()
    {
        
    }

    /// <summary>
    /// Only types 1 and 2 have a track, so any other type leaves the music stopped.
    /// </summary>
    public void BossMusic(int boseType)
    {
        AudioManager.Instance.StopMusic();
        switch (boseType)
        {
            case 1:
                AudioManager.Instance.PlayMusic ("BossOne");
                break;
            case 2:
                AudioManager.Instance.PlayMusic ("BossTwo");
                break;
        }
    }

    /// <summary>
    /// The listeners added here are removed in OnDisable with the same names and handlers.
    /// </summary>
    void OnEnable()
    {
        this.AddXJListener("GameWin", GameWin);
        this.AddXJListener("GameLose", GameLose);
        this.AddXJListener("CreateEnemy", CreateKey);
        AudioManager.Instance.StopMusic();
        character = CustomData.Instance.dataUnion.mainCharacter;
        HandleBgMusic();
    }

    /// <summary>
    /// The character's music setting is checked last, so it wins over the weapon's when both are set.
    /// With neither set, "FightScene" plays.
    /// </summary>
    public void HandleBgMusic()
    {
        string bgMusciStr = "FightScene";
        SpecialPropertyData weaponProperty, characterProperty;
        // Each out value is checked for null and for the Music type before its Value is used as a
        // track name.
        CustomFunc.CheckSpecial(out weaponProperty, out characterProperty);
        if (weaponProperty != null)
        {
            if (weaponProperty.Type == SpecialPropertyType.Music)
            {
                bgMusciStr = weaponProperty.Value;
            }
        }
        if (characterProperty != null)
        {
            if (characterProperty.Type == SpecialPropertyType.Music)
            {
                bgMusciStr = characterProperty.Value;
            }
        }
        AudioManager.Instance.PlayMusic(bgMusciStr);
    }

    void OnDisable()
    {
        this.RemoveXJListener("GameWin", GameWin);
        this.RemoveXJListener("GameLose", GameLose);
        this.RemoveXJListener("CreateEnemy", CreateKey);
        AudioManager.Instance.StopMusic();
    }

    void Update()
    {
        // The casts avoid integer division. With 3 of 10 kills the ratio is 0.3, where integer
        // division would give 0.
        float percent = (float)FightSceneManager.instance.accumulatorKillNum / (float)FightSceneManager.instance.accumulatorTargetNum;
        // Each frame covers about deltaTime * 2 of the remaining gap, so at 50 fps that is 4%. The
        // fill snaps to the target once it is within 0.01.
        skillImage.fillAmount = Mathf.Lerp(skillImage.fillAmount, percent, Time.deltaTime * 2);
        if (Mathf.Abs(skillImage.fillAmount - percent) < 0.01f)
        {
            skillImage.fillAmount = percent;
        }
        // This runs every frame, so the button stays visible for as long as the ratio is at or
        // above 1.
        if (percent >= 1.0f)
        {
            timeButton.gameObject.SetActive(true);
            skillImage.transform.parent.gameObject.SetActive(false);
        }
    }

    public void UpdateSkill()
    {
    }

    /// <summary>
    /// sender must be a Character. Opponent, Knife and Ragdoll each get one key for press index 0,
    /// a Boss gets one key per pressList entry, and other types get none.
    /// </summary>
    public void CreateKey(object sender, System.EventArgs args)
    {
        Character enemy = (Character)sender;
        if (enemy.CharacterType == CharacterType.Opponent || enemy.CharacterType==CharacterType.Knife)
        {
            GameObject prefab = Resources.Load("View/FightScene/KeyObject/KeyObject") as GameObject;
            GameObject item = Instantiate(prefab);
            item.transform.SetParent(keys, false);
            item.GetComponent<KeyObject>().Init(enemy, 0);
        }
        if (enemy.CharacterType == CharacterType.Boss)
        {
            CreateBossKeys(enemy);
        }
        if (enemy.CharacterType == CharacterType.Ragdoll)
        {
            GameObject prefab = Resources.Load("View/FightScene/KeyObject/KeyObject") as GameObject;
            GameObject item = Instantiate(prefab);
            item.transform.SetParent(keys, false);
            item.GetComponent<KeyObject>().Init(enemy, 0);
        }
    }

    public void CreateBossKeys(Character character)
    {
        for (int i = 0; i < character.pressList.Count; i++)
        {
            GameObject prefab = Resources.Load("View/FightScene/KeyObject/KeyObject") as GameObject;
            GameObject item = Instantiate(prefab);
            item.transform.SetParent(keys, false);
            item.GetComponent<KeyObject>().Init(character, i);
        }
    }

    public void Reload()
    {
    }

    public void UpdateGun()
    {
    }

    public void DynamicChangeBulletNum()
    {

    }

    public void UpdateTargetNum(int index, GameObject target)
    {
    }

    public void GameWin(object sender, System.EventArgs args)
    {
        this.PushXJView(new WinViewContext());
    }

    /// <summary>
    /// The delay gives the warning animation two seconds before the lose view is pushed.
    /// </summary>
    public void GameLose(object sender, System.EventArgs args)
    {
        StartCoroutine(DelayOpenLoseView(2.0f));
    }

    public IEnumerator DelayOpenLoseView(float time)
    {
        // PressError means the wrong direction was pressed (LoseView shows that text). Only then
        // is the warning shown.
        if(CustomData.Instance.dataUnion.deadType==DeadType.PressError)
        {
            Animator ani = ExtensionMethods.FindDeepChild(this.transform, "ErrorWarning").GetComponent<Animator>();
            if(ani!=null)
            {
                ani.gameObject.SetActive(true);
                ani.Play("ErrorWarning");
            }
        }
        yield return new WaitForSeconds(time);
        this.PushXJView(new LoseViewContext());
    }

    public void PauseGame()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        this.PushXJView(new PauseViewContext());
    }

    public void UpdataKillNum()
    {
        killNumText.text = string.Empty + FightSceneManager.instance.killNum;           
    }

}
