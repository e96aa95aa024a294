using UnityEngine;

/// <summary>
/// Piercing bullet: destroyOnCollision is false, so it passes through ground, walls and targets
/// while still damaging each one it enters.
/// </summary>
public class RailgunShotController : BulletController
{
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destroyOnCollision = false;
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }
    void FixedUpdate()
    {
        rb.velocity = transform.forward * getBulletSpeed();
    }
}
