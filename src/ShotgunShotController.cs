using UnityEngine;

/// <summary>
/// Shotgun pellet whose speed is the base bullet speed plus the charge speed set when it was fired.
/// </summary>
public class ShotgunShotController : ChargeBulletController
{
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destroyOnCollision = true;
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }
    void FixedUpdate()
    {
        // With no charge set, chargeSpeed stays 0 and the pellet flies at the base speed.
        rb.velocity = transform.forward * (getBulletSpeed() + getChargeSpeed());
    }
}
