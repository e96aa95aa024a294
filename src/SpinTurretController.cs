/*
 * Turret that rises at 2 units per second until it reaches heightValue, then spins each frame and
 * updates its health bar. At zero health or below it explodes and is moved to y = -2 by the
 * inherited respawn timer.
 */
using UnityEngine;

public class SpinTurretController : ActiveObject
{
    public bool clockwise = true;
    public float rotationSpeed = 0.75f;
    public HealthBar healthBar;

    private int rotationMod;
    public float heightValue = 1;

    private bool respawning;

    void Start()
    {
        defaultMaxHealth = 100;
        currentHealth = defaultMaxHealth;
        respawnTime = 5;
        healthBar.setMaxHealth(defaultMaxHealth);

        // Starting in the rising state makes the turret climb from its placed height before it
        // starts spinning.
        respawning = true;
    }

    void Update()
    {
        if(respawning)
        {
            if(transform.position.y < heightValue)
            {
                transform.Translate(new Vector3(0, 2, 0) * Time.deltaTime);
            }
            else
            {
                respawning = false;
            }
        }
        else
        {
            rotationMod = clockwise ? 1 : -1;
            // The rotation step is per frame, not scaled by Time.deltaTime, so the spin rate
            // depends on frame rate.
            transform.Rotate(new Vector3(0, rotationSpeed * rotationMod, 0));
            healthBar.setHealth(currentHealth);

            if(currentHealth <= 0)
            {
                explodeOnDeath();
                setInactiveAndBeginRespawnTimer(new Vector3(transform.position.x, -2, transform.position.z), transform.rotation);
            }
        }     
    }
}
