/*
 * Pays for evolution on a click: it plays the button sound, does nothing with fewer than 20000
 * soul stones, otherwise spends them, has PetMgrUI run the evolution result and hides itself.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetEvolutionGoldUI : MonoBehaviour
{
	public Button btn;
    int soulStone = 20000;
    // Use this for initialization
    void Awake()
    {
		btn.onClick.AddListener(() => OnClicked());
    }

    void OnClicked()
    {
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        if(SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(ItemCode.SOUL_STONE) < soulStone)
            return;
        
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(ItemCode.SOUL_STONE, -soulStone);
        SingletonMonoBehaviour<PetMgrUI>.Instance.ResultEvolution();
		gameObject.SetActive(false);
    }
}
