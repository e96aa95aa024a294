/*
 * On player contact, cancels boosting, deals 15 plus the tracked velocity as damage, and knocks
 * the player back.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerController player = collision.gameObject.GetComponent<PlayerController>();
            player.setTryingToBoost(false);
            player.setCurrentHealth(player.getCurrentHealth() - (15 + player.getTrackedVelocity()));
            // The clamp limits the impulse along forward to between -10 and 0, e.g. tracked
            // velocity 3 gives -6, and 5 or more gives -10.
            player.getRigidBody().AddForce(player.transform.forward * Mathf.Clamp((-2) * player.getTrackedVelocity(), -10, 0), ForceMode.Impulse);
        }
    }
}
