/*
 * Each test starts a new game, then builds only the objects it needs: a canvas holding UImgr,
 * panels from Scenes.Root, and buttons made by Button<T> or AdExchange, which stay inactive until
 * their fields are set. ItemTables and EmptyBags replace ScriptMgr's item tables and InvenMgr's
 * bags so that draws and rerolls work on known data, and Owned reads back what landed in a bag.
 * Taps go through Host.Run, and results are read from GameOption's currencies, PlayerPrefs keys
 * and panel text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The panels and widgets' own rules: multi draws and their rating range, the confirm dialog's
/// no and its queue, the ad exchange's cooldown and the add-option reroll.
/// </summary>
public class PanelsTests
{
	/// <summary>Two items of every part and rating, all ratings equally likely.</summary>
	static void ItemTables()
	{
		ScriptMgr s = ScriptMgr.Instance;
		// Each part gets one ItemRatingScript per rating, in enum order, each listing two items
		// with index 0 and 1 whose rolls lie between min 10 and max 20.
		s.itemMap.Clear();
		foreach (ItemParts p in Enum.GetValues(typeof(ItemParts)))
		{
			List<ItemRatingScript> ratings = new List<ItemRatingScript>();
			foreach (ItemRating r in Enum.GetValues(typeof(ItemRating)))
			{
				ItemRatingScript rs = new ItemRatingScript();
				for (int i = 0; i < 2; i++)
					rs.list.Add(new ItemScript { index = i, image = "item", name = p + " " + r + " " + i, nameEng = "eng", nameJap = "jap", type = AbilityType.ATT, min = 10, max = 20, value = 2 });
				ratings.Add(rs);
			}
			s.itemMap.Add(p, ratings);
		}
		// Anything this call puts in ItemRatingPercentScript is dropped by the Clear that follows.
		s.GetItemRatingPercentScript();
		s.ItemRatingPercentScript.Clear();
		foreach (ItemRating r in Enum.GetValues(typeof(ItemRating)))
			s.ItemRatingPercentScript.Add(new ItemRatingPercentScript { rating = r, value = 100f / 6 });
	}

	/// <summary>Empty bags, 110 slots a part, as InvenMgr.Init builds them on a fresh install.</summary>
	static void EmptyBags()
	{
		int parts = Enum.GetValues(typeof(ItemParts)).Length;
		InvenMgr.Instance.invens = new ItemInfo[parts][];
		for (int j = 0; j < parts; j++)
		{
			// invens is indexed by (int)ItemParts, and each slot gets its own id and part; Owned
			// skips slots whose index is -1, so the draw test's count of ten relies on new slots
			// having that index.
			InvenMgr.Instance.invens[j] = new ItemInfo[110];
			for (int k = 0; k < 110; k++)
				InvenMgr.Instance.invens[j][k] = new ItemInfo { id = k, parts = (ItemParts)j };
		}
	}

	static List<ItemInfo> Owned(ItemParts parts)
	{
		return InvenMgr.Instance.invens[(int)parts].Where(i => i.index != -1).ToList();
	}

	static GameObject Canvas()
	{
		return Scenes.Root("Canvas", "UImgr");
	}

	static GameObject Button<T>(string name) where T : Component
	{
		// The object starts inactive, so its components' Awake and OnEnable run only when the
		// caller activates it, after setting their fields.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<Button>();
		go.AddComponent<T>();
		return go;
	}

	[Fact]
	public void MultiDrawStoresEveryItemAndFullBagRefuses()
	{
		Play.NewGame();
		ItemTables();
		EmptyBags();
		Canvas();
		Scenes.Root("Shop", "GetChaMgrUI");
		GameObject go = Button<GetChaBtnUI>("HelmetDraw");
		GetChaBtnUI draw = go.GetComponent<GetChaBtnUI>();
		draw.parts = ItemParts.HELMET;
		draw.count = 10;
		draw.dia = 30;
		go.SetActive(true);
		GameOption.Instance.AddDia(30);

		Host.Run("click GetChaBtnUI.btn");
		// btn opens the payment panel and diabtn pays: 30 diamonds for ten helmets, leaving zero.
		Host.Run("click GetChaBtnGoldUI.diabtn");

		Assert.Equal(BigInteger.Zero, GameOption.Instance.dia);
		Assert.Equal(10, Owned(ItemParts.HELMET).Count);
		Assert.True(UImgr.Instance.getchaMultiUI.gameObject.activeSelf);
		Assert.Equal(10, UImgr.Instance.getchaMultiUI.GetComponentsInChildren<GetChaItemUI>().Length);

		// A bag with fewer free slots than the draw gives never opens the payment panel.
		for (int k = 0; k < 105; k++) InvenMgr.Instance.invens[(int)ItemParts.HELMET][k].index = 0;
		// Marking slots 0 to 104 taken leaves at most 5 of 110 free, fewer than the 10 a draw
		// gives, so btn refuses and the 30 diamonds stay.
		GameOption.Instance.AddDia(30);
		Host.Run("click GetChaBtnUI.btn");
		Assert.Equal(new BigInteger(30), GameOption.Instance.dia);
	}

	[Fact]
	public void DrawKeepsTheRatingWithinTheRange()
	{
		Play.NewGame();
		ItemTables();
		EmptyBags();
		Canvas();
		List<GetChaInfo> list = new List<GetChaInfo>();
		for (int i = 0; i < 60; i++)
			list.Add(new GetChaInfo { parts = ItemParts.RING, minRating = ItemRating.RATING_3, maxRating = ItemRating.RATING_4 });

		UImgr.Instance.ShowGetChaMulti(ref list);

		List<ItemInfo> owned = Owned(ItemParts.RING);
		Assert.Equal(60, owned.Count);
		// InRange takes RATING_4 as low and RATING_3 as high, so RATING_4 is the smaller enum
		// value; all 60 rings stay within the range and at least one reaches RATING_4.
		Assert.All(owned, i => Assert.InRange(i.rating, ItemRating.RATING_4, ItemRating.RATING_3));
		Assert.Contains(owned, i => i.rating == ItemRating.RATING_4);
		// Rings roll within min..max.
		Assert.All(owned, i => Assert.InRange(i.value, 10f, 20f));
	}

	[Fact]
	public void DailyExchangeAsksFirstAndPaysOnlyOnYes()
	{
		Play.NewGame();
		Canvas();
		GameObject go = Scenes.Root("Exchange", "ShopDailyGoldExUI");
		ShopDailyGoldExUI ui = go.GetComponent<ShopDailyGoldExUI>();
		// Three exchanges left are stored under the key Init is given, so the count starts at 3.
		PlayerPrefs.SetInt("DAILY_EX_TEST", 3);
		ui.Init(new ShopDailyGoldExScript { gold = 100, goldtype = RewardType.GOLD, exgold = 10, exgoldtype = RewardType.DIA, str = "DAILY_EX_TEST", count = 3 });
		GameOption.Instance.AddGold(150);

		Host.Run("click ShopDailyGoldExUI.btn");
		Assert.Equal("정말 바꾸시겠습니까?", DialogManager.Instance.messageStr.text);
		Host.Run("click DialogManager.nobtn");
		Assert.False(DialogManager.Instance.gameObject.activeSelf);
		Assert.Equal(new BigInteger(150), GameOption.Instance.gold);

		Host.Run("click ShopDailyGoldExUI.btn");
		Host.Run("click DialogManager.yesbtn");
		// Yes trades 100 gold for 10 diamonds: 150 becomes 50, and the count drops to 2, shown as
		// 2/3.
		Assert.Equal(new BigInteger(50), GameOption.Instance.gold);
		Assert.Equal(new BigInteger(10), GameOption.Instance.dia);
		Assert.Equal(2, PlayerPrefs.GetInt("DAILY_EX_TEST"));
		Assert.Equal("2/3", ui.countStr.text);

		// Short of gold: the answer changes nothing.
		Host.Run("click ShopDailyGoldExUI.btn");
		// Now 50 gold is below the price of 100, so yes changes neither gold nor count.
		Host.Run("click DialogManager.yesbtn");
		Assert.Equal(new BigInteger(50), GameOption.Instance.gold);
		Assert.Equal(2, PlayerPrefs.GetInt("DAILY_EX_TEST"));
	}

	[Fact]
	public void QueuedQuestionsAreAnsweredInTurn()
	{
		Play.NewGame();
		List<string> answers = new List<string>();
		// The first pushed dialog shows at once and the second waits its turn; each callback gets
		// the answer as a bool, which formats as True or False.
		DialogManager.Instance.Push(new DialogDataConfirm("a", "first", yn => answers.Add("first " + yn)));
		DialogManager.Instance.Push(new DialogDataConfirm("b", "second", yn => answers.Add("second " + yn)));

		Assert.Equal("first", DialogManager.Instance.messageStr.text);
		Host.Run("click DialogManager.yesbtn");
		Assert.Equal("second", DialogManager.Instance.messageStr.text);
		Assert.True(DialogManager.Instance.gameObject.activeSelf);
		Host.Run("click DialogManager.nobtn");

		Assert.Equal(new[] { "first True", "second False" }, answers);
		Assert.False(DialogManager.Instance.gameObject.activeSelf);
	}

	static AdFreeGoldExTimerUI AdExchange()
	{
		GameObject go = new GameObject("AdExchange");
		go.SetActive(false);
		go.AddComponent<Button>();
		go.AddComponent<LockTimerUI>().connectBtn = false;
		AdFreeGoldExTimerUI ui = go.AddComponent<AdFreeGoldExTimerUI>();
		ui.gold = 100;
		ui.goldtype = RewardType.GOLD;
		ui.exgold = 5;
		ui.exgoldtype = RewardType.DIA;
		ui.str = "AD_EX_TEST";
		// time is in minutes: the cooldown test expects the stored end 9 to 10.1 minutes ahead.
		ui.time = 10;
		ui.isAwakeInit = true;
		go.SetActive(true);
		return ui;
	}

	[Fact]
	public void AdExchangePaysAfterTheAdAndLocksTheButton()
	{
		Play.NewGame();
		Canvas();
		AdExchange();
		GameOption.Instance.AddGold(250);

		Host.Run("click AdFreeGoldExTimerUI.btn");
		// The exchange is checked only after two seconds of game time have run.
		Host.Run("wait 2");

		Assert.Equal(new BigInteger(150), GameOption.Instance.gold);
		Assert.Equal(new BigInteger(5), GameOption.Instance.dia);
		// The cooldown end is stored under AD_EX_TEST as a date string; by then 250 - 100 = 150
		// gold remain and 5 diamonds are paid.
		DateTime end = DateTime.Parse(PlayerPrefs.GetString("AD_EX_TEST"));
		Assert.InRange((end - DateTime.Now).TotalMinutes, 9, 10.1);
		Assert.Contains("can't be pressed", Host.Run("click AdFreeGoldExTimerUI.btn"));
		Assert.Equal(new BigInteger(150), GameOption.Instance.gold);
	}

	[Fact]
	public void AdExchangeShortOfGoldStartsNoCooldown()
	{
		Play.NewGame();
		Canvas();
		AdExchange();
		GameOption.Instance.AddGold(50);

		Host.Run("click AdFreeGoldExTimerUI.btn");
		Host.Run("wait 2");

		// With 50 gold, below the price of 100, no cooldown end is stored and no diamonds are
		// paid.
		Assert.Equal("", PlayerPrefs.GetString("AD_EX_TEST"));
		Assert.Equal(BigInteger.Zero, GameOption.Instance.dia);
	}

	[Fact]
	public void AddOptionRerollsOneOptionForDiamonds()
	{
		Play.NewGame();
		ItemTables();
		EmptyBags();
		Canvas();
		ScriptMgr s = ScriptMgr.Instance;
		s.ItemAddAbilityScript.Clear();
		s.ItemAddAbilityScript.Add(new AbilityScript { index = 0, type = AbilityType.HP, value = 100 });
		s.ItemAddAbilityScript.Add(new AbilityScript { index = 1, type = AbilityType.CRI, value = 5 });
		// Any exception from LoadItemUpgrade is ignored; only the RATING_5 entry set next is
		// relied on, and its reset of 50 is the reroll's price.
		try { s.LoadItemUpgrade(); }
		catch (Exception) { }
		s.itemUpgradeMap[ItemRating.RATING_5] = new List<ItemUpgradeScript> { new ItemUpgradeScript { reset = 50 } };
		InvenMgr.Instance.GetItem(1, ItemParts.WEAPON, ItemRating.RATING_5, 15, 10);
		ItemInfo info = Owned(ItemParts.WEAPON)[0];
		GameOption.Instance.AddDia(60);

		UImgr.Instance.ShowItemAddOption(info, false);
		Assert.Equal("50", UImgr.Instance.addOptionUI.goldStr.text);
		// btn2 rerolls the second option: 60 - 50 leaves 10 diamonds, add1 stays -1, and add2
		// becomes index 0 or 1 of the two abilities.
		Host.Run("click ItemAddOptionUI.btn2");

		Assert.Equal(new BigInteger(10), GameOption.Instance.dia);
		Assert.Equal(-1, info.add1);
		Assert.InRange(info.add2, 0, 1);
		// The key joins INVEN_ADD2, the part number and the item id with no separator; for
		// example, part 2 and id 3 give INVEN_ADD223.
		Assert.Equal(info.add2, PlayerPrefs.GetInt("INVEN_ADD2" + (int)ItemParts.WEAPON + info.id));
		AbilityScript a = s.ItemAddAbilityScript[info.add2];
		Assert.Equal(string.Format("{0} {1}{2}", Util.GetAbilityName(a.type), a.value, Util.GetAbilitySuffix(a.type)), UImgr.Instance.addOptionUI.option2Str.text);

		// Short of diamonds: nothing changes.
		int before = info.add2;
		// 10 diamonds is below 50, so btn1 leaves both options and the balance as they were.
		Host.Run("click ItemAddOptionUI.btn1");
		Assert.Equal(new BigInteger(10), GameOption.Instance.dia);
		Assert.Equal(-1, info.add1);
		Assert.Equal(before, info.add2);
	}
}
