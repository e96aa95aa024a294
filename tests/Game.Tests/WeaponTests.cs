/*
 * Tests weapon behaviour in a running arena. Each test places the player and bot, sets their
 * active weapon, drives input and time through Arena, then counts live projectiles with all<T>().
 * Timing checks bracket a threshold with two runs: nothing happens before it, and the expected
 * effect shows after it. Assert.True or Assert.False on a projectile uses Unity's object truth
 * test, which is false once the object is destroyed, so these checks mean still alive or gone.
 * Each Fire press is followed by a press with no arguments.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Charged weapons, explosives, the push-back shot, and what shots hit.</summary>
public class WeaponTests : ArenaTest
{
    [Fact]
    public void railgunFiresOnlyOnceFullyCharged()
    {
        quiet("Turret", "SpinTurret");
        bot.gunController.activeWeapon = bot.gunController.GetComponent<Railgun>();
        player.transform.position = bot.transform.position + new Vector3(0, 0, 5);
        // Nothing is fired after 0.3s, but one shot exists after 0.5s in total, so the charge time
        // falls between the two.
        Arena.run(0.3f);
        Assert.Empty(all<RailgunShotController>());
        Arena.run(0.2f);
        Assert.Single(all<RailgunShotController>());
    }

    [Fact]
    public void playersShotgunChargesForFasterPelletsWhileTheBotsFiresUncharged()
    {
        quiet("Turret", "SpinTurret");
        bot.gunController.activeWeapon = bot.gunController.GetComponent<Shotgun>();
        player.activeWeapon = player.GetComponent<Shotgun>();
        player.transform.position = bot.transform.position + new Vector3(0, 0, 5);
        // After 0.2s with Fire held, exactly five pellets exist, and every one of them has zero
        // charge speed.
        Arena.press("Fire");
        Arena.run(0.2f);
        ShotgunShotController[] uncharged = all<ShotgunShotController>();
        Assert.Equal(5, uncharged.Length);
        Assert.All(uncharged, pellet => Assert.Equal(0, pellet.getChargeSpeed()));

        Arena.run(0.3f);
        Arena.press();
        Arena.run(2 / 60f);
        // Pellets from the first volley may still be alive, so only pellets with a positive charge
        // speed count as the charged volley.
        ShotgunShotController[] charged = all<ShotgunShotController>().Where(pellet => pellet.getChargeSpeed() > 0).ToArray();
        Assert.Equal(5, charged.Length);
        Assert.True(charged.Min(pellet => pellet.rb.velocity.magnitude) > uncharged.Max(pellet => pellet.rb.velocity.magnitude));
    }

    [Fact]
    public void mineBurstsIntoClustersOnlyOnceArmedWhenABotEntersIt()
    {
        quiet("Turret", "SpinTurret");
        player.transform.position = safeSpot;
        player.activeWeapon = player.GetComponent<MineLayer>();
        bot.transform.position = safeSpot - new Vector3(0, 0, 8);
        Arena.press("Fire");
        Arena.run(1 / 60f);
        Arena.press();
        MineController mine = Assert.Single(all<MineController>());
        Vector3 away = bot.transform.position;
        // Entering the mine 0.1s after it is laid must not set it off, because it is not yet
        // armed.
        bot.transform.position = mine.transform.position;
        Arena.run(0.1f);
        Assert.True(mine);

        bot.transform.position = away;
        // After a further second away the mine is armed, so re-entering bursts it into 12 clusters
        // within one frame.
        Arena.run(1);
        bot.transform.position = mine.transform.position;
        Arena.run(1 / 60f);
        Assert.False(mine);
        Assert.Equal(12, all<ClusterController>().Length);
    }

    [Fact]
    public void mortarsClusterBombArcsAndBurstsOnTheGround()
    {
        player.transform.position = safeSpot;
        player.activeWeapon = player.GetComponent<Mortar>();
        Arena.press("Fire");
        Arena.run(1 / 60f);
        Arena.press();
        ClusterBombController bomb = Assert.Single(all<ClusterBombController>());
        // At 0.8s the bomb is more than 2 units above safeSpot and has made no clusters. By 2.0s
        // it is gone and clusters exist.
        Arena.run(0.8f);
        Assert.True(bomb.transform.position.y > safeSpot.y + 2);
        Assert.Empty(all<ClusterController>());
        Arena.run(1.2f);
        Assert.False(bomb);
        Assert.NotEmpty(all<ClusterController>());
    }

    [Fact]
    public void proximityMineBurstsWhenEntered()
    {
        // Relies on the arena already containing a proximity mine, and uses the first one found.
        ProximityMineController mine = all<ProximityMineController>()[0];
        player.transform.position = mine.transform.position;
        Arena.run(1 / 60f);
        Assert.False(mine);
        Assert.Equal(25, all<ClusterController>().Length);
    }

    [Fact]
    public void pushBackShotClearsACollisionBulletMovesStopsAndGoes()
    {
        player.transform.position = safeSpot;
        player.activeWeapon = player.GetComponent<PushBackGun>();
        MachineGunShotController bullet = shoot(loader.bullet, safeSpot + new Vector3(0, 0, 4), 10);
        Arena.press("Fire");
        Arena.run(1 / 60f);
        Arena.press();
        PushBackShotController wave = Assert.Single(all<PushBackShotController>());
        // The bullet starts 4 units ahead, and within 0.6s the wave has removed it. The wave then
        // holds still for 0.2s and is gone 1.1s after firing.
        Arena.run(0.6f);
        Assert.False(bullet);
        Vector3 stopped = wave.transform.position;
        Arena.run(0.2f);
        Assert.Equal(stopped, wave.transform.position);
        Arena.run(0.3f);
        Assert.False(wave);
    }

    [Fact]
    public void shotsDamageWhatTheyHitTheGroundStopsThemALaserWallStopsEvenRailgunShotsThatOtherwisePierce()
    {
        quiet("SpinTurret");
        BreakableWallController wall = find<BreakableWallController>("BreakableWall");
        EnemyTurretController turret = find<EnemyTurretController>("Turret");
        // One bullet is fired at each of the four targets, and every bullet must be removed on
        // impact, including the one aimed at the ground-tagged object.
        MachineGunShotController[] stopped = new[] { wall.transform, turret.transform, player.transform, GameObject.FindGameObjectWithTag("Ground").transform }
            .Select(target => shoot(loader.bullet, target.position, 10)).ToArray();
        // The shot aimed at the bot must survive the hit, which shows it pierces. The shot aimed
        // at the laser wall must be removed.
        RailgunShotController piercing = shoot(loader.railgunShot, bot.transform.position, 25);
        RailgunShotController lasered = shoot(loader.railgunShot, find<laserWallController>("LaserWall").transform.position, 25);
        Arena.run(2 / 60f);
        Assert.Equal(90, wall.getHealth());
        Assert.Equal(90, turret.getCurrentHealth());
        Assert.Equal(90, player.getCurrentHealth());
        Assert.Equal(55, bot.getCurrentHealth());
        Assert.All(stopped, shot => Assert.False(shot));
        Assert.True(piercing);
        Assert.False(lasered);
    }
}
