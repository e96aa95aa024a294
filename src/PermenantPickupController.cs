/*
 * Base for pickups that stay in the scene and respawn. Each frame it spins the object and, while
 * not ready, shows the material at 10% alpha and counts spawnTime down; once the time runs out it
 * restores the color and marks the pickup ready. setPickupInactiveAndRespawn restarts that cycle,
 * and isReadyForPickup reports the state.
 */
using UnityEngine;

public class PermenantPickupController : MonoBehaviour
{
    // Default spawner position
    public static Vector3 spawnerDefaultPosition = new Vector3(0, 1000, 0);

    public Material m;
    public Color originalColor;
    public float respawnTime;
    protected float spawnTime;
    public ActiveObjectSpawner activityRespawner;

    private bool readyForPickup;

    void Update()
    {
        transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);
        checkForRespawn();
    }

    public void setPickupInactiveAndRespawn()
    {
        readyForPickup = false;
        spawnTime = respawnTime;
    }

    public void checkForRespawn()
    {
        if (!readyForPickup)
        {
            if (spawnTime > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.1f);
                readyForPickup = false;
                spawnTime -= Time.deltaTime;
            }
            else
            {
                m.color = originalColor;
                readyForPickup = true;
                // Setting the timer to zero drops any negative overshoot from the last decrement.
                spawnTime = 0;
            }
        }
    }

    public bool isReadyForPickup()
    {
        return readyForPickup;
    }
}
