using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wall that breaks when its health reaches 0 and returns in the same place after 6 seconds.
/// </summary>
public class BreakableWallController : ActiveObject
{
    // Start is called before the first frame update
    void Start()
    {
        defaultMaxHealth = 100;
        currentHealth = defaultMaxHealth;
        respawnTime = 6f;
    }

    // Update is called once per frame
    void Update()
    {
        //if object has been destroyed
        if (currentHealth <= 0)
        {
            // Runs once per destruction because the object is deactivated right after, which stops
            // further Updates.
            explodeOnDeath();
            setInactiveAndBeginRespawnTimer(transform.position, transform.rotation);
        }
    }
    public void setHealth(int health)
    {
        currentHealth = health;
    }
    public int getHealth()
    {
        return currentHealth;
    }
}
