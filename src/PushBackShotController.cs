/*
 * Wide push-back wave that travels forward for half a second, slowing as its timer drains, then
 * sits still for another half second before destroying itself. Any bullet tagged CollisionBullet
 * that enters it is destroyed.
 */
using UnityEngine;

public class PushBackShotController : MonoBehaviour
{
    public Rigidbody rb;
    private float aliveTimer;
    private bool stopMoving;
    // Start is called before the first frame update
    void Start()
    {
        stopMoving = false;
        rb = GetComponent<Rigidbody>();
        aliveTimer = 0.5f;
        // Widens and heightens the wave once; its depth is unchanged.
        transform.localScale += new Vector3(4.0f, 3.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (aliveTimer > 0)
        {
            aliveTimer -= Time.deltaTime;
        }
        else
        {
            if (!stopMoving)
            {
                stopMoving = true;
                aliveTimer = 0.5f;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
    void FixedUpdate()
    {
        if (!stopMoving)
        {
            // Speed falls from 6 at aliveTimer 0.5 to 5 at 0.
            rb.velocity = transform.forward * (2.0f * aliveTimer + 5.0f);
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("CollisionBullet"))
        {
            Destroy(other.GetComponent<BulletController>().gameObject);
        }
    }
}
