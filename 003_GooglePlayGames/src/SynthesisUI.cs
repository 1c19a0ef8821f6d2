/*
 * One slot in the synthesis pool shows an item and how many of its units are enrolled. Enrollment
 * adds one unit and flashes the white overlay for 0.1 seconds. A click takes one unit back and
 * calls SynthesisToTalMgrUI.Release, which returns it to the enrollment button and lowers the
 * total.
 */
using UnityEngine;
using UnityEngine.UI;

public class SynthesisUI : MonoBehaviour
{
    GetChaItemUI itemUI;

    public Text countStr;
    int count;

    Button btn;
    ItemScript script;

    public Image white;

    void Awake()
    {
        itemUI = GetComponent<GetChaItemUI>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => OnClicked());
    }

    public void Reset()
    {
        count = 0;
        countStr.text = string.Format("x{0}", count);
    }

    public void Set(ItemScript _script, ItemParts _parts, ItemRating _rating)
    {
        script = _script;
        itemUI.Set(_script, _parts, _rating, 0, 0, true);
    }

    void OnClicked()
    {
        // Empty slots ignore clicks, so clicks never take count below zero.
        if (count <= 0)
            return;

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        
        count--;
        countStr.text = string.Format("x{0}", count);
        // script.index picks the enrollment button that gets the unit back.
        SingletonMonoBehaviour<SynthesisToTalMgrUI>.Instance.Release(script.index);
    }

    public void Enrollment()
    {
        count++;
        countStr.text = string.Format("x{0}", count);
        ActiveWhite();
    }

    void ActiveWhite()
    {
        white.enabled = true;
        Invoke("DeActiveWhite", 0.1f);
    }

    void DeActiveWhite()
    {
        white.enabled = false;
    }
}
