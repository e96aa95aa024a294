/*
 * Timed pickup with speed increases of 2 maximum and 1 current, expiring after five seconds.
 */
using UnityEngine;

public class ScrapSpeedPickup : TemporaryPickupController
{
    public int maxSpeedIncrease;
    public int currentSpeedIncrease;
    void Start()
    {
        maxSpeedIncrease = 2;
        currentSpeedIncrease = 1;
        lifeTime = 5;
    }
}
