using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene with the example's arena built and its first frame run.
/// </summary>
public abstract class ArenaTest
{
    protected readonly PlayerController player;
    protected readonly BotController bot;
    protected readonly PrefabLoader loader;

    protected ArenaTest()
    {
        Engine.Clear();
        Arena.build();
        Arena.run(1 / 60f);
        player = find<PlayerController>("Player");
        bot = find<BotController>("Bot");
        loader = find<GameController>("GameController").loader;
    }

    protected static T find<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    protected static T[] all<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>();
    }

    /// <summary>Takes the tagged objects out of play, so that their shots and moves don't reach the test.</summary>
    protected static void quiet(params string[] tags)
    {
        foreach (string tag in tags)
        {
            GameObject.FindGameObjectWithTag(tag).SetActive(false);
        }
    }

    /// <summary>A still shot of the prefab, with the damage, at the place.</summary>
    protected static T shoot<T>(T prefab, Vector3 at, int damage) where T : BulletController
    {
        T shot = Object.Instantiate(prefab, at, Quaternion.identity);
        shot.setBulletDamage(damage);
        return shot;
    }

    protected static float flatDistance(Vector3 a, Vector3 b)
    {
        return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
    }

    protected static readonly Vector3 safeSpot = new Vector3(0, 0.5f, -15);
}
