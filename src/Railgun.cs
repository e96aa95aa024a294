/*
 * Charging weapon: while firing and off cooldown, each frame adds 0.5 to the charge; once the
 * charge passes 10, a shot fires with speed and damage scaled by the modifiers, and both charge
 * and cooldown reset. Releasing the trigger keeps the charge already built up.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class Railgun : Weapon
{
    // Bullet
    private RailgunShotController bullet;
    // Bullet properties
    private float rateOfCharging;
    private int bulletDamage;
    // Weapon properties
    private static float timeBetweenShots = 1.5f;
    private static string weaponName = "Railgun";

    public Railgun() : base(timeBetweenShots, weaponName)
    {
        chargeLevel = 0;
        rateOfCharging = 0.5f;
        isMaxCharge = false;
        maxChargeLevel = 10;
        bulletSpeed = 35;
        bulletDamage = 25;
    }

    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.railgunShot;
    }

    void Update()
    {
        if (isFiring)
        {
            if (timeToFireNextShot <= 0)
            {
                // Charge counts frames, not time: from 0 it reaches 10.5 after 21 firing frames
                // and the 22nd frame fires, so the charge-up takes longer at lower frame rates.
                if (chargeLevel <= maxChargeLevel)
                {
                    chargeLevel += rateOfCharging;
                }
                else
                {
                    isMaxCharge = true;
                }
            }

            // isMaxCharge is only set inside the cooldown check, so this block cannot fire while
            // the cooldown runs.
            if (isMaxCharge)
            {
                timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
                RailgunShotController fullyChargedShot = Instantiate(bullet, firePoint.position, transform.rotation);
                fullyChargedShot.setBulletSpeed(bulletSpeed * bulletSpeedMod);
                fullyChargedShot.setBulletDamage(bulletDamage * bulletDamageMod);
                fullyChargedShot.setBulletCollision(true);
                fullyChargedShot.setBulletColor(bulletColor);
                isMaxCharge = false;
                chargeLevel = 0;
            }

        }

        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
