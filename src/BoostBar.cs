/*
 * Shows a boost value on a slider; setting the maximum also refills it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostBar : MonoBehaviour
{
    public Slider slider;

    public void setBoost(float boost)
    {
        slider.value = boost;
    }
    public void setMaxBoost(float boost)
    {
        slider.maxValue = boost;
        slider.value = boost;
    }
}
