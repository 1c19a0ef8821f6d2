/*
 * Holds scene references to the popup and result panels and offers one call per panel, so game
 * code can open a UI through the UImgr singleton without holding its own references. Nearly every
 * method activates the panel's GameObject and then hands it data through Set or a similar method;
 * the dragon, winning and boss results do it the other way round. Item info is split across two
 * panels: necklaces and rings go to itemInfoUI2, all other parts to itemInfoUI. Short messages go
 * through ShowEx and screen fades through fade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UImgr : SingletonMonoBehaviour<UImgr> {
	public SceneFadeInOut fade;
	public ExTextUI exUI;
	public GameObject defeat;
	public RelicsInfoUI relicsInfoUI;
	public ItemInfoUI itemInfoUI;
	/// <summary>
	/// Second info panel, used only for NECK and RING parts by the three item info methods below.
	/// </summary>
	public ItemInfoUI itemInfoUI2;
	public SynthesisToTalMgrUI synthesisToTalMgrUI;
	public LvUpUI lvUpUI;
	public StageClearUI stageClearUI;
	public VictoryUI victoryUI;
	public DefeatUI defeatUI;
	public PvPDefeatUI pvpDefeatUI;
	public DragonResultUI dragonResultUI;
	public BossResultUI bossResultUI;
	public LegendBossResultUI legendbossResultUI;
	public WinningResultUI winningResultUI;
	public EventResultUI eventResultUI;
	public TowerResultUI towerResultUI;
	public TowerDefeatUI towerDefeatUI;
	public GetChaUI getchaUI;
	public GetChaMultiUI getchaMultiUI;
	public GetItemUI getItemUI;
	public ReadyUI readyUI;
	/// <summary>
	/// Overlay that ActiveBloodSC and ActiveBloodSC_Alpha activate before starting one of its two
	/// effects.
	/// </summary>
	public CanvesGroupAlpha bloodScreen;
	public UpgradeUI upgradeUI;
	public AwakingUpgradeUI awakingUpgradeUI;
	public RelicsUpgradeUI relicsUpgradeUI;
	public SellUI sellUI;
	public ItemValueResetMgrUI resetUI;
	public ItemAddOptionUI addOptionUI;
	public ItemAwakingUI awakingUI;
	public ItemLegendAwakingUI legendAwakingUI;
	public MaterialGetMgrUI getMgrUI;
	public MaterialGetSelectStageMgrUI getSelectStageMgrUI;
	public RankRewardUI rankRewardUI;
	public MasterRewardMgrUI masterRewardUI;
	public AttendanceMgrUI atendanceRewardUI;
	public SaveLoadWaitUI saveLoadWait;
	public PetGetchaUI petGetchaUI;
	public InvenMoreInfoMgrUI invenMoreInfoMgrUI;
	public StageEnterUI StageEnterUI;
	public StageForestEnterUI StageForestEnterUI;
	public Transform popPosition;
	public Transform goldDropDest;
	public MaterialBoxOpenUI materialBoxOpenUI;

	/// <summary>
	/// Opens the material box panel and then hands it the material script.
	/// </summary>
	public void ShowMaterialBoxOpen(MaterialScript _script) {
		materialBoxOpenUI.gameObject.SetActive(true);
		materialBoxOpenUI.Set(_script);
	}

	/// <summary>
	/// True opens the regular stage entry panel and false the forest one; neither call closes the
	/// other panel.
	/// </summary>
	public void ShowStageEnter(bool isValid = true) {
		if (isValid) {
			StageEnterUI.gameObject.SetActive(true);
		} else {
			StageForestEnterUI.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the more-info panel, then forwards the target character and lv to it.
	/// </summary>
	public void ShowInvenMoreInfoMgr(BaseCharacter target, int lv) {
		invenMoreInfoMgrUI.gameObject.SetActive(true);
		invenMoreInfoMgrUI.Set(target, lv);
	}

	public void ShowTowerDefeat() {
		towerDefeatUI.gameObject.SetActive(true);
	}

	public void ShowTowerResult() {
		towerResultUI.gameObject.SetActive(true);
	}

	public void ShowEventResult() {
		eventResultUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// index goes unchanged to the pet panel's Set.
	/// </summary>
	public void ShowPet(int index) {
		petGetchaUI.gameObject.SetActive(true);
		petGetchaUI.Set(index);
	}

	/// <summary>
	/// Set runs whatever active is, so the text is updated even while the overlay is being hidden.
	/// </summary>
	public void ShowWait(bool active, string s = "") {
		saveLoadWait.gameObject.SetActive(active);
		saveLoadWait.Set(s);
	}

	public void ShowAttendanceReward(int day) {
		atendanceRewardUI.gameObject.SetActive(true);
		atendanceRewardUI.Set(day);
	}

	public void ShowMasterRankReward(string reward) {
		masterRewardUI.gameObject.SetActive(true);
		masterRewardUI.Set(reward);
	}

	public void ShowRankReward(string reward, int ranking, string dragonreward, int dragonranking) {
		rankRewardUI.gameObject.SetActive(true);
		rankRewardUI.Set(reward, ranking, dragonreward, dragonranking);
	}

	public void ShowMatGetSelectStage(MaterialScript _script) {
		getSelectStageMgrUI.gameObject.SetActive(true);
		getSelectStageMgrUI.Set(_script);
	}

	/// <summary>
	/// The three ShowMatGetStage overloads share one panel and differ only in the script type they
	/// pass to Set.
	/// </summary>
	public void ShowMatGetStage(MaterialScript _script) {
		getMgrUI.gameObject.SetActive(true);
		getMgrUI.Set(_script);
	}

	public void ShowMatGetStage(MakingItemScript _script) {
		getMgrUI.gameObject.SetActive(true);
		getMgrUI.Set(_script);
	}

	public void ShowMatGetStage(RelicsScript _script) {
		getMgrUI.gameObject.SetActive(true);
		getMgrUI.Set(_script);
	}

	public void ShowItemAwakening(ItemInfo info, bool isEquip) {
		awakingUI.gameObject.SetActive(true);
		awakingUI.Set(info, isEquip);
	}

	public void ShowItemLegendAwakening(ItemInfo info, bool isEquip) {
		legendAwakingUI.gameObject.SetActive(true);
		legendAwakingUI.Set(info, isEquip);
	}

	public void ShowItemAddOption(ItemInfo info, bool isEquip) {
		addOptionUI.gameObject.SetActive(true);
		addOptionUI.Set(info, isEquip);
	}

	public void ShowItemReset(ItemInfo info, bool isEquip) {
		resetUI.gameObject.SetActive(true);
		resetUI.Set(info, isEquip);
	}

	public void ShowItemSell(ItemInfo info) {
		sellUI.gameObject.SetActive(true);
		sellUI.Set(info);
	}

	public void ShowRelicsUpgrade(ItemInfo info, bool isEquip) {
		relicsUpgradeUI.gameObject.SetActive(true);
		relicsUpgradeUI.Set(info, isEquip);
	}

	public void ShowAwakingItemUpgrade(ItemInfo info, bool isEquip) {
		awakingUpgradeUI.gameObject.SetActive(true);
		awakingUpgradeUI.Set(info, isEquip);
	}

	public void ShowItemUpgrade(ItemInfo info, bool isEquip) {
		upgradeUI.gameObject.SetActive(true);
		upgradeUI.Set(info, isEquip);
	}

	public void ActiveBloodSC_Alpha() {
		bloodScreen.gameObject.SetActive(true);
		bloodScreen.ActiveAlpha();
	}

	public void ActiveBloodSC() {
		bloodScreen.gameObject.SetActive(true);
		bloodScreen.Active();
	}

	/// <summary>
	/// Only activates the ready panel; the three methods below also activate it before setting
	/// stage or round text.
	/// </summary>
	public void ActiveReady() {
		readyUI.gameObject.SetActive(true);
	}

	public void SetStage(string s) {
		readyUI.gameObject.SetActive(true);
		readyUI.SetStage(s);
	}

	public void SetRound(string stage, int round) {
		readyUI.gameObject.SetActive(true);
		readyUI.SetRound(stage, round);
	}

	public void SetRound(int round) {
		readyUI.gameObject.SetActive(true);
		readyUI.SetRound(round);
	}

	public void ShowGetItem(Sprite s, int count) {
		getItemUI.gameObject.SetActive(true);
		getItemUI.Set(s, count);
	}

	/// <summary>
	/// The list goes straight to the multi panel along with isAudio; the single getcha panel is not
	/// touched.
	/// </summary>
	public void ShowGetChaMulti(ref List<GetChaInfo> list, bool isAudio = true) {
		getchaMultiUI.gameObject.SetActive(true);
		getchaMultiUI.SetList(list, isAudio);
	}

	public void ShowGetCha(ref List<GetChaInfo> list, bool isAudio = true) {
		getchaUI.gameObject.SetActive(true);
		getchaUI.SetList(list, isAudio);
	}
	/// <summary>
	/// istiket defaults to false and is forwarded with count.
	/// </summary>
	public void ShowStageClear(int count, bool istiket = false) {
		stageClearUI.gameObject.SetActive(true);
		stageClearUI.Set(count, istiket);
	}

	public void ShowVictory(int score, int add) {
		victoryUI.gameObject.SetActive(true);
		victoryUI.Set(score, add);
	}

	public void ShowDefeat() {
		defeatUI.gameObject.SetActive(true);
	}

	public void ShowPvPDefeat(int score, int add) {
		pvpDefeatUI.gameObject.SetActive(true);
		pvpDefeatUI.Set(score, add);
	}

	/// <summary>
	/// Set runs before activation here, as in ShowWinningResult and ShowBossResult, so the data is
	/// already set when the panel's OnEnable runs; in the other show methods OnEnable runs before
	/// Set.
	/// </summary>
	public void ShowDragonResult(bool isClear) {
		dragonResultUI.Set(isClear);
		dragonResultUI.gameObject.SetActive(true);
	}

	public void ShowWinningResult(int round) {
		winningResultUI.Set(round);
		winningResultUI.gameObject.SetActive(true);
	}

	public void ShowBossResult(int gold) {
		bossResultUI.Set(gold);
		bossResultUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// Unlike ShowBossResult, this activates the panel before passing score and gold.
	/// </summary>
	public void ShowLegendBossResult(string score, int gold) {
		legendbossResultUI.gameObject.SetActive(true);
		legendbossResultUI.Set(score, gold);
	}

	public void ShowLvUp(int uplv) {
		lvUpUI.gameObject.SetActive(true);
		lvUpUI.Set(uplv);
	}

	/// <summary>
	/// Passing false hides the synthesis panel, while SetSynthesisToTalMgrUI below always shows it.
	/// </summary>
	public void ActiveSynthesisToTalMgrUI(bool active) {
		synthesisToTalMgrUI.gameObject.SetActive(active);
	}

	public void SetSynthesisToTalMgrUI(ItemParts parts, ItemRating rating) {
		synthesisToTalMgrUI.gameObject.SetActive(true);
		synthesisToTalMgrUI.Set(parts, rating);
	}

	public void SetRelicsItemInfo(ItemInfo info, bool isEquip) {
		relicsInfoUI.gameObject.SetActive(true);
		relicsInfoUI.Set(info, isEquip);
	}

	public void SetRelicsItemInfo(ItemInfo info) {
		relicsInfoUI.gameObject.SetActive(true);
		relicsInfoUI.Set(info);
	}

	/// <summary>
	/// NECK and RING open itemInfoUI2 and every other part opens itemInfoUI; SetItemInfo and
	/// SetInvenInfo split the same way.
	/// </summary>
	public void SetEquipItemInfo(ItemInfo info) {
		if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING) {
			itemInfoUI2.gameObject.SetActive(true);
			itemInfoUI2.SetEquipItemInfo(info);
		} else {
			itemInfoUI.gameObject.SetActive(true);
			itemInfoUI.SetEquipItemInfo(info);
		}
	}

	/// <summary>
	/// awaking defaults to 0 and is passed through unchanged.
	/// </summary>
	public void SetItemInfo(ItemScript _script, ItemParts _parts, ItemRating _rating, int awaking = 0) {
		if (_parts == ItemParts.NECK || _parts == ItemParts.RING) {
			itemInfoUI2.gameObject.SetActive(true);
			itemInfoUI2.SetItemInfo(_script, _parts, _rating, awaking);
		} else {
			itemInfoUI.gameObject.SetActive(true);
			itemInfoUI.SetItemInfo(_script, _parts, _rating, awaking);
		}
	}

	public void SetInvenInfo(ItemInfo _info) {
		if (_info.parts == ItemParts.NECK || _info.parts == ItemParts.RING) {
			itemInfoUI2.gameObject.SetActive(true);
			itemInfoUI2.SetInvenInfo(_info);
		} else {
			itemInfoUI.gameObject.SetActive(true);
			itemInfoUI.SetInvenInfo(_info);
		}
	}

	/// <summary>
	/// Activates the plain defeat object, a different reference from defeatUI used by ShowDefeat.
	/// </summary>
	public void ActiveDefeat() {
		defeat.SetActive(true);
	}
	/// <summary>
	/// Runs a fade-in with no callback, passing 0 as the second argument.
	/// </summary>
	public void NextStage() {
		fade.FadeIn(null, 0);
	}

	/// <summary>
	/// Both ShowEx overloads activate the single exUI panel; the second also passes a color, as the
	/// ad reward buttons do.
	/// </summary>
	public void ShowEx(string s) {
		exUI.gameObject.SetActive(true);
        exUI.Set(s);
	}

	public void ShowEx(string s, Color color) {
		exUI.gameObject.SetActive(true);
		exUI.Set(s, color);
	}

    /// <summary>
    /// By default there is no callback, enablefalse is true and there is no delay; all three go
    /// straight to fade.FadeOut.
    /// </summary>
    public void FadeOut(System.Action func = null, bool enablefalse=true, float delay = 0) {
        fade.FadeOut(func, enablefalse, delay);
    }

    /// <summary>
    /// Only the callback is forwarded; fade.FadeIn uses its own defaults for the rest.
    /// </summary>
    public void FadeIn(System.Action func = null) {
        fade.FadeIn(func);
    }
}
