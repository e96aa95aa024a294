/*
 * Adds a MachineGun to its object at runtime with red bullets and a 1.5 interval modifier, and
 * fires it every frame.
 */
using UnityEngine;

public class SpinTurretGunController : MonoBehaviour
{
    private Weapon machineGun;
    public Transform firePoint;

    void Start()
    {
        machineGun = gameObject.AddComponent(typeof(MachineGun)) as MachineGun;
        machineGun.setBulletColor(Color.red);
        machineGun.setTimeBetweenShotsModifier(1.5f);
    }

    void Update()
    {
        machineGun.Fire(true, firePoint.transform, transform.rotation);
    }
}
