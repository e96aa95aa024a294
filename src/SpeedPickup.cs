using UnityEngine;

/// <summary>
/// A respawning pickup that adds 1 speed, with a cap of 2.
/// </summary>
public class SpeedPickup : PermenantPickupController
{
    public int maxSpeedIncrease = 2;
    public int currentSpeedIncrease = 1;
    // Start is called before the first frame update
    void Start()
    {
        // It becomes available only after its first respawn time has passed.
        spawnTime = respawnTime;
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
