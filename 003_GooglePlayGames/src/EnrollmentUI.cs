/*
 * One enrollment button shows the inventory count of one item and lets units move into the
 * synthesis pool one at a time. count is what is still available and originalCount is the
 * inventory amount captured at Set, so their difference is how many were enrolled. Synthesis
 * passes that difference to InvenMgr.Release.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnrollmentUI : MonoBehaviour
{
    GetChaItemUI itemUI;

    public Text countStr;
    int count;
    int originalCount;

    Button btn;
    ItemScript script;

    public Image white;

    ItemParts parts;
    ItemRating rating;


	public void Synthesis()
	{
		// For example, originalCount 5 and count 2 passes 3; nothing is enrolled returns early.
		int synthesis = originalCount - count;
		
		if(synthesis <= 0)
			return;
		
		SingletonMonoBehaviour<InvenMgr>.Instance.Release(script.index, rating, parts, synthesis);
	}

    void Awake()
    {
        itemUI = GetComponent<GetChaItemUI>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => OnClicked());
    }

    public void Set(ItemScript _script, ItemParts _parts, ItemRating _rating)
    {
        script = _script;
        parts = _parts;
        rating = _rating;
        itemUI.Set(_script, _parts, _rating, 0, 0, true);
        // The count is re-read from inventory on every Set, and originalCount snapshots it right
        // after.
        count = SingletonMonoBehaviour<InvenMgr>.Instance.GetCount(_script.index, _rating, _parts);
        countStr.text = string.Format("x{0}", count);

        originalCount = count;
    }

    public int GetCount()
    {
        return count;
    }

    void OnClicked()
    {
        // Empty buttons ignore clicks, so no click sound plays.
        if (count <= 0)
            return;

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        Enrollment();
    }
    
    /// <summary>
    /// Returns false at zero, which AutoEnrollment uses to move on to the next button.
    /// </summary>
    public bool Enrollment()
    {
        if (count <= 0)
            return false;

        count--;
        countStr.text = string.Format("x{0}", count);
        // The total manager raises its count and marks the synthesis slot at script.index.
        SingletonMonoBehaviour<SynthesisToTalMgrUI>.Instance.Enrollment(script.index);

        return true;
    }

    /// <summary>
    /// Called when a unit is taken back out of the pool; adds one and flashes the overlay.
    /// </summary>
    public void Release()
    {
        count++;
        countStr.text = string.Format("x{0}", count);
        ActiveWhite();
    }

    void ActiveWhite()
    {
        white.enabled = true;
        // The overlay is hidden again 0.1 seconds later through DeActiveWhite, which is invoked by
        // name.
        Invoke("DeActiveWhite", 0.1f);
    }

    void DeActiveWhite()
    {
        white.enabled = false;
    }
}
