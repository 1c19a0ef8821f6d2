/*
 * Links a Slider to the effects volume: the slider starts at the effect source's volume, and each
 * change calls SetEffVolume.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetEffVolumeUI : MonoBehaviour
{
    private Slider slider;

    private void Awake()
    {
        slider = GetComponent<Slider>();

        // Because the listener is added after this line, setting the starting value does not
        // trigger SetEffVolume.
        slider.value = AudioMgr.Instance.effectAudio.volume;
        slider.onValueChanged.AddListener((float f) => { OnChanged(f); });
    }

    void OnChanged(float f)
    {
        AudioMgr.Instance.SetEffVolume(f);
    }
}
