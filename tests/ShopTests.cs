/*
 * Checks the main menu shop. UpdateWeaponDetails selects an item and sets its name, image, stars,
 * coin and cash price tags, and its Buy or Equip button. BuyWithCoins, EquipWeapon and the cash
 * route through the Android billing singleton then change PlayerPrefs keys such as the item name
 * plus Stats, Coins, Bullets and ScopeLevel, where a Stats value of 1 means owned. Cash prices are
 * set on the billing object before Load, so the menu's store setup reads them while the scene
 * starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Tests use this singleton's SetPrice, MarkPurchased and inventory to stand for the store.
	/// </summary>
	static AndroidInAppPurchaseManager Billing { get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; } }

	/// <summary>
	/// Checks each object's own flag, whatever the state of its parents.
	/// </summary>
	static bool On(string name)
	{
		return Find(name).activeSelf;
	}

	void Select(string item)
	{
		Do("call MainMenu UpdateWeaponDetails " + item);
	}

	[Fact]
	public void ItemDetailsFollowTheItemType()
	{
		// Product ids are lower case while menu items are named in capitals, so as50 supplies the
		// price for AS50.
		Billing.SetPrice("as50", "$1.99");
		Billing.SetPrice("l11a3", "$2.99");
		Billing.SetPrice("bundle_1", "$0.99");
		Load("MainMenu", 1);
		Select("M40");
		Assert.Equal("M40", Label("ItemName"));
		Assert.Equal("M40Image", Get<UI2DSprite>("ItemImage").sprite2D.name);
		// Three stars per stat in FireRate, Accuracy, ReloadSpeed order: M40 shows 2, 1 and 2.
		Assert.Equal(new[] { true, true, false, true, false, false, true, true, false },
			new[] { "FireRate", "Accuracy", "ReloadSpeed" }.SelectMany(s => new[] { 1, 2, 3 }.Select(n => On(s + "Star" + n))));
		Assert.Equal("1500", Label("CoinsPrice"));
		Assert.True(On("CoinsPriceTag") && On("BuyButton"));
		Assert.False(On("CashPriceTag") || On("EquipButton"));
		// Once M40 is owned, Equip replaces Buy and its coin tag.
		PlayerPrefs.SetInt("M40Stats", 1);
		Select("M40");
		Assert.True(On("EquipButton"));
		Assert.False(On("BuyButton") || On("CoinsPriceTag"));
		Select("AS50");
		Assert.Equal("8000", Label("CoinsPrice"));
		Assert.Equal("$1.99", Label("CashPrice"));
		Assert.True(On("CashPriceTag") && On("CoinsPriceTag") && On("BuyButton"));
		// L11A3 is priced only in cash.
		Select("L11A3");
		Assert.Equal("$2.99", Label("CashPrice"));
		Assert.True(On("CashPriceTag"));
		Assert.False(On("CoinsPriceTag"));
		Select("Bullets");
		Assert.Equal("500", Label("CoinsPrice"));
		Assert.False(On("WeaponStars") || On("CashPriceTag") || On("EquipButton"));
		Assert.True(On("BuyButton"));
		Select("Bundle1");
		Assert.Equal("2500", Label("CoinsPrice"));
		Assert.Equal("$0.99", Label("CashPrice"));
		Assert.True(On("CashPriceTag") && On("CoinsPriceTag"));
		// At ScopeLevel 1 the next level, 2, costs 2000; at level 2 the name marks level 3 as the
		// maximum and buying is hidden.
		PlayerPrefs.SetInt("ScopeLevel", 1);
		Select("Scope");
		Assert.Equal("Scope Lv 2", Label("ItemName"));
		Assert.Equal("2000", Label("CoinsPrice"));
		Assert.True(On("BuyButton") && On("CoinsPriceTag"));
		PlayerPrefs.SetInt("ScopeLevel", 2);
		Select("Scope");
		Assert.Equal("Scope Lv 3 (Max Level)", Label("ItemName"));
		Assert.False(On("BuyButton") || On("CoinsPriceTag"));
	}

	[Fact]
	public void BuyWithCoinsPaysForWeaponsConsumablesAndUpgrades()
	{
		Load("MainMenu", 1);
		// M40 at 1500 from 5000 leaves 3500; Bullets at 500 add 60 to 120, making 180 and leaving
		// 3000; Scope at level 0 costs 1000, leaving 2000.
		Do("call MainMenu UpdateWeaponDetails M40", "call MainMenu BuyWithCoins");
		Assert.Equal(1, PlayerPrefs.GetInt("M40Stats"));
		Assert.Equal("3500", Label("Coins"));
		Assert.Equal(3500, PlayerPrefs.GetInt("Coins"));
		Assert.True(On("EquipButton"));
		Assert.True(On("BuySuccess"));
		Assert.Equal("You Successfully Buy M40", Label("BuySuccessText"));
		Do("call MainMenu UpdateWeaponDetails Bullets", "call MainMenu BuyWithCoins");
		Assert.Equal(180, PlayerPrefs.GetInt("Bullets"));
		Assert.Equal("180", Label("Bullets"));
		Assert.Equal("3000", Label("Coins"));
		Do("call MainMenu UpdateWeaponDetails Scope", "call MainMenu BuyWithCoins");
		Assert.Equal(1, PlayerPrefs.GetInt("ScopeLevel"));
		Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
		// M200 costs more than the 2000 left, so NotEnoughMoney shows and neither coins nor
		// ownership change.
		Do("call MainMenu UpdateWeaponDetails M200", "call MainMenu BuyWithCoins");
		Assert.True(On("NotEnoughMoney"));
		Assert.False(PlayerPrefs.HasKey("M200Stats"));
		Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("2000", Label("Coins"));
	}

	[Fact]
	public void EquipWeaponEquipsTheSelectedItem()
	{
		Load("MainMenu", 1);
		Do("call MainMenu UpdateWeaponDetails R93", "call MainMenu EquipWeapon");
		Assert.Equal("R93", PlayerPrefs.GetString("SelectedWeapon"));
		Assert.Equal("R93Bullet", PlayerPrefs.GetString("SelectedWeaponAmmo"));
		Assert.Equal("R93Image", Get<UI2DSprite>("SelectedWeaponImage").sprite2D.name);
		Assert.True(On("Equiped"));
		Assert.Equal("You Equiped R93", Label("EquipedText"));
	}

	[Fact]
	public void BuyingWithCashGoesThroughTheBilling()
	{
		Load("MainMenu", 1);
		// For M40, which has no cash price, OpenBuy buys with coins at once and keeps the dialog
		// closed; AS50 opens the dialog.
		Do("call MainMenu UpdateWeaponDetails M40", "call MainMenu OpenBuy BuyDialog BuyDialog");
		Assert.False(On("BuyDialog"));
		Assert.Equal(1, PlayerPrefs.GetInt("M40Stats"));
		Assert.Equal("3500", Label("Coins"));
		Do("call MainMenu UpdateWeaponDetails AS50", "call MainMenu OpenBuy BuyDialog BuyDialog");
		Assert.True(On("BuyDialog"));
		Assert.Equal("In", Get<Animator>("BuyDialog").PlayingState);
		// The cash purchase fails here and grants nothing.
		Do("call MainMenu BuyWithCash");
		Assert.Contains("[popup] Product Purchase Failed", Screen.ToString());
		Assert.False(PlayerPrefs.HasKey("AS50Stats"));
		// Marking as50 purchased makes the menu grant AS50Stats and consume the purchase, so the
		// inventory no longer reports it.
		AndroidInAppPurchaseManager.MarkPurchased("as50");
		Assert.False(Billing.inventory.IsProductPurchased("as50"));
		Assert.Equal(1, PlayerPrefs.GetInt("AS50Stats"));
		// HideBuy plays Out, and the dialog is inactive one frame later.
		Do("call MainMenu HideBuy BuyDialog BuyDialog");
		Assert.Equal("Out", Get<Animator>("BuyDialog").PlayingState);
		Do("frames 1");
		Assert.False(On("BuyDialog"));
	}

	[Fact]
	public void StoreSetupConsumesPurchasesAndSavesAndAppliesPrices()
	{
		// svd is marked purchased before load, so store setup consumes it into SVDStats and saves
		// each price under a Prefs key.
		Billing.SetPrice("as50", "$1.99");
		Billing.SetPrice("bundle_2", "$3.99");
		Billing.SetPrice("svd", "$2.49");
		AndroidInAppPurchaseManager.MarkPurchased("svd");
		Load("MainMenu", 1);
		Assert.Equal(9, Billing.inventory.products.Count);
		Assert.False(Billing.inventory.IsProductPurchased("svd"));
		Assert.Equal(1, PlayerPrefs.GetInt("SVDStats"));
		Assert.Equal("$1.99", PlayerPrefs.GetString("AS50_Prefs"));
		Assert.Equal("$3.99", PlayerPrefs.GetString("Items_Bundles2_Prefs"));
		Assert.Equal("$2.49", PlayerPrefs.GetString("SVD_Prefs"));
		// LoadItemCashPrices shows the changed billing prices, while GetPriceBilling brings back
		// the prices saved at load.
		Billing.SetPrice("as50", "$2.99");
		Billing.SetPrice("bundle_2", "$4.99");
		Do("call MainMenu LoadItemCashPrices", "call MainMenu UpdateWeaponDetails AS50");
		Assert.Equal("$2.99", Label("CashPrice"));
		Do("call MainMenu UpdateWeaponDetails Bundle2");
		Assert.Equal("$4.99", Label("CashPrice"));
		Do("call MainMenu GetPriceBilling", "call MainMenu UpdateWeaponDetails AS50");
		Assert.Equal("$1.99", Label("CashPrice"));
		Do("call MainMenu UpdateWeaponDetails Bundle2");
		Assert.Equal("$3.99", Label("CashPrice"));
	}

	[Fact]
	public void UnlocksAndCoinGrants()
	{
		Load("MainMenu", 1);
		// AddWeapon sets the Stats key and shows the weapon with Equip.
		Do("call MainMenu AddWeapon M110 M110Stats");
		Assert.Equal(1, PlayerPrefs.GetInt("M110Stats"));
		Assert.Equal("M110", Label("ItemName"));
		Assert.True(On("EquipButton"));
		Assert.False(PlayerPrefs.HasKey("M200Stats"));
		Do("call MainMenu UnlockAllWeapon");
		foreach (string w in new[] { "M24e", "M40", "R93", "AS50", "L11A3", "M110", "M200", "MSR", "SV98", "SVD" })
			Assert.Equal(1, PlayerPrefs.GetInt(w + "Stats"));
		// AddCoins sets 99999999, and MyGameData.AddCoins adds on top of it to reach 100000000.
		Do("call MainMenu AddCoins");
		Assert.Equal(99999999, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("99999999", Label("Coins"));
		MyGameData.AddCoins(1);
		Assert.Equal(100000000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void BillingButtonsEachReachTheBillingOnce()
	{
		Load("MainMenu", 1);
		string[] buttons = { "AS50_Weapon", "Bundle_Items", "Items_Bundles2", "L11A3_Weapon", "M110_Weapon",
			"M200_Weapon", "MSR_Weapon", "SV98_Weapon", "SVD_Weapon" };
		for (int i = 0; i < buttons.Length; i++)
		{
			// Each Buy_ method must reach billing exactly once, so the failed-purchase popup count
			// rises by one per button.
			Do("call Billing Buy_" + buttons[i]);
			Assert.Equal(i + 1, Count("[popup] Product Purchase Failed"));
		}
	}
}
