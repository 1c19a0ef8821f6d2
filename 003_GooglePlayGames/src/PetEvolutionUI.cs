using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetEvolutionUI : MonoBehaviour
{
	public GameObject eff;
    public GameObject textObj;
    public MainPet pet;

    int skin;
	public Button btn;
    int index;
	// Use this for initialization
	void Awake ()
	{
		btn.onClick.AddListener(() => OnClicked());
		// The close button stays hidden until the animation finishes and Result shows it.
		btn.gameObject.SetActive(false);
	}

	void OnClicked()
	{
        gameObject.SetActive(false);
	}

    public void Set(int _index)
    {
        skin = _index;
        pet.Set(skin,0);
        
        // Resets the frame counter so a repeated Set restarts the flicker from the start.
        index = 0;
        btn.gameObject.SetActive(false);
        textObj.SetActive(false);
        eff.SetActive(false);
        StartCoroutine("Animation");
    }

    /// <summary>
    /// Toggles between form 0 and form 11 every 0.1 seconds; at 20 toggles, about two seconds, it
    /// stops and shows the result.
    /// </summary>
    IEnumerator Animation()
    {
        float time = 0.1f;

        while(true)
        {
            time -= Time.deltaTime;
            if(time <= 0)
            {
                time = 0.1f;
                index++;
                // Even ticks show form 11 and odd ticks form 0, so the final tick, index 20, lands
                // on form 11.
                if(index%2 == 0)
                    pet.Set(skin, 11);
                else
                    pet.Set(skin, 0);
                
                if(index >= 20)
                    break;
            }
            yield return null;
        }
        Result();
    }

    void Result()
    {
		btn.gameObject.SetActive(true);
		SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Fanfare");
        pet.Set(skin, 11);
        textObj.gameObject.SetActive(true);
        eff.SetActive(true);
    }
}
