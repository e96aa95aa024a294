using UnityEngine;

/// <summary>
/// Gives a turret one random weapon out of four, including the minigun, and fires it at the current
/// target.
/// </summary>
public class TurretGunController : MonoBehaviour
{
    public PlayerController targetPlayer; //public variable that tells the turret what it should shoot at
    public Transform firePoint; //where the turret shoots
    private bool isFiring;
    private MachineGun machineGun;
    private Shotgun shotgun;
    private Railgun railgun;
    private MiniGun minigun;
    public Weapon weapon;
    private Weapon[] weapons;

    // Start is called before the first frame update
    void Start()
    {
        targetPlayer = null;
        isFiring = false;
        machineGun = (MachineGun)gameObject.AddComponent(typeof(MachineGun));
        railgun = (Railgun)gameObject.AddComponent(typeof(Railgun));
        minigun = (MiniGun)gameObject.AddComponent(typeof(MiniGun));
        shotgun = (Shotgun)gameObject.AddComponent(typeof(Shotgun));
        shotgun.setRequiresCharging(false);
        weapons = new Weapon[4] { machineGun, shotgun, railgun, minigun };
        // The upper bound is exclusive, so every index 0 to 3 can be chosen.
        weapon = weapons[Random.Range(0, weapons.Length)];
        //customize color to differentiate from players
        weapon.setBulletColor(Color.red);
    }

    // Update is called once per frame
    void Update()
    {
        if (targetPlayer != null)
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward) * Vector3.Distance(firePoint.position, targetPlayer.transform.position);
            Debug.DrawRay(firePoint.position, forward, Color.red);
            // Unlike bots, turrets aim at the player's pivot with no height offset.
            transform.LookAt(targetPlayer.transform.position);
            isFiring = true;
        }
        else
        {
            isFiring = false;
        }
        // Called every frame so the weapon keeps its own timing even while not firing.
        weapon.Fire(isFiring, firePoint, transform.rotation);
    }
}
