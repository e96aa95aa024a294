/*
 * Places bots and players at scene points tagged RespawnPoint. Initial spawns draw random points
 * not used before, remembered in chosenNumbers across calls. Respawns draw random points and skip
 * those whose TurretBoundaryController reports a targeted bot or player, unless every point does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

public class ObjectSpawner : MonoBehaviour
{
    public int botCount = 1;
    public int playerCount = 1;
    public BotController bot;
    public PlayerController player;

    private List<int> chosenNumbers;

    void Start()
    {
        // Created before the spawn call because getInitialSpawnPointPosition reads it.
        chosenNumbers = new List<int>();

        spawnInitialBotsAndPlayer(botCount, playerCount);
    }

    public void spawnInitialBotsAndPlayer(int numberOfBots, int numberOfPlayers)
    {
        var spawns = GameObject.FindGameObjectsWithTag("RespawnPoint");

        for(int i = 0; i < numberOfBots; i++)
        {
            Instantiate(bot, getInitialSpawnPointPosition(spawns), bot.transform.rotation);
        }

        for(int i = 0; i < numberOfPlayers; i++)
        {
            Instantiate(player, getInitialSpawnPointPosition(spawns), player.transform.rotation);
        }
    }

    Vector3 getInitialSpawnPointPosition(GameObject[] spawnPoints)
    {
        // A repeated index is rejected and redrawn recursively, so each initial spawn gets a point
        // this spawner has not used; chosenNumbers is kept across calls.
        int rand = Random.Range(0, spawnPoints.Length);

        if(!chosenNumbers.Contains(rand))
        {
            chosenNumbers.Add(rand);
        }
        else
        {
            return getInitialSpawnPointPosition(spawnPoints);
        }

        return spawnPoints[rand].transform.position;
    }

    public Vector3 getRespawnPointPosition(GameObject[] spawns)
    {
        // The integer overload of Random.Range excludes the upper bound, so rand is a valid index
        // into a non-empty array.
        int rand = Random.Range(0, spawns.Length);

        TurretBoundaryController boundaryController = spawns[rand].GetComponent<RespawnContainer>().respawnCheck;

        // A point whose boundary currently targets a bot or player is skipped and another random
        // point is drawn, while some point is free; with none free, the drawn point is used.
        if((boundaryController.getTargetedBot() || boundaryController.getTargetedPlayer())
            && !spawns.All(s => s.GetComponent<RespawnContainer>().respawnCheck.getTargetedBot() || s.GetComponent<RespawnContainer>().respawnCheck.getTargetedPlayer()))
        {
            // Each retry draws again at random, so the number of recursions varies from call to
            // call.
            return getRespawnPointPosition(spawns);
        }
        else
        {
            return spawns[rand].transform.position;
        }
    }
}
