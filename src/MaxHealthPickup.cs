/*
 * Respawning pickup whose Start fixes max-health and health increases at 50 and 25, starting faded
 * for respawnTime.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class MaxHealthPickup : PermenantPickupController
{
    public int maxHealthIncrease;
    public int healthIncrease;
    void Start()
    {
        maxHealthIncrease = 50;
        healthIncrease = 25;
        spawnTime = respawnTime;
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
