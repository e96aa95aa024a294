/*
 * Runs the player's car each frame, and Start repeats this setup for every life. Start resets
 * health and boost, and the first time only it adds the eight weapon components. FixedUpdate turns
 * the current speed into physics motion and drains or refills boost, while Update copies boost and
 * health to the bars, fires the held weapon and, at zero health, starts the death and respawn
 * sequence. OnTriggerEnter changes the speed, health and weapon fields that both loops read, so a
 * pickup shows its effect from the next frame. Other scripts read the car's motion through
 * getTrackedVelocity and getRigidBody.
 */
using UnityEngine;

/// <summary>
/// The player's car: drives and turns from the keys, boosts while boost lasts, fires the held one of its
/// eight weapons, takes pickups, and at 0 health bursts and returns at a free respawn point.
/// </summary>
public class PlayerController : ActiveObject
{
    public HealthBar healthBar;
    public BoostBar boostBar;
    public Transform firePoint;
    public Weapon activeWeapon;
    public float speed = 6f;
    public float turnSpeed = 120f;
    public float boostSpeed = 2f;
    public float maxBoost = 100f;
    public float boostDrainRate = 50f;
    public float boostRefillRate = 10f;

    private Rigidbody rb;
    private GameController gameController;
    private Weapon[] weapons;
    private float boost;
    private bool tryingToBoost;
    private bool boostButtonHeld;
    private int trackedVelocity;
    /// <summary>
    /// Start never resets speedIncrease, so permanent speed gains carry into the next life.
    /// </summary>
    private int speedIncrease;
    private int temporarySpeedIncrease;
    private float temporarySpeedTimeLeft;

