/*
 * Timed pickup carrying a bullet speed step of 0.1 and a cap of 1.5, read through getters; it
 * expires after five seconds.
 */
using UnityEngine;

public class BulletSpeedPickup : TemporaryPickupController
{
    private float speedIncrease;
    private float maxSpeedIncrease;

    void Start()
    {
        speedIncrease = 0.1f;
        maxSpeedIncrease = 1.5f;
        lifeTime = 5;
    }

    public float getSpeedIncrease()
    {
        return speedIncrease;
    }

    public float getMaxSpeedIncrease()
    {
        return maxSpeedIncrease;
    }
}
