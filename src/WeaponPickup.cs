using UnityEngine;

/// <summary>
/// A respawning pickup whose weaponIndex selects the weapon it grants.
/// </summary>
public class WeaponPickup : PermenantPickupController
{
    public int weaponIndex;
    void Start()
    {
        spawnTime = respawnTime;
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
