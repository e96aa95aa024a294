/*
 * Rapid weapon that spawns a bullet prefab every 0.2 seconds while firing, with base speed 10 and
 * damage 10 scaled by the inherited modifiers.
 */
using UnityEngine;

public class MachineGun : Weapon
{
    // Bullet identifier
    private MachineGunShotController bullet;
    // Bullet properties
    private float bulletDamage;
    // Object properties
    private static float timeBetweenShots = 0.2f;
    // Name of the weapon
    private static string weaponName = "Machine Gun";

    public MachineGun() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 10f;
        bulletDamage = 10f;
    }

    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
    }

    void Update()
    {
        if (isFiring && timeToFireNextShot <= 0)
        {
            // The interval is multiplied by timeBetweenShotsMod, so the 1.5 set by
            // SpinTurretGunController stretches it to 0.3 seconds.
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
            MachineGunShotController shell = Instantiate(bullet, firePoint.position, transform.rotation);
            shell.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            shell.setBulletDamage(bulletDamage * bulletDamageMod);
            shell.setBulletColor(bulletColor);
        }

        // Decrementing after the fire check means the timer set this frame already loses one
        // frame's time.
        if(timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
