using UnityEngine;

/// <summary>
/// A pellet of a mine's or cluster bomb's burst: flies straight and is removed on its first hit.
/// </summary>
public class ClusterController : MachineGunShotController
{
}
