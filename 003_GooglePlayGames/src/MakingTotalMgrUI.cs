/*
 * Hub that MakingUI buttons call: OnClicked shows the shared makingUI panel and hands it the item,
 * part, rating and calling manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingTotalMgrUI : SingletonMonoBehaviour<MakingTotalMgrUI>
{
    public ItemMakingUI makingUI;

    private void Awake()
    {

    }

    public void OnClicked(ItemScript _script, ItemParts _parts, ItemRating _rating, MakingMgrUI _mgrUI)
    {
        makingUI.gameObject.SetActive(true);
        makingUI.Set(_script, _parts, _rating, _mgrUI);
    }
}
