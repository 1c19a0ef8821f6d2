/*
 * Shows where a material, crafted item or relic can be obtained. It sets the icon and localised
 * name, then lists stage buttons built from stage data in ScriptMgr. Each public Set overload
 * records which kind of script is shown in type and keeps that script in its own field. It hides
 * all pooled buttons, then builds a list of (stage-select, stage) pairs and passes it to Init,
 * which reuses or creates MaterialGetUI buttons. ChangeLanguage reads the field that matches type,
 * so each Set assigns the script before calling it. The same method is re-run from the LanguageMgr
 * event, which is subscribed in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class MaterialGetMgrUI : MonoBehaviour
{
    public Transform parent;
    public Image image;
    public Text nameStr;
    /// <summary>
    /// Chooses which of the three script fields ChangeLanguage reads. Only the field matching the
    /// last Set call is assigned for that kind.
    /// </summary>
    MaterialUIType type;
    List<MaterialGetUI> uis = new List<MaterialGetUI>();

    RelicsScript relicsScript;
    MaterialScript script;
    MakingItemScript itemscript;
    void Awake()
    {
        // Loads stage data before any Set reads stageSet, stageMap or the stage scripts.
        Singleton<ScriptMgr>.Instance.LoadStage();

        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }
    void ChangeLanguage()
    {
        // Languages other than the three handled cases leave the name text unchanged.
        switch (type)
        {
            case MaterialUIType.MATERIAL:
                {
                    switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
                    {
                        case LanguageType.JAPANESE:
                            nameStr.text = script.nameJap;
                            break;
                        case LanguageType.ENGLISH:
                            nameStr.text = script.nameEng;
                            break;
                        case LanguageType.KOREAN:
                            nameStr.text = script.name;
                            break;
                    }
                    break;
                }
            case MaterialUIType.ITEM:
                {
                    switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
                    {
                        case LanguageType.JAPANESE:
                            nameStr.text = itemscript.nameJap;
                            break;
                        case LanguageType.ENGLISH:
                            nameStr.text = itemscript.nameEng;
                            break;
                        case LanguageType.KOREAN:
                            nameStr.text = itemscript.name;
                            break;
                    }
                    break;
                }
            case MaterialUIType.RELICS:
                {
                    switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
                    {
                        case LanguageType.JAPANESE:
                            nameStr.text = relicsScript.nameJap;
                            break;
                        case LanguageType.ENGLISH:
                            nameStr.text = relicsScript.nameEng;
                            break;
                        case LanguageType.KOREAN:
                            nameStr.text = relicsScript.name;
                            break;
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Button i shows list[i]. Buttons beyond list.Count stay hidden because every Set hides the
    /// whole pool first. New buttons are created active and set immediately.
    /// </summary>
    void Init(List<StageGetInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            StageGetInfo info = list[i];
            if (i >= uis.Count)
            {
                // btn instantiate
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MaterialGetBtn");
                obj.transform.SetParent(parent, false);
                MaterialGetUI ui = obj.GetComponent<MaterialGetUI>();
                ui.Set(info);
                uis.Add(ui);
            }
            else
            {
                uis[i].gameObject.SetActive(true);
                uis[i].Set(info);
            }
        }
    }

    /// <summary>
    /// Relics are not matched to stages. Every stage of the select at STAGE_FOREST_START_INDEX is
    /// listed, one entry per stage index starting at 0.
    /// </summary>
    public void Set(RelicsScript _script)
    {
        type = MaterialUIType.RELICS;
        relicsScript = _script;
        uis.ForEach(u => { u.gameObject.SetActive(false); });
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(_script.image, SpritesType.SPRITES);

        ChangeLanguage();
        List<StageGetInfo> lists = new List<StageGetInfo>();
        int relicsSelectindex = Define.STAGE_FOREST_START_INDEX;
        List<StageScript> ss = Singleton<ScriptMgr>.Instance.GetStageScript(relicsSelectindex);
        for (int i = 0; i < ss.Count; i++)
        {
            StageGetInfo Info = new StageGetInfo();

            Info.select = relicsSelectindex;
            Info.stage = i;
            lists.Add(Info);
        }
        Init(lists);
    }
    /// <summary>
    /// Scans every stage select in stageMap and lists each stage whose material equals this
    /// material's index. For example, a match at select 2, stage 5 gives an entry of select 2 and
    /// stage 5.
    /// </summary>
    public void Set(MaterialScript _script)
    {
        type = MaterialUIType.MATERIAL;
        script = _script;
        uis.ForEach(u => { u.gameObject.SetActive(false); });
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(_script.image, SpritesType.SPRITES);

        ChangeLanguage();

        // The number of selects scanned comes from stageSet.Count, and stageMap is indexed from 0
        // up to that count.
        int count = Singleton<ScriptMgr>.Instance.stageSet.Count;
        var stages = Singleton<ScriptMgr>.Instance.stageMap;
        List<StageGetInfo> lists = new List<StageGetInfo>();
        int mindex = _script.index;

        for (int i = 0; i < count; i++)
        {
            List<StageScript> list = stages[i];
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].material == mindex)
                {
                    StageGetInfo Info = new StageGetInfo();

                    Info.select = i;
                    Info.stage = j;
                    lists.Add(Info);
                }
            }

        }
        Init(lists);
    }


    /// <summary>
    /// Works in two passes. First it finds the stage selects whose reward table can drop this
    /// crafted item. Then it lists every stage in those selects. If selects 1 and 3 match and each
    /// has 10 stages, 20 entries are listed.
    /// </summary>
    public void Set(MakingItemScript _script)
    {
        type = MaterialUIType.ITEM;
        itemscript = _script;
        uis.ForEach(u => { u.gameObject.SetActive(false); });
        image.sprite =
        Singleton<ScriptMgr>.Instance.GetSprite(_script.image, SpritesType.SPRITES);

        ChangeLanguage();
        int count = Singleton<ScriptMgr>.Instance.stageSet.Count;
        var stages = Singleton<ScriptMgr>.Instance.stageMap;
        List<StageGetInfo> lists = new List<StageGetInfo>();
        int iindex = _script.index;

        List<int> stageselectlist = new List<int>();

        for (int i = 0; i < count; i++)
        {
            StageSelectScript ss = Singleton<ScriptMgr>.Instance.StageSelectScript[i];
            // Each stage select points to a reward-percent set through rewardScriptIndex. The item
            // drops only if one of that set's entries is a MAKING_ITEM reward with this item's
            // index.
            StageRewardPercentSetScript srps = Singleton<ScriptMgr>.Instance.StageRewardPercentSetScript[ss.rewardScriptIndex];
            for (int j = 0; j < srps.list.Count; j++)
            {
                StageRewardPercentScript srpsr = srps.list[j];

                if (srpsr.reward == RewardType.MAKING_ITEM && srpsr.rewardindex == iindex)
                {
                    stageselectlist.Add(i);
                    // Leaving the inner loop at the first match adds each select at most once,
                    // even if its reward set names the item more than once.
                    break;
                }
            }
        }

        for (int i = 0; i < stageselectlist.Count; i++)
        {
            int selectstage = stageselectlist[i];
            List<StageScript> list = stages[selectstage];
            for (int j = 0; j < list.Count; j++)
            {

                StageGetInfo Info = new StageGetInfo();

                Info.select = selectstage;
                Info.stage = j;
                lists.Add(Info);
            }

        }
        Init(lists);
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
