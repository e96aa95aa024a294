using UnityEngine;

/// <summary>
/// Pop-up turret that rises out of the ground, shoots players in range, and on death drops scrap
/// and sinks to respawn.
/// </summary>
public class EnemyTurretController : ActiveObject
{
    public float positionToGoTo = 1.5f; //could be randomized slightly
    public TurretBoundaryController boundary; //boundary between now and respawning
    public TurretGunController gunController; //turret guns include scan boundaries

    private ScrapHealthPickup scrap;

    private bool respawning;
    public HealthBar healthBar;
    // Start is called before the first frame update
    void Start()
    {
        scrap = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.scrapHealth;
        defaultMaxHealth = 100;
        currentHealth = defaultMaxHealth;
        respawnTime = 10f;
        // Starting in the rising state makes a newly placed or respawned turret climb to
        // positionToGoTo before it can shoot.
        respawning = true;
        healthBar.setMaxHealth(defaultMaxHealth);
    }

    // Update is called once per frame
    void Update()
    {
        if (respawning) //respawning
        {
            if (transform.position.y < positionToGoTo)
            {
                // Rises 2.5 units per second; from y -2 to 1.5 that takes about 1.4 seconds.
                transform.Translate(new Vector3(0, 2.5f, 0) * Time.deltaTime);
            }
            else
            {
                respawning = false;
            }
        }
        else //normal operation
        {
            //give controller the player object if there's any around
            healthBar.setHealth(currentHealth);
            // While rising, the target is not updated and damage does not destroy the turret.
            gunController.targetPlayer = boundary.getTargetedPlayer();

            //destruction
            if (currentHealth <= 0)
            {
                explodeOnDeath();
                // Scrap is placed 2 units in front of the turret so it does not spawn inside it.
                Instantiate(scrap, transform.position + (transform.forward * 2.0f), Quaternion.identity);
                // Respawns at y -2 so the next life begins with the rise from below ground.
                setInactiveAndBeginRespawnTimer(new Vector3(transform.position.x, -2.0f, transform.position.z), this.transform.rotation);
            }
        }
    }
}
