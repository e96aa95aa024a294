/*
 * Shared base for destructible objects that hold health, burst into particles and return after a
 * delay. Subclasses set respawnTime and the health fields in their own Start and, once health
 * reaches zero, call explodeOnDeath and then setInactiveAndBeginRespawnTimer. A deactivated object
 * gets no updates, so the wait runs on a separate spawner created at spawnerDefaultPosition and
 * handed the object, delay and return pose; selectRespawnPoint supplies that pose from the tagged
 * respawn points.
 */
using UnityEngine;

public class ActiveObject : MonoBehaviour
{
    protected float respawnTime;
    public static Vector3 spawnerDefaultPosition = new Vector3(0f, 1000f, 0f);
    public ActiveObjectSpawner activityRespawner;

    protected int currentHealth;
    protected int currentMaxHealth;
    protected int defaultMaxHealth;
    protected bool isAlive;

    int explosionParticleSpeed = 25;
    public GenericParticle deathParticle;

    //********************************************//
    //public functions
    public void setInactiveAndBeginRespawnTimer(Vector3 position, Quaternion rotation)
    {
        // Deactivated before the spawner is made, so the object takes no more hits or updates
        // while it waits.
        gameObject.SetActive(false);
        ActiveObjectSpawner spawner = Instantiate(activityRespawner, spawnerDefaultPosition, Quaternion.identity);
        spawner.respawnObject(gameObject, respawnTime, position, rotation);
    }
    public Vector3 selectRespawnPoint()
    {
        ObjectSpawner spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<ObjectSpawner>();
        GameObject[] respawns = GameObject.FindGameObjectsWithTag("RespawnPoint");

        return spawnManager.getRespawnPointPosition(respawns);
    }
    public void explodeOnDeath()
    {
        for (int i = 0; i < 75; i++)
        {
            createDeathParticle(new Vector2(Random.Range(-10, -90), Random.Range(0, 360)));
        }
    }
    void createDeathParticle(Vector2 angle)
    {
        Transform o = gameObject.transform;
        Quaternion offsetRotation = Quaternion.Euler(new Vector3(angle.x, angle.y, 0));
        // The offset follows the object's own rotation, so the spray is relative to its facing; a
        // negative pitch tilts particles upward.
        Quaternion rotation = o.rotation * offsetRotation;

        Vector3 position = new Vector3(o.position.x, o.position.y + 0.5f, o.position.z);
        GenericParticle particle = Instantiate(deathParticle, position, rotation);

        particle.setSpeed(explosionParticleSpeed);
        particle.setLifetime(10.0f);
    }
    //******************************************//
    public void setCurrentHealth(int health)
    {
        currentHealth = health;
    }
    public int getCurrentHealth()
    {
        return currentHealth;
    }
    public int getDefaultMaxHealth()
    {
        return defaultMaxHealth;
    }
    public int getCurrentMaxHealth()
    {
        return currentMaxHealth;
    }
    public void setCurrentMaxHealth(int health)
    {
        currentMaxHealth = health;
    }
}
