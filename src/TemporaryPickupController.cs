/*
 * Base for pickups that spin and expire: lifeTime counts down each frame, and once it is zero or
 * below the object is deactivated and destroyed.
 */
using UnityEngine;

public class TemporaryPickupController : MonoBehaviour
{
    protected float lifeTime;

    void Update()
    {
        transform.Rotate(new Vector3(-15, -30, -45) * Time.deltaTime);

        if (lifeTime > 0)
        {
            lifeTime -= Time.deltaTime;
        }
        else
        {
            destroyObject();
        }
    }

    public void destroyObject()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
