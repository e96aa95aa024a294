/*
 * Weapon that drops a mine every three seconds while firing. The mine gets no direct damage and
 * has bullet collision turned off; the damage, scaled by the damage modifier, goes to its clusters
 * instead, and the mine gets an arm time of 1. Only the interval, speed and damage use the
 * inherited modifiers.
 */
using UnityEngine;

public class MineLayer : Weapon
{
    // Bullet identifier
    private MineController mine;
    // Bullet properties
    private float bulletDamage;
    private float armTime;
    // Object properties
    private static float timeBetweenShots = 3;
    // Name of the weapon
    private static string weaponName = "Mine Layer";

    public MineLayer() : base(timeBetweenShots, weaponName)
    {
        bulletDamage = 10f;
        bulletSpeed = 10f;
        armTime = 1;
    }

    void Start()
    {
        mine = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.mine;
    }

    void Update()
    {
        if (isFiring && timeToFireNextShot <= 0)
        {
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
            // Quaternion.identity ignores the weapon's facing, so each mine spawns unrotated
            // wherever the owner points.
            MineController shell = Instantiate(mine, firePoint.position, Quaternion.identity);
            shell.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            shell.setArmTime(armTime);
            shell.setBulletDamage(0f);
            shell.setBulletColor(bulletColor);
            shell.setBulletCollision(false);
            shell.setClusterDamage(bulletDamage * bulletDamageMod);

        }

        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
