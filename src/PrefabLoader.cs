/*
 * Loads projectile, particle and pickup prefabs from Resources folders and exposes them as public
 * fields, which weapons reach through the GameController's loader. Loading happens in Awake, ahead
 * of the Start methods of scene objects, which is where the weapons read these fields.
 */
using UnityEngine;

public class PrefabLoader : MonoBehaviour
{
    public ClusterController cluster;
    public ClusterBombController clusterBomb;
    public MachineGunShotController bullet;
    public MineController mine;
    public PushBackShotController shield;
    public RailgunShotController railgunShot;
    public ShotgunShotController shotgunShot;
    public CannonShotController cannonShot;
    public GenericParticle deathParticle;
    public ScrapHealthPickup scrapHealth;
    public BulletDamagePickup bulletDamage;
    public BulletSpeedPickup bulletSpeed;
    public TimeBetweenShotsPickup timeBetweenShots;

    void Awake()
    {
        // Resources.Load returns null when nothing of that type is found at the path, and the cast
        // then leaves the field null.
        cluster = (ClusterController)Resources.Load("Prefabs/bullets/cluster", typeof(ClusterController));
        bullet = (MachineGunShotController)Resources.Load("Prefabs/bullets/MachineGunShot", typeof(MachineGunShotController));
        mine = (MineController)Resources.Load("Prefabs/bullets/Mine", typeof(MineController));
        // The shield field holds the PushBackShot prefab, which PushBackGun spawns.
        shield = (PushBackShotController)Resources.Load("Prefabs/bullets/PushBackShot", typeof(PushBackShotController));
        railgunShot = (RailgunShotController)Resources.Load("Prefabs/bullets/RailGunShot", typeof(RailgunShotController));
        shotgunShot = (ShotgunShotController)Resources.Load("Prefabs/bullets/ShotgunShot", typeof(ShotgunShotController));
        clusterBomb = (ClusterBombController)Resources.Load("Prefabs/bullets/cluster_bomb", typeof(ClusterBombController));
        cannonShot = (CannonShotController)Resources.Load("Prefabs/bullets/CannonShot", typeof(CannonShotController));
        deathParticle = (GenericParticle)Resources.Load("Prefabs/bullets/GenericParticle", typeof(GenericParticle));
        // Pickups are loaded as GameObject and their controller is taken with GetComponent
        // afterwards, while the bullets above are loaded by component type directly.
        scrapHealth = ((GameObject)Resources.Load("Prefabs/Pickups/ScrapPickups/ScrapHealth", typeof(GameObject))).GetComponent<ScrapHealthPickup>();
        bulletDamage = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/BulletDamage", typeof(GameObject))).GetComponent<BulletDamagePickup>();
        bulletSpeed = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/BulletSpeed", typeof(GameObject))).GetComponent<BulletSpeedPickup>();
        timeBetweenShots = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/TimeBetweenShots", typeof(GameObject))).GetComponent<TimeBetweenShotsPickup>();
    }
}
