/*
 * Shows the platform at 20% alpha whenever the player is below it, and in its original color
 * otherwise.
 */
using UnityEngine;

public class UpperPlatformController : MonoBehaviour
{
    private PlayerController player;
    private Material m;
    private Color originalColor;

    // Start is called before the first frame update
    void Start()
    {
        m = this.GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    // Update is called once per frame
    void Update()
    {
        // The lookup is retried each frame while the reference is null, which covers a player
        // spawned after this Start, such as by ObjectSpawner.
        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        }

        if(player.transform.position.y < this.transform.position.y)
        {
            m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.2f);
        }
        else
        {
            m.color = originalColor;
        }
    }
}
