/*
 * Builds the whole game scene in code so that it can run with no editor. buildPrefabs makes each
 * bullet, the death particle, some pickups, the respawn timer, the player and the bot as objects
 * in the scene. It registers each with Resources under a Prefabs/ path and keeps four of them in
 * static fields. build calls it first, then lays out the controller, walls, respawn points,
 * turrets, hazards and pickups and wires those templates into their fields. press turns key names
 * into Input axes and buttons, run advances Engine one sixtieth of a second per step, and status
 * reads the results back by tag.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Does the part of the engine's scenes and prefabs: builds the prefabs that the scripts load or take in
/// public fields, a small arena holding every kind of object, the player's keys and the frames. The
/// console start and the tests share it.
/// </summary>
public static class Arena
{
    /// <summary>
    /// The console loop rejects any word not in this list before calling press, which reacts only
    /// to these six names.
    /// </summary>
    public static readonly string[] keys = { "W", "S", "A", "D", "Fire", "Boost" };
    /// <summary>
    /// These four templates are null until buildPrefabs fills them; build and mortal read them
    /// afterwards.
    /// </summary>
    static ActiveObjectSpawner spawnerPrefab;
    static GenericParticle particlePrefab;
    static PlayerController playerPrefab;
    static BotController botPrefab;

    /// <summary>Builds the prefabs, then the arena.</summary>
    public static void build()
    {
        // Must come first: mortal reads spawnerPrefab and particlePrefab, and the spawner below
        // takes botPrefab and playerPrefab.
        buildPrefabs();

        GameObject control = part("GameController", "GameController", Vector3.zero);
        GameController game = control.AddComponent<GameController>();
        game.gameManagerTimer = control.AddComponent<GameManagerTimer>();
        // Three text components share one object, and status reads each through its own field;
        // GetComponent would find only the first.
        game.gameManagerTimer.textCurrentTime = control.AddComponent<TextMeshProUGUI>();
        game.gameManagerTimer.textPreviousTime = control.AddComponent<TextMeshProUGUI>();
        game.gameManagerTimer.textLongestTime = control.AddComponent<TextMeshProUGUI>();
        // Its Awake loads the prefabs at once.
        game.loader = control.AddComponent<PrefabLoader>();

        part("Main Camera", "MainCamera", new Vector3(0, 20, -25)).transform.LookAt(Vector3.zero);
        // A 60 by 1 by 60 box centred at y = -0.5, so its top face lies at y = 0.
        solid(part("Ground", "Ground", new Vector3(0, -0.5f, 0)), new Vector3(60, 1, 60), false);
        for (int i = 0; i < 4; i++)
        {
            // Four unbreakable walls close the arena, each inside a boundary that hurts the player.
            float side = i % 2 == 0 ? 30 : -30;
            // Trace: i = 0 and i = 1 give the long walls along x at z = 30 and z = -30, and i = 2
            // and i = 3 give the walls along z at x = 30 and x = -30.
            Vector3 size = i < 2 ? new Vector3(60, 3, 1) : new Vector3(1, 3, 60);
            GameObject wall = solid(part("UnbreakableWall", "UnbreakableWall", i < 2 ? new Vector3(0, 1.5f, side) : new Vector3(side, 1.5f, 0)), size, false);
            GameObject edge = part("DamageBoundary", "Untagged", wall.transform.position, wall.transform);
            edge.AddComponent<UnbreakableWallDamageBoundary>();
            // The trigger is 2 larger in x and z, so for i = 0 it is 62 by 3 by 3 and reaches one
            // unit past the wall on each side.
            box(edge, size + new Vector3(2, 0, 2), true);
        }
        foreach (float x in new float[] { 20, -20 })
        {
            foreach (float z in new float[] { 20, -20 })
            {
                GameObject point = part("RespawnPoint", "RespawnPoint", new Vector3(x, 0.5f, z));
                // One point in each quarter, at x and z of plus or minus 20, each with a 3 by 6 by
                // 3 trigger that boundary centres on it.
                point.AddComponent<RespawnContainer>().respawnCheck = boundary(point.transform, 3);
            }
        }
        ObjectSpawner spawner = part("SpawnManager", "SpawnManager", Vector3.zero).AddComponent<ObjectSpawner>();
        // The spawner gets the registered templates, not objects placed in the arena.
        spawner.bot = botPrefab;
        spawner.player = playerPrefab;

        // A 4 by 2 by 0.5 solid box at (0, 1, 8).
        BreakableWallController breakable = solid(part("BreakableWall", "BreakableWall", new Vector3(0, 1, 8)), new Vector3(4, 2, 0.5f), false).AddComponent<BreakableWallController>();
        mortal(breakable);

        // Built at the origin so that its children's offsets are measured from it; it is moved
        // only at the end, and the children follow because their poses are kept relative to the
        // turret.
        GameObject turret = solid(part("EnemyTurret", "Turret", Vector3.zero), Vector3.one, false);
        EnemyTurretController enemy = turret.AddComponent<EnemyTurretController>();
        GameObject turretGun = part("Gun", "Untagged", Vector3.zero, turret.transform);
        enemy.gunController = turretGun.AddComponent<TurretGunController>();
        enemy.gunController.firePoint = firePoint(turretGun);
        // A trigger 16 wide and deep, reaching 8 units to each side of the turret.
        enemy.boundary = boundary(turret.transform, 16);
        enemy.healthBar = healthBar(turret.transform);
        mortal(enemy);
        turret.transform.position = new Vector3(12, -2, -12);

        GameObject spin = solid(part("SpinTurret", "SpinTurret", Vector3.zero), Vector3.one, false);
        SpinTurretController spinner = spin.AddComponent<SpinTurretController>();
        GameObject spinGun = part("Gun", "Untagged", Vector3.zero, spin.transform);
        // Only the fire point is set on this gun; its controller is not stored on the spin turret.
        spinGun.AddComponent<SpinTurretGunController>().firePoint = firePoint(spinGun);
        spinner.healthBar = healthBar(spin.transform);
        mortal(spinner);
        spin.transform.position = new Vector3(-12, -2, -12);

        solid(part("LaserWall", "LaserWall", new Vector3(-8, 1, 8)), new Vector3(4, 2, 0.5f), true).AddComponent<laserWallController>();
        solid(part("Spikes", "Untagged", new Vector3(8, 0.5f, 8)), new Vector3(2, 1, 2), false).AddComponent<SpikeController>();
        ProximityMineController proximityMine = solid(part("ProximityMine", "Untagged", new Vector3(-8, 0.5f, -4)), Vector3.one, true).AddComponent<ProximityMineController>();
        // Relies on the loader having filled its fields when it was added, which happened after
        // buildPrefabs had registered the bullets.
        proximityMine.cluster = game.loader.cluster;

        GameObject platform = part("UpperPlatform", "Untagged", new Vector3(0, 5, 20));
        // The platform gets a renderer but no collider.
        platform.AddComponent<Renderer>();
        platform.AddComponent<UpperPlatformController>();
        // Both teleporters are only named, tagged and placed objects with no components.
        part("TopTeleporter", "TopTeleporter", new Vector3(4, 6, 20));
        part("BottomTeleporter", "BottomTeleporter", new Vector3(4, 0, 14));

        pickup<HealPickup>(new Vector3(-4, 0.5f, 0));
        pickup<MaxHealthPickup>(new Vector3(4, 0.5f, 0));
        pickup<SpeedPickup>(new Vector3(0, 0.5f, -4));
        pickup<TemporarySpeedPickup>(new Vector3(0, 0.5f, 4));
        for (int i = 0; i < 8; i++)
        {
            // Eight pickups in a row at z = -25, from x = -14 to x = 14 in steps of 4, carrying
            // weaponIndex 0 to 7.
            pickup<WeaponPickup>(new Vector3(-14 + 4 * i, 0.5f, -25)).weaponIndex = i;
        }
        pickup<ScrapSpeedPickup>(new Vector3(-4, 0.5f, -8));
    }

    /// <summary>
    /// Registers the prefabs: those that PrefabLoader loads by path, and those that scripts take in
    /// public fields.
    /// </summary>
    public static void buildPrefabs()
    {
        // Each shot is a trigger cube of the given edge with a Rigidbody, registered under
        // bullets/ and the given name.
        bullet<MachineGunShotController>("MachineGunShot", "CollisionBullet", 0.2f);
        bullet<ClusterController>("cluster", "CollisionBullet", 0.2f);
        bullet<ShotgunShotController>("ShotgunShot", "CollisionBullet", 0.2f);
        bullet<CannonShotController>("CannonShot", "CollisionBullet", 0.4f);
        bullet<RailgunShotController>("RailGunShot", "Untagged", 0.3f);
        bullet<MineController>("Mine", "Untagged", 0.6f);
        // Only the cluster bomb turns gravity on; its controller sets just the launch speed, and
        // the fall comes from this.
        bullet<ClusterBombController>("cluster_bomb", "Untagged", 0.4f).GetComponent<Rigidbody>().useGravity = true;
        // The push-back shot is flattened to half its depth along z.
        bullet<PushBackShotController>("PushBackShot", "Untagged", 1f).transform.localScale = new Vector3(1, 1, 0.5f);
        // Death particles only fly: they have no collider.
        GameObject debris = part("GenericParticle", "Untagged", Vector3.zero);
        debris.AddComponent<Rigidbody>();
        debris.AddComponent<Renderer>();
        // Registered under bullets/ like the shots; it becomes the death particle that mortal
        // hands to every destructible object built here.
        particlePrefab = prefab("bullets/GenericParticle", debris.AddComponent<GenericParticle>());
        // These pickups are built at the origin and exist only as registered templates, with no
        // copy placed in the arena.
        prefab("Pickups/ScrapPickups/ScrapHealth", pickup<ScrapHealthPickup>(Vector3.zero));
        prefab("Pickups/StatModifiers/BulletDamage", pickup<BulletDamagePickup>(Vector3.zero));
        prefab("Pickups/StatModifiers/BulletSpeed", pickup<BulletSpeedPickup>(Vector3.zero));
        prefab("Pickups/StatModifiers/TimeBetweenShots", pickup<TimeBetweenShotsPickup>(Vector3.zero));
        // The respawn timer template that mortal gives to every destructible object built here.
        spawnerPrefab = prefab("ActiveObjectSpawner", part("ActiveObjectSpawner", "Untagged", Vector3.zero).AddComponent<ActiveObjectSpawner>());

        // Each prefab is registered once whole: the parts made after would stay in the scene.
        GameObject car = solid(part("Player", "Player", Vector3.zero), Vector3.one, false);
        car.AddComponent<Rigidbody>();
        playerPrefab = car.AddComponent<PlayerController>();
        // The car itself is the gun, so its fire point is a direct child 1.5 ahead.
        playerPrefab.firePoint = firePoint(car);
        playerPrefab.healthBar = healthBar(car.transform);
        GameObject boost = part("BoostBar", "Untagged", new Vector3(0, 2, 0), car.transform);
        playerPrefab.boostBar = boost.AddComponent<BoostBar>();
        playerPrefab.boostBar.slider = boost.AddComponent<Slider>();
        // mortal runs on the registered component, so the clones spawned later carry the same
        // respawner and particle.
        mortal(prefab("Player", playerPrefab));

        GameObject walker = solid(part("Bot", "Bot", Vector3.zero), Vector3.one, false);
        walker.AddComponent<Rigidbody>();
        botPrefab = walker.AddComponent<BotController>();
        botPrefab.agent = walker.AddComponent<NavMeshAgent>();
        GameObject botGun = part("Gun", "Untagged", Vector3.zero, walker.transform);
        botPrefab.gunController = botGun.AddComponent<BotGunController>();
        botPrefab.gunController.firePoint = firePoint(botGun);
        botPrefab.selectionBoundary = boundary(walker.transform, 30);
        // The bot picks targets within a 30-wide box but shoots only inside a 16-wide one, both
        // centred on it.
        botPrefab.shootingBoundary = boundary(walker.transform, 16);
        botPrefab.healthBar = healthBar(walker.transform);
        mortal(prefab("Bot", botPrefab));
    }

    /// <summary>Holds the keys given, among W S A D Fire Boost, and lets go of the others.</summary>
    public static void press(params string[] held)
    {
        // Holding W and S together gives 0; for example W and A give Vertical 1 and Horizontal -1.
        Input.SetAxis("Vertical", (held.Contains("W") ? 1 : 0) - (held.Contains("S") ? 1 : 0));
        Input.SetAxis("Horizontal", (held.Contains("D") ? 1 : 0) - (held.Contains("A") ? 1 : 0));
        // Fire maps to the Fire1 button and Boost to Jump; any key not given is released.
        Input.SetButton("Fire1", held.Contains("Fire"));
        Input.SetButton("Jump", held.Contains("Boost"));
    }

    /// <summary>Runs the seconds at 60 frames a second.</summary>
    public static void run(float seconds)
    {
        // The number of steps is the seconds times 60, rounded: 2 gives 120 steps, 0.01 gives 1,
        // and 0.005 gives none.
        for (int frame = 0; frame < Mathf.Round(seconds * 60); frame++)
        {
            Engine.Step(1f / 60f);
        }
    }

    /// <summary>The timer's texts, the player's state, and the health of the bot, the turrets and the wall.</summary>
    public static string status()
    {
        // Requires build to have run: with no active object tagged GameController this
        // dereferences null.
        GameManagerTimer timer = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManagerTimer>();
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        // The player reads as down whenever no active object carries the Player tag.
        PlayerController player = car == null ? null : car.GetComponent<PlayerController>();
        return timer.textCurrentTime.text + " | " + timer.textPreviousTime.text + " | " + timer.textLongestTime.text
            + "\nplayer " + (player == null ? "down" : player.transform.position + " health " + player.getCurrentHealth()
                + " boost " + Mathf.Round(player.boostBar.slider.value) + " weapon " + player.activeWeapon.getWeaponName())
            + "\nbot " + health("Bot") + " | turret " + health("Turret") + " | spin turret " + health("SpinTurret") + " | wall " + health("BreakableWall");
    }

    static string health(string tag)
    {
        GameObject o = GameObject.FindGameObjectWithTag(tag);
        // Gives the health of the first active object with the tag, which must carry an
        // ActiveObject component; with none it gives down.
        return o == null ? "down" : o.GetComponent<ActiveObject>().getCurrentHealth().ToString();
    }

    /// <summary>A new object at the position, under the parent where one is given.</summary>
    static GameObject part(string name, string tag, Vector3 position, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        // The position is set before the parent, and setting the parent keeps the world pose, so
        // the given position is in world space even for children.
        o.transform.position = position;
        o.transform.parent = parent;
        return o;
    }

    static void box(GameObject o, Vector3 size, bool trigger)
    {
        // A box collider of the given full size, solid or a trigger as asked.
        Collider c = o.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
    }

    /// <summary>Gives the object a box collider and a renderer.</summary>
    static GameObject solid(GameObject o, Vector3 size, bool trigger)
    {
        box(o, size, trigger);
        o.AddComponent<Renderer>();
        return o;
    }

    /// <summary>Makes the component's object the prefab at Prefabs/path.</summary>
    static T prefab<T>(string path, T component) where T : Component
    {
        // The whole object is registered, children included, so parts added after this still
        // belong to the template.
        Resources.Register("Prefabs/" + path, component.gameObject);
        return component;
    }

    static T bullet<T>(string name, string tag, float size) where T : Component
    {
        GameObject shot = solid(part(name, tag, Vector3.zero), new Vector3(size, size, size), true);
        shot.AddComponent<Rigidbody>();
        return prefab("bullets/" + name, shot.AddComponent<T>());
    }

    static T pickup<T>(Vector3 position) where T : MonoBehaviour
    {
        T pickup = solid(part(typeof(T).Name, "Untagged", position), Vector3.one, true).AddComponent<T>();
        if (pickup is PermenantPickupController lasting)
        {
            // Pickups of PermenantPickupController kinds are given a 10-second respawn time; the
            // others keep their defaults.
            lasting.respawnTime = 10;
        }
        return pickup;
    }

    /// <summary>A fire point 1.5 ahead of the gun, clear of its holder's box.</summary>
    static Transform firePoint(GameObject gun)
    {
        // The offset is added along world z, which matches the gun's facing only because every gun
        // here is still unrotated when this runs.
        return part("FirePoint", "Untagged", gun.transform.position + new Vector3(0, 0, 1.5f), gun.transform).transform;
    }

    static TurretBoundaryController boundary(Transform parent, float size)
    {
        GameObject o = part("Boundary", "Untagged", parent.position, parent);
        // A trigger of size by 6 by size; with size 16 it reaches 8 units each way and 3 up and
        // down.
        box(o, new Vector3(size, 6, size), true);
        return o.AddComponent<TurretBoundaryController>();
    }

    static HealthBar healthBar(Transform parent)
    {
        GameObject o = part("HealthBar", "Untagged", parent.position + new Vector3(0, 1.5f, 0), parent);
        HealthBar bar = o.AddComponent<HealthBar>();
        bar.slider = o.AddComponent<Slider>();
        bar.fill = o.AddComponent<Image>();
        bar.gradient = new Gradient();
        // The fill shades from red at empty through yellow at half to green at full.
        bar.gradient.colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(1, 1, 0), 0.5f), new GradientColorKey(new Color(0, 1, 0), 1) };
        o.AddComponent<Billboard>();
        return bar;
    }

    static void mortal(ActiveObject o)
    {
        // Every destructible object shares these two templates; they are null if buildPrefabs has
        // not run yet.
        o.activityRespawner = spawnerPrefab;
        o.deathParticle = particlePrefab;
    }
}
