/*
 * Timed pickup carrying a bullet damage step of 0.1 and a cap of 1.5, read through two getters; it
 * expires after five seconds.
 */
using UnityEngine;

public class BulletDamagePickup : TemporaryPickupController
{
    private float damageIncrease;
    private float maxDamageIncrease;

    void Start()
    {
        damageIncrease = 0.1f;
        maxDamageIncrease = 1.5f;
        lifeTime = 5;
    }

    public float getDamageIncrease()
    {
        return damageIncrease;
    }

    public float getMaxDamageIncrease()
    {
        return maxDamageIncrease;
    }
}
