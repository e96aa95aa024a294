using UnityEngine;

/// <summary>
/// The Cannon's shell: flies straight at its set speed and is removed on its first hit.
/// </summary>
public class CannonShotController : MachineGunShotController
{
}
