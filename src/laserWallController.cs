using UnityEngine;

/// <summary>
/// Laser wall that cycles on for 4 seconds and off for 8, and takes 2 health from a player inside
/// it per physics step only while on. It is fully opaque when on and transparent when off, except
/// that it shows at 20% alpha for the last 2 seconds of the off phase.
/// </summary>
public class laserWallController : MonoBehaviour
{
    private float offTimer;
    private float onTimer;
    private float currentTimer;
    public bool isOn;
    private Material m;
    private Color originalColor;
    private bool canDamagePlayer;

    // Start is called before the first frame update
    void Start()
    {
        offTimer = 8;
        onTimer = 4;
        currentTimer = onTimer;
        isOn = true;
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
        canDamagePlayer = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isOn)
        {
            if (currentTimer > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 1f);
                currentTimer -= Time.deltaTime;
            }
            else
            {
                // Switching sets the timer to the other phase's length in the same frame, so each
                // phase lasts its full time plus one frame.
                currentTimer = offTimer;
                isOn = false;
                canDamagePlayer = false;
            }
        }
        else
        {
            if (currentTimer > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
                // The last two seconds of the off phase override the transparent color; e.g. with
                // 1.5 seconds left the wall shows at 0.2 alpha.
                if (currentTimer < 2 && currentTimer > 0)
                {
                    m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.2f);
                }
                currentTimer -= Time.deltaTime;
            }
            else
            {
                currentTimer = onTimer;
                isOn = true;
                canDamagePlayer = true;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && canDamagePlayer)
        {
            PlayerController player = other.GetComponent<PlayerController>();
            player.setCurrentHealth(player.getCurrentHealth() - 2);
        }
    }
}
