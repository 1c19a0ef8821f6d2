/*
 * Activates only the title image whose index equals the language from Util.GetLanguageType. This
 * happens once, in Awake, so the title does not follow later language changes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LocalizingTitleUI : MonoBehaviour {


    public Image[] images;

    LanguageType type;


    void Awake()
    {

        type = Util.GetLanguageType();
     

        Array.ForEach(images, i => {
            i.gameObject.SetActive(false);
        });

        images[(int)type].gameObject.SetActive(true);
    }
}
