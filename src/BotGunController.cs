/*
 * Aims and fires a bot's gun at whatever player its owner writes into targetPlayer each frame.
 * Start adds three weapon components, picks one at random and gives only that one red bullets,
 * half damage and a shot gap stretched by 1.25. Update turns toward the target and hands the
 * firing state to that weapon every frame, firing or not.
 */
using UnityEngine;

public class BotGunController : MonoBehaviour
{
    public PlayerController targetPlayer; //public variable that tells the bot what it should shoot at
    public Transform firePoint; //where the bot shoots
    private Weapon[] weapons;
    public Weapon activeWeapon;
    private Weapon machineGun;
    private Shotgun shotgun;
    private Railgun railgun;

    private bool isFiring;

    void Start()
    {
        targetPlayer = null;
        isFiring = false;
        machineGun = (MachineGun)gameObject.AddComponent(typeof(MachineGun));
        shotgun = (Shotgun)gameObject.AddComponent(typeof(Shotgun));
        shotgun.setRequiresCharging(false);
        railgun = (Railgun)gameObject.AddComponent(typeof(Railgun));
        weapons = new Weapon[3] { machineGun, shotgun, railgun };
        // Integer Random.Range excludes the upper bound, giving index 0, 1 or 2.
        activeWeapon = weapons[Random.Range(0, weapons.Length)];
        activeWeapon.setBulletColor(Color.red);
        activeWeapon.setBulletDamageModifier(.5f);
        activeWeapon.setTimeBetweenShotsModifier(1.25f);
    }

    void Update()
    {
        if(targetPlayer != null)
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward) * Vector3.Distance(firePoint.position, targetPlayer.transform.position);
            Debug.DrawRay(firePoint.position, forward, Color.red);
            transform.LookAt(new Vector3(targetPlayer.transform.position.x, targetPlayer.transform.position.y + .5f, targetPlayer.transform.position.z));
            isFiring = true;
        } else
        {
            isFiring = false;
        }
        activeWeapon.Fire(isFiring, firePoint, transform.rotation);
    }
}
