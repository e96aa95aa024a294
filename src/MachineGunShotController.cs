/*
 * Straight-flying bullet whose velocity is reset every physics step; hitting ground, walls or
 * targets destroys it.
 */
using UnityEngine;

public class MachineGunShotController : BulletController
{
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destroyOnCollision = true;
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }
    void FixedUpdate()
    {
        rb.velocity = transform.forward * getBulletSpeed();
    }
}
