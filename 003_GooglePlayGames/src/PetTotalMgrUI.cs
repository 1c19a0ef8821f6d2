/*
 * Runs pet hatching. A click costs 500000 gold and 200 soul stones, starts the egg animation and
 * effect, disables the button and schedules Result two seconds later. The 25% roll happens at
 * click time, and on success a random pet below Define.MAX_PET_LV is upgraded right away. Result
 * only reveals the stored outcome, either the pet or a failure message. isMax is refreshed on wake
 * and after each success, and it blocks hatching once every pet is at max level. Equip also sets
 * InvenMgr's current pet and refreshes the info panel.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetTotalMgrUI : SingletonMonoBehaviour<PetTotalMgrUI> 
{
    public Button btn;
    public ImageAnimation eggani;
    public GameObject eff, failedeff;
    public PetInfoUI infoUI;

    public Text percentStr;

    int gold = 500000;
    
    int soulStone = 200;

    bool isSuccess;

    int getchaindex;
    bool isMax;
	// Use this for initialization
	void Awake ()
    {
        btn.onClick.AddListener(() => OnClicked());
        CheckMax();

        infoUI.Disable();
        
        int currpet = SingletonMonoBehaviour<InvenMgr>.Instance.currpet;
        SetCurrPet(currpet);

        LanguageMgr.OnChangeLanguage += ChangeLanguage;
        ChangeLanguage();
    }
    void ChangeLanguage()
    {
        // The 25 shown here and the chance passed to Util.Rand in OnClicked are separate literals,
        // so both must change together.
        percentStr.text = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("부화 확률 {0}%"), 25);
    }


    public void SetCurrPet(int index)
	{
		if(index == -1)
			return;
        
		infoUI.SetCurrPet(index, SingletonMonoBehaviour<InvenMgr>.Instance.petlist[index].lv);
	}

    public void Equip(int index)
    {
        SingletonMonoBehaviour<InvenMgr>.Instance.SetPet(index);
        if(index == -1)
        {
            infoUI.Disable();
            return;
        }

	    infoUI.SetCurrPet(index, SingletonMonoBehaviour<InvenMgr>.Instance.petlist[index].lv);
    }

    void OnClicked()
    {   
        if(isMax)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("모든 펫이 MAX레벨입니다!"));
            return;
        }
        // Both costs are checked before either is spent, so a shortfall in one leaves gold and
        // soul stones unchanged.
        if(SingletonMonoBehaviour<GameOption>.Instance.gold < gold)
            return;

        if(SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(ItemCode.SOUL_STONE) < soulStone)
            return;

        SingletonMonoBehaviour<GameOption>.Instance.AddGold(-gold);
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(ItemCode.SOUL_STONE, -soulStone);
        eff.SetActive(true);
        eggani.Active();
        btn.enabled = false;
        Invoke("Result", 2.0f);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("부화중입니다.."), Color.white);

        isSuccess = Util.Rand(25f);
        
        if(isSuccess)
        {
            List<PetInfo> temp = SingletonMonoBehaviour<InvenMgr>.Instance.petlist;
            // Only pets below max level are candidates, and the isMax check at the top stops the
            // click once no such pet remains.
            temp = temp.FindAll(l => l.lv < Define.MAX_PET_LV);
            int random = Util.Rand(0, temp.Count);
            
            getchaindex = temp[random].index;
            SingletonMonoBehaviour<InvenMgr>.Instance.UpgradePet(getchaindex);
            CheckMax();
        }
    }

    void Result()
    {
        eff.SetActive(false);
        eggani.DeActive();
        btn.enabled = true;
        
        if(isSuccess)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowPet(getchaindex);
        }

        else
        {
            failedeff.SetActive(true);
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("부화에 실패하였습니다"));
        }
    }

    void CheckMax()
    {
        List<PetInfo> temp = SingletonMonoBehaviour<InvenMgr>.Instance.petlist;
        isMax = temp.TrueForAll(l => l.lv >= Define.MAX_PET_LV);
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
