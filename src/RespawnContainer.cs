using UnityEngine;

/// <summary>
/// Marks a respawn point; its boundary tells whether a player or bot stands on the point.
/// </summary>
public class RespawnContainer : MonoBehaviour
{
    public TurretBoundaryController respawnCheck;
}
