/*
 * Holds the bullet and weapon bases. A bullet resolves its own hits by the tag of what it enters:
 * breakable walls, turrets, spin turrets, bots and players that can be damaged lose health equal
 * to its damage, and destroyOnCollision decides whether it survives the hit; a laser wall that is
 * on always removes it. Subclasses set speed and color and reset velocity each physics step.
 * Weapon stores the firing state, the fire point and the modifiers that holders and pickups
 * change.
 */
using UnityEngine;
using TMPro;

public class BulletController : MonoBehaviour
{
    /// <summary>
    /// Both start at 0, so a bullet that is never given values stands still and deals no damage.
    /// </summary>
    private float bulletSpeed = 0;
    private int bulletDamage = 0;
    /// <summary>
    /// False lets a shot pass through ground, walls and targets, hitting each once as it enters;
    /// only a laser wall that is on still stops it.
    /// </summary>
    public bool destroyOnCollision = false;
    public Rigidbody rb;
    protected Vector3 rotation;
    protected Material m;
    /// <summary>
    /// Copied into the material in subclass Start, so it must be set right after Instantiate to
    /// show.
    /// </summary>
    protected Color bulletColor;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ground"))
        {
            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("UnbreakableWall"))
        {
            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("LaserWall"))
        {
            // Unlike the other cases this ignores destroyOnCollision, so even pass-through shots
            // are blocked.
            if (other.GetComponent<laserWallController>().isOn)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("BreakableWall"))
        {
            BreakableWallController b = other.GetComponent<BreakableWallController>();
            // Health is not clamped; owners check for zero or below in their Update. Example: a
            // wall at 100 hit by 30-damage shots goes to 70, 40, 10, then -20 and breaks on the
            // fourth hit.
            b.setHealth(b.getHealth() - getBulletDamage());

            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("Turret"))
        {
            EnemyTurretController e = other.GetComponent<EnemyTurretController>();
            e.setCurrentHealth(e.getCurrentHealth() - getBulletDamage());

            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("SpinTurret"))
        {
            SpinTurretController s = other.GetComponent<SpinTurretController>();
            s.setCurrentHealth(s.getCurrentHealth() - getBulletDamage());

            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("Player"))
        {
            PlayerController p = other.GetComponent<PlayerController>();
            if (p.canPlayerBeDamaged()) //if player can be damaged, remove an amount of health equal to this bullet's value
            {
                p.setCurrentHealth(p.getCurrentHealth() - getBulletDamage());
                p.healthBar.setHealth(p.getCurrentHealth());
            }
            //but even if they can't be damaged get rid of this bullet (so its burst of damage is not wasted)
            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
        else if (other.CompareTag("Bot"))
        {
            BotController p = other.GetComponent<BotController>();
            p.setCurrentHealth(p.getCurrentHealth() - getBulletDamage());
            // The bar is refreshed at once; BotController also rewrites it every frame.
            p.healthBar.setHealth(p.getCurrentHealth());

            if (destroyOnCollision)
            {
                Destroy(gameObject);
            }
        }
    }

    public float getBulletSpeed()
    {
        return bulletSpeed;
    }
    public void setBulletSpeed(float _speed)
    {
        bulletSpeed = _speed;
    }
    public int getBulletDamage()
    {
        return bulletDamage;
    }
    public void setBulletDamage(float damage)
    {
        // The cast truncates toward zero: 12.9 becomes 12, and 0.9 becomes 0.
        bulletDamage = (int)damage;
    }
    public void setBulletCollision(bool collide)
    {
        destroyOnCollision = collide;
    }
    public void setBulletColor(Color color)
    {
        bulletColor = color;
    }
    /// <summary>
    /// Bursts into a level ring of twelve clusters, 30 degrees apart, half a unit above this bullet.
    /// </summary>
    protected void burstIntoClusters(float clusterSpeed, float clusterDamage)
    {
        // The cluster prefab comes from the GameController's loader, looked up by tag on every
        // burst.
        ClusterController cluster = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.cluster;
        Vector3 position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        for (int angle = 0; angle < 360; angle += 30)
        {
            ClusterController shell = Instantiate(cluster, position, Quaternion.Euler(new Vector3(0, angle, 0)));
            shell.setBulletColor(bulletColor);
            shell.setBulletSpeed(clusterSpeed);
            shell.setBulletDamage(clusterDamage);
        }
    }
}
public class ChargeBulletController : BulletController
{
    /// <summary>
    /// Extra speed a shotgun shot adds to its base speed each physics step.
    /// </summary>
    private float chargeSpeed;
    public void setChargeSpeed(float charge)
    {
        chargeSpeed = charge;
    }
    public float getChargeSpeed()
    {
        return chargeSpeed;
    }
}
/// <summary>
/// Base of the eight weapons: the firing state and fire point that its holder hands on every frame, the
/// gap between shots, and the damage, speed and gap modifiers that pickups and the bot difficulty step.
/// </summary>
public class Weapon : MonoBehaviour
{
    private float timeBetweenShots;
    private string weaponName;
    protected bool isFiring;
    protected Transform firePoint;
    protected float timeToFireNextShot;
    protected float bulletSpeed;
    protected Color bulletColor = Color.white;
    /// <summary>
    /// The modifiers start at 1; the bot gun sets damage to .5 and the shot gap to 1.25.
    /// </summary>
    protected float bulletDamageMod = 1;
    protected float bulletSpeedMod = 1;
    protected float timeBetweenShotsMod = 1;
    protected float chargeLevel;
    protected float maxChargeLevel;
    protected bool isMaxCharge;

    public Weapon(float timeBetweenShots, string weaponName)
    {
        this.timeBetweenShots = timeBetweenShots;
        this.weaponName = weaponName;
    }

    /// <summary>
    /// Called every frame by the holder; the weapon's own Update fires from the fire point along its
    /// object's facing.
    /// </summary>
    public void Fire(bool isFiring, Transform firePoint, Quaternion rotation)
    {
        // Only records the state, so it must be called every frame for a false value to stop fire.
        this.isFiring = isFiring;
        this.firePoint = firePoint;
    }

    public float getTimeBetweenShots()
    {
        return timeBetweenShots;
    }
    /// <summary>
    /// BotController matches this name against Machine Gun, Shotgun and Railgun to choose which
    /// pickup a dead bot drops.
    /// </summary>
    public string getWeaponName()
    {
        return weaponName;
    }
    public void setBulletColor(Color color)
    {
        bulletColor = color;
    }
    public float getBulletDamageModifier()
    {
        return bulletDamageMod;
    }
    public void setBulletDamageModifier(float modifier)
    {
        bulletDamageMod = modifier;
    }
    public float getBulletSpeedModifier()
    {
        return bulletSpeedMod;
    }
    public void setBulletSpeedModifier(float modifier)
    {
        bulletSpeedMod = modifier;
    }
    public float getTimeBetweenShotsModifier()
    {
        return timeBetweenShotsMod;
    }
    public void setTimeBetweenShotsModifier(float modifier)
    {
        timeBetweenShotsMod = modifier;
    }
}
