/*
 * Timed pickup with max-health increase 100 and health increase 10, expiring after five seconds.
 */
using UnityEngine;

public class ScrapHealthPickup : TemporaryPickupController
{
    public int maxHealthIncrease;
    public int healthIncrease;
    void Start()
    {
        maxHealthIncrease = 100;
        healthIncrease = 10;
        lifeTime = 5;
    }
}