    // Start also runs again when the respawner brings the player back, beginning a new life.
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // The weapons are added once, in the order WeaponPickup.weaponIndex counts them; a new life keeps them.
        if (weapons == null)
        {
            weapons = new Weapon[8] {
                (Weapon)gameObject.AddComponent(typeof(MachineGun)),
                (Weapon)gameObject.AddComponent(typeof(Shotgun)),
                (Weapon)gameObject.AddComponent(typeof(Railgun)),
                (Weapon)gameObject.AddComponent(typeof(MiniGun)),
                (Weapon)gameObject.AddComponent(typeof(Cannon)),
                (Weapon)gameObject.AddComponent(typeof(MineLayer)),
                (Weapon)gameObject.AddComponent(typeof(Mortar)),
                (Weapon)gameObject.AddComponent(typeof(PushBackGun)) };
            activeWeapon = weapons[0];
        }
        // Health, respawn delay and boost are set again on each Start, so every life begins full.
        defaultMaxHealth = 100;
        currentMaxHealth = defaultMaxHealth;
        currentHealth = currentMaxHealth;
        respawnTime = 3f;
        isAlive = true;
        boost = maxBoost;
        boostBar.setMaxBoost(maxBoost);
        // Update switches this timer off when the player dies.
        gameController.gameManagerTimer.currentlyActive = true;
    }

    void FixedUpdate()
    {
        // For example, speed 6 plus a speedIncrease of 2 and a temporary 3 gives 11, and boosting
        // raises that to 13.
        float currentSpeed = speed + speedIncrease + temporarySpeedIncrease;
        // Boost may dip just below 0 on its last draining step, because only the value before the
        // step is checked. Holding the button while empty falls through to the refill branch, so
        // boosting resumes as soon as boost is above 0 again.
        if (tryingToBoost && boost > 0)
        {
            currentSpeed += boostSpeed;
            boost -= boostDrainRate * Time.deltaTime;
        }
        else if (boost < maxBoost)
        {
            // Refill is checked before the step, so boost can end one step above maxBoost.
            boost += boostRefillRate * Time.deltaTime;
        }

        // The Vertical axis runs from -1 to 1, so negative input drives the car in reverse at the
        // same speed.
        Vector3 movement = transform.forward * (Input.GetAxis("Vertical") * currentSpeed);
        if (gameController.useVelocity)
        {
            // Setting velocity replaces the body's motion each step, while AddForce accumulates it
            // against the body's mass and drag.
            rb.velocity = movement;
        }
        else
        {
            rb.AddForce(movement, ForceMode.Force);
        }
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so at 0.02 s and full input the
        // car turns 2.4 degrees per step.
        transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0));
        // A speed of 5.6 is stored as 6.
        trackedVelocity = (int)Mathf.Round(rb.velocity.magnitude);
    }

    void Update()
    {
        // Pressing Jump starts a boost and releasing it ends one; the spikes end it too, until the next press.
        if (Input.GetButton("Jump") != boostButtonHeld)
        {
            // The boost flag is set only when the button's state changes, so a call to
            // setTryingToBoost(false) from elsewhere stays in effect until the next press.
            boostButtonHeld = !boostButtonHeld;
            setTryingToBoost(boostButtonHeld);
        }
        boostBar.setBoost(boost);
        healthBar.setMaxHealth(currentMaxHealth);
        healthBar.setHealth(currentHealth);
        // Fire runs every frame with the button state, and the weapon decides when a shot actually
        // leaves.
        activeWeapon.Fire(Input.GetButton("Fire1"), firePoint, transform.rotation);

        if (temporarySpeedTimeLeft > 0)
        {
            temporarySpeedTimeLeft -= Time.deltaTime;
        }
        else
        {
            // Once the time runs out, the temporary bonus is cleared every frame.
            temporarySpeedIncrease = 0;
        }

        //destruction
        if (currentHealth <= 0)
        {
            isAlive = false;
            gameController.gameManagerTimer.currentlyActive = false;
            gameController.gameManagerTimer.recordTime = true;
            // The respawn point is chosen while still active, as the bot does.
            Vector3 spawnPoint = selectRespawnPoint();
            explodeOnDeath();
            setInactiveAndBeginRespawnTimer(spawnPoint, transform.rotation);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        PermenantPickupController lasting = other.GetComponent<PermenantPickupController>();
        if (lasting != null && lasting.isReadyForPickup())
        {
            if (lasting is HealPickup heal)
            {
                // 90 health plus 25 with a maximum of 100 gives 100.
                currentHealth = Mathf.Min(currentHealth + heal.healthRestore, currentMaxHealth);
            }
            else if (lasting is MaxHealthPickup maxHealth)
            {
                // Both values rise with no Min applied.
                currentMaxHealth += maxHealth.maxHealthIncrease;
                currentHealth += maxHealth.healthIncrease;
            }
            else if (lasting is SpeedPickup speedPickup)
            {
                // The pickup's maxSpeedIncrease caps the total permanent bonus, not the single
                // step.
                speedIncrease = Mathf.Min(speedIncrease + speedPickup.currentSpeedIncrease, speedPickup.maxSpeedIncrease);
            }
            else if (lasting is TemporarySpeedPickup temporarySpeed)
            {
                // A new temporary pickup replaces the bonus and restarts its timer rather than
                // adding to it.
                temporarySpeedIncrease = temporarySpeed.speedIncrease;
                temporarySpeedTimeLeft = temporarySpeed.duration;
            }
            else if (lasting is WeaponPickup weaponPickup)
            {
                // The weapon put down stops firing.
                activeWeapon.Fire(false, firePoint, transform.rotation);
                activeWeapon = weapons[weaponPickup.weaponIndex];
            }
            // Only a pickup that was ready is used and then put back into its respawn cycle.
            lasting.setPickupInactiveAndRespawn();
        }

        TemporaryPickupController shortLived = other.GetComponent<TemporaryPickupController>();
        if (shortLived != null)
        {
            // Each stat steps only while below (or, for the gap, above) its cap, as the bots' modifiers do.
            if (shortLived is ScrapHealthPickup scrapHealth && currentHealth < scrapHealth.maxHealthIncrease)
            {
                // With 40 health, a step of 10 and a cap of 45, health becomes 45.
                currentHealth = Mathf.Min(currentHealth + scrapHealth.healthIncrease, scrapHealth.maxHealthIncrease);
            }
            else if (shortLived is ScrapSpeedPickup scrapSpeed)
            {
                speedIncrease = Mathf.Min(speedIncrease + scrapSpeed.currentSpeedIncrease, scrapSpeed.maxSpeedIncrease);
            }
            else if (shortLived is BulletDamagePickup damage && activeWeapon.getBulletDamageModifier() < damage.getMaxDamageIncrease())
            {
                // Projectile modifiers go to the weapon held at pickup time, so the other weapons
                // keep their own values.
                activeWeapon.setBulletDamageModifier(activeWeapon.getBulletDamageModifier() + damage.getDamageIncrease());
            }
            else if (shortLived is BulletSpeedPickup bulletSpeed && activeWeapon.getBulletSpeedModifier() < bulletSpeed.getMaxSpeedIncrease())
            {
                activeWeapon.setBulletSpeedModifier(activeWeapon.getBulletSpeedModifier() + bulletSpeed.getSpeedIncrease());
            }
            else if (shortLived is TimeBetweenShotsPickup gap && activeWeapon.getTimeBetweenShotsModifier() > gap.getMaxTimeDecrease())
            {
                // Because the check runs before subtracting, the value can pass the limit by one
                // step.
                activeWeapon.setTimeBetweenShotsModifier(activeWeapon.getTimeBetweenShotsModifier() - gap.getTimeDecrease());
            }
            // The scrap is destroyed even when no stat changed because its cap was already
            // reached.
            shortLived.destroyObject();
        }
    }

    public bool canPlayerBeDamaged()
    {
        // Damage is allowed only while isAlive, which Update clears at zero health.
        return isAlive;
    }
    public void setTryingToBoost(bool tryingToBoost)
    {
        this.tryingToBoost = tryingToBoost;
    }
    public int getTrackedVelocity()
    {
        return trackedVelocity;
    }
    public Rigidbody getRigidBody()
    {
        return rb;
    }
}
