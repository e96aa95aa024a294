using UnityEngine;

/// <summary>
/// Debris piece that flies straight along its forward axis at a fixed speed and removes itself when
/// its lifetime runs out.
/// </summary>
public class GenericParticle : MonoBehaviour
{
    private Rigidbody rb;
    float speed;
    float lifetime;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        rb.velocity = transform.forward * speed;
    }
    void Update()
    {
        // A lifetime never set stays 0, so the particle is destroyed on its first Update.
        if (lifetime <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            lifetime -= Time.deltaTime;
        }
    }
    public void setSpeed(float speed)
    {
        this.speed = speed;
    }
    public void setLifetime(float time)
    {
        lifetime = time;
    }
}
