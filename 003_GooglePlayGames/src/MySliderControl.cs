/*
 * Drives a slider and an optional percent label, and starts both at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySliderControl : MonoBehaviour
{
    public Text perText;
    public Slider mySlider;
	
	void Awake()
    {
        mySlider.value = 0f;
        if (perText != null)
            perText.text = "0%";
    }

    public void Set(float v)
    {
        mySlider.value = v;
        if(perText != null)
        {
            float value = v * 100;
            // The cast truncates, so a value of 0.457 gives 45.7 and shows "45%".
            int per = (int)value;
            perText.text = per.ToString() + "%";
        }
    }
}
