/*
 * Trigger volume that remembers one player and one bot inside it, for owners to read as targets.
 * The first of each found while staying inside is kept until that same one exits or is
 * deactivated; any others inside are ignored until then. BotController and EnemyTurretController
 * read getTargetedPlayer every frame to aim their guns.
 */
using UnityEngine;

public class TurretBoundaryController : MonoBehaviour
{
    private PlayerController player;
    private BotController bot;
    void Start()
    {
        player = null;
        bot = null;
    }
    void OnTriggerStay(Collider other) //keep gun directed at player
    {
        if (other.CompareTag("Player") && player == null)
        {
            this.player = other.GetComponent<PlayerController>();
        }
        if (other.CompareTag("Bot") && bot == null)
        {
            this.bot = other.GetComponent<BotController>();
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && other.GetComponent<PlayerController>() == player && player != null)
        {
            player = null;
        }
        if (other.CompareTag("Bot") && other.GetComponent<BotController>() == bot && bot != null)
        {
            bot = null;
        }
    }
    public PlayerController getTargetedPlayer()
    {
        if(player == null)
        {
            return null;
        }
        return player;
    }
    public BotController getTargetedBot()
    {
        if (bot == null)
        {
            return null;
        }
        return bot;
    }
    void Update()
    {
        // Deactivated objects raise no exit event, so a player killed inside would otherwise stay
        // targeted.
        if (player != null && !player.gameObject.activeSelf)
        {
            player = null;
        }
        if (bot != null && !bot.gameObject.activeSelf)
        {
            bot = null;
        }
    }
}
