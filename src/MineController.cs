using UnityEngine;

/// <summary>
/// The Mine Layer's mine: it stays where it is dropped, and once armed bursts into clusters carrying its
/// cluster damage when a player or bot enters it.
/// </summary>
public class MineController : BulletController
{
    private float armTime;
    private float clusterDamage;
    private float clusterSpeed = 10f;

    void Start()
    {
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void Update()
    {
        if (armTime > 0)
        {
            armTime -= Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (armTime <= 0 && (other.CompareTag("Player") || other.CompareTag("Bot")))
        {
            burstIntoClusters(clusterSpeed, clusterDamage);
            Destroy(gameObject);
        }
    }

    public void setArmTime(float armTime)
    {
        this.armTime = armTime;
    }
    public void setClusterDamage(float damage)
    {
        clusterDamage = damage;
    }
}
