/*
 * Plays Level_1 and drives its scripts by sending the messages and trigger entries that weapons,
 * physics and pickups would. It then steps frames or simulated seconds and checks the chopper's
 * health, HUD images and texts, scene objects, pooled clones and the PlayerPrefs counters the
 * round writes. Timing checks pair a run just before and just after an expected moment to pin the
 * window in which something happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Looked up on each access, so each read goes to the current scene's component.
    /// </summary>
    static ChopperHealth Health { get { return Get<ChopperHealth>("Chopper"); } }

    [Fact]
    public void DamageAndHealingMoveTheBarAndSmokeUpToTheCap()
    {
        Play("Level_1");
        // From 1000, 300 damage leaves 700 and a 0.7 bar, with smoke still off. At 200 the smoke
        // is on. Healing 600 gives 800, and a further 900 stops at the 1000 cap with a full bar.
        Tap("Chopper", "Damage", 300f);
        Assert.Equal(700f, Health.health);
        Assert.Equal(0.7f, Get<Image>("HealthBar").fillAmount, 3);
        Assert.False(Obj("Smoke").activeSelf);

        Tap("Chopper", "Damage", 500f);
        Assert.True(Obj("Smoke").activeSelf);
        Tap("Chopper", "AddHealthToChopper", 600f);
        Assert.Equal(800f, Health.health);
        Tap("Chopper", "AddHealthToChopper", 900f);
        Assert.Equal(1000f, Health.health);
        Assert.Equal(1f, Get<Image>("HealthBar").fillAmount);
    }

    [Fact]
    public void DeathPlaysOutOnceAndScoresTheRound()
    {
        Play("Level_1");
        // Rank 100 and RankTemp 40 are set after the scene starts. The fatal hit, the extra hit
        // and MishenFaild together must add RankTemp to Rank once (100 + 40 = 140), remove Enemies
        // at once and show GameOver. The menu, three explosions and the disabled controls come
        // only after 1.6 s, with Rank still at 140.
        PlayerPrefs.SetInt("Rank", 100);
        PlayerPrefs.SetInt("RankTemp", 40);

        Tap("Chopper", "Damage", 2000f);
        Tap("Chopper", "Damage", 10f);
        Tap("Chopper", "MishenFaild");
        Assert.True(Obj("GameOver").activeSelf);
        Assert.True(Get<Animation>("Mesh").isPlaying);
        Assert.False(Obj("EnemyActivator").activeSelf);
        Assert.Equal(140, PlayerPrefs.GetInt("Rank"));
        Assert.Null(Obj("Enemies"));
        Assert.False(Obj("GameOverMenu").activeSelf);

        EngineHost.Run(1.6f);
        Assert.Equal(3, Active("Explosion(Clone)").Length);
        Assert.True(Obj("GameOverMenu").activeSelf);
        Assert.False(Get<Controller>("Chopper").enabled);
        Assert.False(Get<WeaponController>("Chopper").enabled);
        Assert.False(Obj("Controls").activeSelf || Obj("Joystick").activeSelf);
        Assert.Equal(140, PlayerPrefs.GetInt("Rank"));
    }

    [Fact]
    public void TheFinishEndsTheFlightAndScoresTheRound()
    {
        // With deff 1, levelNum 1 and 40 in the stars text, reaching the finish stops the
        // controls, plays the finish flight and nearly halts the route. The menu appears between
        // 2.9 and 3.1 s, writing 1 to Score21 and the 40 stars to StarsPoint.
        PlayerPrefs.SetInt("deff", 1);
        PlayerPrefs.SetInt("levelNum", 1);
        Play("Level_1");
        Get<Text>("StarsCount").text = "40";

        Touch("Chopper", "Finish");
        EngineHost.Frame();
        Assert.True(Get<Controller>("Chopper").IsFinish);
        Assert.False(Obj("Controls").activeSelf);
        Assert.False(Get<Controller>("Chopper").enabled);
        Assert.True(Get<Animation>("FinishFlight").isPlaying);
        Assert.Equal(0.00001f, Get<SplineAnimator>("Route").speed);
        EngineHost.Run(2.9f);
        Assert.False(Obj("GameOverMenu").activeSelf);

        EngineHost.Run(0.2f);
        Assert.True(Obj("GameOverMenu").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Score21"));
        Assert.Equal(40, PlayerPrefs.GetInt("StarsPoint"));
    }

    [Fact]
    public void SnipersSlowTimeUntilTheTargetIsFound()
    {
        Play("Level_1");
        // Snipers cut the time scale to 0.1 and the fixed step to 0.002, a tenth of the 0.02
        // restored later. They also show FireButton0, slow the route to 0.0009 and spawn one
        // Warning clone.
        Touch("Chopper", "Snipers");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(0.002f, Time.fixedDeltaTime, 5);
        Assert.True(Obj("FireButton0").activeSelf);
        Assert.Equal(0.0009f, Get<SplineAnimator>("Route").speed);
        Assert.Equal(1, Active("Warning(Clone)").Length);

        // DestroyBilding swaps FireButton0 for FireButton, and TargetIsFound hides the building
        // and the button and shows the damaged model. After 10.5 s the time scale and route speed
        // are back, and a second Snipers entry no longer slows time.
        Tap("Chopper", "DestroyBilding");
        Assert.True(Obj("FireButton").activeSelf);
        Assert.False(Obj("FireButton0").activeSelf);
        Tap("Chopper", "TargetIsFound");
        Assert.False(Obj("Building").activeSelf || Obj("FireButton").activeSelf);
        Assert.True(Obj("BuildingDamaged").activeSelf);

        EngineHost.Run(10.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Equal(0.005f, Get<SplineAnimator>("Route").speed);
        Assert.False(Obj("GameOver").activeSelf);
        Touch("Chopper", "Snipers");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MissingTheSnipersFailsTheMission()
    {
        // Left alone after the Snipers entry, the mission fails between 7.5 and 8.5 s of run time.
        Play("Level_1");
        Touch("Chopper", "Snipers");
        EngineHost.Run(7.5f);
        Assert.False(Obj("GameOver").activeSelf);
        EngineHost.Run(1f);
        Assert.True(Obj("GameOver").activeSelf);
    }

    [Fact]
    public void BoatsAndTrucksWarnAndSlowTheRouteAndMissionFailedKills()
    {
        Play("Level_1");
        SplineAnimator route = Get<SplineAnimator>("Route");
        // Boats show their warning and slow the route to 0.0001 for about 4 s, then return it to
        // 0.005 and do not warn twice. Trucks show the convoy and a warning that is off by 2.02 s,
        // and MissionFailed ends the round at once.
        Touch("Chopper", "Boats");
        Assert.True(Obj("BoatWarning").activeSelf);
        Assert.Equal(0.0001f, route.speed);
        EngineHost.Run(4.02f);
        Assert.False(Obj("BoatWarning").activeSelf);
        Assert.Equal(0.005f, route.speed);
        Touch("Chopper", "Boats");
        Assert.False(Obj("BoatWarning").activeSelf);

        Touch("Chopper", "Trucks");
        Assert.True(Obj("Convoy").activeSelf && Obj("TrucksWarning").activeSelf);
        EngineHost.Run(2.02f);
        Assert.False(Obj("TrucksWarning").activeSelf);

        Touch("Chopper", "MissionFailed");
        Assert.True(Obj("GameOver").activeSelf);
    }

    [Fact]
    public void HelpPickupsHealOrRefillAndAreUsedOnce()
    {
        // Both rocket counts start at 4, and fire2 and fire3 spend from them. The frame after the
        // three pickups lets their Destroy calls take effect, since Unity removes destroyed
        // objects at the end of the frame.
        PlayerPrefs.SetFloat("NumberOfFollowingRocket", 4);
        PlayerPrefs.SetFloat("NumberOfRocket", 4);
        Play("Level_1");
        Tap("Chopper", "Damage", 500f);
        Tap("Chopper", "fire2", 1f);
        Tap("Chopper", "fire3", 1f);

        Touch("Chopper", "HealthBox");
        Touch("Chopper", "BombBox");
        Touch("Chopper", "RocketBox");
        EngineHost.Frame();

        // The health box adds 200 (500 to 700), the bomb and rocket boxes refill their gauges to
        // full, and the health and bomb boxes are gone.
        Assert.Equal(700f, Health.health);
        Assert.Equal(1f, Get<Image>("MissileGauge").fillAmount);
        Assert.Equal(1f, Get<Image>("RocketGauge").fillAmount);
        Assert.Null(Obj("HealthBox"));
        Assert.Null(Obj("BombBox"));
    }

    [Theory]
    [InlineData("PickUp", 1000f, "PickUp", 20, 35, false)]
    [InlineData("Tank", 2000f, "Tank", 15, 120, false)]
    [InlineData("Soldier", 500f, "Solider", 5, 20, true)]
    [InlineData("Boat", 1000f, null, 5, 20, false)]
    public void EachEnemyTypeHasItsHealthAndPaysItsRewardsOnce(string name, float health, string counter, int stars, int rank, bool stays)
    {
        // Half the starting health leaves a 0.5 bar and one Sparks clone, and the second half
        // kills. Only the soldier stays, with its death flag on and collider off, and it takes a
        // further hit after which its rewards must still be counted once. Each enemy bumps only
        // its own counter key (Boat has none) and writes its stars and XP to the texts and
        // RankTemp. The others leave one explosion, and the pickup also drops one HealthHelp.
        Play("Level_1");
        EnemyHealth enemy = Get<EnemyHealth>(name);
        Assert.Equal(health, enemy.health);

        Tap(name, "Damage", health / 2);
        Image bar = Obj(name).transform.FindChild("HealthCanvas").FindChild("health").GetComponent<Image>();
        Assert.Equal(0.5f, bar.fillAmount);
        Assert.Equal(1, Active("Sparks(Clone)").Length);
        Tap(name, "Damage", health / 2);
        if (stays) Tap(name, "Damage", 10f);

        if (counter != null) Assert.Equal(1, PlayerPrefs.GetInt(counter));
        Assert.Equal(0, new[] { "PickUp", "Tank", "Solider" }.Where(k => k != counter).Sum(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(stars.ToString(), Get<Text>("StarsCount").text);
        Assert.Equal(rank.ToString(), Get<Text>("XpCount").text);
        Assert.Equal(rank, PlayerPrefs.GetInt("RankTemp"));
        Assert.Equal(stays, Obj(name) != null);
        Assert.Equal(stays ? 0 : 1, Active("Explosion(Clone)").Length);
        Assert.Equal(name == "PickUp" ? 1 : 0, Active("HealthHelp(Clone)").Length);
        if (stays)
        {
            Assert.True(Get<Animator>(name).GetBool("Death"));
            Assert.False(Get<BoxCollider>(name).enabled);
        }
    }

    [Fact]
    public void DifficultySetsEnemyHealthAndTheSoldierFallsAtFive()
    {
        // healthAnemy3 sets the soldier's health to 100. It falls once health reaches 5 but not at
        // 6 (after 94 damage), and that fall leaves the Solider counter at 0.
        PlayerPrefs.SetFloat("healthAnemy3", 100);
        Play("Level_1");
        Assert.Equal(100f, Get<EnemyHealth>("Soldier").health);

        Tap("Soldier", "Damage", 94f);
        Assert.False(Get<Animator>("Soldier").GetBool("Death"));
        Tap("Soldier", "Damage", 1f);
        Assert.True(Get<Animator>("Soldier").GetBool("Death"));
        Assert.Equal(0, PlayerPrefs.GetInt("Solider"));
    }

    [Fact]
    public void TheTankFiresPooledShellsOnlyBetweenFiftyAndItsRange()
    {
        // One Shell clone is active 1.05 s in, aimed from the muzzle at the chopper. The tank is
        // then moved 40, 400 and 120 units ahead, and at 400, past its range, no shell is active.
        Play("Level_1");
        Transform tank = Obj("Tank").transform;
        Transform chopper = Obj("Chopper").transform;

        EngineHost.Run(1.05f);
        Assert.Equal(1, Active("Shell(Clone)").Length);
        Assert.Equal(Quaternion.LookRotation(chopper.position - Obj("Muzzle").transform.position), Obj("Muzzle").transform.rotation);

        tank.position = chopper.position + new Vector3(0, 0, 40);
        EngineHost.Run(2f);
        Assert.Equal(1, Active("Shell(Clone)").Length);
        tank.position = chopper.position + new Vector3(0, 0, 400);
        EngineHost.Run(2f);
        Assert.Equal(0, Active("Shell(Clone)").Length);
        tank.position = chopper.position + new Vector3(0, 0, 120);
        EngineHost.Run(2f);
        Assert.Equal(1, Active("Shell(Clone)").Length);
    }

    [Fact]
    public void TriggersWakeSleepingEnemiesAndRemovePassedOnes()
    {
        Play("Level_1");
        // The activator wakes Reinforcements when the sleeping group enters. The cleaner removes
        // the sleeping group after a frame but leaves the Tank in place.
        Touch("EnemyActivator", "Tank");
        Touch("EnemyActivator", "SleepingGroup");
        Assert.True(Obj("Reinforcements").activeSelf);

        Touch("EnemyCleaner", "Tank");
        Touch("EnemyCleaner", "SleepingGroup");
        EngineHost.Frame();
        Assert.Null(Obj("SleepingGroup"));
        Assert.NotNull(Obj("Tank"));
    }
}
