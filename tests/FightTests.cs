// The fight round: each job through chapter 1 as the program joins it, keys read from the
// prompts' state, and the rules the round rests on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightTests
{
    /// <summary>
    /// These helpers are expression-bodied properties, so each is evaluated again on every use;
    /// after Fight, Play.Start or a restart they see the scene now open, not objects captured
    /// earlier.
    /// </summary>
    static FightSceneManager M => FightSceneManager.instance;
    static Character Player => CustomData.Instance.dataUnion.mainCharacter;
    static Profile Profile => GameData.Instance.profileDictionary["0"];
    /// <summary>
    /// The round's private enemyList, read by reflection; it is the live list, so its count changes
    /// as frames run.
    /// </summary>
    static List<Character> Enemies => Get<List<Character>>(M, "enemyList");
    /// <summary>
    /// Knives are included so the key one wants counts as wanted; the Blood filter drops characters
    /// already killed that either list still holds.
    /// </summary>
    static IEnumerable<Character> Alive => Enemies.Concat(M.knifeList).Where(c => c.Blood > 0);
    static List<KeyObject> Prompts => UnityEngine.Object.FindObjectsOfType<KeyObject>().ToList();
    /// <summary>
    /// Game time in seconds from the frame count at 30 frames per second, the rate Until and
    /// PlayUntil use; 90 frames read as 3 s, whatever timeScale is.
    /// </summary>
    static float Now => Time.frameCount / 30f;
    /// <summary>
    /// When this holds, PlayUntil and Unmatched take the wanted key from the boss's nearest prompt
    /// instead of a character's own pressDir.
    /// </summary>
    static bool BossAlone => M.boss != null && M.boss.Blood > 0 && Enemies.Count == 1 && M.knifeList.Count == 0;

    static T Get<T>(object o, string field)
    {
        // If no such field is found, GetField returns null and GetValue throws
        // NullReferenceException; a field of another type makes the cast throw
        // InvalidCastException.
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>
    /// Starts the program (on a save, or a new one) with profile 0 holding the given items and the
    /// tutorial seen unless it is the first time, then opens chapter 1.
    /// </summary>
    static string Fight(string weapon = null, string character = null, bool firstTime = false, string save = null)
    {
        // Play.Start gives back the save it used, and Fight returns it so a test can reopen that
        // save later.
        save = Play.Start(save);
        if (!firstTime)
        {
            // Set after the program has started and before the chapter is opened; with firstTime
            // the preference is left untouched.
            PlayerPrefs.SetInt("isFirstHelp", 1);
        }
        // A null argument keeps the item already in the profile.
        Profile.WeaponId = weapon ?? Profile.WeaponId;
        Profile.CharacterId = character ?? Profile.CharacterId;
        Play.Click("ChapterButton");
        Play.Click("Chapter1/Confirm");
        // The clicks must have switched the scene by the time they return, with no frames run
        // between.
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        return save;
    }

    static bool Until(Func<bool> done, float seconds)
    {
        // At most seconds × 30 frames, one at a time, stopping once done is true; 8 s allows 240
        // frames.
        for (int i = (int)(seconds * 30); i > 0 && !done(); i--)
        {
            Play.Frames(1);
        }
        // done is asked once more after the loop, so a condition first met on the last frame still
        // returns true.
        return done();
    }

    static bool Standing()
    {
        // The normal round is set up when exactly two enemies are present and both are in
        // OpponentGroundMovement.
        return Enemies.Count == 2 && Enemies.All(c => c.CurrentMovement is OpponentGroundMovement);
    }

    static PressDir Want(PressDir dir, bool reverse)
    {
        // A reversed (red) prompt wants the opposite key, found by adding 2 modulo 4; this needs
        // PressDir to have four values with each opposite pair two apart, so reversed value 1 asks
        // for 3 and reversed 3 for 1.
        return reverse ? (PressDir)(((int)dir + 2) % 4) : dir;
    }

    static PressDir Want(Character c)
    {
        return Want(c.pressDir, c.isReverse);
    }

    static PressDir Want(KeyObject prompt)
    {
        return Want(Get<PressDir>(prompt, "dir"), Get<bool>(prompt, "isReverse"));
    }

    /// <summary>
    /// The boss prompt next in turn: the one nearest the player.
    /// </summary>
    static KeyObject NextBossPrompt()
    {
        // Only prompts whose private character field is the boss, ordered by horizontal distance
        // from the player; with none left it gives null, and Want on that null throws inside Get.
        return Prompts.Where(k => Get<Character>(k, "character") == M.boss).OrderBy(k => Math.Abs(k.transform.position.x - Player.transform.position.x)).FirstOrDefault();
    }

    static void Press(PressDir dir)
    {
        // Up, Down and Left map to their arrows; any other value falls through to RightArrow.
        Play.Key(dir == PressDir.Up ? KeyCode.UpArrow : dir == PressDir.Down ? KeyCode.DownArrow : dir == PressDir.Left ? KeyCode.LeftArrow : KeyCode.RightArrow);
    }

    /// <summary>
    /// A direction no prompt on screen wants.
    /// </summary>
    static PressDir Unmatched()
    {
        // Directions wanted by every living enemy and knife but the boss, whether or not it has
        // come on stage yet.
        var wanted = Alive.Where(c => c != M.boss).Select(Want).ToList();
        // Boss prompts count only when the boss stands alone, and then only the nearest, as in
        // PlayUntil.
        if (BossAlone)
        {
            wanted.Add(Want(NextBossPrompt()));
        }
        // The first of Up, Left, Down, Right that nobody wants: with Up and Down wanted it returns
        // Left; First throws InvalidOperationException if all four are wanted.
        return new[] { PressDir.Up, PressDir.Left, PressDir.Down, PressDir.Right }.First(d => !wanted.Contains(d));
    }

    /// <summary>
    /// Plays right until done: the boss's next prompt when it stands alone, else the first living
    /// enemy or knife that has come on stage (only those that answer is given).
    /// </summary>
    static bool PlayUntil(Func<bool> done, float seconds, Func<Character, bool> answer = null)
    {
        // A pass with a press runs three frames, two after the key and the shared one, so the loop
        // can span up to three times seconds: 10 s allows 300 passes and up to 900 frames.
        for (int i = (int)(seconds * 30); i > 0 && !done(); i--)
        {
            // Only characters with a CurrentMovement are answered, enemies before knives; answer
            // lets a test leave some kinds alone, as the shooting and knife tests do.
            Character target = Alive.FirstOrDefault(c => c != M.boss && c.CurrentMovement != null && (answer == null || answer(c)));
            // No key is pressed while isCanPressForTeacher is false or the player is dead; those
            // passes just run one frame.
            if (M.isCanPressForTeacher && Player.Blood > 0 && (BossAlone || target != null))
            {
                // With the boss alone the target found above is ignored and the nearest boss
                // prompt is answered.
                Press(BossAlone ? Want(NextBossPrompt()) : Want(target));
                Play.Frames(2);
            }
            Play.Frames(1);
        }
        return done();
    }

    static string Text(string name)
    {
        return Play.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void TutorialTeachesAGreenThenARedPromptAndItsTipStartsTheRoundOnce()
    {
        // firstTime leaves isFirstHelp unset so the tutorial plays; the save is kept to reopen it
        // below.
        string save = Fight(firstTime: true);
        Assert.True(Until(() => M.isCanPressForTeacher && Prompts.Count == 1, 5));
        Character first = Enemies.Single();
        // The first tutorial enemy is a Ragdoll with a green prompt on the left.
        Assert.True(first.CharacterType == CharacterType.Ragdoll && !first.isReverse && first.transform.position.x < 0);
        Assert.NotNull(Play.Find("teacher_mask/guide1"));
        // The round timer's Animator stays off through the tutorial and is enabled only by the
        // tip's OK.
        Assert.False(Play.Find("TimeCount").GetComponent<Animator>().enabled);
        // A wrong press costs nothing before the round starts.
        Press(Want(first.pressDir, true));
        // The wrong key left both the tutorial enemy and the player alive.
        Assert.True(first.Blood > 0 && Player.Blood > 0);
        Press(Want(first));
        Assert.True(first.Blood <= 0);
        // The mask goes after the first kill and is back with guide2 for the red prompt.
        Assert.Null(Play.Find("teacher_mask"));

        Assert.True(Until(() => M.isCanPressForTeacher && Prompts.Count == 1, 5));
        Character second = Enemies.Single();
        Assert.True(second.isReverse && second.transform.position.x > 0);
        Assert.Equal("arrow_red", Prompts[0].transform.Find("image").GetComponent<Image>().sprite.name);
        Assert.NotNull(Play.Find("teacher_mask/guide2"));
        Press(Want(second));
        Assert.True(second.Blood <= 0);
        Assert.True(Until(() => Play.Find("TipView(Clone)") != null, 2));
        // The tutorial's two kills leave the kill count at 0.
        Assert.Equal(0, M.killNum);
        Play.Click("OK");
        Assert.True(Play.Find("TimeCount").GetComponent<Animator>().enabled);
        // After OK the normal round brings two opponents within 7 s, one on each side.
        Assert.True(Until(() => Enemies.Count(c => c.CharacterType == CharacterType.Opponent) == 2, 7));
        Assert.Contains(Enemies, c => c.transform.position.x < 0);
        Assert.Contains(Enemies, c => c.transform.position.x > 0);

        // Reopening the save without setting isFirstHelp: the round can start at once and no
        // Ragdoll comes, so the finished tutorial is not shown again.
        Play.Start(save);
        Play.Click("ChapterButton");
        Play.Click("Chapter1/Confirm");
        Assert.True(M.isCanStartNormal);
        Assert.True(Until(Standing, 8));
        Assert.DoesNotContain(Enemies, c => c.CharacterType == CharacterType.Ragdoll);
    }

    [Fact]
    public void MatchingKeyKillsAnOpponentWhoIsReplacedAndAWrongPressKillsThePlayer()
    {
        Fight();
        // Without the error escape item there is no escape icon root, unlike the item test below.
        Assert.Null(Play.Find("errorEscapeRoot"));
        Assert.True(Until(Standing, 8));
        // Single also fails the test unless exactly one enemy stands on the left.
        Character left = Enemies.Single(c => c.transform.position.x < 0);
        Press(Want(left));
        Assert.True(left.Blood <= 0);
        Assert.Equal(1, M.killNum);
        Assert.Equal("1", Text("killNum"));
        // The coin total stands at 10 after this first kill.
        Assert.Equal(10, M.coin);
        // Death movements pick one of the die states.
        Assert.True(Until(() => left.CurrentMovement is OpponentDeathMovement, 1));
        Assert.Matches("^die[0-3]$", left.CurrentMovement.AnimationState.ToString());
        // The replacement must come on the left 2.5 to 3.1 s after the kill, 75 to 93 frames by
        // Now.
        float killed = Now;
        Assert.True(Until(() => Enemies.Any(c => c.transform.position.x < 0), 4));
        Assert.InRange(Now - killed, 2.5f, 3.1f);

        // PlayUntil answers every prompt until five kills; the judge label then reads GOOD.
        Assert.True(PlayUntil(() => M.killNum >= 5, 30));
        Assert.Equal("GOOD", Text("JudgeLevel/Text"));
        // Waits for a living enemy or knife while presses are allowed, as the wrong press below
        // needs.
        Assert.True(Until(() => Alive.Any() && M.isCanPressForTeacher, 8));
        Press(Unmatched());
        // A key no prompt wants kills the player at once, records PressError and plays die0 or
        // die1.
        Assert.True(Player.Blood <= 0);
        Assert.Equal(DeadType.PressError, CustomData.Instance.dataUnion.deadType);
        Assert.Matches("^die[01]$", Player.CurrentMovement.AnimationState.ToString());
        Assert.NotNull(Play.Find("ErrorWarning"));
        // The lose view must not be up at 1.9 s and must be up by 2.2 s.
        Play.Seconds(1.9f);
        Assert.Null(Play.Find("LoseView(Clone)"));
        Assert.True(Until(() => Play.Find("LoseView(Clone)") != null, 0.3f));
        Assert.Equal("WRONG DIRECTION", Text("LoseView(Clone)/Image/Title"));
    }

    [Fact]
    public void OpponentLeftAloneShootsThePlayerAfterItsDelay()
    {
        Fight();
        Assert.True(Until(Standing, 8));
        // The first shot is expected from the opponent with the shorter delayAttackTime.
        float standing = Now, delay = Enemies.Min(c => c.delayAttackTime);
        Play.Frames(3);
        // Three frames after standing, every prompt's value fill is between half and just under
        // full.
        Assert.All(Prompts, k => Assert.InRange(k.transform.Find("value").GetComponent<Image>().fillAmount, 0.5f, 0.999f));
        // Only knives are answered, so the opponents are left to shoot; delay + 3 s leaves room
        // before giving up.
        Assert.True(PlayUntil(() => Player.Blood <= 0, delay + 3, c => c.CharacterType == CharacterType.Knife));
        Assert.Equal(DeadType.MonsterKill, CustomData.Instance.dataUnion.deadType);
        // The death must fall from half a second before to one second after the shorter delay,
        // counted from standing.
        Assert.InRange(Now - standing, delay - 0.5f, delay + 1);
        Assert.True(Until(() => Play.Find("LoseView(Clone)") != null, 2.1f));
        Assert.Equal("YOU ARE DEAD", Text("LoseView(Clone)/Image/Title"));
    }

    [Fact]
    public void KnifeArcsAtThePlayerAndIsKnockedAwayByItsKeyOrSticksAndKills()
    {
        Fight();
        // Everything but knives is answered, so kills keep the round going while knives fly
        // unanswered.
        Func<Character, bool> opponents = c => c.CharacterType != CharacterType.Knife;
        Assert.True(PlayUntil(() => M.knifeList.Count > 0, 14, opponents));
        Character knife = M.knifeList[0];
        Vector3 from = knife.transform.position;
        // A knife starts more than 3 units up and more than 3 units to one side.
        Assert.True(from.y > 3 && Math.Abs(from.x) > 3);
        Play.Seconds(0.3f);
        // After 0.3 s it is nearer the middle and lower.
        Assert.True(Math.Abs(knife.transform.position.x) < Math.Abs(from.x) && knife.transform.position.y < from.y);
        Press(Want(knife));
        Assert.True(knife.Blood <= 0);
        // A knife killed by its key leaves knifeList at once, then rises over the next half
        // second.
        Assert.DoesNotContain(knife, M.knifeList);
        float y = knife.transform.position.y;
        Play.Seconds(0.5f);
        Assert.True(knife.transform.position.y > y);

        KnifeGroundMovement stuck = null;
        // The assignment inside the lambda keeps the first stopped KnifeGroundMovement for the
        // checks below.
        Assert.True(PlayUntil(() => (stuck = UnityEngine.Object.FindObjectsOfType<KnifeGroundMovement>().FirstOrDefault(m => m.isStop)) != null, 20, opponents));
        // GetComponentInParent from the stuck knife's parent finds the player, so the knife sits
        // in the player's hierarchy.
        Assert.Equal(Player, stuck.transform.parent.GetComponentInParent<Character>());
        Assert.True(Player.Blood <= 0);
        Assert.Equal(DeadType.KnifeKill, CustomData.Instance.dataUnion.deadType);
    }

    [Fact]
    public void BossComesOnADrainedFieldAndFallsToItsFivePromptsNearestFirst()
    {
        Fight();
        // Up to 60 s of passes, which with presses can be longer in game time.
        Assert.True(PlayUntil(() => M.boss != null, 60));
        Character boss = M.boss;
        // The boss comes on a drained field: no other enemy and no knife.
        Assert.Single(Enemies);
        Assert.Empty(M.knifeList);
        Play.Frames(1);
        Assert.Equal(5, Prompts.Count);
        Assert.True(Until(() => boss.CurrentMovement is OpponentGroundMovement, 3));
        for (int i = 0; i < 5; i++)
        {
            // Each press answers the nearest prompt, only that prompt goes, and the count falls
            // from 5 to 0.
            KeyObject next = NextBossPrompt();
            Press(Want(next));
            // The pressed prompt now compares equal to null, as a destroyed UnityEngine.Object
            // does.
            Assert.True(next == null);
            Assert.Equal(4 - i, Prompts.Count);
        }
        Assert.True(boss.Blood <= 0);
        Assert.True(Until(() => Enemies.Count(c => c.CharacterType == CharacterType.Opponent) == 2, 3));

        // The next boss comes from the other side; a wrong press there is an error.
        Assert.True(PlayUntil(() => M.boss != boss && BossAlone, 60));
        // The second boss must come from the other side.
        Assert.NotEqual(boss.generateDir, M.boss.generateDir);
        KeyObject first = NextBossPrompt();
        Press(Want(first));
        Assert.True(first == null);
        // Unmatched avoids the boss's next prompt, so this press is wrong and kills the player.
        Press(Unmatched());
        Assert.True(Player.Blood <= 0);
        Assert.Equal(DeadType.PressError, CustomData.Instance.dataUnion.deadType);
    }

    [Fact]
    public void FullMeterShowsTheSkillThatKillsAllOnScreenForNoChargeThenCoolsDown()
    {
        Fight();
        Assert.True(PlayUntil(() => M.accumulatorKillNum >= M.accumulatorTargetNum, 40));
        Assert.True(Until(() => Play.Find("SkillButton") != null, 1));
        // The button appears but the skill effect object does not yet.
        Assert.Null(Play.Find("skill"));
        // Waits for a target so the skill has something to kill.
        Assert.True(Until(() => Alive.Any(), 8));
        List<Character> alive = Alive.ToList();
        int kills = M.killNum;
        Play.Click("SkillButton");
        Assert.Null(Play.Find("SkillButton"));
        Assert.NotNull(Play.Find("skill"));
        Play.Seconds(0.6f);
        Assert.All(alive, c => Assert.True(c.Blood <= 0));
        // Each living target counts as a kill; up to 2 more allow for characters that came on
        // during the 0.6 s.
        Assert.InRange(M.killNum, kills + alive.Count, kills + alive.Count + 2);
        Assert.Equal(0, M.accumulatorKillNum);

        // Refilled at once, it waits out the 3 s cooldown.
        M.accumulatorKillNum = M.accumulatorTargetNum;
        Assert.True(Until(() => Play.Find("SkillButton") != null, 1));
        Play.Click("SkillButton");
        // This click falls in the cooldown: the meter stays full and no skill is used.
        Assert.Equal(M.accumulatorTargetNum, M.accumulatorKillNum);
        Play.Seconds(2.5f);
        // After 2.5 s and up to 1 s more the button works again and empties the meter.
        Assert.True(Until(() => Play.Find("SkillButton") != null, 1));
        Play.Click("SkillButton");
        Assert.Equal(0, M.accumulatorKillNum);
    }

    [Fact]
    public void ErrorEscapeItemAbsorbsOneWrongPressAndEmptiesItsIcon()
    {
        // Weapon 100001 gives the player one error escape and its icon.
        Fight("100001");
        Assert.Equal(1, Player.CurrErrorEscape);
        GameObject icon = Play.Find("errorEscapeRoot/ErrorEscape(Clone)");
        Assert.True(Until(() => Alive.Any() && M.isCanPressForTeacher, 8));
        Press(Unmatched());
        // The first wrong press is absorbed: the player lives, the count drops to 0 and the icon's
        // front is hidden.
        Assert.True(Player.Blood > 0);
        Assert.Equal(0, Player.CurrErrorEscape);
        Assert.False(icon.transform.Find("front").gameObject.activeSelf);
        Press(Unmatched());
        // With no escape left the second wrong press kills.
        Assert.True(Player.Blood <= 0);
    }

    [Fact]
    public void KnifeEscapeItemLetsOneKnifeStickWithoutKilling()
    {
        Fight("100003");
        GameObject icon = Play.Find("knifeEscapeRoot/KnifeEscape(Clone)");
        Func<Character, bool> opponents = c => c.CharacterType != CharacterType.Knife;
        KnifeGroundMovement stuck = null;
        Assert.True(PlayUntil(() => (stuck = UnityEngine.Object.FindObjectsOfType<KnifeGroundMovement>().FirstOrDefault(m => m.isStop)) != null, 20, opponents));
        // The first knife sticks without killing and uses up the knife escape.
        Assert.True(Player.Blood > 0);
        Assert.Equal(0, Player.CurrKnifeEscape);
        Assert.False(icon.transform.Find("front").gameObject.activeSelf);
        // The stuck knife touching the player again does no harm.
        stuck.OnTriggerEnter2D(stuck.transform.parent.GetComponent<Collider2D>());
        // Replaying the stuck knife's trigger with its parent's collider does not hurt the player.
        Assert.True(Player.Blood > 0);
        Assert.True(PlayUntil(() => Player.Blood <= 0, 20, opponents));
        Assert.Equal(DeadType.KnifeKill, CustomData.Instance.dataUnion.deadType);
    }

    [Fact]
    public void AccumulatorAndAddCoinItemsRaiseTheRewards()
    {
        Fight("100004");
        Assert.True(PlayUntil(() => M.killNum >= 2, 20));
        // Weapon 100004 adds two to the meter per kill: two kills give 4.
        Assert.Equal(2 * M.killNum, M.accumulatorKillNum);

        Fight("100002");
        Assert.True(PlayUntil(() => M.killNum >= 2, 20));
        // Read before the fatal press; weapon 100002 pays coin × 1.5 truncated, so a coin of 25
        // would credit 37.
        int gold = Profile.Gold, coin = (int)(M.coin * 1.5f);
        Press(Unmatched());
        Assert.True(Until(() => Play.Find("LoseView(Clone)") != null, 2.2f));
        Assert.Equal("" + coin, Text("LoseView(Clone)/Image/Coin"));
        Assert.Equal(gold + coin, Profile.Gold);
    }

    [Fact]
    public void CharacterItemsSetTheBackgroundTheTimeScaleAndTheMusic()
    {
        // The clip name of AudioManager's private musicSource.
        Func<string> music = () => Get<AudioSource>(AudioManager.Instance, "musicSource").clip.name;
        Fight();
        // The default character gets the normal background, timeScale 1 and the FightScene music.
        Assert.True(Play.Find("normalBg") != null && Play.Find("specialCharcterBg") == null);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("FightScene", music());
        // 100018 swaps in the special background, 100014 sets timeScale 1.2 (checked to five
        // decimals), 100019 plays BossOne.
        Fight(character: "100018");
        Assert.True(Play.Find("normalBg") == null && Play.Find("specialCharcterBg") != null);
        Fight(character: "100014");
        Assert.Equal(1.2f, Time.timeScale, 5);
        Fight(character: "100019");
        Assert.Equal("BossOne", music());
    }

    [Fact]
    public void WeaponItemsSlowTheKnivesAndKeepPromptsGreen()
    {
        // With the next reverse step due at once and turning every prompt red, NoReverse keeps them green.
        foreach (string weapon in new[] { null, "100006" })
        {
            Fight(weapon);
            // The second entry of reverseKeyList is made due at once and sure to fire.
            M.reverseKeyList[1].targetTime = 0;
            M.reverseKeyList[1].chance = 100;
            Assert.True(PlayUntil(() => M.killNum >= 3, 30));
            // Waits for a full field after three kills so new arrivals carry the reverse state.
            Assert.True(Until(() => Enemies.Count == 2, 6));
            // Without a weapon every enemy and knife is reversed; with 100006 none is.
            Assert.All(Enemies.Concat(M.knifeList), c => Assert.Equal(weapon == null, c.isReverse));
            Assert.All(Prompts, k => Assert.Equal(weapon == null ? "arrow_red" : "arrow_green", k.transform.Find("image").GetComponent<Image>().sprite.name));
        }

        Fight("100005");
        Assert.True(PlayUntil(() => M.knifeList.Count > 0, 14, c => c.CharacterType != CharacterType.Knife));
        // Weapon 100005 scales the knife's gravity by 0.8: −2 × 0.8 = −1.6, to four decimals.
        Assert.Equal(-2 * 0.8f, M.knifeList[0].GetComponent<KnifeGroundMovement>().gravity, 4);
    }

    [Fact]
    public void DeathSavesTheBestOnATieAndTheLoseViewCreditsCoinsAndRestartsOrQuits()
    {
        string save = Fight();
        // A best of 3 makes a run ending at 3 kills a tie.
        Profile.EndlessMaxKillNum = 3;
        Assert.True(PlayUntil(() => M.killNum >= 3, 30));
        Assert.Equal(3, M.killNum);
        int gold = Profile.Gold, coin = (int)M.coin;
        // Play.Log returns what the action logged; a tie is still submitted, and the best stays 3.
        Assert.Contains("score 3 submitted", Play.Log(() => Press(Unmatched())));
        Assert.Equal(3, Profile.EndlessMaxKillNum);
        Assert.True(Until(() => Play.Find("LoseView(Clone)") != null, 2.2f));
        Assert.Equal("3", Text("LoseView(Clone)/Image/Kill"));
        Assert.Equal("" + coin, Text("LoseView(Clone)/Image/Coin"));
        Assert.Equal(gold + coin, Profile.Gold);
        // Restart logs a reward ad and reopens fight_1 with no kills and a living player.
        Assert.Contains("reward ad", Play.Log(() => Play.Click("Restart")));
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        Assert.True(M.killNum == 0 && Player.Blood > 0);

        // A lower count is neither saved nor submitted.
        Assert.True(Until(() => Alive.Any() && M.isCanPressForTeacher, 8));
        // This round ends below 3 kills, so nothing is submitted.
        Assert.DoesNotContain("submitted", Play.Log(() => Press(Unmatched())));
        Assert.True(Until(() => Play.Find("LoseView(Clone)") != null, 2.2f));
        Assert.Contains("interstitial", Play.Log(() => Play.Click("Quit")));
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        // Reopening the save shows the best and the credited gold were stored.
        Play.Start(save);
        Assert.Equal(3, Profile.EndlessMaxKillNum);
        Assert.Equal(gold + coin, Profile.Gold);
    }

    [Fact]
    public void PauseFreezesTheRoundUntilContinueRestartOrQuit()
    {
        Fight();
        Assert.True(Until(Standing, 8));
        // delayAttackTimer counts up while the round runs, as the check after Continue shows.
        float waited = Enemies[0].delayAttackTimer;
        Play.Click("PauseButton");
        Assert.NotNull(Play.Find("PauseView(Clone)"));
        Assert.Equal(0, Time.timeScale);
        Play.Seconds(2);
        // With timeScale 0, two seconds of frames leave the timer unchanged.
        Assert.Equal(waited, Enemies[0].delayAttackTimer);
        Play.Click("Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("PauseView(Clone)"));
        Play.Frames(3);
        Assert.True(Enemies[0].delayAttackTimer > waited);

        Play.Click("PauseButton");
        Play.Click("Restart");
        // Restart and Quit from the pause view both put timeScale back to 1; the restarted round
        // has no enemies yet.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        Assert.Empty(Enemies);
        Play.Click("PauseButton");
        Play.Click("Quit");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PostedGameWinOpensTheWinViewAndReturnGoesHome()
    {
        Fight();
        // Posting GameWin through the event manager opens the win view one frame later.
        XJEventManager.Instance.PostNotification("GameWin", null);
        Play.Frames(1);
        Assert.Equal("YOU WIN", Text("WinView(Clone)/bg/Title"));
        Play.Click("Return");
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void JudgeKeyWantsTheOppositeOfARedPromptAndJudgeKeysTheLongestWaitingMatch()
    {
        Play.Start();
        // A green prompt wants its own key, a red one the opposite: reversed Up wants Down,
        // reversed Left wants Right, and reversed Up refuses Up.
        Assert.True(CustomFunc.JudgeKey(new PressInfo(PressDir.Left, false), PressDir.Left));
        Assert.True(CustomFunc.JudgeKey(new PressInfo(PressDir.Up, true), PressDir.Down));
        Assert.True(CustomFunc.JudgeKey(new PressInfo(PressDir.Left, true), PressDir.Right));
        Assert.True(CustomFunc.JudgeKey(new PressInfo(PressDir.Right, true), PressDir.Left));
        Assert.False(CustomFunc.JudgeKey(new PressInfo(PressDir.Up, true), PressDir.Up));

        // Builds a bare Character with a direction, reverse flag, time already waited and Blood.
        Func<PressDir, bool, float, float, Character> mob = (dir, reverse, waited, blood) =>
        {
            Character c = new GameObject("Mob").AddComponent<Character>();
            c.pressDir = dir;
            c.isReverse = reverse;
            c.delayAttackTimer = waited;
            c.Blood = blood;
            return c;
        };
        var list = new List<Character>
        {
            mob(PressDir.Up, false, 1, 100), mob(PressDir.Down, true, 3, 100), mob(PressDir.Up, false, 5, 0), mob(PressDir.Left, false, 0, 100),
        };
        // Up matches index 0 (waited 1), index 1 (reversed Down, waited 3) and index 2 (waited 5,
        // Blood 0); the longest-waiting living match, index 1, wins.
        Assert.Equal(1, CustomFunc.JudgeKeys(list, PressDir.Up));
        Assert.Equal(3, CustomFunc.JudgeKeys(list, PressDir.Left));
        // Nothing wants Right, and an empty list gives −1 too.
        Assert.Equal(-1, CustomFunc.JudgeKeys(list, PressDir.Right));
        Assert.Equal(-1, CustomFunc.JudgeKeys(new List<Character>(), PressDir.Up));
    }

    [Fact]
    public void DifficultyStepsEveryNKillsAndNewOpponentsWaitLess()
    {
        Fight();
        // Difficulty now steps every 2 kills, boss attack every 3, and the boss waits for 100
        // kills so it does not come.
        M.killTargetNumForDelayAttack = M.killTargetNumForDelayDeath = M.killTargetNumForKnife = 2;
        M.killTargetNumForBossDelayAttack = 3;
        M.killNumTargetForBoss = 100;
        M.delayReduceTime = 2;
        float attack = M.minDelayAttackTime, boss = M.minBossDelayAttackTime, knife = M.minKnifeIntervalTime, death = M.minDelayDeathTime;
        Assert.True(PlayUntil(() => M.killNum >= 6, 40));
        Assert.Equal(6, M.killNum);
        // Six kills give three steps of 2: the attack minimum drops by 6; knife and death drop by
        // three of their own steps, the boss by two.
        Assert.Equal(attack - 3 * 2, M.minDelayAttackTime);
        Assert.Equal(knife - 3 * M.knifeReduceTime, M.minKnifeIntervalTime);
        Assert.Equal(death - 3 * M.delayDeathReduceTime, M.minDelayDeathTime);
        Assert.Equal(boss - 2 * M.delayBossReduceTime, M.minBossDelayAttackTime);
        Character last = Enemies.Last();
        // Waits for a newly added enemy and checks its delay lies between the lowest allowed and
        // the maximum.
        Assert.True(Until(() => Enemies.Last() != last, 4));
        Assert.InRange(Enemies.Last().delayAttackTime, M.minMinOpponentDelayAttackTime, M.maxDelayAttackTime);
    }
}
