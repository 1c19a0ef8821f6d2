/*
 * Fills a sibling GetChaItemUI with an item, then flashes the white overlay image for 0.1 seconds
 * to mark the new item.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragonGetChaItemUI : MonoBehaviour {

    GetChaItemUI item;
    public Image white;

    void Awake()
    {
        item = GetComponent<GetChaItemUI>();
    }

    public void Set(ItemScript _script, ItemParts _parts, ItemRating _rating)
    {
        item.Set(_script, _parts, _rating,0,0,true);
        ActiveWhite();
    }

    void ActiveWhite()
    {
        white.enabled = true;
        // Invoke finds the method by its name, so renaming DeActiveWhite would stop the flash from
        // ending.
        Invoke("DeActiveWhite", 0.1f);
    }

    void DeActiveWhite()
    {
        white.enabled = false;
    }
}
