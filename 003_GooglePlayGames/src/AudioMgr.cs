using UnityEngine;

/// <summary>
/// Plays the background music and the effect sounds. The volumes are kept in PlayerPrefs; sound
/// on or off is GameOption's saved option, applied here.
/// </summary>
public class AudioMgr : SingletonMonoBehaviour<AudioMgr>
{
	public AudioSource bgAudio;
	public AudioSource effectAudio;

	void Awake()
	{
		DontDestroyOnLoad(this);
		bgAudio.loop = true;
		bgAudio.volume = PlayerPrefs.GetFloat("BG_VOLUME", 1f);
		effectAudio.volume = PlayerPrefs.GetFloat("EFF_VOLUME", 1f);
		ActiveAudio(SingletonMonoBehaviour<GameOption>.Instance.IsAudioOn());
	}

	public void ActiveAudio(bool isOn)
	{
		bgAudio.mute = !isOn;
		effectAudio.mute = !isOn;
	}

	public void SetBGVolume(float volume)
	{
		bgAudio.volume = volume;
		PlayerPrefs.SetFloat("BG_VOLUME", volume);
		PlayerPrefs.Save();
	}

	public void SetEffVolume(float volume)
	{
		effectAudio.volume = volume;
		PlayerPrefs.SetFloat("EFF_VOLUME", volume);
		PlayerPrefs.Save();
	}

	/// <summary>Plays the effect clip Resources/Sound/name once.</summary>
	public void EffectPlay(string name)
	{
		effectAudio.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
	}

	public void OnButtonClicked()
	{
		EffectPlay("button");
	}
}
