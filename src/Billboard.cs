using UnityEngine;

/// <summary>
/// Keeps world-space UI such as health bars facing the same way as the main camera.
/// </summary>
public class Billboard : MonoBehaviour
{
    private Transform cam;
    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }
    /// <summary>
    /// Runs in LateUpdate so it follows the camera after the camera has moved this frame.
    /// </summary>
    private void LateUpdate()
    {
        transform.LookAt(transform.position + cam.forward);
    }
}
