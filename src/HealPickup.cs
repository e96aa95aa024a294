/*
 * Respawning pickup carrying 20 health, starting faded and not ready for its full respawnTime.
 */
using UnityEngine;

public class HealPickup : PermenantPickupController
{
    public int healthRestore = 20;
    void Start()
    {
        spawnTime = respawnTime;
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
