/*
 * Exercises the strategy kit's fight pieces (damage boxes, projectiles, cure buffs, attacks and
 * movements) on characters built in code or from the player prefab. The helpers build a player the
 * way the fight does, build a bare opponent with a hurt box on the Opponent layer, and look up
 * configured boxes by id. Tests then advance time with Play.Frames and Play.Seconds and read
 * positions, blood and which component holds control. Pool reuse is checked by creating a box or
 * projectile again after the first one deactivates and asserting that the same object comes back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa.StrategyGameKit;

public class KitTests
{
    /// <summary>
    /// Looks up a configured damage box by its id in the loaded attack data.
    /// </summary>
    static DamageBoxData Box(string id)
    {
        return StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[id];
    }

    /// <summary>
    /// The player as the fight creates him.
    /// </summary>
    static Character Player()
    {
        Character player = Object.Instantiate(Resources.Load("Prefab/Character/Player/Player") as GameObject).GetComponent<Character>();
        player.Initialize(CharacterType.Player, "0");
        return player;
    }

    /// <summary>
    /// A plain opponent at x: a character, its ground movement and a hurt box on the Opponent layer.
    /// </summary>
    static Character Mob(float x)
    {
        GameObject go = new GameObject("Mob");
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<GroundMovement>();
        Character mob = go.AddComponent<Character>();
        HurtBox(mob);
        mob.Initialize(CharacterType.Opponent, "100");
        return mob;
    }

    /// <summary>
    /// Adds a child hurt box with a default BoxCollider2D on the Opponent layer at the character's
    /// origin. Calling it twice gives one character two hurt boxes, which the cure test relies on.
    /// </summary>
    static void HurtBox(Character mob)
    {
        GameObject hurt = new GameObject("HurtBox");
        hurt.layer = LayerMask.NameToLayer("Opponent");
        hurt.transform.SetParent(mob.transform, false);
        hurt.AddComponent<BoxCollider2D>();
        hurt.AddComponent<CharacterHurtBox>();
    }

    /// <summary>
    /// Returns the newest object named damage_box. Comparing what it returns before and after a box
    /// deactivates shows whether the pool reused the same object.
    /// </summary>
    static GameObject LastBox()
    {
        return EngineHost.AllGameObjects.Last(go => go.name == "damage_box");
    }

    [Fact]
    public void OpponentBoxKillsPlayerAndGoesBackToPool()
    {
        Play.Start();
        Character player = Player();
        Character opponent = Mob(3);
        // One frame passes so the new characters are live before any box is created.
        Play.Frames(1);

        DamageBox.CreateDamageBox(Box("101"), opponent, new Vector3(1, 1.2f, 0), -1, Vector3.zero);
        GameObject box = LastBox();
        Assert.Equal(new Vector3(0, 1.2f, 0), box.transform.position);
        Play.Frames(1);
        // Box 101 from an opponent drops the player's blood to zero or below, turns off his hurt
        // box collider and records a knife kill.
        Assert.True(player.Blood <= 0);
        Assert.False(player.GetComponentInChildren<PlayerHurtBox>().GetComponent<Collider2D>().enabled);
        Assert.Equal(DeadType.KnifeKill, CustomData.Instance.dataUnion.deadType);

        // After 0.3 s the box is inactive. A box of another id then comes back as that same
        // object, active again.
        Play.Seconds(0.3f);
        Assert.False(box.activeSelf);
        DamageBox.CreateDamageBox(Box("100"), opponent, Vector3.zero, 1, Vector3.zero);
        Assert.Same(box, LastBox());
        Assert.True(box.activeSelf);
    }

    [Fact]
    public void HurtBoxPushesAwayFromTheBoxAndPlaysTheTargetEffect()
    {
        Play.Start();
        Character player = Player();
        Character mob = Mob(0);
        Play.Frames(1);

        // Box 100: 0.3 over 0.1 s; the box lies right of the mob, so the push goes left.
        DamageBox.CreateDamageBox(Box("100"), player, new Vector3(0.3f, 0, 0), 1, Vector3.zero);
        Play.Seconds(0.5f);
        // The mob started at x 0 and is pushed 0.3 to the left. The hit effect appears at the
        // box's x, and the push does no damage, so blood stays 100.
        Assert.Equal(-0.3f, mob.transform.position.x, 3);
        GameObject effect = EngineHost.AllGameObjects.Last(go => go.name.StartsWith("Blood_1"));
        Assert.Equal(0.3f, effect.transform.position.x, 3);
        Assert.Equal(100, mob.Blood);
    }

    [Fact]
    public void ProjectileLeavesAtTheTurnedOffsetFliesAndGoesBackToPool()
    {
        Play.Start();
        Character player = Player();
        var data = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary["1"];

        Projectile.CreateProjectile(data, player, new Vector3(1, 1, 0), new Vector3(0, 6, 0), 1);
        Projectile shot = Object.FindObjectsOfType<Projectile>().Single();
        Assert.Equal(new Vector3(1, 1.5f, 0), shot.transform.position);
        Play.Frames(3);
        // Speed 6 over three frames of 1/30 s adds 0.6, taking y from 1.5 to 2.1.
        Assert.Equal(1.5f + 6 * 3 / 30f, shot.transform.position.y, 3);
        // The projectile keeps a reference to the data it was made from, and that data names box
        // 100 as its damage box.
        Assert.Same(data, shot.ProjectileData);
        Assert.Equal("100", data.damageBoxs);

        // It lives for its distance over its speed: 10 / 20 s.
        Play.Seconds(0.5f);
        Assert.False(shot.gameObject.activeSelf);
        // Once the projectile is inactive, creating another one reuses the same object instead of
        // adding a second.
        Projectile.CreateProjectile(data, player, Vector3.zero, Vector3.right, 1);
        Assert.Same(shot, Object.FindObjectsOfType<Projectile>().Single());
    }

    [Fact]
    public void AttackWaitsOutItsCooldownBeforeTakingControlAgain()
    {
        Play.Start();
        Character player = Player();
        // After one frame the attack component has taken control.
        Play.Frames(1);
        Assert.Same(player.Attacks, player.ActiveAttack);

        // FinishAttack hands control back and starts a cooldown. For one more frame no attack
        // wants control; after 0.1 s the attack takes control again.
        player.Attacks.FinishAttack();
        Assert.Null(player.ActiveAttack);
        Assert.False(player.Attacks.WantsAttack());
        Play.Frames(1);
        Assert.Null(player.ActiveAttack);
        Play.Seconds(0.1f);
        Assert.Same(player.Attacks, player.ActiveAttack);

        // Run as a coroutine, FinishAttack2 keeps control through the next frame and gives it up
        // within 0.1 s.
        player.Attacks.StartCoroutine(player.Attacks.FinishAttack2());
        Play.Frames(1);
        Assert.Same(player.Attacks, player.ActiveAttack);
        Play.Seconds(0.1f);
        Assert.Null(player.ActiveAttack);
    }

    [Fact]
    public void MovementThatWantsControlFromTheStartTakesIt()
    {
        Play.Start();
        GameObject go = new GameObject("Mob");
        // The object stays inactive while its components are added, so isStart is set before the
        // movement wakes. On activation, that movement becomes the current one.
        go.SetActive(false);
        go.AddComponent<GroundMovement>();
        OpponentGroundMovement standing = go.AddComponent<OpponentGroundMovement>();
        standing.isStart = true;
        Character mob = go.AddComponent<Character>();
        go.SetActive(true);
        mob.Initialize(CharacterType.Opponent, "100");
        Play.Frames(1);
        Assert.Same(standing, mob.CurrentMovement);
    }

    [Fact]
    public void BoxTargetsTheLayersItsOwnerAndTargetTypeSelect()
    {
        Play.Start();
        Character player = Player();
        Character mob = Mob(0);
        // Two mobs stand at the same spot. The one that is never given a box shows, through its x,
        // which boxes reached the opponents.
        Character other = Mob(0);
        Play.Frames(1);

        // The player's opponent box reaches the opponents, not him.
        DamageBox.CreateDamageBox(Box("100"), player, new Vector3(0.3f, 0.5f, 0), 1, Vector3.zero);
        Play.Seconds(0.2f);
        Assert.Equal(-0.3f, other.transform.position.x, 3);
        Assert.Equal(100, player.Blood);

        // A Myself cure box reaches only its owner.
        DamageBox.CreateDamageBox(Box("102"), mob, new Vector3(0, 0.5f, 0), 1, Vector3.zero);
        Play.Frames(1);
        // The cure is added as a BuffCure component on the character it reaches.
        Assert.NotNull(mob.GetComponent<BuffCure>());
        Assert.Null(other.GetComponent<BuffCure>());
        Assert.Equal(100, player.Blood);

        // An opponent's opponent box reaches the player, not the other opponents.
        DamageBox.CreateDamageBox(Box("100"), mob, new Vector3(0.3f, 0.5f, 0), 1, Vector3.zero);
        // Three frames give the opponent's box time to hit the player. The other mob's x stays at
        // -0.3 from the first push, so this box did not reach it.
        Play.Frames(3);
        Assert.True(player.Blood <= 0);
        Assert.Equal(-0.3f, other.transform.position.x, 3);
    }

    [Fact]
    public void NearestOpponentBoxReturnsAfterItsTargetOrItsFirstHit()
    {
        Play.Start();
        Character near = Mob(0);
        Character far = Mob(5);
        Character player = Player();
        Play.Frames(1);
        // The box is built inline so the test controls its targeting: a NearestOpponent 1×1 square
        // lasting 1 s that pushes 0.3 over 0.1 s.
        DamageBoxData data = new DamageBoxData()
        {
            id = "nearest", targetType = TargetType.NearestOpponent, boxType = BoxType.Square, boxSize = new Vector2(1, 1),
            duration = 1, targetShift = 0.3f, targetShiftTime = 0.1f, targetEffectId = "EffectsData/Prefab/Small_Spark", buffId = "",
        };

        // Hitting another opponent than its target, the box stays.
        DamageBox.CreateDamageBox(data, player, new Vector3(0, 0.5f, 0), 1, Vector3.zero, null, far);
        // The target is the far mob at x 5, while the box sits on the near mob at x 0.
        GameObject box = LastBox();
        Play.Frames(3);
        Assert.NotEqual(0, near.transform.position.x);
        Assert.True(box.activeSelf);
        // At its target it goes back to the pool at once.
        box.transform.position = new Vector3(5, 0.5f, 0);
        Play.Frames(1);
        Assert.False(box.activeSelf);

        // Without a target, the first of two opponents ends it.
        near.transform.position = far.transform.position;
        // Five frames pass before positions are sampled, so only the new box's push changes them
        // afterwards.
        Play.Frames(5);
        float nearX = near.transform.position.x, farX = far.transform.position.x;
        DamageBox.CreateDamageBox(data, player, new Vector3(5, 0.5f, 0), 1, Vector3.zero);
        Play.Frames(5);
        Assert.False(box.activeSelf);
        // Comparing the two moved flags with != acts as exclusive or: exactly one of the two mobs
        // moved.
        Assert.True((near.transform.position.x != nearX) != (far.transform.position.x != farX));
    }

    [Fact]
    public void CureHealsOncePerCharacterEachIntervalUpToMaxBloodThenWearsOff()
    {
        Play.Start();
        Character mob = Mob(0);
        // A second hurt box on the same character: still one cure.
        HurtBox(mob);
        // Blood 75 leaves room for two full ticks of 10 and then one tick capped at 100.
        mob.Blood = 75;
        Play.Frames(1);

        // Cure 1: 10 each second for 3 s.
        DamageBox.CreateDamageBox(Box("102"), mob, new Vector3(0, 0, 0), 1, Vector3.zero);
        Play.Frames(4);
        Assert.Single(mob.GetComponents<BuffCure>());
        // The first tick lands within four frames, taking blood from 75 to 85. Each later second
        // adds 10, reaching 95 and then stopping at 100 instead of 105. Only one BuffCure is
        // present despite the two hurt boxes.
        Assert.Equal(85, mob.Blood);
        Play.Seconds(1);
        Assert.Equal(95, mob.Blood);
        Play.Seconds(1);
        Assert.Equal(100, mob.Blood);
        Play.Seconds(1.1f);
        // Past its 3 s the BuffCure component is removed.
        Assert.Null(mob.GetComponent<BuffCure>());

        // The pooled box forgot whom it hit: used again, it cures him again.
        DamageBox.CreateDamageBox(Box("102"), mob, new Vector3(0, 0, 0), 1, Vector3.zero);
        Play.Frames(1);
        Assert.NotNull(mob.GetComponent<BuffCure>());
    }

    [Fact]
    public void EachAttackKeepsItsOwnCooldown()
    {
        Play.Start();
        GameObject go = new GameObject("Mob");
        go.AddComponent<GroundMovement>();
        Attacks first = go.AddComponent<Attacks>();
        Attacks second = go.AddComponent<Attacks>();
        // Two Attacks components share one object and are added before the character. The first
        // one added is the first to take control.
        Character mob = go.AddComponent<Character>();
        mob.Initialize(CharacterType.Opponent, "100");
        Play.Frames(1);
        Assert.Same(first, mob.ActiveAttack);

        // The first cools down; the second, ready, takes over.
        first.FinishAttack();
        Play.Frames(1);
        Assert.Same(second, mob.ActiveAttack);
        second.FinishAttack();
        Play.Frames(1);
        // With both attacks cooling down, no attack has control until 0.1 s passes, and then the
        // first takes over again.
        Assert.Null(mob.ActiveAttack);
        Play.Seconds(0.1f);
        Assert.Same(first, mob.ActiveAttack);

        // A new attack cancels a pending FinishAttack2, so no cooldown is set.
        first.StartCoroutine(first.FinishAttack2());
        first.Attack();
        Play.Seconds(0.2f);
        // 0.2 s later, long enough for FinishAttack2 to have finished, the first attack still
        // wants control and still holds it.
        Assert.True(first.WantsAttack());
        Assert.Same(first, mob.ActiveAttack);
    }
}
