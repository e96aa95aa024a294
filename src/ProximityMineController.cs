/*
 * Mine that waits until a player or bot enters its trigger, then bursts into 25 red bullets and
 * destroys itself. Start sets an arm time so large that, counting down at 0.02 per second, it does
 * not run out in play; the trigger sets it to zero, and the next Update fires the burst. Physical
 * contact between the mine and players or bots is switched off after the first collision.
 */
using UnityEngine;

public class ProximityMineController : MonoBehaviour
{
	private float armTime;
    public MachineGunShotController cluster;
    // How fast the clusters will shoot out
    private float clusterSpeed;
    // Damage of the clusters
    private int clusterDamage;
    void Start()
    {
        clusterSpeed = 10f;
        clusterDamage = 25;
        armTime = 100000f;
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Bot"))
        {
            // Ignoring this pair of colliders after first contact lets players and bots move past
            // the mine instead of being blocked.
            Physics.IgnoreCollision(collision.collider, gameObject.GetComponent<Collider>());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Bot"))
        {
            armTime = 0f;
        }
    }

    void Update()
    {
        if (armTime > 0)
        {
            // At 0.02 per second, an arm time of 100000 would take five million seconds to run
            // out, and even setArmTime(1) lasts 50 seconds.
            armTime -= 0.02f * Time.deltaTime;
        }
        else
        {
            createSetOfClusters();

            // Destroying right after spawning the clusters means the burst happens once.
            Destroy(gameObject);
        }
    }

    public void setArmTime(float armTime)
    {
        this.armTime = armTime;
    }

    private void createClusterShell(float x, float y)
    {
        // Gets the forward reference angle
        Transform tr = gameObject.transform;
        // Creates the angles at which the cluster should be set
        Quaternion spawnRotation = Quaternion.Euler(new Vector3(x, y, 0));
        // Combines the reference angle and interval angle
        Quaternion firingAngle = tr.rotation * spawnRotation;
        // Spawns the cluster at the point above the land mine
        Vector3 clusterShellPosition = new Vector3(tr.position.x, tr.position.y + 0.5f, tr.position.z);
        MachineGunShotController spawnedShell = Instantiate(cluster, clusterShellPosition, firingAngle);
        // Sets the shell properties
        spawnedShell.setBulletColor(Color.red);
        spawnedShell.setBulletSpeed(clusterSpeed);
        spawnedShell.setBulletDamage(clusterDamage);
    }

    /// <summary>
    /// Twelve shells at 30-degree yaw steps flat, twelve more pitched 45 degrees up at the same
    /// yaws, and one straight up make 25 in all.
    /// </summary>
    private void createSetOfClusters()
    {
        createClusterShell(0 ,0);
        createClusterShell(0, 30);
        createClusterShell(0, 60);
        createClusterShell(0, 90);
        createClusterShell(0, 120);
        createClusterShell(0, 150);
        createClusterShell(0, 180);
        createClusterShell(0, -150);
        createClusterShell(0, -120);
        createClusterShell(0, -90);
        createClusterShell(0, -60);
        createClusterShell(0, -30);

        createClusterShell(-45, 0);
        createClusterShell(-45, 30);
        createClusterShell(-45, 60);
        createClusterShell(-45, 90);
        createClusterShell(-45, 120);
        createClusterShell(-45, 150);
        createClusterShell(-45, 180);
        createClusterShell(-45, -150);
        createClusterShell(-45, -120);
        createClusterShell(-45, -90);
        createClusterShell(-45, -60);
        createClusterShell(-45, -30);

        createClusterShell(-90, 0);

    }
}
