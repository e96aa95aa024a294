/*
 * Takes one health from a player for every physics step they stay inside this trigger.
 */
using UnityEngine;

public class UnbreakableWallDamageBoundary : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController player = other.GetComponent<PlayerController>();
            player.setCurrentHealth(player.getCurrentHealth() - 1);
        }
    }
}
