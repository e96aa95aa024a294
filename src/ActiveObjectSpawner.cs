using UnityEngine;

/// <summary>
/// Counts down for one inactive object, then puts it back at its respawn pose, reactivates it, lets its
/// Start run again so it begins a new life, and removes itself.
/// </summary>
public class ActiveObjectSpawner : MonoBehaviour
{
    private GameObject respawningObject;
    private float timeLeft;
    private Vector3 position;
    private Quaternion rotation;

    public void respawnObject(GameObject obj, float time, Vector3 position, Quaternion rotation)
    {
        respawningObject = obj;
        timeLeft = time;
        this.position = position;
        this.rotation = rotation;
    }

    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
        }
        else
        {
            respawningObject.transform.position = position;
            respawningObject.transform.rotation = rotation;
            respawningObject.SetActive(true);
            respawningObject.SendMessage("Start");
            Destroy(gameObject);
        }
    }
}
