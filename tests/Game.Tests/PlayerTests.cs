/*
 * Exercises the player's car through the arena fixture, driving and firing by pressing named
 * inputs with Arena.press and advancing time with Arena.run. Each test checks the car's tracked
 * speed, health, weapon or the pickups' state just before and after the timer in question. Pickups
 * are taken by moving the car onto them for a couple of frames and then away to safeSpot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player's car: driving, firing and switching weapons, pickups, death and the clock.</summary>
public class PlayerTests : ArenaTest
{
    [Fact]
    public void drivesAlongItsFacingBoostsWhileBoostLastsAndTurns()
    {
        Vector3 start = player.transform.position;
        Arena.press("W");
        Arena.run(1);
        // At 6 units a second, one second of W moves the car 6 units along +z, its starting
        // facing.
        Assert.True(Vector3.Distance(start + Vector3.forward * 6, player.transform.position) < 0.2f);
        Assert.Equal(6, player.getTrackedVelocity());

        Arena.press("W", "Boost");
        Arena.run(0.5f);
        Assert.Equal(8, player.getTrackedVelocity());
        Assert.InRange(player.boostBar.slider.value, 70, 80);

        Arena.press("D");
        Arena.run(0.5f);
        // A forward x between 0.85 and 0.88 means a turn of about 58° to 62° in half a second of
        // D.
        Assert.InRange(player.transform.forward.x, 0.85f, 0.88f);
    }

    [Fact]
    public void firesTheHeldWeaponAndEachWeaponPickupSwitchesToItsOwnShot()
    {
        quiet("Bot", "Turret", "SpinTurret");
        System.Type[] shots = { typeof(MachineGunShotController), typeof(ShotgunShotController), typeof(RailgunShotController), typeof(MachineGunShotController),
            typeof(CannonShotController), typeof(MineController), typeof(ClusterBombController), typeof(PushBackShotController) };
        Arena.run(10);
        foreach (WeaponPickup pickup in all<WeaponPickup>())
        {
            player.transform.position = pickup.transform.position;
            Arena.run(1 / 60f);
            // A snapshot of the behaviours before firing. Except then leaves only what the shot
            // created, and a weapon's own shot type must appear among those.
            MonoBehaviour[] before = all<MonoBehaviour>();
            Arena.press("Fire");
            Arena.run(0.5f);
            // Pressing no names releases Fire, so the next two frames only let the last shots
            // spawn.
            Arena.press();
            Arena.run(2 / 60f);
            Assert.Contains(shots[pickup.weaponIndex], all<MonoBehaviour>().Except(before).Select(c => c.GetType()));
        }
        Assert.Equal("Shield", player.activeWeapon.getWeaponName());
    }

    [Fact]
    public void healPickupHealsOnlyWhenReadyFadesAndIsReadyAgainAfterItsRespawnTime()
    {
        quiet("Bot", "Turret", "SpinTurret");
        HealPickup heal = all<HealPickup>()[0];
        player.setCurrentHealth(50);
        player.transform.position = heal.transform.position;
        Arena.run(0.1f);
        // Right after the arena starts the heal pickup is not ready, so standing on it leaves
        // health at 50.
        Assert.Equal(50, player.getCurrentHealth());

        player.transform.position = safeSpot;
        Arena.run(10);
        player.transform.position = heal.transform.position;
        Arena.run(0.1f);
        // Once ready, the pickup heals by 20, from 50 to 70, and fades to alpha 0.1.
        Assert.Equal(70, player.getCurrentHealth());
        Assert.False(heal.isReadyForPickup());
        Assert.Equal(0.1f, heal.m.color.a);

        Arena.run(10);
        Assert.True(heal.isReadyForPickup());
        Assert.Equal(1f, heal.m.color.a);
        // The player is still standing on the pickup when it becomes ready again, yet health stays
        // at 70.
        Assert.Equal(70, player.getCurrentHealth());
    }

    [Fact]
    public void pickupsRaiseHealthWithoutLoweringItToAScrapCapAndTheTemporarySpeedEnds()
    {
        quiet("Bot", "Turret", "SpinTurret");
        Arena.run(10);
        take(all<MaxHealthPickup>()[0]);
        Assert.Equal(150, player.getCurrentMaxHealth());
        // The max health pickup lifts the maximum from 100 to 150 and current health to 125. The
        // scrap pickup then leaves 125 unchanged rather than lowering it.
        Assert.Equal(125, player.getCurrentHealth());
        take(Object.Instantiate(loader.scrapHealth, safeSpot, Quaternion.identity));
        Assert.Equal(125, player.getCurrentHealth());

        take(all<SpeedPickup>()[0]);
        take(all<TemporarySpeedPickup>()[0]);
        Arena.press("W");
        Arena.run(2 / 60f);
        // Base speed 6, plus 1 from the lasting pickup and 3 from the temporary one, gives 10.
        // After 10 s only the lasting 1 remains, giving 7.
        Assert.Equal(6 + 1 + 3, player.getTrackedVelocity());
        Arena.press();
        Arena.run(10);
        Arena.press("W");
        Arena.run(2 / 60f);
        Assert.Equal(6 + 1, player.getTrackedVelocity());
    }

    /// <summary>
    /// Two frames on the pickup to take it, then off to safeSpot so it is not taken again.
    /// </summary>
    void take(MonoBehaviour pickup)
    {
        player.transform.position = pickup.transform.position;
        Arena.run(2 / 60f);
        player.transform.position = safeSpot;
    }

    [Fact]
    public void bulletDamagePickupsRaiseTheHeldWeaponsModifierToItsCapAndAnUntakenOneGoesAfterFiveSeconds()
    {
        for (int i = 0; i < 7; i++)
        {
            Object.Instantiate(loader.bulletDamage, player.transform.position, Quaternion.identity);
            Arena.run(2 / 60f);
        }
        Assert.Empty(all<BulletDamagePickup>());
        // Seven pickups are taken but the modifier stops at 1.5.
        Assert.Equal(1.5f, player.activeWeapon.getBulletDamageModifier(), 3);

        BulletDamagePickup untaken = Object.Instantiate(loader.bulletDamage, safeSpot, Quaternion.identity);
        Arena.run(4.9f);
        // The untaken pickup still exists at 4.9 s and is gone by 5.1 s. The check uses Object's
        // conversion to bool, which is false once the object is destroyed.
        Assert.True(untaken);
        Arena.run(0.2f);
        Assert.False(untaken);
    }

    [Fact]
    public void diesAtZeroTheTimerKeepsTheRunAndThePlayerReturnsWholeAtARespawnPoint()
    {
        quiet("Bot", "Turret", "SpinTurret");
        GameManagerTimer timer = find<GameManagerTimer>("GameController");
        Arena.run(2);
        player.setCurrentHealth(0);
        Arena.run(2 / 60f);
        Assert.False(player.gameObject.activeSelf);
        Assert.False(player.canPlayerBeDamaged());
        Assert.Equal(75, all<GenericParticle>().Length);
        Assert.Equal("Current Time: 0", timer.textCurrentTime.text);
        // The 2 seconds survived (plus the frames run before the death) show as the previous and
        // longest time, and the current time restarts at 0.
        Assert.Equal("Previous Time: 2", timer.textPreviousTime.text);
        Assert.Equal("Longest Time: 2", timer.textLongestTime.text);

        // The player returns within 3.1 s, whole, damageable and with the timer running again.
        Arena.run(3.1f);
        Assert.True(player.gameObject.activeSelf);
        Assert.True(player.canPlayerBeDamaged());
        Assert.Equal(100, player.getCurrentHealth());
        Assert.True(timer.currentlyActive);
        Assert.Contains(GameObject.FindGameObjectsWithTag("RespawnPoint"), p => flatDistance(p.transform.position, player.transform.position) < 0.01f);
    }
}
