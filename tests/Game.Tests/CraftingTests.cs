/*
 * Plays the crafting, material, relic and pet screens through the host's tap commands, then checks
 * bags, gold, diamonds, soul stones and saved PlayerPrefs after each step. Each test starts from
 * Play.Lobby and sets a currency to an exact amount by adding the difference from its current
 * value. Tap fails a test as soon as the host refuses a command. NextRoll fixes the outcome of the
 * next percent roll, which lets a test reach the success and the failure branch in turn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Crafting, materials, relics and pets, run from the lobby as the player taps them.
/// </summary>
public class CraftingTests
{
	static InvenMgr Inven { get { return InvenMgr.Instance; } }
	static GameOption Option { get { return GameOption.Instance; } }

	/// <summary>Runs the player's taps; each must be one the game lets the player make.</summary>
	static void Tap(params string[] commands)
	{
		// Host.Run returns an empty string for an accepted command and a refusal text otherwise,
		// such as "the button ... can't be pressed now", so a tap on a hidden or disabled control
		// fails here.
		foreach (string c in commands) Assert.Equal("", Host.Run(c));
	}

	/// <summary>Seeds the engine's random numbers so that the next percent roll passes or fails.</summary>
	static void NextRoll(bool pass, float percent)
	{
		// Tries seeds 0, 1, 2 and so on with no upper bound and keeps the first one whose first
		// System.Random draw, scaled to 0–100, falls on the wanted side of percent (equal counts
		// as a pass). That seed then goes to UnityEngine.Random, so the result holds only while
		// that engine's first draw for a seed matches System.Random's.
		for (int seed = 0; ; seed++)
			if ((new System.Random(seed).NextDouble() * 100 <= percent) == pass)
			{
				UnityEngine.Random.InitState(seed);
				return;
			}
	}

	static int Owned(ItemParts parts)
	{
		return Inven.invens[(int)parts].Count(i => i.index != -1);
	}

	[Fact]
	public void CraftEquipmentInABatchAndRefuseWithTooFewMaterials()
	{
		Play.Lobby();
		Tap("click Canvas/MakingMenu", "click Canvas/Making/MakingWEAPONTab");
		List<MakingScript> mats = ScriptMgr.Instance.GetMakingMaterial(ItemParts.WEAPON, ItemRating.RATING_3, 0);
		foreach (MakingScript m in mats) Inven.AddMaterial(m.material, m.count * 2);
		// Gold is set to exactly 30000 and two crafts leave 10000, so each craft costs 10000; the
		// materials were doubled, so two crafts use every unit.
		Option.AddGold(30000 - Option.gold);
		int before = Owned(ItemParts.WEAPON);

		// Opens the first recipe, sets the count field to 2 and confirms, which makes both weapons
		// in a single batch.
		Tap("click MakingUI#0.btn", "click ItemMakingUI.btn", "set Canvas/Making/makingUI/countUI/Count 2", "click MakingItemCountUI.btn");
		Assert.Equal(before + 2, Owned(ItemParts.WEAPON));
		Assert.Equal(2, Inven.invens[0].Count(i => i.index == 0 && i.rating == ItemRating.RATING_3));
		Assert.Equal(10000, (int)Option.gold);
		foreach (MakingScript m in mats) Assert.Equal(0, (int)Inven.GetMaterial(m.material));

		// With every material at 0, the same button is refused with a shortage message, and
		// nothing is made or paid.
		Tap("click ItemMakingUI.btn");
		Assert.Contains("재료가 부족합니다", Host.Show());
		Assert.Equal(before + 2, Owned(ItemParts.WEAPON));
		Assert.Equal(10000, (int)Option.gold);
	}

	[Fact]
	public void CraftAScroll()
	{
		Play.Lobby();
		// One scroll takes gold from 6000 to 1000 and material 20 from 7 to 2, so it costs 5000
		// gold and 5 units; the second attempt has too little of both.
		Option.AddGold(6000 - Option.gold);
		Inven.AddMaterial(20, 7);
		Tap("click Canvas/MakingMenu", "click Canvas/Making/MakingItemTab", "click MakingItemUI#0.btn", "click MakingItemMakeInfoUI.btn");
		Assert.Contains("+무기 강화 주문서를 획득하였습니다", Host.Show());
		Assert.Equal(1, (int)Inven.GetMakingItems(0));
		Assert.Equal(1000, (int)Option.gold);
		Assert.Equal(2, (int)Inven.GetMaterial(20));

		Tap("click MakingItemMakeInfoUI.btn");
		Assert.Contains("재료가 부족합니다", Host.Show());
		Assert.Equal(1, (int)Inven.GetMakingItems(0));
		Assert.Equal(1000, (int)Option.gold);
	}

	[Fact]
	public void CraftARelic()
	{
		Play.Lobby();
		// One relic takes relic materials from 15 to 5 and gold from 10000 to 5000; the second
		// confirm finds only 5 materials, is refused, and leaves exactly one relic.
		Option.AddGold(10000 - Option.gold);
		Inven.AddMaterialRelics(1, 15);
		Tap("click Canvas/MakingMenu", "click Canvas/Making/MakingRelicsTab", "click MakingItemUI#1.btn", "click MakingRelicsMakeInfoUI.btn",
			"click MakingRelicsMakeInfoUI.btn");
		Assert.Equal(new[] { 1 }, Inven.relicsInven.Where(r => r.index != -1).Select(r => r.index).ToArray());
		Assert.Equal(5, (int)Inven.GetMakingRelics(1));
		Assert.Equal(5000, (int)Option.gold);
		Assert.Contains("재료가 부족합니다", Host.Show());
	}

	[Fact]
	public void OwnedScrollsAndRelicMaterialsShowTheirCountsAndWhereToGetThem()
	{
		Play.Lobby();
		Inven.AddMakingItems(4, 3);
		Inven.AddMaterialRelics(2, 7);
		Tap("click Canvas/MakingMenu", "click Canvas/Making/MakingItemInvenTab");
		Assert.Contains("MakingItemInvenBtn(Clone)/countStr: x3", Host.Show());
		Tap("click Canvas/Making/MakingItemInvenTab", "click Canvas/Making/MakingRelicsInvenTab");
		Assert.Contains("MakingRuneInvenBtn(Clone)/countStr: x7", Host.Show());

		Tap("click MakingRelicsInvenUI#2.btn");
		MaterialGetMgrUI get = UImgr.Instance.getMgrUI;
		Assert.True(get.gameObject.activeSelf);
		Assert.Equal("생명의 유물", get.nameStr.text);
		Assert.Equal(ScriptMgr.Instance.GetStageScript(10).Count, get.GetComponentsInChildren<MaterialGetUI>().Length);
	}

	[Fact]
	public void FindWhereAMaterialDropsAndGoThere()
	{
		Play.Lobby();
		// Marks select 2, stage 0 as cleared in the saved preferences. On the material cell, a
		// press followed by a release opens the cell's drop list.
		PlayerPrefs.SetString("STAGE_CLEARSELECT2STAGE0", "CLEAR");
		Tap("click Canvas/MakingMenu", "click Canvas/Making/MakingWEAPONTab", "click MakingUI#0.btn", "press MakingMatUI#0", "release MakingMatUI#0");
		MaterialGetMgrUI get = UImgr.Instance.getMgrUI;
		int mat = ScriptMgr.Instance.GetMakingMaterial(ItemParts.WEAPON, ItemRating.RATING_3, 0)[0].material;
		Assert.Equal(ScriptMgr.Instance.MaterialScript[mat].name, get.nameStr.text);
		MaterialGetUI[] stages = get.GetComponentsInChildren<MaterialGetUI>();
		Assert.True(stages.Length > 0);
		// The host refuses the second row and returns its exact refusal text.
		Assert.Equal("the button MaterialGetUI#1.btn can't be pressed now\n", Host.Run("click MaterialGetUI#1.btn"));

		// The first row moves the stage choice to select 2, stage 0, the pair marked cleared
		// above; the enter button then switches to the loading scene.
		Tap("click MaterialGetUI#0.btn");
		Assert.Equal(2, Option.selectStage);
		Assert.Equal(0, Option.stage);
		Tap("click StageEnterUI.enterbtn");
		Assert.Equal("loading", Engine.activeScene);
	}

	[Fact]
	public void OpenMaterialBoxesByTapAndByHolding()
	{
		Play.Lobby();
		// Material 26 is a box: a single press and release opens one (30 → 29), and the count
		// label follows.
		Inven.AddMaterial(26, 30);
		Tap("click Canvas/MaterialMenu", "click MaterialUI#26.btn", "press MaterialBoxOpenUI.trigger", "release MaterialBoxOpenUI.trigger");
		Assert.Equal(29, (int)Inven.GetMaterial(26));
		Assert.Equal("x29", UImgr.Instance.materialBoxOpenUI.countStr.text);

		// Holding for 1.2 seconds keeps opening boxes, at least four more since at most 25 remain.
		// After release, one more second opens nothing.
		Tap("press MaterialBoxOpenUI.trigger", "wait 1.2", "release MaterialBoxOpenUI.trigger");
		int left = (int)Inven.GetMaterial(26);
		Assert.InRange(left, 0, 25);
		Assert.Equal("x" + left, UImgr.Instance.materialBoxOpenUI.countStr.text);
		Tap("wait 1");
		Assert.Equal(left, (int)Inven.GetMaterial(26));

		Tap("click MaterialBoxOpenUI.closebtn");
		Assert.False(UImgr.Instance.materialBoxOpenUI.gameObject.activeSelf);
	}

	[Fact]
	public void BrowseSortAndEquipARelic()
	{
		Play.Lobby();
		// Two relics of kind 0 and one of kind 1; button #1 opens the relic in the second slot.
		Inven.GetRelics(0);
		Inven.GetRelics(0);
		Inven.GetRelics(1);
		Tap("click Canvas/RelicsMenu", "click InvenRelicsUI#1.btn");
		Assert.Equal("힘의 유물", UImgr.Instance.relicsInfoUI.nameStr.text);
		Assert.Equal("+공격력 증가 2%", UImgr.Instance.relicsInfoUI.valueStr.text);

		// Equipping moves a kind-0 relic into relicsEquips and saves its kind under
		// EQUIP_RELICS_INDEX, leaving slot 0 empty (-1).
		Tap("click RelicsInfoBtnUI.equipbtn");
		Assert.Equal(0, Inven.relicsEquips.index);
		Assert.Equal(-1, Inven.relicsInven[0].index);
		Assert.Equal(0, PlayerPrefs.GetInt("EQUIP_RELICS_INDEX", -1));

		// Sorting packs the bag: the kind-0 and kind-1 relics that remain move to the front, and
		// the empty slot follows them.
		Tap("click InvenRelicsMgrUI.sortBtn");
		Assert.Equal(new[] { 0, 1, -1 }, Inven.relicsInven.Take(3).Select(r => r.index).ToArray());
	}

	[Fact]
	public void UpgradeARelicWithOneOfTheSameKind()
	{
		Play.Lobby();
		Inven.GetRelics(0);
		Inven.GetRelics(0);
		Inven.GetRelics(0);
		Inven.GetRelics(1);
		Option.AddDia(1400 - Option.dia);
		Tap("click Canvas/RelicsMenu", "click InvenRelicsUI#1.btn", "click RelicsInfoBtnUI.upgradaebtn", "click RelicsUpgradeUI.btn");
		Assert.Contains("강화 재료가 없습니다!", Host.Show());

		// The material grid holds the other relics: ids 1 and 2 of the same kind, then id 3 of another.
		Tap("click RelicsUpgradeInvenUI#2.btn", "click RelicsUpgradeUI.btn");
		Assert.Contains("강화 재료가 없습니다!", Host.Show());
		Assert.Equal(1400, (int)Option.dia);

		Tap("click RelicsUpgradeInvenUI#0.btn");
		// At level 0 the roll is against 90. The success raises the relic to level 1, empties the
		// material's slot and takes 700 diamonds (1400 → 700).
		NextRoll(true, 90);
		Tap("click RelicsUpgradeUI.btn");
		Assert.Contains("강화에 성공하였습니다!", Host.Show());
		Assert.Equal(1, Inven.relicsInven[0].lv);
		Assert.Equal(-1, Inven.relicsInven[1].index);
		Assert.Equal(700, (int)Option.dia);
		Assert.Equal("LV 1", UImgr.Instance.relicsUpgradeUI.lvStr.text);

		Tap("click RelicsUpgradeInvenUI#1.btn");
		// At level 1 the roll is against 80. A failure drops the relic back to level 0, but it
		// still uses up the material and the last 700 diamonds.
		NextRoll(false, 80);
		Tap("click RelicsUpgradeUI.btn");
		Assert.Contains("강화에 실패하였습니다!", Host.Show());
		Assert.Equal(0, Inven.relicsInven[0].lv);
		Assert.Equal(-1, Inven.relicsInven[2].index);
		Assert.Equal(0, (int)Option.dia);

		Tap("click RelicsUpgradeUI.close");
		Assert.False(UImgr.Instance.relicsUpgradeUI.gameObject.activeSelf);
		Assert.Equal(new[] { 0, 1, -1 }, Inven.relicsInven.Take(3).Select(r => r.index).ToArray());
	}

	[Fact]
	public void HatchAnEggWithEnoughAndTooLittleGold()
	{
		Play.Lobby();
		Option.AddGold(1100000 - Option.gold);
		Inven.AddMaterial(ItemCode.SOUL_STONE, 1000);
		Tap("click Canvas/PetMenu");
		// A 25 percent roll decides the hatch, and the result appears only after the 2.1 second
		// wait; on a failure every pet still has level -1.
		NextRoll(false, 25);
		Tap("click PetTotalMgrUI.btn", "wait 2.1");
		Assert.Contains("부화에 실패하였습니다", Host.Show());
		Assert.True(Inven.petlist.All(p => p.lv == -1));

		NextRoll(true, 25);
		Tap("click PetTotalMgrUI.btn", "wait 2.1");
		PetInfo pet = Inven.petlist.Single(p => p.lv == 0);
		Assert.Equal(ScriptMgr.Instance.PetScript[pet.index].name, UImgr.Instance.petGetchaUI.nameStr.text);
		// The failed hatch and the successful one together bring gold from 1,100,000 to 100,000
		// and soul stones from 1000 to 600; that remainder is too little for the third tap, which
		// changes nothing.
		Assert.Equal(100000, (int)Option.gold);
		Assert.Equal(600, (int)Inven.GetMaterial(ItemCode.SOUL_STONE));

		Tap("click PetTotalMgrUI.btn", "wait 2.1");
		Assert.Equal(100000, (int)Option.gold);
		Assert.Equal(600, (int)Inven.GetMaterial(ItemCode.SOUL_STONE));
		Assert.Equal(1, Inven.petlist.Count(p => p.lv >= 0));
	}

	[Fact]
	public void PreviewEquipAndUnequipAPet()
	{
		Play.Lobby();
		// UpgradePet(2) gives pet 2 at level 0 while pet 0 stays at -1, so equipping pet 0 only
		// previews it and currpet stays -1.
		Inven.UpgradePet(2);
		Tap("click Canvas/PetMenu", "click Canvas/Pet/PetListTab", "click PetUI#0.btn", "click PetMgrUI.btnEquip");
		Assert.Equal("고양이", PetMgrUI.Instance.infoUI.nameStr.text);
		Assert.Equal(-1, Inven.currpet);

		Tap("click PetUI#2.btn", "click PetMgrUI.btnEquip");
		Assert.Equal(2, Inven.currpet);
		Assert.Equal(2, PlayerPrefs.GetInt("PET_INDEX"));
		Assert.Equal("여우", PetTotalMgrUI.Instance.infoUI.nameStr.text);

		Tap("click PetMgrUI.btnRelease");
		Assert.Equal(-1, Inven.currpet);
		Assert.Equal("", PetTotalMgrUI.Instance.infoUI.nameStr.text);
	}

	[Fact]
	public void EvolveALevelTenPet()
	{
		Play.Lobby();
		// Eleven upgrades take pet 3 from -1 to level 10. With no soul stones, the first evolve
		// tap leaves it at 10.
		for (int i = 0; i < 11; i++) Inven.UpgradePet(3);
		Inven.SetPet(3);
		Tap("click Canvas/PetMenu", "click Canvas/Pet/PetListTab", "click PetMgrUI.btnEvolution", "click PetEvolutionGoldUI.btn");
		Assert.Equal(10, Inven.petlist[3].lv);

		// The step to level 11 spends all 20000 soul stones, saves the level as PET_LV3 and hides
		// the evolve button; the list label updates once the result panel is closed.
		Inven.AddMaterial(ItemCode.SOUL_STONE, 20000);
		Tap("click PetEvolutionGoldUI.btn");
		Assert.Equal(11, Inven.petlist[3].lv);
		Assert.Equal(11, PlayerPrefs.GetInt("PET_LV3"));
		Assert.Equal(0, (int)Inven.GetMaterial(ItemCode.SOUL_STONE));
		Assert.False(PetMgrUI.Instance.btnEvolution.gameObject.activeSelf);
		Tap("wait 2.1", "click PetEvolutionUI.btn");
		Assert.Equal("LV.11", PetMgrUI.Instance.GetComponentsInChildren<PetUI>()[3].lvStr.text);
	}

	[Fact]
	public void BoxGearGoesToAPartWithRoomWhenAnotherPartsBagIsFull()
	{
		Play.Lobby();
		// Every weapon, helmet, armor and ring slot gets index 0, which fills those bags, so a
		// gear drop has room only in the neck bag.
		foreach (ItemParts p in new[] { ItemParts.WEAPON, ItemParts.HELMET, ItemParts.ARMOR, ItemParts.RING })
			foreach (ItemInfo slot in Inven.invens[(int)p]) slot.index = 0;
		int neck = Owned(ItemParts.NECK);
		Inven.AddMaterial(26, 5);
		Tap("click Canvas/MaterialMenu", "click MaterialUI#26.btn");
		// The drop table's gear row lies between 90 and 95 of 100.
		for (int seed = 0; ; seed++)
		{
			double r = new System.Random(seed).NextDouble() * 100;
			if (r > 90 && r <= 95) { UnityEngine.Random.InitState(seed); break; }
		}
		Tap("press MaterialBoxOpenUI.trigger", "release MaterialBoxOpenUI.trigger");
		Assert.Equal(4, (int)Inven.GetMaterial(26));
		Assert.Equal(neck + 1, Owned(ItemParts.NECK));
	}
}
