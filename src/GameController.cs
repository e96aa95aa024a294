/*
 * Raises bot weapon strength over time: every 30 seconds of the world timer, each bot's active
 * weapon gains 0.1 on its damage modifier until it reaches 1.5, after which the steps go to its
 * speed modifier, also up to 1.5. It also holds the PrefabLoader that weapons reach through the
 * GameController tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public float initialBotDamageModifier = 0.5f;
    public float initialBotFireRateModifier = 1.25f;
    public GameManagerTimer gameManagerTimer;
    public PrefabLoader loader;
    public bool useVelocity = true;
    public int sceneIndex;
    private int time;
    private float maxDamageIncrease;
    private float maxSpeedIncrease;
    private float damageIncrease;
    private float speedIncrease;

    void Start()
    {
        maxDamageIncrease = 1.5f;
        maxSpeedIncrease = 1.5f;
        damageIncrease = 0.1f;
        speedIncrease = 0.1f;
        time = 0;
    }

    void Update()
    {
        GameObject[] bots = GameObject.FindGameObjectsWithTag("Bot");
        int roundedTimer = (int)Mathf.Round(gameManagerTimer.worldTimer);

        // Rounding keeps the condition true for several frames around each multiple of 30, and
        // recording time allows one step per mark; e.g. from 29.5 s up to 30.5 s only the first
        // frame steps. At start both are 0, so the zero mark is skipped.
        if (roundedTimer % 30 == 0 && time != roundedTimer)
        {
            foreach (GameObject bot in bots)
            {
                Weapon currentWeapon = bot.GetComponent<BotController>().gunController.activeWeapon;
                if(currentWeapon.getBulletDamageModifier() < maxDamageIncrease)
                {
                    currentWeapon.setBulletDamageModifier(currentWeapon.getBulletDamageModifier() + damageIncrease);
                }
                else if(currentWeapon.getBulletSpeedModifier() < maxSpeedIncrease)
                {
                    currentWeapon.setBulletSpeedModifier(currentWeapon.getBulletSpeedModifier() + speedIncrease);
                }
            }

            time = roundedTimer;
        }
    }
}
