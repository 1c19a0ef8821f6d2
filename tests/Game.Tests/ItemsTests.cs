/*
 * Drives the lobby's bag and item panels through host clicks and checks inventory, currencies,
 * toasts and saved PlayerPrefs keys after each action. Each test gives weapons straight into the
 * bag with Give, opens one with Open and seeds the random roll with NextRoll to force a success or
 * a failure. Click fails a test on any refused click, and also on any exception the game has
 * logged since Lobby subscribed, so a fault shows up at the action that caused it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The item jobs, played in the lobby: the bag, an item's details and its buttons (lock, equip,
/// upgrade, sell, decompose, reroll, awaken, legend, synthesis) and the collection book. The bag is
/// filled through InvenMgr.GetItem, as a stage reward or a draw fills it.
/// </summary>
public class ItemsTests
{
	const int WEAPON = (int)ItemParts.WEAPON;
	/// <summary>
	/// Lobby's Debug.logged handler fills this list, keeping only lines that begin with
	/// "Exception:".
	/// </summary>
	readonly List<string> faults = new List<string>();

	/// <summary>A new player in the lobby; the faults the game logs from here on fail the test.</summary>
	void Lobby()
	{
		Play.Lobby();
		Debug.logged += line => { if (line.StartsWith("Exception:")) faults.Add(line); };
	}

	void Click(string path)
	{
		Assert.Equal("", Host.Run("click " + path));
		Assert.Empty(faults);
	}

	static ItemInfo[] Bag()
	{
		// The filled weapon slots in bag order; an index of -1 marks an empty slot.
		return InvenMgr.Instance.invens[WEAPON].Where(i => i.index != -1).ToArray();
	}

	static void Give(int index, ItemRating rating, float value, int lv = 0)
	{
		InvenMgr.Instance.GetItem(index, ItemParts.WEAPON, rating, value, lv);
	}

	/// <summary>Opens the bag on its weapon tab and the item in that slot.</summary>
	void Open(int slot)
	{
		// The bag is opened and switched to its first tab only when it is not already showing, so
		// Open can be called again while the panel is up.
		if (!InvenMgrUI.Instance.gameObject.activeInHierarchy)
		{
			Click("Canvas/InvenBtn");
			Click("ButtonOnOffArrMgrUI.btns[0]");
		}
		Click("InvenMgrUI.uis[" + slot + "].btn");
	}

	/// <summary>Seeds the engine's random numbers so that the next percent roll (0 to 100) passes the
	/// test: a success or a failure at will.</summary>
	static void NextRoll(Func<double, bool> wanted)
	{
		// The first seed counting up from 0 whose first System.Random draw times 100 satisfies the
		// predicate goes to UnityEngine.Random. This relies on both giving the same first draw for
		// a seed.
		int seed = 0;
		while (!wanted(new System.Random(seed).NextDouble() * 100)) seed++;
		UnityEngine.Random.InitState(seed);
	}

	static int Stars(InvenUI cell)
	{
		// Counts the star images that are shown; a rating-3 item shows 3, so this reads the rating
		// back from the cell.
		return cell.ratings.Count(r => r.gameObject.activeSelf);
	}

	[Fact]
	public void BagShowsOnePartAndSortsItByRating()
	{
		Lobby();
		Give(0, ItemRating.RATING_3, 40);
		Give(1, ItemRating.RATING_6, 80);
		Give(0, ItemRating.RATING_1, 10);

		Click("Canvas/InvenBtn");
		Click("ButtonOnOffArrMgrUI.btns[0]");
		List<InvenUI> cells = InvenMgrUI.Instance.GetComponentsInChildren<InvenUI>().ToList();
		// The panel always holds 110 cells. Filled cells come first, in the order given: ratings
		// 3, 6, 1.
		Assert.Equal(110, cells.Count);
		Assert.Equal(new[] { 3, 6, 1 }, cells.Take(3).Select(Stars).ToArray());

		// The sort button alternates between ascending and descending rating, and each sort
		// rewrites the saved slot keys. string + int + int appends both numbers, so a key is the
		// part number followed by the slot number.
		Click("InvenMgrUI.sortBtn");
		Assert.Equal(new[] { ItemRating.RATING_1, ItemRating.RATING_3, ItemRating.RATING_6 }, Bag().Select(i => i.rating).ToArray());
		Assert.Equal(new[] { 1, 3, 6 }, cells.Take(3).Select(Stars).ToArray());
		Assert.Equal((int)ItemRating.RATING_1, PlayerPrefs.GetInt("INVEN_RATING" + WEAPON + 0));

		Click("InvenMgrUI.sortBtn");
		Assert.Equal(new[] { ItemRating.RATING_6, ItemRating.RATING_3, ItemRating.RATING_1 }, Bag().Select(i => i.rating).ToArray());
		Assert.Equal(new[] { 6, 3, 1 }, cells.Take(3).Select(Stars).ToArray());
	}

	[Fact]
	public void ItemDetailsShowTheStatTheSetAndTheButtons()
	{
		Lobby();
		Give(1, ItemRating.RATING_6, 80, 2);

		Open(0);
		ItemInfoUI info = UImgr.Instance.itemInfoUI;
		Assert.True(info.gameObject.activeSelf);
		// Level 2 adds 24 to the base 80, 12 per level for this rating-6 weapon, and shows the
		// bonus in green parentheses.
		Assert.Equal("공격력 80 <color=#00ff00>(+24)</color>", info.valueStr.text);
		Assert.Equal(3, info.setStr.Count(s => s.text.Length > 0));
		ItemInfoBtnUI btns = info.infoBtnUI;
		Assert.True(btns.equipbtn.gameObject.activeSelf);
		Assert.True(btns.sellbtn.gameObject.activeSelf);
		Assert.False(btns.awakeningBtn.gameObject.activeSelf);

		// An equipped slot opens the same panel without the bag's buttons; the stat sheet opens from
		// the bag.
		Click("Canvas/itemInfoUI/Close");
		// From an equipped slot the equip button is hidden and upgrade stays; the stat sheet's
		// first line is health, shown as the player's max HP in N0 form.
		Click("EquipMgrUI.uis[0].btn");
		Assert.False(btns.equipbtn.gameObject.activeSelf);
		Assert.True(btns.upgradaebtn.gameObject.activeSelf);
		Click("InvenTotalMgr.btn");
		Assert.StartsWith("체력", UImgr.Instance.invenMoreInfoMgrUI.nameStr.text);
		Assert.StartsWith(MainUI.Instance.player.maxHp.ToString("N0"), UImgr.Instance.invenMoreInfoMgrUI.valueStr.text);
	}

	[Fact]
	public void LockKeepsAnItemOutOfSynthesis()
	{
		Lobby();
		Give(0, ItemRating.RATING_3, 40);

		Open(0);
		// Locking saves "True" under INVEN_LOCK, hides synthesis and leaves the item out of
		// GetCount, so it can't be used in a synthesis.
		Click("InvenLockUI.btn");
		Assert.True(Bag()[0].isLock);
		Assert.Equal("True", PlayerPrefs.GetString("INVEN_LOCK" + WEAPON + 0));
		Assert.False(UImgr.Instance.itemInfoUI.infoBtnUI.synthesisbtn.gameObject.activeSelf);
		Assert.Equal(0, InvenMgr.Instance.GetCount(0, ItemRating.RATING_3, ItemParts.WEAPON));

		Click("InvenLockUI.btn");
		Assert.False(Bag()[0].isLock);
		Assert.True(UImgr.Instance.itemInfoUI.infoBtnUI.synthesisbtn.gameObject.activeSelf);
	}

	[Fact]
	public void EquipSwapsTheItemWithTheWornOne()
	{
		Lobby();
		// worn records the starting weapon so the item swapped into the bag can be matched against
		// it.
		ItemInfo worn = new ItemInfo(InvenMgr.Instance.equips[WEAPON]);
		float att = MainUI.Instance.player.GetTotalAtt();
		Give(1, ItemRating.RATING_6, 80);

		Open(0);
		Click("ItemInfoBtnUI.equipbtn");

		ItemInfo now = InvenMgr.Instance.equips[WEAPON];
		Assert.Equal(new object[] { 1, ItemRating.RATING_6, 80f }, new object[] { now.index, now.rating, now.value });
		Assert.Equal(1, PlayerPrefs.GetInt("EQUIP_INDEX" + WEAPON));
		ItemInfo back = Assert.Single(Bag());
		Assert.Equal(new object[] { worn.index, worn.rating, worn.value }, new object[] { back.index, back.rating, back.value });
		Assert.True(MainUI.Instance.player.GetTotalAtt() > att);
		Assert.Contains(MainUI.Instance.player.GetTotalAtt().ToString("N0"), InvenInfoMgrUI.Instance.valueStr.text);
		Assert.False(UImgr.Instance.itemInfoUI.gameObject.activeSelf);
	}

	[Fact]
	public void UpgradeWithGoldFailsOrSucceedsAndIsRefusedWhenShort()
	{
		Lobby();
		Give(0, ItemRating.RATING_3, 40, 5);
		// Sets gold to exactly 4900: two tries at 2400 leave 100, too little for the 2800 step
		// that follows.
		GameOption.Instance.AddGold(-GameOption.Instance.gold + 2 * 2400 + 100);

		Open(0);
		Click("ItemInfoBtnUI.upgradaebtn");
		UpgradeUI up = UImgr.Instance.upgradeUI;
		Assert.Equal("LV 5", up.lvStr.text);
		Assert.Equal("2400", up.goldStr.text);
		Assert.Equal("50 %", up.percentStr.text);

		// The chance is 50 percent, so a roll above 60 fails and one below 40 succeeds, with a
		// margin on both sides. A failure still costs 2400, keeps level 5 and raises failed to 1,
		// shown as +1%; a success resets failed to 0.
		NextRoll(r => r > 60);
		Click("UpgradeUI.btn");
		Assert.Equal("강화에 실패하였습니다!", Toast());
		Assert.Equal(new object[] { 5, 1 }, new object[] { Bag()[0].lv, Bag()[0].failed });
		Assert.Equal("(+1%)", up.failedStr.text);

		NextRoll(r => r < 40);
		Click("UpgradeUI.btn");
		Assert.Equal("강화에 성공하였습니다!", Toast());
		Assert.Equal(new object[] { 6, 0 }, new object[] { Bag()[0].lv, Bag()[0].failed });
		Assert.Equal(6, PlayerPrefs.GetInt("INVEN_LV" + WEAPON + 0));
		Assert.Equal("LV 6", up.lvStr.text);
		Assert.Equal(new BigInteger(100), GameOption.Instance.gold);

		// 100 gold for a 2800 step: nothing is paid or tried.
		Click("UpgradeUI.btn");
		Assert.Equal(new BigInteger(100), GameOption.Instance.gold);
		Assert.Equal(6, Bag()[0].lv);
	}

	[Fact]
	public void UpgradeWithAScrollTakesTheLastStepOnly()
	{
		Lobby();
		// Level 9 is one scroll step from 10, where both the scroll button and the gold button are
		// withdrawn. The scroll step spends the scroll and no gold.
		Give(0, ItemRating.RATING_3, 40, 9);
		BigInteger gold = GameOption.Instance.gold;

		Open(0);
		Click("ItemInfoBtnUI.upgradaebtn");
		Click("UpgradeUI.scrollbtn");
		Assert.Equal("무기 강화 주문서가 부족합니다!", Toast());
		Assert.Equal(9, Bag()[0].lv);

		InvenMgr.Instance.AddMakingItems((int)MakingItemType.WEAPON_SCROLL, 1);
		NextRoll(r => r < 10);
		Click("UpgradeUI.scrollbtn");
		Assert.Equal(10, Bag()[0].lv);
		Assert.Equal(BigInteger.Zero, InvenMgr.Instance.GetMakingItems((int)MakingItemType.WEAPON_SCROLL));
		Assert.Equal(gold, GameOption.Instance.gold);
		// At the cap neither way is offered.
		UpgradeUI up = UImgr.Instance.upgradeUI;
		Assert.False(up.scrollbtn.gameObject.activeSelf);
		Assert.False(up.btn.enabled);
		Assert.True(up.close.activeSelf);
	}

	[Fact]
	public void AwakenedItemUpgradesBySacrificingAnItem()
	{
		Lobby();
		Give(1, ItemRating.RATING_6, 80, 10);
		Give(0, ItemRating.RATING_6, 70);
		// Builds an awakened item by writing back a copy of slot 0 with value 90 through
		// UpgradeAwakingInven; slot 1 holds the rating-6 item to sacrifice.
		ItemInfo awakened = new ItemInfo(Bag()[0]) { value = 90 };
		InvenMgr.Instance.UpgradeAwakingInven(awakened, 1);
		BigInteger gold = GameOption.Instance.gold;
		// The upgrade spends these 3200 gold exactly, so gold returns to its earlier amount.
		GameOption.Instance.AddGold(3200);

		Open(0);
		Click("ItemInfoBtnUI.upgradaebtn");
		Assert.True(UImgr.Instance.awakingUpgradeUI.gameObject.activeSelf);
		Click("AwakingUpgradeUI.btn");
		Assert.Equal("강화 재료가 없습니다!", Toast());

		// Picks the slot-1 item as material; a success raises the level to 1, keeps the value at
		// 90 and uses up the material.
		Click("AwakingInvenMgrUI.uis[0].btn");
		NextRoll(r => r < 50);
		Click("AwakingUpgradeUI.btn");
		Assert.Equal("강화에 성공하였습니다!", Toast());
		Assert.Equal(gold, GameOption.Instance.gold);
		ItemInfo item = Assert.Single(Bag());
		Assert.Equal(new object[] { 1, 1, 90f }, new object[] { item.awakening, item.lv, item.value });

		// Closing packs the bag where the material was.
		Click("AwakingUpgradeUI.close");
		Assert.False(UImgr.Instance.awakingUpgradeUI.gameObject.activeSelf);
		Assert.Equal(1, InvenMgr.Instance.invens[WEAPON][0].awakening);
		Assert.Equal(-1, PlayerPrefs.GetInt("INVEN_INDEX" + WEAPON + 1));
	}

	[Fact]
	public void SellPaysTheRatingsPrice()
	{
		Lobby();
		Give(0, ItemRating.RATING_3, 40);
		BigInteger gold = GameOption.Instance.gold;

		Open(0);
		Click("ItemInfoBtnUI.sellbtn");
		Assert.Equal("200", UImgr.Instance.sellUI.goldStr.text);
		// A rating-3 sale pays 200. The slot is emptied and saved as -1, and the toast repeats the
		// amount.
		Click("SellUI.okbtn");

		Assert.Empty(Bag());
		Assert.Equal(-1, PlayerPrefs.GetInt("INVEN_INDEX" + WEAPON + 0));
		Assert.Equal(gold + 200, GameOption.Instance.gold);
		Assert.Equal("골드 +200", Toast());
	}

	[Fact]
	public void DecomposeAsksThenGivesTwoItemsOfTheRatingBelow()
	{
		Lobby();
		Give(0, ItemRating.RATING_3, 40);

		Open(0);
		Click("ItemInfoBtnUI.decompositionbtn");
		Assert.Equal("정말 분해하시겠습니까?", DialogManager.Instance.messageStr.text);
		// No keeps the item. After yes, a 0.2 second wait lets the delayed result land: two
		// rating-2 items and one decomposition counted under the leaderboard key.
		Click("DialogManager.nobtn");
		Assert.Equal(ItemRating.RATING_3, Assert.Single(Bag()).rating);

		Open(0);
		Click("ItemInfoBtnUI.decompositionbtn");
		Click("DialogManager.yesbtn");
		Host.Run("wait 0.2");
		Assert.Equal(new[] { ItemRating.RATING_2, ItemRating.RATING_2 }, Bag().Select(i => i.rating).ToArray());
		Assert.Equal(1, PlayerPrefs.GetInt("LEADERBOARD_DECOMPOSITION"));
	}

	[Fact]
	public void RerollDrawsANewValueForDiamonds()
	{
		Lobby();
		Give(0, ItemRating.RATING_3, 35);
		// Diamonds are set to exactly 2000, the price goldStr shows, so one reroll spends them
		// all.
		GameOption.Instance.AddDia(-GameOption.Instance.dia + 2000);

		Open(0);
		Click("ItemInfoBtnUI.resetbtn");
		ItemValueResetMgrUI reset = UImgr.Instance.resetUI;
		Assert.Equal("2000", reset.goldStr.text);
		Click("ItemValueResetMgrUI.btn");
		Host.Run("wait 2.1");

		Assert.Equal(BigInteger.Zero, GameOption.Instance.dia);
		ItemInfo item = Bag()[0];
		ItemScript script = ScriptMgr.Instance.GetItem(ItemParts.WEAPON, ItemRating.RATING_3, 0);
		// The new value lies between the script's min and max + 1, and both result lines show the
		// level bonus +0.
		Assert.InRange(item.value, script.min, script.max + 1f);
		Assert.Equal(item.value, PlayerPrefs.GetFloat("INVEN_VALUE" + WEAPON + 0));
		Assert.Equal("35 (+0)", reset.resultUI.prevStr.text);
		Assert.Equal(item.value.ToString("N0") + " (+0)", reset.resultUI.currStr.text);

		// No diamonds left: the button does nothing.
		Click("ItemValueResetMgrUI.btn");
		Host.Run("wait 2.1");
		Assert.Equal(item.value, Bag()[0].value);
	}

	[Fact]
	public void AwakeningStoresTheNewValueOnTheBagItem()
	{
		Lobby();
		Give(1, ItemRating.RATING_6, 80, 10);
		// Reinforcement is set to 3000, which awakening spends in full. The new value falls within
		// the shown 83~125 range, and the level resets to 0.
		GameOption.Instance.AddReinforcement(3000 - GameOption.Instance.reinforcement);

		Open(0);
		Click("ItemInfoBtnUI.awakeningBtn");
		Assert.Equal("(83~125)", UImgr.Instance.awakingUI.rangeStr.text);
		Click("ItemAwakingUI.btn");
		Host.Run("wait 2.1");

		Assert.Equal("각성이 성공하였습니다!", Toast());
		Assert.Equal(BigInteger.Zero, GameOption.Instance.reinforcement);
		ItemInfo item = Bag()[0];
		Assert.Equal(new object[] { 1, 0 }, new object[] { item.awakening, item.lv });
		Assert.Equal(UImgr.Instance.awakingUI.valueStr.text, item.value.ToString("N0"));
		Assert.Equal(item.value, PlayerPrefs.GetFloat("INVEN_VALUE" + WEAPON + 0));
		Assert.InRange(item.value, 83, 125);
	}

	[Fact]
	public void LegendConversionSpendsAScrollAndSucceedsRarely()
	{
		Lobby();
		Give(1, ItemRating.RATING_6, 80, 10);
		// Builds an awakened weapon at value 100 and level 10, with two legendary scrolls: enough
		// for one failed try and one success.
		InvenMgr.Instance.UpgradeAwakingInven(new ItemInfo(Bag()[0]) { value = 100 }, 1);
		for (int i = 0; i < 10; i++) InvenMgr.Instance.UpgrdaeInven(Bag()[0]);
		InvenMgr.Instance.AddMakingItems((int)MakingItemType.LEGENDARY_SCROLL, 2);

		Open(0);
		Click("ItemInfoBtnUI.awakeningBtn");
		Assert.True(UImgr.Instance.legendAwakingUI.gameObject.activeSelf);
		// A roll above 3 fails and spends one scroll; a roll of 3 or below succeeds and raises
		// awakening to 2.
		NextRoll(r => r > 3);
		Click("ItemLegendAwakingUI.btn");
		Host.Run("wait 2.1");
		Assert.Equal(1, Bag()[0].awakening);
		Assert.Equal(BigInteger.One, InvenMgr.Instance.GetMakingItems((int)MakingItemType.LEGENDARY_SCROLL));

		NextRoll(r => r <= 3);
		Click("ItemLegendAwakingUI.btn");
		Host.Run("wait 2.1");
		Assert.Equal("전설 변환에 성공하였습니다!", Toast());
		Assert.Equal(BigInteger.Zero, InvenMgr.Instance.GetMakingItems((int)MakingItemType.LEGENDARY_SCROLL));
		ItemInfo item = Bag()[0];
		Assert.Equal(2, item.awakening);
		// max 108 + 10 levels of 12 = 228, and 15 % more.
		Assert.Equal(228 + 34, item.value);
		Assert.Equal(item.value, PlayerPrefs.GetFloat("INVEN_VALUE" + WEAPON + 0));
	}

	[Fact]
	public void SynthesisTakesThreeAndRefusesTwo()
	{
		Lobby();
		for (int i = 0; i < 3; i++) Give(0, ItemRating.RATING_3, 40 + i);

		Open(0);
		Click("ItemInfoBtnUI.synthesisbtn");
		// Two enrolling clicks are refused with a toast. After the third, the synthesis goes
		// through after 0.2 seconds, closing the panel and leaving one rating-4 item.
		Click("EnrollmentMgrUI.uis[0].btn");
		Click("EnrollmentMgrUI.uis[0].btn");
		Click("SynthesisToTalMgrUI.synthesisBtn");
		Assert.Equal("합성 재료가 부족합니다", Toast());
		Assert.Equal(3, Bag().Length);

		Click("EnrollmentMgrUI.uis[0].btn");
		Click("SynthesisToTalMgrUI.synthesisBtn");
		Host.Run("wait 0.2");
		Assert.False(UImgr.Instance.synthesisToTalMgrUI.gameObject.activeSelf);
		Assert.Equal(ItemRating.RATING_4, Assert.Single(Bag()).rating);
		Assert.Equal(1, PlayerPrefs.GetInt("LEADERBOARD_SYNTHESIS"));
	}

	[Fact]
	public void CollectionUncoversTheItemsOwned()
	{
		Lobby();
		Give(1, ItemRating.RATING_3, 50);

		Click("Canvas/CollectBtn");
		CollectMgrUI page = (CollectMgrUI)Host.Find("CollectMgrUI");
		Assert.Equal(ItemParts.WEAPON, page.parts);
		CollectUI[] cells = page.GetComponentsInChildren<CollectUI>();
		// 12 cells, two per rating: a cell's position is rating × 2 + item index, the formula both
		// expected positions use.
		Assert.Equal(12, cells.Length);
		// Uncovered: the item got and the weapon the game starts with.
		int owned = (int)ItemRating.RATING_3 * 2 + 1;
		ItemInfo first = InvenMgr.Instance.equips[WEAPON];
		Assert.Equal(new[] { owned, (int)first.rating * 2 + first.index }, Enumerable.Range(0, 12).Where(i => !cells[i].closeimage.enabled).ToArray());

		// A collection cell opens the detail panel with the script's min~max range and without the
		// item buttons.
		Click("CollectMgrUI.uis[" + owned + "].btn");
		ItemScript script = ScriptMgr.Instance.GetItem(ItemParts.WEAPON, ItemRating.RATING_3, 1);
		Assert.Equal(string.Format("공격력 {0}~{1}", script.min, script.max), UImgr.Instance.itemInfoUI.valueStr.text);
		Assert.False(UImgr.Instance.itemInfoUI.infoBtnUI.gameObject.activeSelf);
	}
}
