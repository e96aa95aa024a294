using UnityEngine;

/// <summary>
/// A respawning pickup that gives 3 extra speed for 10 seconds.
/// </summary>
public class TemporarySpeedPickup : PermenantPickupController
{
    public int speedIncrease = 3;
    public int duration = 10;

    // Start is called before the first frame update
    void Start()
    {
        // It becomes available only after its first respawn time has passed.
        spawnTime = respawnTime;
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
    }
}
