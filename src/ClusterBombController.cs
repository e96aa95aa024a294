using UnityEngine;

/// <summary>
/// The Mortar's shell: it leaves along its facing at its set speed, falls, and bursts into clusters on
/// touching the ground.
/// </summary>
public class ClusterBombController : BulletController
{
    // How fast the clusters will shoot out
    private float clusterSpeed;
    // Damage of the clusters
    private int clusterDamage;

    void Start()
    {
        clusterSpeed = 10f;
        clusterDamage = 15;
        rb = GetComponent<Rigidbody>();
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
        // Only the launch is set; the prefab's gravity bends the flight into an arc.
        rb.velocity = transform.forward * getBulletSpeed();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ground"))
        {
            burstIntoClusters(clusterSpeed, clusterDamage);
            Destroy(gameObject);
        }
    }
}
