/*
 * A pool of six synthesis slots mirrors the enrollment buttons. Set binds each item of the chosen
 * part and rating to the slot at the same position and then zeroes every count. Enrollment adds
 * one unit to the slot whose position equals the index it receives.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynthesisMgrUI : SingletonMonoBehaviour<SynthesisMgrUI>
{
	public Transform parent;
	List<SynthesisUI> uis = new List<SynthesisUI>();
	
	public void Init()
	{
		for(int i = 0, count = 6; i < count; i++)
		{
			GameObject preb = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/SynthesisBtn");
			preb.transform.SetParent(parent, false);
			SynthesisUI ui = preb.GetComponent<SynthesisUI>();
			uis.Add(ui);
		}
	}

    /// <summary>
    /// Zeroes every slot, hidden ones included.
    /// </summary>
    void Reset()
    {
        uis.ForEach((SynthesisUI u) => { u.Reset(); });
    }

	public void Set(ItemParts parts, ItemRating rating)
	{
		uis.ForEach((SynthesisUI u) => { u.gameObject.SetActive(false); });
		ItemRatingScript s = Singleton<ScriptMgr>.Instance.GetItemPartsRating(parts, rating);
		
		for(int i = 0; i < s.list.Count; i++)
		{
			ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(parts, rating, i);
			uis[i].gameObject.SetActive(true);
			uis[i].Set(script, parts, rating);
		}
        // Counts are zeroed after binding, so each new part and rating starts with an empty pool.
        Reset();
	}

    /// <summary>
    /// SynthesisToTalMgrUI passes the item's script index, which is used here as the slot position.
    /// </summary>
    public void Enrollment(int index)
    {
        uis[index].Enrollment();
    }
}
