/*
 * Slow weapon that spawns a cannon shell prefab at the firePoint every three seconds while firing,
 * scaled by the inherited speed, damage and interval modifiers.
 */
using UnityEngine;

public class Cannon : Weapon
{
    // Bullet identifier
    private CannonShotController cannonShot;
    // Bullet properties
    private float bulletDamage;
    // Object properties
    private static float timeBetweenShots = 3;
    // Name of the weapon
    private static string weaponName = "Cannon";

    public Cannon() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 35;
        // A base damage of zero makes the damage passed to each shell zero for any modifier.
        bulletDamage = 0;
    }

    void Start()
    {
        // The shell prefab is set only here, from the shared PrefabLoader on the object tagged
        // GameController, so it is in place before Update fires.
        cannonShot = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.cannonShot;
    }

    void Update()
    {
        if (isFiring && timeToFireNextShot <= 0)
        {
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
            CannonShotController shell = Instantiate(cannonShot, firePoint.position, transform.rotation);
            shell.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            shell.setBulletDamage(bulletDamage * bulletDamageMod);
            shell.setBulletColor(bulletColor);
        }

        // The countdown runs only while positive, so after a shot it falls by frame time until it
        // reaches zero or below, which allows the next shot.
        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
