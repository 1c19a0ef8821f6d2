using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The shop in the lobby (issue 10): draws, the dragon-point shop, exchanges, purchases (unpaid
/// unless the test pays), ad buffs, free rewards after an ad and the PvP recharge.
/// </summary>
public class ShopTests
{
	static GameOption GO { get { return GameOption.Instance; } }

	/// <summary>The store keeps its controller in statics, which outlive the game a test closed: the
	/// lobby's shop sets it up again for this game's purchaser.</summary>
	static void NewStore()
	{
		typeof(InAppPurchaser).GetField("storeController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>A new player in the lobby, with the first day's attendance reward spent: the shop's
	/// prices are checked from nothing.</summary>
	static void Lobby()
	{
		Play.Lobby();
		GO.AddGold(-GO.gold);
		GO.AddDia(-GO.dia);
		GO.AddTiket(-GO.tiket);
		GO.AddReinforcement(-GO.reinforcement);
		GO.AddDragonPoint(-GO.dragonPoint);
	}

	static int Owned(ItemParts parts)
	{
		return InvenMgr.Instance.invens[(int)parts].Count(i => i.index != -1);
	}

	static int OwnedAll()
	{
		return Enum.GetValues(typeof(ItemParts)).Cast<ItemParts>().Sum(p => Owned(p));
	}

	[Fact]
	public void EquipmentDrawForGoldThenDiamondsThenRefusedWhenShort()
	{
		Lobby();
		GO.AddGold(5000);
		GO.AddDia(50);
		Host.Run("click Canvas/GetChaBtn");

		Host.Run("click GetChaBtnUI.btn");
		Host.Run("click GetChaBtnGoldUI.goldbtn");
		Assert.Equal(BigInteger.Zero, GO.gold);
		Assert.Equal(1, Owned(ItemParts.WEAPON));
		Assert.True(UImgr.Instance.getchaUI.gameObject.activeSelf);
		Host.Run("click GetChaUI.btn");

		Host.Run("click GetChaBtnUI.btn");
		Host.Run("click GetChaBtnGoldUI.diabtn");
		Assert.Equal(BigInteger.Zero, GO.dia);
		Assert.Equal(2, Owned(ItemParts.WEAPON));

		// Too little of both: nothing is drawn and the price panel stays open.
		Host.Run("click GetChaBtnUI.btn");
		Host.Run("click GetChaBtnGoldUI.goldbtn");
		Host.Run("click GetChaBtnGoldUI.diabtn");
		Assert.Equal(2, Owned(ItemParts.WEAPON));
		Assert.True(GetChaMgrUI.Instance.goldUI.gameObject.activeSelf);
	}

	[Fact]
	public void RelicDrawAsksThenTakesDiamonds()
	{
		Lobby();
		GO.AddDia(300);
		int before = InvenMgr.Instance.relicsInven.Count(i => i.index != -1);
		Host.Run("click Canvas/GetChaBtn");

		Host.Run("click GetChaRelicsBtnUI.btn");
		Assert.Equal("뽑기 하시겠습니까?", DialogManager.Instance.messageStr.text);
		Host.Run("click DialogManager.yesbtn");

		Assert.Equal(BigInteger.Zero, GO.dia);
		Assert.Equal(before + 1, InvenMgr.Instance.relicsInven.Count(i => i.index != -1));
		Assert.True(UImgr.Instance.getItemUI.gameObject.activeSelf);
	}

	[Fact]
	public void DragonShopSellsItemsAndScrollsForPoints()
	{
		Lobby();
		GO.AddDragonPoint(400);
		BigInteger scrolls = InvenMgr.Instance.GetMakingItems().Aggregate(BigInteger.Zero, (a, b) => a + b);
		Host.Run("click Canvas/ShopDragonBtn");
		// A pack of three scrolls: all three come, as the popup says.
		Resources.FindObjectsOfTypeAll<ShopDragonScrollUI>().First().reward = 3;

		Host.Run("click ShopDragonItemUI.btn");
		Assert.Equal(5, OwnedAll());
		Host.Run("click ShopDragonScrollUI.btn");
		Assert.Equal(scrolls + 3, InvenMgr.Instance.GetMakingItems().Aggregate(BigInteger.Zero, (a, b) => a + b));
		Assert.Equal("+3", ((UnityEngine.UI.Text)Host.Find("GetItemUI.countStr")).text);
		Assert.Equal(BigInteger.Zero, GO.dragonPoint);

		// No points left: refused.
		Host.Run("click ShopDragonGoldUI.btn");
		Assert.Equal(BigInteger.Zero, GO.gold);
	}

	[Fact]
	public void DragonItemsNeverOverfillAPart()
	{
		Lobby();
		GO.AddDragonPoint(300);
		// Only one free slot in each part: five items must land one in each.
		foreach (ItemInfo[] part in InvenMgr.Instance.invens)
			for (int k = 1; k < part.Length; k++) part[k].index = 0;
		Host.Run("click Canvas/ShopDragonBtn");

		Host.Run("click ShopDragonItemUI.btn");

		Assert.All(InvenMgr.Instance.invens, part => Assert.All(part, i => Assert.NotEqual(-1, i.index)));
	}

	[Fact]
	public void DailyExchangeUntilTheCountRunsOut()
	{
		Lobby();
		GO.DailyReset();
		GO.AddGold(100000);
		Host.Run("click Canvas/ShopBtn");

		for (int i = 0; i < 3; i++)
		{
			Host.Run("click ShopDailyGoldExUI#2.btn");
			Host.Run("click DialogManager.yesbtn");
		}
		Assert.Equal(new BigInteger(3), GO.tiket);
		Assert.Equal(new BigInteger(10000), GO.gold);
		Assert.Equal("0/3", ((UnityEngine.UI.Text)Host.Find("ShopDailyGoldExUI#2.countStr")).text);

		// None left today: no question, nothing changes.
		Host.Run("click ShopDailyGoldExUI#2.btn");
		Assert.False(DialogManager.Instance.gameObject.activeSelf);
		Assert.Equal(new BigInteger(3), GO.tiket);
	}

	[Fact]
	public void CooldownExchangeOnceThenLocked()
	{
		Lobby();
		GO.AddDia(20);
		Host.Run("click Canvas/ShopBtn");

		Host.Run("click ShopGoldExUI.btn");
		Assert.Equal(new BigInteger(10000), GO.gold);
		Assert.Equal(new BigInteger(10), GO.dia);
		Assert.Contains("can't be pressed", Host.Run("click ShopGoldExUI.btn"));
		Assert.Equal(new BigInteger(10), GO.dia);
	}

	[Fact]
	public void CooldownExchangeShortOfStonesGivesNothing()
	{
		Lobby();
		Host.Run("click Canvas/ShopBtn");

		// The second exchange costs reinforcement stones, which the player has none of.
		Host.Run("click ShopGoldExUI#1.btn");

		Assert.Equal(BigInteger.Zero, GO.gold);
		Assert.Equal("", PlayerPrefs.GetString("SHOP_GOLD_EX1"));
	}

	[Fact]
	public void BuyingDiamondsGrantsNothingUnpaid()
	{
		NewStore();
		Lobby();
		Host.Run("click Canvas/ShopBtn");

		Host.Run("click ShopGoldUI.btn");
		Host.Run("wait 1");
		Assert.Equal(BigInteger.Zero, GO.dia);

		// Paid (the test's own purchase): the diamonds come and the server hears of it.
		Assert.True(UnityPurchasing.PayForTest("dia_100"));
		Host.Run("wait 1");
		Assert.Equal(new BigInteger(100), GO.dia);
		Assert.Contains("dia_100", File.ReadAllText(GameServer.FilePath));
	}

	[Fact]
	public void PackagesGrantNothingUnpaid()
	{
		NewStore();
		Lobby();
		Host.Run("click Canvas/ShopBtn");

		Host.Run("click PackageAdUI.btn");
		Host.Run("click DialogManager.yesbtn");
		Host.Run("click PackageGoldUI.btn");
		Assert.Equal("", PlayerPrefs.GetString("AD_SKIP"));
		Assert.Equal("", PlayerPrefs.GetString("packagegold"));
		Assert.Equal(BigInteger.Zero, GO.gold);

		// Paid: the week's gold comes and the package locks for a week.
		UnityPurchasing.PayForTest("packagegold");
		Assert.Equal(new BigInteger(500000), GO.gold);
		Assert.Contains("can't be pressed", Host.Run("click PackageGoldUI.btn"));
	}

	[Fact]
	public void AdBuffDoublesTheStageMaterial()
	{
		Lobby();
		StageRewardUI reward = Scenes.Root("Reward", "StageRewardUI").GetComponent<StageRewardUI>();
		StageRewardPercentScript row = new StageRewardPercentScript { reward = RewardType.MATERIAL, min = 5, max = 5 };
		reward.Set(row, 0, 1, false);
		Assert.Equal("x5", reward.countStr.text);
		Host.Run("click Canvas/ShopBtn");

		Host.Run("click AdBuffBtnUI#2.btn");

		reward.Set(row, 0, 1, false);
		Assert.Equal("x10", reward.countStr.text);
		Assert.NotEqual("", PlayerPrefs.GetString("AdBuffTypeMATERIAL"));
	}

	[Fact]
	public void FreeCurrencyAfterAnAdThenRefusedDuringTheCooldown()
	{
		Lobby();
		Host.Run("click Canvas/ShopBtn");

		Host.Run("click AdFreeGoldTimerUI.btn");
		Assert.Equal(new BigInteger(10000), GO.gold);
		Assert.Equal("+ 15000", ((UnityEngine.UI.Text)Host.Find("AdFreeGoldTimerUI.goldStr")).text);
		Host.Run("click AdFreeGoldTimerUI.btn");
		Assert.Equal(new BigInteger(10000), GO.gold);

		// On the server's cooldown.
		Host.Run("click AdFreeGoldServerTimerUI.btn");
		Host.Run("wait 1");
		Assert.Equal(new BigInteger(30), GO.dia);
		Assert.Contains("can't be pressed", Host.Run("click AdFreeGoldServerTimerUI.btn"));
		Assert.Equal(new BigInteger(30), GO.dia);
	}

	[Fact]
	public void FreeItemAfterAnAdThenRefusedDuringTheCooldown()
	{
		Lobby();
		int before = OwnedAll();
		Host.Run("click Canvas/ShopBtn");

		// The ad manager loads an ad as it wakes; with that ad gone, nothing is given and no cooldown starts.
		Assert.NotNull(AdmobRewardScript.Instance);
		typeof(RewardBasedVideoAd).GetField("loaded", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(RewardBasedVideoAd.Instance, false);
		Host.Run("click AdFreeItemTimerUI.btn");
		Host.Run("wait 1");
		Assert.Equal(before, OwnedAll());

		Host.Run("click AdFreeItemTimerUI.btn");
		Host.Run("wait 1");
		Assert.Equal(before + 1, OwnedAll());
		Assert.True(UImgr.Instance.getchaUI.gameObject.activeSelf);

		Assert.Contains("can't be pressed", Host.Run("click AdFreeItemTimerUI.btn"));
		Assert.Equal(before + 1, OwnedAll());
	}

	[Fact]
	public void AdGoldPanelShownAgainAnswersOnlyTheNewCallback()
	{
		Play.NewGame();
		AdAddGoldUI ui = new GameObject("AdAddGold").AddComponent<AdAddGoldUI>();
		string answers = "";
		ui.Show(100, () => answers += "first ");
		ui.Show(200, () => answers += "second ");

		ui.okBtn.onClick.Invoke();
		ui.cancelBtn.onClick.Invoke();

		Assert.Equal("second second ", answers);
	}

	[Fact]
	public void PvPEntriesRechargedAfterAnAd()
	{
		Lobby();
		GO.AddBattleEnter(-GO.battleEnter);
		Host.Run("click Canvas/RankingBtn");

		Host.Run("click AdFreeRankCount.btn");
		Host.Run("wait 1");

		Assert.Equal(10, GO.battleEnter);
		Assert.False(Resources.FindObjectsOfTypeAll<RankingMgrUI>().First().chargeBtn.gameObject.activeSelf);
	}
}
