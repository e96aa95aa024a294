using UnityEngine;

/// <summary>
/// Fires a spread of five pellets. By default it charges while held and fires on release, the pellets
/// flying faster for the charge; bots and turrets turn charging off and fire whenever the gap allows.
/// </summary>
public class Shotgun : Weapon
{
    // Bullet identifier
    private ShotgunShotController bullet;
    // Bullet properties
    private float bulletDamage;
    private float rateOfCharging;
    private bool requiresCharging = true;
    // Spread properties
    private int pelletCount;
    private float spreadAngle;
    // Object properties
    private static float timeBetweenShots = 1;
    // Name of the weapon
    private static string weaponName = "Shotgun";

    public Shotgun() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 10f;
        bulletDamage = 8f;
        chargeLevel = 0;
        // A full charge of 10 takes one second of holding.
        rateOfCharging = 10;
        maxChargeLevel = 10;
        pelletCount = 5;
        spreadAngle = 10;
    }

    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.shotgunShot;
    }

    void Update()
    {
        if (timeToFireNextShot <= 0)
        {
            if (!requiresCharging)
            {
                if (isFiring)
                {
                    fireSpread();
                }
            }
            else if (isFiring)
            {
                if (chargeLevel < maxChargeLevel)
                {
                    chargeLevel += rateOfCharging * Time.deltaTime;
                }
                isMaxCharge = chargeLevel >= maxChargeLevel;
            }
            else if (chargeLevel > 0)
            {
                // Releasing the trigger fires the spread with the charge gathered so far.
                fireSpread();
                chargeLevel = 0;
                isMaxCharge = false;
            }
        }

        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }

    public void setRequiresCharging(bool requiresCharging)
    {
        this.requiresCharging = requiresCharging;
    }

    void fireSpread()
    {
        timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
        for (int i = 0; i < pelletCount; i++)
        {
            // Pellets fan out evenly about the gun's facing, spreadAngle degrees apart.
            Quaternion spread = Quaternion.Euler(new Vector3(0, (i - pelletCount / 2) * spreadAngle, 0));
            ShotgunShotController pellet = Instantiate(bullet, firePoint.position, transform.rotation * spread);
            pellet.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            pellet.setBulletDamage(bulletDamage * bulletDamageMod);
            pellet.setChargeSpeed(chargeLevel);
            pellet.setBulletColor(bulletColor);
        }
    }
}
