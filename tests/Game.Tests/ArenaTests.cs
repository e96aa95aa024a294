/*
 * Checks the built arena end to end, driving it only through Arena.run and Arena.press and then
 * reading the scene objects' state. Each test silences the shooters it doesn't need with quiet, so
 * that only one source of damage or motion remains. It then advances time in steps chosen to fall
 * just before and just after each timer. Times below are counted from the moment a step begins,
 * after the constructor's first 1/60 s frame.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The arena's start, its walls, turrets, bot, hazards, platform, bars and the bots' difficulty.</summary>
public class ArenaTests : ArenaTest
{
    [Fact]
    public void startLoadsEveryPrefabAndPutsTheBotAndThePlayerOnDistinctRespawnPoints()
    {
        // Reflects over the public instance fields that PrefabLoader declares itself. Casting each
        // value to Object lets Assert.True use that type's conversion to bool, so every field must
        // hold a live object.
        Assert.All(typeof(PrefabLoader).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), field => Assert.True((Object)field.GetValue(loader)));
        GameObject[] points = GameObject.FindGameObjectsWithTag("RespawnPoint");
        // Single fails on zero or on several matches. Each car must therefore be within 0.2 of
        // exactly one point on the floor plane, and flatDistance ignores height.
        GameObject botPoint = points.Single(p => flatDistance(p.transform.position, bot.transform.position) < 0.2f);
        GameObject playerPoint = points.Single(p => flatDistance(p.transform.position, player.transform.position) < 0.2f);
        Assert.NotSame(botPoint, playerPoint);
    }

    [Fact]
    public void startSaysSoOfALineItCannotReadAndPlaysTheLinesItCan()
    {
        // The real console streams are kept so they can be restored before the asserts. Without
        // that, later tests would keep reading and writing the replaced streams.
        System.IO.TextReader input = System.Console.In;
        System.IO.TextWriter output = System.Console.Out;
        var printed = new System.IO.StringWriter();
        System.Console.SetIn(new System.IO.StringReader("Jump 1\nW Fire 1\n"));
        System.Console.SetOut(printed);
        // Runs the program's entry point with no arguments. It reads the two lines from the
        // replaced input, so the first line must be reported as unreadable and the second must
        // still play.
        typeof(Arena).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        System.Console.SetIn(input);
        System.Console.SetOut(output);
        Assert.Contains("Cannot read \"Jump 1\"", printed.ToString());
        Assert.Contains("Current Time: 1 | Previous Time: 0 | Longest Time: 0", printed.ToString());
        Assert.Contains("weapon Machine Gun", printed.ToString());
    }

    [Fact]
    public void breakableWallBreaksAtZeroAndStandsWholeInTheSamePlaceAfterSixSeconds()
    {
        BreakableWallController wall = find<BreakableWallController>("BreakableWall");
        Vector3 place = wall.transform.position;
        wall.setHealth(0);
        Arena.run(1 / 60f);
        Assert.False(wall.gameObject.activeSelf);
        // The wall is down after 1/60 + 5.8 ≈ 5.82 s and back after a further 0.3 s, at ≈ 6.12 s.
        // This places the six-second return between the two checks.
        Arena.run(5.8f);
        Assert.False(wall.gameObject.activeSelf);
        Arena.run(0.3f);
        Assert.True(wall.gameObject.activeSelf);
        Assert.Equal(100, wall.getHealth());
        Assert.Equal(place, wall.transform.position);
    }

    [Fact]
    public void enemyTurretRisesShootsAPlayerInItsBoundaryDiesIntoScrapAndReturnsRisingFromBelow()
    {
        quiet("Bot", "SpinTurret");
        EnemyTurretController turret = find<EnemyTurretController>("Turret");
        // Two seconds give the turret time to rise to positionToGoTo before the player is placed 5
        // units ahead of it in z.
        Arena.run(2);
        Assert.True(turret.transform.position.y >= turret.positionToGoTo);
        turret.gunController.weapon = turret.gunController.GetComponent<MachineGun>();
        player.transform.position = new Vector3(turret.transform.position.x, 0.5f, turret.transform.position.z + 5);
        Arena.run(1);
        Assert.Same(player, turret.gunController.targetPlayer);
        Assert.True(player.getCurrentHealth() < 100);

        turret.setCurrentHealth(0);
        Arena.run(1 / 60f);
        Assert.False(turret.gameObject.activeSelf);
        Assert.Single(all<ScrapHealthPickup>());
        // The turret is still gone after the 1/60 s step and back after a further 10.2 s. The y
        // check then shows that it reappears at or below the floor and rises from there.
        Arena.run(10.2f);
        Assert.True(turret.gameObject.activeSelf);
        Assert.InRange(turret.transform.position.y, -2, 0);
        Assert.Equal(100, turret.getCurrentHealth());
    }

    [Fact]
    public void spinTurretRisesSpinsFiresDiesAndReturnsRising()
    {
        quiet("Bot", "Turret");
        SpinTurretController spin = find<SpinTurretController>("SpinTurret");
        Arena.run(2);
        Assert.True(spin.transform.position.y >= spin.heightValue);
        Vector3 facing = spin.transform.forward;
        Arena.run(0.5f);
        Assert.NotEqual(facing, spin.transform.forward);
        Assert.NotEmpty(all<MachineGunShotController>());

        spin.setCurrentHealth(0);
        Arena.run(1 / 60f);
        Assert.False(spin.gameObject.activeSelf);
        // The spin turret returns within ≈ 5.2 s of its death, about half the enemy turret's ten.
        Arena.run(5.2f);
        Assert.True(spin.gameObject.activeSelf);
        Assert.InRange(spin.transform.position.y, -2, 0);
    }

    [Fact]
    public void botWalksToThePlayerOnItsFloorToTheTeleporterOffItAndToTheOriginWithoutAPlayer()
    {
        quiet("Turret", "SpinTurret");
        bot.transform.position = new Vector3(-10, 0.5f, 0);
        player.transform.position = new Vector3(10, 0.5f, 0);
        Arena.run(1);
        // The bot starts at x = -10 and must be near -6.5 after one second. That is a move of
        // about 3.5, the default speed of the stub's NavMeshAgent.
        Assert.InRange(bot.transform.position.x, -6.6f, -6.4f);

        Vector3 teleporter = GameObject.FindGameObjectWithTag("BottomTeleporter").transform.position;
        float before = flatDistance(bot.transform.position, teleporter);
        // This height and z place the player on the upper platform, the spot that the platform
        // test uses. The bot then heads for the bottom teleporter and closes about 3.5 on it in
        // one second.
        player.transform.position = new Vector3(0, 5.75f, 20);
        Arena.run(1);
        Assert.InRange(before - flatDistance(bot.transform.position, teleporter), 3.4f, 3.6f);

        before = flatDistance(bot.transform.position, Vector3.zero);
        player.gameObject.SetActive(false);
        Arena.run(1);
        Assert.InRange(before - flatDistance(bot.transform.position, Vector3.zero), 3.4f, 3.6f);
    }

    [Fact]
    public void botShootsAPlayerInRangeDropsItsWeaponsPickupAndReturnsAtTheRespawnPointThatHoldsNobody()
    {
        quiet("Turret", "SpinTurret");
        GameObject[] points = GameObject.FindGameObjectsWithTag("RespawnPoint");
        // Only points 0 and 1 stay active. The player stands on point 0, so the bot's first
        // respawn must use point 1.
        points[2].SetActive(false);
        points[3].SetActive(false);
        player.transform.position = points[0].transform.position;
        // The 5-unit offset points toward z = 0, so the bot is placed on the arena's side of the
        // player's point, whichever end that point is at.
        bot.transform.position = points[0].transform.position + new Vector3(0, 0, points[0].transform.position.z > 0 ? -5 : 5);
        bot.gunController.activeWeapon = bot.gunController.GetComponent<MachineGun>();
        Arena.run(0.2f);
        Assert.Same(player, bot.gunController.targetPlayer);

        bot.setCurrentHealth(0);
        Arena.run(1 / 60f);
        Assert.False(bot.gameObject.activeSelf);
        Assert.Single(all<TimeBetweenShotsPickup>());
        // The bot returns within 1/60 + 3.1 s of its death, with 80 health rather than the
        // player's 100.
        Arena.run(3.1f);
        Assert.True(bot.gameObject.activeSelf);
        Assert.Equal(80, bot.getCurrentHealth());
        Assert.True(flatDistance(points[1].transform.position, bot.transform.position) < 1);

        // With every point held, the bot still returns, at a held one.
        bot.setCurrentHealth(0);
        // Now the bot's last death was at point 1 and the player is on point 0, so both active
        // points are held when it returns.
        Arena.run(3.2f);
        Assert.True(bot.gameObject.activeSelf);
    }

    [Fact]
    public void laserWallIsOnFourSecondsOffEightWarnsBeforeItTurnsOnAndHurtsOnlyWhileOn()
    {
        quiet("Bot", "Turret", "SpinTurret");
        laserWallController laser = find<laserWallController>("LaserWall");
        Material look = laser.GetComponent<Renderer>().material;
        player.transform.position = laser.transform.position;
        Arena.run(0.2f);
        int hurt = player.getCurrentHealth();
        Assert.True(hurt < 100);

        player.transform.position = safeSpot;
        // Counting from the start of the 0.2 s step, the wall is off at 4.2 s and still off at 5.2
        // s with alpha 0. It shows the 0.2 warning alpha at 10.7 s and is on again by 12.2 s. This
        // fits four seconds on and eight off.
        Arena.run(4);
        Assert.False(laser.isOn);
        player.transform.position = laser.transform.position;
        Arena.run(1);
        Assert.Equal(hurt, player.getCurrentHealth());
        Assert.Equal(0f, look.color.a);
        Arena.run(5.5f);
        Assert.False(laser.isOn);
        Assert.Equal(0.2f, look.color.a);
        Arena.run(1.5f);
        Assert.True(laser.isOn);
    }

    [Fact]
    public void wallBoundaryHurtsAndSpikesHurtBySpeedStopTheBoostAndThrowTheCarBack()
    {
        quiet("Bot", "Turret", "SpinTurret");
        player.transform.position = new Vector3(0, 0.5f, 29);
        Arena.run(0.5f);
        Assert.True(player.getCurrentHealth() < 100);

        player.setCurrentHealth(100);
        player.transform.position = new Vector3(8, 0.5f, 5);
        Arena.press("W", "Boost");
        // Steps one frame at a time until the first hit lands, giving up after 60 frames. The hit
        // then equals the spikes' 15 plus 8, the boosted tracked speed that PlayerTests measures.
        for (int frame = 0; frame < 60 && player.getCurrentHealth() == 100; frame++)
        {
            Arena.run(1 / 60f);
        }
        Assert.Equal(100 - (15 + 8), player.getCurrentHealth());
        Assert.True(player.getRigidBody().velocity.z < 0);
        float boost = player.boostBar.slider.value;
        Arena.run(0.2f);
        // The boost bar rising again after 0.2 s shows that the hit ended the boost, since it
        // drains while boosting.
        Assert.True(player.boostBar.slider.value > boost);
    }

    [Fact]
    public void botsWeaponDamageStepsUpOnceAtThirtySecondsOfWorldTime()
    {
        quiet("Player", "Turret", "SpinTurret");
        Weapon weapon = bot.gunController.activeWeapon;
        Arena.run(29.4f);
        // The modifier starts at 0.5 and is compared to three decimal places after the step,
        // because 0.5 plus a float step need not equal 0.6 exactly. The last check shows it steps
        // only once.
        Assert.Equal(0.5f, weapon.getBulletDamageModifier());
        Arena.run(0.4f);
        Assert.Equal(0.6f, weapon.getBulletDamageModifier(), 3);
        Arena.run(1);
        Assert.Equal(0.6f, weapon.getBulletDamageModifier(), 3);
    }

    [Fact]
    public void upperPlatformFadesWhileThePlayerIsBelowIt()
    {
        Material look = all<UpperPlatformController>()[0].GetComponent<Renderer>().material;
        // The platform starts at alpha 0.2. With the player standing on top of it, it becomes
        // opaque within one frame.
        Assert.Equal(0.2f, look.color.a);
        player.transform.position = new Vector3(0, 5.75f, 20);
        Arena.run(1 / 60f);
        Assert.Equal(1f, look.color.a);
    }

    [Fact]
    public void healthBarsTakeTheGradientsColourAtTheirShareAndBillboardsFaceTheCamera()
    {
        quiet("Bot", "SpinTurret");
        EnemyTurretController turret = find<EnemyTurretController>("Turret");
        Arena.run(2);
        turret.setCurrentHealth(50);
        Arena.run(1 / 60f);
        // At half health the bar's fill is pure yellow, the gradient's colour at a share of 0.5.
        Assert.Equal(new Color(1, 1, 0), turret.healthBar.fill.color);
        Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Assert.True(Vector3.Distance(camera.forward, turret.healthBar.transform.forward) < 0.001f);
    }

    [Fact]
    public void deathBurstsIntoSeventyFiveParticlesThatFlyAndGoAfterTheirLifetime()
    {
        quiet("Bot", "Turret", "SpinTurret");
        find<BreakableWallController>("BreakableWall").setHealth(0);
        Arena.run(1 / 60f);
        GenericParticle[] particles = all<GenericParticle>();
        Assert.Equal(75, particles.Length);
        Vector3 start = particles[0].transform.position;
        Arena.run(0.5f);
        // One of the 75 particles has moved after 0.5 s. After a further 9.6 s, about 10.1 s in
        // all, every particle is gone.
        Assert.NotEqual(start, particles[0].transform.position);
        Arena.run(9.6f);
        Assert.Empty(all<GenericParticle>());
    }
}
