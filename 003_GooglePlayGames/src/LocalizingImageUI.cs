/*
 * Enables only the image for the current language, each time the object is enabled. images must be
 * ordered like LanguageType's values, since the type is used as the index.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LocalizingImageUI : MonoBehaviour
{
    public Image[] images;

    LanguageType type;

    void OnEnable()
    {
        type = LanguageMgr.Instance.type;

        Array.ForEach(images, i => {
            i.enabled = false;
        });

        images [(int)type].enabled = true;
    }
}
