/*
 * Button for one craftable item. Init shows the item through GetChaItemUI, and a click forwards
 * item, part, rating and manager to MakingTotalMgrUI. Check runs the CheckMat coroutine, which
 * shows closeimage when any needed material is short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingUI : MonoBehaviour
{
    GetChaItemUI itemUI;
    Button btn;
    ItemScript script;
    ItemParts parts;
    ItemRating rating;
    public Image closeimage;

    MakingMgrUI mgrUI;

    private void Awake()
    {
        // Needs GetChaItemUI and Button components on the same object.
        itemUI = GetComponent<GetChaItemUI>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }

    public void Init(ItemScript _script, ItemParts _parts, ItemRating _rating, MakingMgrUI _mgrUI)
    {
        script = _script;
        parts = _parts;
        rating = _rating;
        itemUI.Set(_script, _parts, _rating, 0, 0, true);

        mgrUI = _mgrUI;
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<MakingTotalMgrUI>.Instance.OnClicked(script, parts, rating, mgrUI);
    }

    public void Check()
    {
        // Started by name so OnDisable can stop it by the same name when the object is hidden.
        StartCoroutine("CheckMat");
    }

    private void OnDisable()
    {
        StopCoroutine("CheckMat");
    }

    IEnumerator CheckMat()
    {
        // Tests one requirement per frame and stops at the first one that is short. closeimage is
        // set only after the loop, so three met requirements take three frames to show.
        List<MakingScript> list = Singleton<ScriptMgr>.Instance.GetMakingMaterial(parts, rating, script.index);
        bool isValid = true;
        for (int i = 0; i < list.Count; ++i)
        {
            MakingScript making = list[i];
            BigInteger has = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(making.material);
            if(making.count > has)
            {
                isValid = false;
                break;
            }
            yield return null;
        }
        closeimage.enabled = !isValid;
    }
}
