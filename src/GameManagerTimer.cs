/*
 * Keeps a world clock and a per-life survival time and writes them to three text fields each
 * frame. The run time only grows while currentlyActive is true; while it is false, setting
 * recordTime saves the run as previous, updates the longest if beaten, resets the run and clears
 * the flag, so the save happens once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerTimer : MonoBehaviour
{
    public float worldTimer;
    public float currentPlayerTime;
    public float previousplayerTime;
    public float longestPlayerTime;
    public bool currentlyActive;
    public bool recordTime;
    public TextMeshProUGUI textCurrentTime;
    public TextMeshProUGUI textPreviousTime;
    public TextMeshProUGUI textLongestTime;

    void Start()
    {
        worldTimer = 0;
        currentPlayerTime = 0;
        previousplayerTime = currentPlayerTime;
        longestPlayerTime = currentPlayerTime;
        currentlyActive = true;
    }

    void Update()
    {
        // The world timer advances regardless of the player flags, and GameController reads it for
        // its 30-second steps.
        worldTimer += Time.deltaTime;

        if(currentlyActive)
        {
            currentPlayerTime += Time.deltaTime;
        }
        else if(recordTime)
        {
            previousplayerTime = currentPlayerTime;
            if(currentPlayerTime > longestPlayerTime)
            {
                longestPlayerTime = currentPlayerTime;
            }
            currentPlayerTime = 0;
            recordTime = false;
        }

        updateUI();
    }

    void updateUI()
    {
        textCurrentTime.text = "Current Time: " + Mathf.Round(currentPlayerTime);
        // Multiplying by 10, rounding and scaling by 0.1 gives one decimal place, e.g. 12.34 shows
        // as 12.3; the current time above shows whole seconds.
        textPreviousTime.text = "Previous Time: " + Mathf.Round(previousplayerTime * 10) * 0.1f;
        textLongestTime.text = "Longest Time: " + Mathf.Round(longestPlayerTime * 10) * 0.1f;
    }
}
