/*
 * Works as a sound on/off toggle: the state comes from GameOption, images[0] shows when audio is
 * on and images[1] when it is off. Each click flips the state, passes it to AudioMgr and
 * GameOption, and redraws the icons.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundOnOffUI : MonoBehaviour
{
    Button btn;

    private bool isOn;

    public Image[] images;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });

        isOn = GameOption.Instance.IsAudioOn();
        Active();
    }

    void Active()
    {
        // Every image is hidden first, so only the icon for the current state stays visible.
        System.Array.ForEach<Image>(images, (Image i) =>
        {
            i.enabled = false;
        });
        if (isOn)
        {
            images[0].enabled = true;
        }
        else
        {
            images[1].enabled = true;
        }
    }

    void OnClicked()
    {
        isOn = !isOn;
        // The click sound is requested before the audio is switched on or off.
        AudioMgr.Instance.OnButtonClicked();
        AudioMgr.Instance.ActiveAudio(isOn);
        GameOption.Instance.ActiveAudio(isOn);
        Active();
    }
}
