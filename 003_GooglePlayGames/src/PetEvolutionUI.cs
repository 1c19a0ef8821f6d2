/*
 * Plays a pet evolution animation. Set stores the pet index, shows form 0, hides the close button,
 * text and effect, and starts the Animation coroutine. The coroutine switches the pet between form
 * 0 and form 11 every 0.1 seconds for 20 ticks, about two seconds. Result then shows form 11 with
 * the effect, the text, a fanfare and the close button, which hides the panel.
 */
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

    int petIndex;
	public Button btn;
    int tick;
	// Use this for initialization
	void Awake ()
	{
		btn.onClick.AddListener(() => OnClicked());
		btn.gameObject.SetActive(false);
	}

	void OnClicked()
	{
        gameObject.SetActive(false);
	}

    public void Set(int _index)
    {
        petIndex = _index;
        pet.Set(petIndex,0);
        
        tick = 0;
        btn.gameObject.SetActive(false);
        textObj.SetActive(false);
        eff.SetActive(false);
        StartCoroutine("Animation");
    }

    IEnumerator Animation()
    {
        float time = 0.1f;

        while(true)
        {
            // Frame time is subtracted, and the timer resets to 0.1 on each tick, so a long frame
            // still advances only one tick.
            time -= Time.deltaTime;
            if(time <= 0)
            {
                time = 0.1f;
                tick++;
                // Even ticks show form 11 and odd ticks form 0, so the final tick, 20, lands
                // on form 11.
                if(tick%2 == 0)
                    pet.Set(petIndex, 11);
                else
                    pet.Set(petIndex, 0);
                
                if(tick >= 20)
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
        pet.Set(petIndex, 11);
        textObj.SetActive(true);
        eff.SetActive(true);
    }
}
