using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Enemy bot that walks toward the player on the same floor, uses teleporters to change floors, and
/// drops a weapon-specific pickup on death.
/// </summary>
public class BotController : ActiveObject
{
    public NavMeshAgent agent;
    public int stoppingDistance = 3;
    PlayerController player; //use to get player coords
    GameObject playerObj;
    public BotGunController gunController;
    public TurretBoundaryController selectionBoundary;
    public TurretBoundaryController shootingBoundary;
    public int maxSpeed;
    public bool neverTurnBack;
    private Vector3 liftPosition;
    public HealthBar healthBar;
    public BulletDamagePickup bulletDamage;
    public BulletSpeedPickup bulletSpeed;
    public TimeBetweenShotsPickup timeBetweenShots;

    // Start is called before the first frame update
    void Start()
    {
        bulletDamage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bulletDamage;
        bulletSpeed = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bulletSpeed;
        timeBetweenShots = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.timeBetweenShots;
        maxSpeed = 7; //Best config is somewhere around 6 not sure
        defaultMaxHealth = 80;
        currentHealth = defaultMaxHealth;
        respawnTime = 3f;
        // currentMaxHealth is never set in this class, so this first call uses its default of 0;
        // Update sets the real maximum every frame.
        healthBar.setMaxHealth(currentMaxHealth);
    }

    // Update is called once per frame
    void Update()
    {
        // The maximum is reset every frame, so the bar always scales against defaultMaxHealth.
        healthBar.setMaxHealth(defaultMaxHealth);
        healthBar.setHealth(currentHealth);
        playerObj = GameObject.FindGameObjectWithTag("Player");
        if (playerObj != null) //if the bot has found a player
        {
            player = playerObj.GetComponent<PlayerController>();

            // Heights are rounded before comparing, so a difference of up to 2 units still counts
            // as the same floor.
            if(Mathf.Abs(Mathf.Round(transform.position.y) - Mathf.Round(player.transform.position.y)) <= 2) //if the bot is level with the player
            {
                agent.enabled = true;
                agent.stoppingDistance = stoppingDistance;
                agent.SetDestination(player.transform.position); //go to the last position of the player
            }
            else if (Mathf.Round(player.transform.position.y) > Mathf.Round(transform.position.y) && Mathf.Round(player.transform.position.y) > 4)//if bot needs to go up
            {
                agent.enabled = true;
                // Stopping distance 0 so the agent reaches the teleporter itself rather than
                // halting short of it.
                agent.stoppingDistance = 0;
                liftPosition = getClosestObjectAtLevel("BottomTeleporter");
                agent.SetDestination(liftPosition);
            }
            else if (Mathf.Round(player.transform.position.y) < Mathf.Round(transform.position.y) &&  Mathf.Round(transform.position.y) > 4)//if bot needs to go down
            {
                agent.enabled = true;
                agent.stoppingDistance = 0;
                liftPosition = getClosestObjectAtLevel("TopTeleporter");
                agent.SetDestination(liftPosition);
            }
        }
        else //if player is null
        {
            // With no player present, a bot on an upper floor first returns to the lower floor,
            // then walks to the world origin.
            if (Mathf.Round(transform.position.y) > 4) //if bot needs to go down
            {
                agent.enabled = true;
                agent.stoppingDistance = 0;
                liftPosition = getClosestObjectAtLevel("TopTeleporter");
                agent.SetDestination(liftPosition);
            }
            else //if bot doesn't need to go anywhere
            {
                agent.enabled = true;
                agent.SetDestination(Vector3.zero); //make it move to zero
            }
        }

        // The bot aims at whichever player is inside its shooting boundary, which can differ from
        // the one it is chasing.
        gunController.targetPlayer = shootingBoundary.getTargetedPlayer();

        //destruction
        if (currentHealth <= 0)
        {
            // The pickup dropped depends on the weapon the bot carried; a name that matches no
            // case drops nothing.
            switch(gunController.activeWeapon.getWeaponName()){
                case "Machine Gun":
                    Instantiate(timeBetweenShots, transform.position, Quaternion.identity);
                    break;
                case "Shotgun":
                    Instantiate(bulletDamage, transform.position, Quaternion.identity);
                    break;
                case "Railgun":
                    Instantiate(bulletSpeed, transform.position, Quaternion.identity);
                    break;
            }
            killAndRespawnBot();
        }
    }

    /// <summary>
    /// Returns the closest object with the tag on the bot's floor, measured on the horizontal
    /// plane; with no match it returns Vector3.zero.
    /// </summary>
    Vector3 getClosestObjectAtLevel(string tagToLookFor) //can look for a variety of objects at the specified level
    {
        // Objects 10000 or more units away horizontally are never chosen.
        float smallestDist = 10000;
        Vector3 closestObj = Vector3.zero;
        GameObject[] objects = GameObject.FindGameObjectsWithTag(tagToLookFor);
        foreach (GameObject obj in objects)
        {
            Vector3 curPos = obj.transform.position;
            // The 0.1 offset lets a bot standing slightly above the floor still round to that
            // floor's height.
            if (Mathf.Round(transform.position.y - 0.1f) == Mathf.Round(curPos.y)) //if they're at the same level
            {
                Vector2 vecCurPos = new Vector2(curPos.x, curPos.z);
                float d = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), vecCurPos);
                if (d < smallestDist)
                {
                    closestObj = curPos;
                    smallestDist = d;
                }
            }
        }
        return closestObj;
    }
    public void killAndRespawnBot()
    {
        // The respawn point is chosen before deactivation, which still lets the tag searches find
        // every respawn point.
        Vector3 spawnPoint = selectRespawnPoint();
        explodeOnDeath();
        setInactiveAndBeginRespawnTimer(spawnPoint, Quaternion.identity);
    }
    public float getCurrentSpeed()
    {
        return agent.speed;
    }
    public void setCurrentSpeed(float speed)
    {
        agent.speed = speed;
    }
}
