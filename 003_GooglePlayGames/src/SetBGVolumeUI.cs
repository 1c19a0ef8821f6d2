/*
 * Links a Slider to the background music volume: the slider starts at AudioMgr's volume, and each
 * change calls SetBGVolume.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetBGVolumeUI : MonoBehaviour
{
    private Slider slider;

    private void Awake()
    {
        slider = GetComponent<Slider>();

        // The value is set before the listener is added, so setting it at start does not call
        // SetBGVolume.
        slider.value = AudioMgr.Instance.bgAudio.volume;
        slider.onValueChanged.AddListener((float f) => { OnChanged(f); });
    }

    void OnChanged(float f)
    {
        AudioMgr.Instance.SetBGVolume(f);
    }
}
