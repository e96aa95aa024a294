/*
 * Timed pickup with a shot-interval decrease step of 0.05 and a cap of 0.75, expiring after five
 * seconds.
 */
using UnityEngine;

public class TimeBetweenShotsPickup : TemporaryPickupController
{
    private float timeDecrease;
    private float maxTimeDecrease;

    void Start()
    {
        timeDecrease = 0.05f;
        maxTimeDecrease = 0.75f;
        lifeTime = 5;
    }

    public float getTimeDecrease()
    {
        return timeDecrease;
    }

    public float getMaxTimeDecrease()
    {
        return maxTimeDecrease;
    }
}
