/*
 * Weapon that lobs a cluster bomb every two seconds while firing, pitched 60 degrees upward from
 * the weapon's facing; it sets only speed and color and ignores the inherited modifiers.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class Mortar : Weapon
{
    // Bullet identifier
    private ClusterBombController clusterBomb;
    // Bullet properties
    private float firingAngle;
    // Object properties
    private static float timeBetweenShots = 2;
    // Name of the weapon
    private static string weaponName = "Mortar";

    public Mortar() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 10;
        firingAngle = -60;
    }

    void Start()
    {
        clusterBomb = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.clusterBomb;
    }

    void Update()
    {
        if (isFiring && timeToFireNextShot <= 0)
        {
            // Unlike most weapons here, the interval is not multiplied by timeBetweenShotsMod.
            timeToFireNextShot = getTimeBetweenShots();
            Quaternion newRotation = Quaternion.Euler(new Vector3(firingAngle, 0, 0));
            // Multiplying the weapon rotation by the local pitch tilts the shell in the weapon's
            // own frame, so the arc follows the way it faces.
            Quaternion shellRotation = transform.rotation * newRotation;
            ClusterBombController shell = Instantiate(clusterBomb, firePoint.position, shellRotation);
            shell.setBulletSpeed(bulletSpeed);
            shell.setBulletColor(bulletColor);
        }

        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
