/*
 * Runs an endless fight scene. It spawns the player, opponents, falling knives and a periodic
 * boss, turns directional presses into kills, and shortens the pacing timers as kills pile up.
 * Presses arrive as "PressDir" events and go to HandlePress, which picks a matching opponent or
 * knife, or steps through the boss's press sequence, and calls Damage on it. Deaths come back as
 * "MonsterKilled" events, where the lists are pruned, replacements are scheduled and the kill
 * counters drive each difficulty step. Init must run before Update does anything, because it fills
 * the spawn position lists, registers the listeners, rolls the first timings and sets isStart.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class FightSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the scene's single manager, so other code can reach it without a scene
    /// lookup.
    /// </summary>
    public static FightSceneManager instance;
    private string sceneId;
    /// <summary>
    /// Gate for Update. Init sets it to true and PlayerKilled clears it, so all spawning and timers
    /// stop once the player dies.
    /// </summary>
    public bool isStart;
    public bool isTest;
    /// <summary>
    /// The player spawned by CreatePlayer. Press handling, escape items and the AllKill skill all
    /// read it, so nothing here works before Init has run.
    /// </summary>
    private Character mainCharacter;
    /// <summary>
    /// Assigned when a boss spawns in MonsterKilled. HandlePress reads its press list only while
    /// the boss is the single remaining enemy.
    /// </summary>
    public Character boss;

    /// <summary>
    /// Opponents, ragdolls and the boss live here, and knives live in knifeList. MonsterKilled
    /// removes entries, so both lists hold only characters that are still alive.
    /// </summary>
    private List<Character> enemyList = new List<Character>();
    public List<Character> knifeList = new List<Character>();
    /// <summary>
    /// Both spawn points are used by index: element 0 is the left spawn and element 1 is the right
    /// spawn, so the "opponentGeneratePos" object needs at least two children.
    /// </summary>
    private List<Transform> opponentGeneratePos = new List<Transform>();
    private List<Transform> opponentTargetPosList = new List<Transform>();
    /// <summary>
    /// Its first half holds the left knife spawn points and its second half the right ones. Update
    /// splits the list at Count / 2.
    /// </summary>
    private List<Transform> knifePosList = new List<Transform>();

    #region the awareness all of mechaism
    [Header("Left Knife Config------------------------------------------------------------------------------")]
    public float minKnifeIntervalTime = 10;
    public float maxKnifeIntervalTime = 12;
    /// <summary>
    /// The current left-side spawn interval, compared against knifeIntervalTimer in Update.
    /// </summary>
    private float knifeIntervalTime;
    private float knifeIntervalTimer;

    [Header("Right Knife Config------------------------------------------------------------------------------")]
    public float minKnifeIntervalTime2 = 10;
    public float maxKnifeIntervalTime2 = 12;
    private float knifeIntervalTime2;
    private float knifeIntervalTimer2;

    [Header("Knife Reduce Time------------------------------------------------------------------------------")]
    public int killTargetNumForKnife = 5;
    public float knifeReduceTime = 1;
    public float minMinKnifeTime = 1;
    /// <summary>
    /// Kills counted toward the next knife step. The counter resets to 0 each time a step fires.
    /// </summary>
    private int killNumForKnife;

    /// <summary>
    /// player's kill num
    /// </summary>
    public int killNum = 0;

    [Header("Opponent------------------------------------------------------------------------------")]
    public float minDelayAttackTime = 5;
    public float maxDelayAttackTime = 10;
    public float delayReduceTime = 0.5f;
    public float killTargetNumForDelayAttack = 5;
    public float minMinOpponentDelayAttackTime = 1;
    /// <summary>
    /// Copied into every new opponent and knife when it is created, so a change here only affects
    /// characters spawned afterwards.
    /// </summary>
    private float delayAttackTime;
    private float delayAttackTimer;
    private float killNumForDelayAttack;

    [Header("Boss------------------------------------------------------------------------------")]
    public float minBossDelayAttackTime = 7;
    public float maxBossDelayAttackTime = 15;
    public float delayBossReduceTime = 0.5f;
    public float minMinBossDelayAttackTime = 1;
    private float delayBossAttackTime;
    private float delayBossAttackTimer;
    private float killNumForBossDelayAttack;

    /// <summary>
    /// Kills needed before each step that shortens the boss attack delay. This works like the
    /// opponent step but has its own counter.
    /// </summary>
    public float killTargetNumForBossDelayAttack = 10;
    /// <summary>
    /// Every this many kills, JudgeGenerateBoss enters the boss phase.
    /// </summary>
    public int killNumTargetForBoss = 6;
    private int killNumForBoss;
    /// <summary>
    /// True from the moment the boss phase starts until the boss's whole press sequence has been
    /// hit. While true, knives stop spawning and killed opponents are not replaced.
    /// </summary>
    private bool isStartBoss;
    /// <summary>
    /// How many steps of the boss press sequence have been hit correctly so far. It resets to 0
    /// when a boss phase starts and when the sequence completes.
    /// </summary>
    private int currBossPressIndex;
    private bool isStartBossTrue;
    /// <summary>
    /// The number of CreateEnemyByDir coroutines still waiting to spawn. The boss appears only
    /// after this reaches 0, so no late opponent shows up next to it.
    /// </summary>
    private int willCreateOpponentNum;

    /// <summary>
    /// True while the all-kill skill is on cooldown. OnTimeReduce clears it after accumulatorTime
    /// seconds of unscaled time.
    /// </summary>
    private bool isStartAccumulator;
    [Header("Accumulator------------------------------------------------------------------------------")]
    public int accumulatorTargetNum = 5;
    public float accumulatorTime = 3;
    public float timeScale = 0.2f;
    private float accumulatorTimer;
    [HideInInspector]
    public int accumulatorKillNum = 0;

    [Header("OpponentGenerateDelayTime------------------------------------------------------------------------------")]
    public float minDelayDeathTime = 2.5f;
    public float maxDelayDeathTime = 3;
    public float delayDeathReduceTime = 0.5f;
    public float killTargetNumForDelayDeath = 5;
    public float minMinOpponentDelayDeathTime = 1;
    /// <summary>
    /// How long CreateEnemyByDir waits before replacing a killed opponent. It shrinks in steps, the
    /// same way the attack delay does.
    /// </summary>
    private float delayDeathTime;
    private float delayDeathTimer;
    private float killNumForDelayDeath;

    #endregion

    #region ReverseKey
    [Header("ReverseKeyList------------------------------------------------------------------------------")]
    public List<ReverseKeyTimeCount> reverseKeyList = new List<ReverseKeyTimeCount>();
    private float reverseKeyTimer;
    private int currForReverseIndex;
    /// <summary>
    /// Percentage from 0 to 100 that a newly created character gets a reversed key. It stays 0
    /// until the first reverse entry is reached.
    /// </summary>
    private float currReverseKeyChance;

    #endregion

    #region Judge
    [Header("ShowJudgeLevel------------------------------------------------------------------------------")]
    public List<JudgeLevel> judgeLevelList = new List<JudgeLevel>();
    /// <summary>
    /// Index of the next judge level to announce. It only moves forward.
    /// </summary>
    private int currJudgeLevelIndex;

    #endregion

    [Header("AnimationDelayList------------------------------------------------------------------------------")]
    public List<float> animationDelayList;


    public float coin;
    public GameObject normalBg;
    public GameObject specialCharcterBg;
    /// <summary>
    /// The sum of all SlowKnife item values. Each new knife's gravity and vertical speed are
    /// multiplied by one minus this value.
    /// </summary>
    public float knifeSpeedReduce;
    /// <summary>
    /// Set by a NoReverse item. It forces every new opponent, knife and boss step to a non-reversed
    /// key.
    /// </summary>
    private bool isNoReverse;
    /// <summary>
    /// True while the tutorial ragdolls or the first opponents are waiting for a press. The first
    /// ragdoll kill clears it.
    /// </summary>
    public bool isCanPressForTeacher;

    [Header("TimeScale------------------------------------------------------------------------------")]
    public float gameTimeScale = 1;
    #region Enter Function
    public bool isCanInit;
    public bool isCanStartNormal;
    public bool isEnterTeacherView;
    private void OnEnable()
    {
    }
    /// <summary>
    /// Registers the three event handlers that drive the fight. Init calls this once, and OnDisable
    /// removes the same handlers.
    /// </summary>
    public void OnAddListener()
    {
        XJEventManager.Instance.AddListener("PressDir", HandlePressDir);
        XJEventManager.Instance.AddListener("MonsterKilled", MonsterKilled);
        XJEventManager.Instance.AddListener("GameLose", PlayerKilled);
    }
    private void OnDisable()
    {
        XJEventManager.Instance.RemoveListener("PressDir", HandlePressDir);
        XJEventManager.Instance.RemoveListener("MonsterKilled", MonsterKilled);
        XJEventManager.Instance.RemoveListener("GameLose", PlayerKilled);
    }
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Only the UI is set up here. Init is not called, so isStart stays false and Update does
    /// nothing until Init runs.
    /// </summary>
    void Start()
    {
        UIManager.Instance.Init();
        ContextManager.Instance.Push(new FightSceneViewContext());
    }

    /// <summary>
    /// Runs every frame once isStart is set. Outside the boss phase and during normal play, it
    /// drives the two knife spawn timers. It then ticks the skill cooldown, and during normal play
    /// it advances the reverse-key schedule.
    /// </summary>
    public void Update()
    {
        if (!isStart)
        {
            return;
        }
        if (!isStartBoss)
        {
            if (isCanStartNormal)
            {
                knifeIntervalTimer += Time.deltaTime;
                if (knifeIntervalTimer >= knifeIntervalTime)
                {
                    knifeIntervalTimer = 0;
                    // The integer overload of Random.Range excludes its upper bound. With 6 knife
                    // points, this picks index 0, 1 or 2 here, and the right-side call picks 3, 4
                    // or 5.
                    int leftIndex = UnityEngine.Random.Range(0, knifePosList.Count / 2);
                    CreateKnife("1000", knifePosList[leftIndex].position, EnemyDirection.Left);
                    // Picks one of four entry sounds, Knife_Enter0 through Knife_Enter3.
                    int index = UnityEngine.Random.Range(0, 4);
                    AudioManager.Instance.PlayTone("Knife_Enter" + index);
                }

                knifeIntervalTimer2 += Time.deltaTime;
                if (knifeIntervalTimer2 >= knifeIntervalTime2)
                {
                    knifeIntervalTimer2 = 0;
                    int RightIndex = UnityEngine.Random.Range(knifePosList.Count / 2, knifePosList.Count);
                    CreateKnife("1000", knifePosList[RightIndex].position, EnemyDirection.Left);
                    int index = UnityEngine.Random.Range(0, 4);
                    AudioManager.Instance.PlayTone("Knife_Enter" + index);
                }
            }
        }
        OnTimeReduce();

        if (isCanStartNormal)
        {
            OnReverseKey();
        }
    }
    private void GameStart(object sender, EventArgs args)
    {
        Init();
    }

    #endregion

    #region Event Action

    /// <summary>
    /// Prepares a round. It applies gameTimeScale first, so that a TimeSpeedUp item applied later
    /// in CreatePlayer adds to it instead of being overwritten. It then collects the child
    /// transforms of the three scene position objects, rolls every first timing from its min and
    /// max, spawns the player and starts the first enemy wave.
    /// </summary>
    public void Init()
    {
        Time.timeScale = gameTimeScale;
        OnAddListener();
        knifePosList.AddRange(GameObject.Find("KnifePos").transform.GetComponentsInChildrenExceptSelf<Transform>());
        opponentGeneratePos.AddRange(GameObject.Find("opponentGeneratePos").transform.GetComponentsInChildrenExceptSelf<Transform>());
        opponentTargetPosList.AddRange(GameObject.Find("opponentTargetPos").transform.GetComponentsInChildrenExceptSelf<Transform>());
        knifeIntervalTime = UnityEngine.Random.Range(minKnifeIntervalTime, maxKnifeIntervalTime);
        knifeIntervalTime2 = UnityEngine.Random.Range(minKnifeIntervalTime2, maxKnifeIntervalTime2);
        delayAttackTime = UnityEngine.Random.Range(minDelayAttackTime, maxDelayAttackTime);
        delayBossAttackTime = UnityEngine.Random.Range(minBossDelayAttackTime, maxBossDelayAttackTime);
        delayDeathTime = UnityEngine.Random.Range(minDelayDeathTime, maxDelayDeathTime);
        CreatePlayer("0", new Vector3(0, 0, 0));
        StartCoroutine(CreateInitEnemy(0.1f));
        isStart = true;
    }
    /// <summary>
    /// Restarts the opening wave after the tutorial. The isFirstHelp preference is already 1 by
    /// then, so this shows the countdown and spawns two regular opponents.
    /// </summary>
    internal void CreateOpponentAfterRagdoll()
    {
        StartCoroutine(CreateInitEnemy(0.1f));
    }


    /// <summary>
    /// During a boss fight with nothing else alive, each press is checked against the next step of
    /// the boss's sequence. Otherwise the press goes to the opponent or knife whose key matches.
    /// When nothing matches, the press counts as an error.
    /// </summary>
    public void HandlePress(PressArgs args, PressDir dir)
    {
        int index = 0;
        // The boss sequence is only used when the boss is the only enemy and no knife is falling.
        // While anything else is still alive, presses go through the normal matching below.
        if (isStartBoss && enemyList.Count == 1 && knifeList.Count == 0 && enemyList[0].CharacterType == CharacterType.Boss)
        {
            int pressIndex = currBossPressIndex;
            if (boss.generateDir == EnemyDirection.Left)
            {
                // A boss that spawned on the left reads its sequence back to front. With 5 steps,
                // the first press checks index 4, then 3, and so on down to 0.
                pressIndex = boss.pressList.Count - pressIndex - 1;
            }
            PressInfo pressData = boss.pressList[pressIndex];
            if (CustomFunc.JudgeKey(pressData, dir))
            {
                boss.BossRight(pressIndex);
                mainCharacter.PlayAnimationByKill(CharacterType.Boss, boss.transform);
                currBossPressIndex++;
                // Once the last step is hit, the boss phase ends and the boss takes its Damage.
                // willCreateOpponentNum is zeroed so that the next boss phase starts counting from
                // zero.
                if (currBossPressIndex >= boss.pressList.Count)
                {
                    currBossPressIndex = 0;
                    isStartBoss = false;
                    willCreateOpponentNum = 0;
                    boss.Damage();
                }
                else
                {
                    AudioManager.Instance.PlayTone("NormalAttack");
                }
            }
            else
            {
                HandleErrorEscape();
            }
            return;
        }

        // JudgeKeys returns a negative index when no character in the list matches the direction.
        // In that case the character stays null.
        index = CustomFunc.JudgeKeys(enemyList, dir);
        Character character = index >= 0 ? enemyList[index] : null;
        index = CustomFunc.JudgeKeys(knifeList, dir);
        Character knife = index >= 0 ? knifeList[index] : null;


        if (character != null && knife != null)
        {
            // When both an opponent and a knife match, the one with the larger delayAttackTimer is
            // hit. On a tie, the opponent is hit.
            if (character.delayAttackTimer >= knife.delayAttackTimer)
            {
                mainCharacter.PlayAnimationByKill(CharacterType.Opponent, character.transform);
                character.Damage();
            }
            else
            {
                mainCharacter.PlayAnimationByKill(CharacterType.Knife, knife.transform);
                knife.Damage();
            }
        }
        else if (character != null)
        {
            character.Damage();
            mainCharacter.PlayAnimationByKill(CharacterType.Opponent, character.transform);
        }
        else if (knife != null)
        {
            mainCharacter.PlayAnimationByKill(CharacterType.Knife, knife.transform);
            knife.Damage();
        }
        else
        {
            HandleErrorEscape();
        }

    }

    /// <summary>
    /// Called for a wrong press. During the tutorial (isCanStartNormal false) a miss is ignored.
    /// Otherwise one charge from the first ErrorEscape item that still has charges absorbs the
    /// miss. With no charge left, the miss is fatal: the dead type is recorded as PressError and
    /// the player takes Damage.
    /// </summary>
    public void HandleErrorEscape()
    {
        if (!isCanStartNormal)
        {
            return;
        }
        bool isPressFatal = true;
        Debugx.Log("111");
        for (int i = 0; i < mainCharacter.itemDataList.Count; i++)
        {
            Debugx.Log("222");
            SpecialPropertyData specialPropertyData = mainCharacter.itemDataList[i];
            if (specialPropertyData != null)
            {
                Debugx.Log("333");
                if (specialPropertyData.Type == SpecialPropertyType.ErrorEscape)
                {
                    Debugx.Log("444");
                    // The charge counter lives on the player. For example, a CurrErrorEscape of 2
                    // absorbs two misses, and the third miss kills.
                    if (mainCharacter.CurrErrorEscape > 0)
                    {
                        mainCharacter.CurrErrorEscape -= 1;
                        isPressFatal = false;
                        break;
                    }
                }
            }
        }

        if (isPressFatal)
        {
            AudioManager.Instance.PlayTone("Press_Error");
            CustomData.Instance.dataUnion.deadType = DeadType.PressError;
            mainCharacter.PlayAnimationByKill(CharacterType.Player, null);
            mainCharacter.Damage();
        }
    }

    /// <summary>
    /// Returns true and uses one charge when the player has a KnifeEcape item with charges left.
    /// Only the first KnifeEcape item found is checked: if its counter is 0, the method returns
    /// false without looking at later items.
    /// </summary>
    public bool HandleKnifeEcape()
    {
        for (int i = 0; i < mainCharacter.itemDataList.Count; i++)
        {
            SpecialPropertyData data = mainCharacter.itemDataList[i];
            if (data != null)
            {
                if (data.Type == SpecialPropertyType.KnifeEcape)
                {
                    if (mainCharacter.CurrKnifeEscape > 0)
                    {
                        mainCharacter.CurrKnifeEscape -= 1;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Handles each direction press. It runs the game logic first, then adds an indicator to
    /// testRoot, which is cleared whenever it already holds 7 or more indicators.
    /// </summary>
    private void HandlePressDir(object sender, EventArgs e)
    {
        if (FightSceneView.Instance.testRoot.childCount >= 7)
        {
            FightSceneView.Instance.testRoot.DestroyChildren();
        }
        PressArgs pressArgs = (PressArgs)e;
        PressDir dir = pressArgs.dir;
        HandlePress(pressArgs, dir);

        GameObject obj = Resources.Load("View/FightScene/KeyObject/KeyObjectTest") as GameObject;
        GameObject curr = GameObject.Instantiate(obj) as GameObject;
        curr.transform.SetParent(FightSceneView.Instance.testRoot, false);
        if (dir == PressDir.Middle)
        {
            curr.transform.Find("image").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["KeyObject"]["circle"];
            // The indicator is turned by a quarter turn per enum step, so the direction's enum
            // value times 90 gives its on-screen angle.
            curr.transform.Rotate(0, 0, (int)dir * 90);
        }
        else
        {
            curr.transform.Find("image").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["KeyObject"]["arrow_green"];
            curr.transform.Rotate(0, 0, (int)dir * 90);
        }

    }

    /// <summary>
    /// Stops the fight and records the best score. The blood effect plays only when the death was
    /// not caused by a wrong press.
    /// </summary>
    private void PlayerKilled(object sender, EventArgs e)
    {
        Debugx.Log("GameOver!!!!!!!!!!!!!!!!!!");
        isStart = false;
        if (CustomData.Instance.dataUnion.deadType == DeadType.PressError)
        {
            Debugx.Log("the player is dead by pressError...");
        }
        else
        {
            Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", mainCharacter.transform.position, null, -(int)mainCharacter.transform.localScale.x);
        }
        int maxHistoryScore = GameData.Instance.profileDictionary["0"].EndlessMaxKillNum;

        // A score equal to the stored best still counts, so matching the record rewrites it and
        // submits the score again.
        if (killNum >= maxHistoryScore)
        {
            GameData.Instance.profileDictionary["0"].EndlessMaxKillNum = killNum;
            PluginManager.Instance.SubmitScore(killNum);
        }

    }

    /// <summary>
    /// Reacts to every death. It removes the dead character from its list and schedules a
    /// replacement or the boss. Ragdoll deaths drive the tutorial. Every other death advances all
    /// the kill counters, and each difficulty step is checked once per kill.
    /// </summary>
    private void MonsterKilled(object sender, EventArgs e)
    {
        Character character = (Character)sender;
        if (character.CharacterType == CharacterType.Knife)
        {
            knifeList.Remove(character);
        }
        if (character.CharacterType == CharacterType.Opponent)
        {
            enemyList.Remove(character);
            if (!isStartBoss)
            {
                EnemyDirection dir = character.generateDir;
                // The replacement appears on the same side as the opponent that died, after
                // delayDeathTime. No replacement is made during the boss phase.
                StartCoroutine(CreateEnemyByDir(dir));
            }
        }

        if (character.CharacterType == CharacterType.Boss)
        {
            enemyList.Remove(character);
            // A defeated boss restarts the opening wave of two opponents, one on each side.
            StartCoroutine(CreateInitEnemy(0.1f));
        }

        // The boss spawns only when the boss phase is active and the last non-boss enemy has just
        // died, with no knife left and no replacement still pending.
        if (isStartBoss && character.CharacterType != CharacterType.Boss && enemyList.Count == 0 && knifeList.Count == 0 && willCreateOpponentNum <= 0)
        {
            EnemyDirection dir = UnityEngine.Random.Range(0, 2) == 0 ? EnemyDirection.Right : EnemyDirection.Left;
            if (dir == EnemyDirection.Right)
            {
                boss = CreateBoss("200", opponentGeneratePos[0].position, EnemyDirection.Left);
            }
            else
            {
                Character curr = CreateBoss("200", opponentGeneratePos[1].position, EnemyDirection.Right);
                curr.SwitchDirection();
                boss = curr;
            }
        }


        // Tutorial kills. The first kill spawns a second ragdoll on the right with a reversed key.
        // The second kill hands over to DelayStartGameAfterTeacher. The method returns here, so
        // ragdoll kills never touch the difficulty counters or the coins.
        if (character.CharacterType == CharacterType.Ragdoll)
        {
            isCanPressForTeacher = false;
            enemyList.Remove(character);
            killNum++;
            if (killNum >= 2)
            {
                FightSceneView.Instance.teacher_mask.SetActive(false);
                StartCoroutine(DelayStartGameAfterTeacher(1));
            }
            if (killNum == 1)
            {
                FightSceneView.Instance.teacher_mask.SetActive(false);
                Character opponent = CreateRagdoll("100", opponentGeneratePos[1].position, EnemyDirection.Right, CharacterType.Ragdoll, 1);
                opponent.SwitchDirection();
            }
            return;
        }
        killNum++;


        FightSceneView.Instance.UpdataKillNum();
        if (character.deadType == Character.DeadType.Normal)
        {
            // Only normal kills charge the skill. An AddAccumulator of 0 or 1 adds 1 per kill, and
            // a value of 3 adds 3.
            accumulatorKillNum += 1+(int)(mainCharacter.AddAccumulator==0?0:mainCharacter.AddAccumulator-1);
        }

        killNumForBoss++;
        killNumForDelayAttack++;
        killNumForBossDelayAttack++;
        killNumForKnife++;
        killNumForDelayDeath++;

        JudgeKillForDelayAttack();
        JudgeKillForIntervalKnife();
        JudgeKillForDelayDeath();
        JudgeKillForBossAttack();
        JudgeGenerateBoss();
        JudgeKillForJudgeLevel();
        FightSceneView.Instance.UpdateSkill();
        coin += character.MonsterInfo.Coin;
    }

    /// <summary>
    /// Ends the tutorial after the given wait. It blocks UI presses, opens the tip view and resets
    /// killNum to 0, so the two tutorial kills are not counted in the score.
    /// </summary>
    public IEnumerator DelayStartGameAfterTeacher(float time)
    {
        yield return new WaitForSeconds(time);
        isEnterTeacherView = true;
        CustomData.Instance.dataUnion.mainCharacter.pressAttacks.isCanPressForUI = false;
        ContextManager.Instance.Push(new TipViewContext());
        killNum = 0;

    }


    /// <summary>
    /// Schedules one replacement opponent. The pending counter goes up for the whole wait, which
    /// holds back the boss spawn until this opponent exists.
    /// </summary>
    public IEnumerator CreateEnemyByDir(EnemyDirection dir)
    {
        willCreateOpponentNum++;
        yield return new WaitForSeconds(delayDeathTime);
        willCreateOpponentNum--;
        if (dir == EnemyDirection.Left)
        {
            CreateOpponent("100", opponentGeneratePos[0].position, EnemyDirection.Left);
        }
        else
        {
            Character opponent = CreateOpponent("100", opponentGeneratePos[1].position, EnemyDirection.Right);
            opponent.SwitchDirection();
        }
    }

    /// <summary>
    /// Builds the opening wave. After the tutorial (isFirstHelp is 1), it plays the "TimeCount"
    /// countdown if that object exists, waits, and then spawns one opponent on each side. On the
    /// very first run (isFirstHelp is 0), it marks the tutorial as seen and spawns a single ragdoll
    /// instead.
    /// </summary>
    public IEnumerator CreateInitEnemy(float time)
    {

        if (PlayerPrefs.GetInt("isFirstHelp") == 1)
        {
            yield return new WaitForSeconds(1);
            if (GameObject.Find("TimeCount") != null)
            {

                Animator ani = GameObject.Find("TimeCount").GetComponent<Animator>();
                if (ani != null)
                {
                    ani.enabled = true;
                }

                // Waits 1 second plus 3.4 seconds for the countdown, and then the extra delay
                // below, before any opponent appears.
                yield return new WaitForSeconds(3.4f);
                ani.gameObject.SetActive(false);

            }

        }
        yield return new WaitForSeconds(time);

        if (PlayerPrefs.GetInt("isFirstHelp") == 1)
        {
            isCanPressForTeacher = true;
            CreateOpponent("100", opponentGeneratePos[0].position, EnemyDirection.Left, true);
            Character opponent = CreateOpponent("100", opponentGeneratePos[1].position, EnemyDirection.Right, true);
            opponent.SwitchDirection();
        }

        // This check must come after the block above: on a first run the preference is set to 1
        // here, and with the order reversed the same call would also spawn the regular opponents.
        if (PlayerPrefs.GetInt("isFirstHelp") == 0)
        {
            PlayerPrefs.SetInt("isFirstHelp", 1);
            CreateRagdoll("100", opponentGeneratePos[0].position, EnemyDirection.Left);
        }
    }

    /// <summary>
    /// Every killTargetNumForDelayAttack kills, both bounds drop by delayReduceTime and a new delay
    /// is drawn. With 5 to 10 and a step of 0.5, the first step draws from 4.5 to 9.5.
    /// </summary>
    private void JudgeKillForDelayAttack()
    {
        if (killNumForDelayAttack >= killTargetNumForDelayAttack)
        {
            killNumForDelayAttack = 0;
            minDelayAttackTime -= delayReduceTime;
            maxDelayAttackTime -= delayReduceTime;
            delayAttackTime = UnityEngine.Random.Range(minDelayAttackTime, maxDelayAttackTime);
            // Clamp with the value itself as the upper bound only raises the value. A draw of 0.6
            // with a floor of 1 becomes 1, while 3 stays 3.
            delayAttackTime = Mathf.Clamp(delayAttackTime, minMinOpponentDelayAttackTime, delayAttackTime);
        }
    }
    /// <summary>
    /// Shortens the left and right knife intervals together. For example, 10 to 12 with a step of 1
    /// becomes 9 to 11, and a draw below minMinKnifeTime is raised to it.
    /// </summary>
    public void JudgeKillForIntervalKnife()
    {
        if (killNumForKnife >= killTargetNumForKnife)
        {
            killNumForKnife = 0;
            minKnifeIntervalTime -= knifeReduceTime;
            maxKnifeIntervalTime -= knifeReduceTime;
            minKnifeIntervalTime2 -= knifeReduceTime;
            maxKnifeIntervalTime2 -= knifeReduceTime;
            knifeIntervalTime = UnityEngine.Random.Range(minKnifeIntervalTime, maxKnifeIntervalTime);
            knifeIntervalTime2 = UnityEngine.Random.Range(minKnifeIntervalTime2, maxKnifeIntervalTime2);
            knifeIntervalTime = Mathf.Clamp(knifeIntervalTime, minMinKnifeTime, knifeIntervalTime);
            knifeIntervalTime2 = Mathf.Clamp(knifeIntervalTime2, minMinKnifeTime, knifeIntervalTime2);
        }
    }
    /// <summary>
    /// The same stepping as the opponent delay, applied to the boss attack delay with its own
    /// counter and floor.
    /// </summary>
    public void JudgeKillForBossAttack()
    {
        if (killNumForBossDelayAttack >= killTargetNumForBossDelayAttack)
        {
            killNumForBossDelayAttack = 0;
            minBossDelayAttackTime -= delayBossReduceTime;
            maxBossDelayAttackTime -= delayBossReduceTime;
            delayBossAttackTime = UnityEngine.Random.Range(minBossDelayAttackTime, maxBossDelayAttackTime);
            delayBossAttackTime = Mathf.Clamp(delayBossAttackTime, minMinBossDelayAttackTime, delayBossAttackTime);
        }
    }

    /// <summary>
    /// Shortens the wait before a killed opponent is replaced. With 2.5 to 3 and a step of 0.5, the
    /// first step draws from 2 to 2.5, never below minMinOpponentDelayDeathTime.
    /// </summary>
    private void JudgeKillForDelayDeath()
    {
        if (killNumForDelayDeath >= killTargetNumForDelayDeath)
        {
            killNumForDelayDeath = 0;
            minDelayDeathTime -= delayDeathReduceTime;
            maxDelayDeathTime -= delayDeathReduceTime;
            delayDeathTime = UnityEngine.Random.Range(minDelayDeathTime, maxDelayDeathTime);
            delayDeathTime = Mathf.Clamp(delayDeathTime, minMinOpponentDelayDeathTime, delayDeathTime);
        }
    }

    /// <summary>
    /// Shows the current judge level's text and color when killNum equals its targetTime exactly,
    /// then moves to the next entry. Because the check uses equality and runs once per kill, an
    /// entry whose targetTime is already behind killNum is never shown.
    /// </summary>
    private void JudgeKillForJudgeLevel()
    {
        if (currJudgeLevelIndex < judgeLevelList.Count && killNum == judgeLevelList[currJudgeLevelIndex].targetTime)
        {
            string label = judgeLevelList[currJudgeLevelIndex].showText;
            FightSceneView.Instance.judgeLevelAni.enabled = true;
            Debugx.Log("Great!!!!!");
            Text text = FightSceneView.Instance.judgeLevelAni.GetComponentInChildren<Text>();
            text.text = label;
            text.color = judgeLevelList[currJudgeLevelIndex].textColor;
            FightSceneView.Instance.judgeLevelAni.SetTrigger("JudgeLevel");
            currJudgeLevelIndex++;
        }
    }

    /// <summary>
    /// Starts a boss phase every killNumTargetForBoss kills. The boss itself only appears after
    /// MonsterKilled sees that the field has been cleared.
    /// </summary>
    public void JudgeGenerateBoss()
    {
        if (killNumForBoss >= killNumTargetForBoss)
        {
            killNumForBoss = 0;
            Debugx.Log("num for boss");
            currBossPressIndex = 0;
            isStartBoss = true;
        }
    }

    /// <summary>
    /// Spawns the player and sets up its weapon, skin and two special items. It then applies the
    /// effects of those items to the scene.
    /// </summary>
    private void CreatePlayer(string characterId, Vector3 position)
    {
        GameObject obj = Resources.Load("Prefab/Character/Player/Player") as GameObject;
        GameObject player = MonoBehaviour.Instantiate(obj);
        Character character = player.GetComponent<Character>();
        character.Initialize(CharacterType.Player, "0");
        player.transform.position = position;
        CustomData.Instance.dataUnion.mainCharacter = character;
        mainCharacter = character;
        // The profile stores offset ids. A WeaponId of 100003 becomes "3", and a CharacterId of
        // 100016 becomes skin "6".
        mainCharacter.ChangeWeapon("" + (int.Parse(GameData.Instance.profileDictionary["0"].WeaponId) - 100000));
        mainCharacter.ChangeSkin("" + (int.Parse(GameData.Instance.profileDictionary["0"].CharacterId) - 100010));
        SpecialPropertyData firstSpecialPropertyData, secondSpecialPropertyData;
        CustomFunc.CheckSpecial(out firstSpecialPropertyData, out secondSpecialPropertyData);
        // Both slots are added even when CheckSpecial returns null, which is why every loop over
        // itemDataList checks for null.
        mainCharacter.itemDataList.Add(firstSpecialPropertyData);
        mainCharacter.itemDataList.Add(secondSpecialPropertyData);
        mainCharacter.InitItemData();
        HandleSpecialProperty();
    }

    /// <summary>
    /// Applies the scene-wide effects of the player's items. SlowKnife values add up, and
    /// TimeSpeedUp adds to the time scale set in Init. For example, a gameTimeScale of 1 and an
    /// item value of 0.2 give a time scale of 1.2.
    /// </summary>
    public void HandleSpecialProperty()
    {
        for (int i = 0; i < mainCharacter.itemDataList.Count; i++)
        {
            if (mainCharacter.itemDataList[i] != null)
            {
                if (mainCharacter.itemDataList[i].Type == SpecialPropertyType.Bg)
                {
                    specialCharcterBg.SetActive(true);
                    normalBg.SetActive(false);
                }
                if (mainCharacter.itemDataList[i].Type == SpecialPropertyType.SlowKnife)
                {
                    knifeSpeedReduce += CustomFunc.GetFloat(mainCharacter.itemDataList[i]);
                }
                if (mainCharacter.itemDataList[i].Type == SpecialPropertyType.TimeSpeedUp)
                {
                    Time.timeScale += CustomFunc.GetFloat(mainCharacter.itemDataList[i]);
                }
                if (mainCharacter.itemDataList[i].Type == SpecialPropertyType.NoReverse)
                {
                    isNoReverse = true;
                }
            }
        }
    }

    public bool CalculateReverseIsHappen()
    {
        // The integer overload returns 0–99, so a chance of 30 matches 30 of the 100 possible rolls.
        float value = UnityEngine.Random.Range(0, 100);
        // Compared strictly, so a chance of 0 never reverses and a chance of 100 always does.
        return value < currReverseKeyChance;
    }

    /// <summary>
    /// Spawns a regular opponent with a random key direction and possibly a reversed key. It
    /// registers the opponent in enemyList and announces it with "CreateEnemy".
    /// </summary>
    public Character CreateOpponent(string characterId,
        Vector3 position,
        EnemyDirection dir = EnemyDirection.Left,
        bool isAutoCreate = false,
        int layer = 0,
        CharacterType type = CharacterType.Opponent,
        int endlessIndex = 0
        )
    {
        GameObject obj = Resources.Load("Prefab/Character/Opponent/Opponent" + characterId) as GameObject;
        GameObject curr = GameObject.Instantiate(obj) as GameObject;
        curr.transform.position = position;
        Character character = curr.GetComponent<Character>();
        PressDir randomDir = (PressDir)UnityEngine.Random.Range(0, 4);
        bool isReverse = CalculateReverseIsHappen();
        if (isNoReverse)
        {
            isReverse = false;
        }
        character.Initialize(type, characterId, dir, randomDir, isReverse);
        character.delayAttackTime = delayAttackTime;
        character.transform.name = "" + randomDir + " " + isReverse;
        enemyList.Add(character);
        // Skin pool for opponents. The player's own skin index is taken out so that opponents look
        // different: a player skin of 6 leaves 2, 3, 7 and 9. A player index outside the pool
        // leaves all five.
        List<int> indexList = new List<int>() { 2, 3, 6, 7, 9 };
        string currSkin = GameData.Instance.profileDictionary["0"].CharacterId;
        int currIndex = int.Parse(currSkin) - 100010;
        indexList.Remove(currIndex);
        int randomIndex = UnityEngine.Random.Range(0, indexList.Count);
        character.ChangeSkin("" + indexList[randomIndex]);
        character.ChangeWeapon("" + UnityEngine.Random.Range(0, 7));

        XJEventManager.Instance.PostNotification("CreateEnemy", character);
        return character;


    }

    /// <summary>
    /// Spawns a tutorial ragdoll. Its key is always Left, and it is reversed only when index is not
    /// 0, which is how the second tutorial ragdoll gets a reversed key.
    /// </summary>
    public Character CreateRagdoll(string characterId,
        Vector3 position,
        EnemyDirection dir = EnemyDirection.Left,
        CharacterType type = CharacterType.Ragdoll,
        int index = 0
        )
    {
        GameObject obj = Resources.Load("Prefab/Character/Opponent/Opponent" + characterId) as GameObject;
        GameObject curr = GameObject.Instantiate(obj) as GameObject;
        curr.transform.position = position;
        Character character = curr.GetComponent<Character>();
        PressDir randomDir = PressDir.Left;

        bool isReverse = index == 0 ? false : true;
        character.Initialize(type, characterId, dir, randomDir, isReverse);
        // A delay of 100000 is far above the few-second delays given to opponents, so the ragdoll
        // waits on the player instead of attacking.
        character.delayAttackTime = 100000;
        character.transform.name = "Ragdoll " + randomDir + " " + isReverse;
        enemyList.Add(character);
        List<int> indexList = new List<int>() { 2, 3, 6, 7, 9 };
        int randomIndex = UnityEngine.Random.Range(0, 5);
        character.ChangeSkin("" + indexList[randomIndex]);
        character.ChangeWeapon("" + UnityEngine.Random.Range(0, 7));

        XJEventManager.Instance.PostNotification("CreateEnemy", character);
        return character;
    }

    /// <summary>
    /// Spawns the boss with a sequence of 5 random steps, each of which may be reversed.
    /// HandlePress walks through these steps.
    /// </summary>
    public Character CreateBoss(string characterId,
        Vector3 position,
        EnemyDirection dir = EnemyDirection.Left,
        int layer = 0,
        CharacterType type = CharacterType.Boss
        )
    {
        GameObject obj = Resources.Load("Prefab/Character/Opponent/Opponent" + characterId) as GameObject;
        GameObject curr = GameObject.Instantiate(obj) as GameObject;
        curr.transform.position = position;
        Character character = curr.GetComponent<Character>();
        for (int j = 0, length = 5; j < length; j++)
        {
            PressDir randomDir = (PressDir)UnityEngine.Random.Range(0, 4);
            bool isReverseForBoss = CalculateReverseIsHappen();
            if (isNoReverse)
            {
                isReverseForBoss = false;
            }
            PressInfo pressData = new PressInfo(randomDir, isReverseForBoss);
            character.pressList.Add(pressData);
        }
        character.Initialize(type, characterId, dir, PressDir.Up);
        character.transform.name = "i am a boss";
        character.delayAttackTime = delayBossAttackTime;
        enemyList.Add(character);

        List<int> indexList = new List<int>() { 2, 3, 6, 7, 9 };
        string currSkin = GameData.Instance.profileDictionary["0"].CharacterId;
        int currIndex = int.Parse(currSkin) - 100010;
        indexList.Remove(currIndex);
        int randomIndex = UnityEngine.Random.Range(0, indexList.Count);
        character.ChangeSkin("" + indexList[randomIndex]);
        character.ChangeWeapon("" + UnityEngine.Random.Range(0, 7));

        XJEventManager.Instance.PostNotification("CreateEnemy", character);
        return character;


    }

    /// <summary>
    /// Spawns a falling knife into knifeList. A SlowKnife total of 0.2 multiplies its gravity and
    /// vertical speed by 0.8.
    /// </summary>
    public Character CreateKnife(string characterId,
        Vector3 position,
        EnemyDirection dir = EnemyDirection.Left,
        int layer = 0,
        CharacterType type = CharacterType.Knife,
        int endlessIndex = 0
        )
    {
        GameObject obj = Resources.Load("Prefab/Character/Opponent/Opponent" + characterId) as GameObject;
        GameObject curr = GameObject.Instantiate(obj) as GameObject;
        curr.transform.position = position;
        Character character = curr.GetComponent<Character>();
        PressDir randomDir = (PressDir)UnityEngine.Random.Range(0, 4);
        bool isReverse = CalculateReverseIsHappen();
        if (isNoReverse)
        {
            isReverse = false;
        }
        character.Initialize(type, characterId, dir, randomDir, isReverse);
        character.delayAttackTime = delayAttackTime;
        character.transform.name = "" + randomDir + " " + isReverse;
        knifeList.Add(character);
        if (knifeSpeedReduce != 0)
        {
            character.GetComponent<KnifeGroundMovement>().gravity *= 1 - knifeSpeedReduce;
            character.GetComponent<KnifeGroundMovement>().ySpeed *= 1 - knifeSpeedReduce;
        }


        XJEventManager.Instance.PostNotification("CreateEnemy", character);
        return character;
    }

    #endregion

    #region StartSkill
    /// <summary>
    /// Fires the all-kill skill once enough charge has built up and no cooldown is running. The
    /// charge resets to 0 when the skill fires.
    /// </summary>
    public void StartSkill()
    {
        if (!isStartAccumulator)
        {
            Debugx.Log("the isStartAccumulator is bool");
            if (accumulatorKillNum >= accumulatorTargetNum)
            {
                Debugx.Log("the time is changed");
                accumulatorKillNum = 0;
                StartCoroutine(AllKill(0.5f));
                isStartAccumulator = true;
            }
        }
    }

    public void OnTimeReduce()
    {
        if (isStartAccumulator)
        {
            // Uses unscaled time, so the cooldown lasts accumulatorTime real seconds whatever
            // Time.timeScale is.
            accumulatorTimer += Time.unscaledDeltaTime;
            if (accumulatorTimer >= accumulatorTime)
            {
                accumulatorTimer = 0;
                isStartAccumulator = false;
            }
        }
    }

    /// <summary>
    /// Plays the player's special attack and locks out presses and hits for its duration. After the
    /// given wait it kills every enemy and knife with the AllKill death type, which does not add to
    /// the skill charge, and then unlocks the player 0.1 seconds later.
    /// </summary>
    public IEnumerator AllKill(float time)
    {
        mainCharacter.transform.FindDeepChild("Collider").GetComponentInChildren<Collider2D>().enabled = false;
        mainCharacter.AnimationBridge.skeletonAnimation.loop = false;
        mainCharacter.AnimationBridge.skeletonAnimation.AnimationName = "attack_x";
        mainCharacter.pressAttacks.isForbid = true;
        yield return new WaitForSeconds(time);
        // Walks backwards, so an entry removed from the list during its own kill does not shift
        // the entries that have not been visited yet.
        for (int i = enemyList.Count - 1; i >= 0; i--)
        {
            if (enemyList[i] != null)
            {
                enemyList[i].Damage(null, 1000f, Character.DeadType.AllKill);
            }

        }
        if (knifeList.Count > 0)
        {
            for (int i = knifeList.Count - 1; i >= 0; i--)
            {
                if (knifeList[i] != null)
                {
                    knifeList[i].Damage(null, 1000f, Character.DeadType.AllKill);
                }

            }
        }
        yield return new WaitForSeconds(0.1f);
        mainCharacter.pressAttacks.isForbid = false;
        mainCharacter.transform.FindDeepChild("Collider").GetComponentInChildren<Collider2D>().enabled = true;
    }

    /// <summary>
    /// Steps through reverseKeyList by accumulated play time. Once the last entry is reached, the
    /// index stays clamped on it, so that entry's chance stays in force.
    /// </summary>
    private void OnReverseKey()
    {
        if (currForReverseIndex < reverseKeyList.Count)
        {
            reverseKeyTimer += Time.deltaTime;
            if (reverseKeyTimer >= reverseKeyList[currForReverseIndex].targetTime)
            {
                currReverseKeyChance = reverseKeyList[currForReverseIndex].chance;
                currForReverseIndex++;
                currForReverseIndex = Mathf.Clamp(currForReverseIndex, 0, reverseKeyList.Count - 1);
            }
        }
    }

    #endregion

    #region Custom Class

    /// <summary>
    /// One step of the reverse-key schedule. targetTime is in the seconds counted by
    /// reverseKeyTimer, and chance is a percentage from 0 to 100.
    /// </summary>
    [Serializable]
    public class ReverseKeyTimeCount
    {
        public float targetTime;
        public float chance;
    }

    /// <summary>
    /// One announcement. targetTime is compared with killNum, and showText and textColor are
    /// applied to the judge label.
    /// </summary>
    [Serializable]
    public class JudgeLevel
    {
        public int targetTime;
        public string showText;
        /// <summary>
        /// The 0 to 255 channel values are divided by 255 because Color takes components from 0 to
        /// 1.
        /// </summary>
        public Color textColor = new Color(236f / 255f, 253f / 255f, 160f / 255f);
    }
    #endregion
}
