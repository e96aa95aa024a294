/*
 * Spin-up weapon: while firing, each shot leaves at a random yaw within 20 degrees either side of
 * the facing, and the gap between shots shrinks from 0.45 towards 0.15 seconds; while idle the gap
 * drifts back up to 0.45. Damage and speed are fixed and ignore the inherited modifiers, as does
 * the interval.
 */
using UnityEngine;

public class MiniGun : Weapon
{
    // Bullet identifier
    private MachineGunShotController bullet;
    // Bullet damage
    private int bulletDamage;
    // Firing properties
    private float xAxisPositive;
    private float xAxisNegative;
    private float currentTimeBetweenShots;
    private float fireRateIncreaseMod = 2.75f;
    private float fireRateDecreaseMod = 0.5f;
    // Time between shots
    private static float maxTimeBetweenShots = 0.45f;
    private static float minimumTimeBetweenShots = 0.15f;
    // Object properties
    private static string weaponName = "Mini Gun";

    public MiniGun() : base(maxTimeBetweenShots, weaponName)
    {
    }

    void Start()
    {
        currentTimeBetweenShots = maxTimeBetweenShots;
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
        bulletDamage = 10;
        bulletSpeed = 8;
        xAxisPositive = 20;
        xAxisNegative = -20;
    }

    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0)
            {
                Quaternion bulletRotation = Quaternion.Euler(new Vector3(0, Random.Range(xAxisNegative, xAxisPositive), 0));
                Quaternion firingAngle = transform.rotation * bulletRotation;

                MachineGunShotController shell = Instantiate(bullet, firePoint.position, firingAngle);
                shell.setBulletSpeed(bulletSpeed);
                shell.setBulletDamage(bulletDamage);
                shell.setBulletColor(bulletColor);

                if (currentTimeBetweenShots > minimumTimeBetweenShots)
                {
                    // The gap shrinks by 2.75 times the frame time only on frames that fire; at 60
                    // fps that is about 0.046 per shot, so from 0.45 it takes about seven shots to
                    // pass 0.15.
                    currentTimeBetweenShots -= fireRateIncreaseMod * Time.deltaTime;

                }
                else
                {
                    // A step can take the gap below the minimum for one shot; the next shot sets
                    // it back to 0.15.
                    currentTimeBetweenShots = minimumTimeBetweenShots;
                }

                timeToFireNextShot = currentTimeBetweenShots;
            }
        }
        else
        {
            if (currentTimeBetweenShots < getTimeBetweenShots())
            {
                // Cooling runs every idle frame at 0.5 per second, so from 0.15 it takes about 0.6
                // seconds to return to the 0.45 base, and the last step can end slightly above it.
                currentTimeBetweenShots += fireRateDecreaseMod * Time.deltaTime;
            }
        }

        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
