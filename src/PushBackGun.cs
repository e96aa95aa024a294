/*
 * Weapon that spawns the push-back shot prefab at the firePoint every five seconds while firing,
 * with no modifier applied to the interval.
 */
using UnityEngine;

public class PushBackGun : Weapon
{
    // Bullet identifier
    private PushBackShotController bullet;
    // Object properties
    private static float timeBetweenShots = 5;
    // Name of the weapon
    private static string weaponName = "Shield";

    public PushBackGun() : base(timeBetweenShots, weaponName)
    {
    }

    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.shield;
    }

    void Update()
    {
        if (isFiring && timeToFireNextShot <= 0)
        {
            timeToFireNextShot = getTimeBetweenShots();
            // The spawned shot is not configured, so it keeps the speed, damage and color of its
            // prefab.
            Instantiate(bullet, firePoint.position, transform.rotation);
        }

        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
