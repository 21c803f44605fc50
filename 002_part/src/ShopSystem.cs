/*
 * Runs an in-game shop screen. It fills the name, description, image, stat stars, prices and
 * Buy/Equip buttons for the chosen entry of shopItem, and spends the saved coin balance to unlock
 * weapons, add consumable counts or raise upgrade levels in PlayerPrefs. Cash purchases go through
 * the Android in-app billing manager: the static init registers SKUs and listeners, the
 * store-setup and product-retrieval callbacks run in a chain, and each successful purchase is
 * consumed so the consume callback can grant it. selectedItemName, set by UpdateWeaponDetails, is
 * the shared key that every buy, equip and hide action looks items up by. Store prices are cached
 * as PlayerPrefs strings and copied back onto items by array position.
 */
using UnityEngine;
using UnionAssets.FLE;

public class ShopSystem : MonoBehaviour {
	public UILabel billingProductPrice;
	
	public static ShopItem[] hapus;
	
	public UI2DSprite ItemBigImage;
	
	public GameObject EquipBtn;
	public GameObject BuyBtn;
	
	/// <summary>
	/// Weapons switch on every entry of this group, and all other item types switch every entry
	/// off, so it works as a show/hide switch for the whole stats area.
	/// </summary>
	public GameObject[] WeaponStars;
	/// <summary>
	/// For a weapon, the first FireRate entries are shown and the rest are hidden. The accuracy and
	/// reload groups work the same way with their own values.
	/// </summary>
	public GameObject[] FRateStars;
	public GameObject[] AccuracyStars;
	public GameObject[] ReloadSpeedStars;
	
	public UILabel ItemNameLbl;
	public UILabel ItemDescriptionLbl;
	public UILabel CoinsPriceLbl;
	public UILabel CashPriceLbl;
	
	/// <summary>
	/// ItemName is the lookup key for every per-item action. Lookups compare with == and act on
	/// every entry that matches, not just the first.
	/// </summary>
	public ShopItem[] shopItem;
	
	/// <summary>
	/// In-memory coin balance. setCoins is the only shown path that writes it to the "Coins" pref
	/// and refreshes the coin display.
	/// </summary>
	public int coins;
	
	private float maxFRate=3f;
	private float minFRate;
	private float maxAccuracy=2.4f;
	private float minAccuracy;
	private float maxReload=2.3f;
	private float minReload;
	
	/// <summary>
	/// SKU constants. Each one is registered in init, handled in both switch statements, checked in
	/// UpdateStoreData and priced in ShowPriceBillingProduct, so adding a product means touching
	/// all of these places.
	/// </summary>
	public const string AS50_Weapon = "as50";
	
	public const string Bundle_Items = "bundle_1";
	public const string Items_Bundles2 = "bundle_2";
	
	public const string L11A3_Weapon = "l11a3";
	public const string M110_Weapon = "m110";
	public const string M200_Weapon = "m200";
	public const string MSR_Weapon = "msr";
	public const string SV98_Weapon = "sv98";
	
	public const string SVD_Weapon = "svd";

	/// <summary>
	/// Set whenever UpdateWeaponDetails finds a match. OpenBuy, BuyWithCash, HideBuy, BuyWithCoins
	/// and EquipWeapon do nothing until it names an existing item.
	/// </summary>
	private string selectedItemName;
	
	/// <summary>
	/// Assigned in Awake from the same GameObject. Its GUIC member supplies every dialog, label and
	/// refresh call used by the buy and equip paths.
	/// </summary>
	private LevelManager LevelM;
	
	public GameObject refreshShopPanel;
	
	
	/// <summary>
	/// The static consume handling calls UpdateWeaponDetails and DontDestroyOnLoad through this
	/// field.
	/// </summary>
	private static ShopSystem instanceMethod = new ShopSystem();
	/// <summary>
	/// Becomes true only in OnRetrieveProductsFinised, after product details load successfully.
	/// </summary>
	private static bool _isInited = false;
	/// <summary>
	/// Static, so the registration in init runs once per process even if Awake runs on several
	/// instances or scenes.
	/// </summary>
	private static bool ListnersAdded				      = false;
	
	/// <summary>
	/// LevelM must be fetched before any purchase, because setCoins and every dialog go through it.
	/// init runs here, before Start, so store setup starts as early as possible.
	/// </summary>
	void Awake(){
		LevelM = gameObject.GetComponent<LevelManager>();
		init ();
		
	}
	
	void Start(){
	
		// Copies the store's current price string into every cash-capable item, then shows "M24e"
		// as the default selection. That also sets selectedItemName if such an item exists.
		for(int i=0;i<shopItem.Length;i++)
		{
			if(shopItem[i].isCash || shopItem[i].isCashOnly)
			{
				shopItem[i].itemCashPrice = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(shopItem[i].itemSKU).price;
					
			}

		}
		
		UpdateWeaponDetails("M24e");
	
	}
	
	void Update(){
		
	}

	/// <summary>
	/// Linear search by display name, rendering every matching item. If nothing matches, the
	/// labels, buttons and selectedItemName stay as they were.
	/// </summary>
	public void UpdateWeaponDetails(string ItemName){
		
		for(int i=0;i<shopItem.Length;i++){
			
			
			if(shopItem[i].ItemName==ItemName)
			{
				// A pref value of exactly 1 marks ownership; GetInt gives 0 for a missing key.
				// isAlreadyHave is only ever set to true here, never cleared.
				int Owned = PlayerPrefs.GetInt(shopItem[i].ItemPref);
				if(Owned==1)
				{
					shopItem[i].isAlreadyHave=true;
				}
				
				ItemNameLbl.text = shopItem[i].ItemName;
				selectedItemName = shopItem[i].ItemName;
				ItemDescriptionLbl.text = shopItem[i].ItemDescription;				
				ItemBigImage.sprite2D =shopItem[i].ItemImage;
			
				// Each item type takes its own branch, and each branch decides its own star, price
				// and button visibility.
				if(shopItem[i].itemTypes == ShopItem.ItemTypes.Weapon)
				{
				
					for(int j=0;j<WeaponStars.Length;j++)
					{
						WeaponStars[j].SetActive(true);
					}
					
					// Example: FireRate 3 with five stars activates indices 0, 1 and 2 and hides 3
					// and 4.
					for(int j=0;j<FRateStars.Length;j++){
						if(j<shopItem[i].weaponItemTypes.FireRate)
						{
							FRateStars[j].SetActive(true);
						}
						else{
							FRateStars[j].SetActive(false);
						}
						
					}
					
					for(int j=0;j<AccuracyStars.Length;j++){
						if(j<shopItem[i].weaponItemTypes.Accuracy)
						{
							AccuracyStars[j].SetActive(true);
						}
						else{
							AccuracyStars[j].SetActive(false);
						}
						
					}
					
					for(int j=0;j<ReloadSpeedStars.Length;j++){
						if(j<shopItem[i].weaponItemTypes.ReloadSpeed)
						{
							ReloadSpeedStars[j].SetActive(true);
						}
						else{
							ReloadSpeedStars[j].SetActive(false);
						}
						
					}
					
					// The label text is set before visibility is decided, so it holds the weapon
					// price even when its parent group is hidden below.
					CoinsPriceLbl.text = shopItem[i].weaponItemTypes.ItemPrices.ToString();

					// An owned weapon hides both price groups and offers only Equip.
					if(shopItem[i].isAlreadyHave){
						BuyBtn.SetActive(false);
						EquipBtn.SetActive(true);
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
					else{
						EquipBtn.SetActive(false);
						BuyBtn.SetActive(true);
						// Both price groups are shown first and then narrowed. The isCashOnly
						// check after this block runs last, so it hides the coin group that was
						// just shown.
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
						if(shopItem[i].isCash){
							CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
							CashPriceLbl.gameObject.SetActive(true);
							CashPriceLbl.text = shopItem[i].itemCashPrice;
						}
						else{
							CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
						}
					}
					
					if(shopItem[i].isCashOnly){
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
				}
				else if(shopItem[i].itemTypes == ShopItem.ItemTypes.ConsumableItem)
				{
					// Consumables can always be bought again, so Equip is hidden and Buy shown
					// whatever the pref holds.
					EquipBtn.SetActive(false);
					BuyBtn.SetActive(true);
					for(int j=0;j<WeaponStars.Length;j++)
					{
							WeaponStars[j].SetActive(false);						
					}
					
					CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
					CoinsPriceLbl.text = shopItem[i].consumableItemTypes.ItemPrices.ToString();
					if(shopItem[i].isCash){
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
						CashPriceLbl.gameObject.SetActive(true);
						CashPriceLbl.text = shopItem[i].itemCashPrice;
					}
					else{
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
					
					if(shopItem[i].isCashOnly){
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
				}
				else if(shopItem[i].itemTypes == ShopItem.ItemTypes.UpgradeableItem){
					
					EquipBtn.SetActive(false);
					BuyBtn.SetActive(true);
					
					// For upgradeable items the pref holds the number of levels bought, 0 when
					// unset. The label shows it plus one.
					int level = PlayerPrefs.GetInt(shopItem[i].ItemPref);
					
					for(int j=0;j<WeaponStars.Length;j++)
					{
							WeaponStars[j].SetActive(false);						
					}
					
					
					// Example: with ItemPricesPerLevel of length 3 and level 0, this shows "Lv 1"
					// and the coin price is ItemPricesPerLevel[0].
					ItemNameLbl.text = shopItem[i].ItemName + " Lv " + (level+1).ToString();
					
					CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
					// The guard keeps the index inside the array once every level is bought. In
					// that case the label keeps its previous text.
					if(level<shopItem[i].upgradableItemTypes.ItemPricesPerLevel.Length){
						CoinsPriceLbl.text = shopItem[i].upgradableItemTypes.ItemPricesPerLevel[level].ToString();
					}
					if(shopItem[i].isCash){
						CashPriceLbl.gameObject.SetActive(true);
						CashPriceLbl.text = shopItem[i].itemCashPrice;
					}
					else{
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
					
					if(shopItem[i].isCashOnly){
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
					
					// Example: length 3 and level 3 hides the coin group and Buy and shows "Lv 4
					// (Max Level)".
					if(level==shopItem[i].upgradableItemTypes.ItemPricesPerLevel.Length){
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
						BuyBtn.SetActive(false);
						ItemNameLbl.text = shopItem[i].ItemName + " Lv " + (level+1).ToString()+ " (Max Level)";
					}
				}
				else if(shopItem[i].itemTypes == ShopItem.ItemTypes.ItemBundle){
					// Bundles take their coin price from consumableItemTypes, the same as
					// consumables.
					EquipBtn.SetActive(false);
					BuyBtn.SetActive(true);
					for(int j=0;j<WeaponStars.Length;j++)
					{
							WeaponStars[j].SetActive(false);						
					}
					
					CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
					CoinsPriceLbl.text = shopItem[i].consumableItemTypes.ItemPrices.ToString();
					if(shopItem[i].isCash){
						Debug.Log("masukhsjdnasd");
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(true);
						CashPriceLbl.gameObject.SetActive(true);
						CashPriceLbl.text = shopItem[i].itemCashPrice;
					}
					else{
						CashPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
					
					if(shopItem[i].isCashOnly){
						CoinsPriceLbl.gameObject.transform.parent.gameObject.SetActive(false);
					}
				}
			}
			
		}
	}
	
	
	/// <summary>
	/// Unlike Start, this reads a store price for every item, not just cash-capable ones.
	/// </summary>
	public void LoadItemCashPrices()
	{
		for(int i=0;i<shopItem.Length;i++)
		{
			shopItem[i].itemCashPrice = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(shopItem[i].itemSKU).price;
		}
	}
	
	/// <summary>
	/// Cash-capable items open the supplied dialog with its "In" animation so the player can choose
	/// a payment. Coin-only items skip the dialog and buy at once.
	/// </summary>
	public void OpenBuy(Animator anim,GameObject Obj){
		for(int i=0;i<shopItem.Length;i++){
			if(shopItem[i].ItemName==selectedItemName){
				
				if(shopItem[i].isCash){
					Obj.SetActive(true);
					ActiveAnimation.Play(anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
				}
				else{
					BuyWithCoins();
				}
			}
		}
	}
	
	/// <summary>
	/// Only starts the billing flow. The result arrives later through OnProductPurchased and then
	/// OnProductConsumed, and this method grants nothing itself.
	/// </summary>
	public void BuyWithCash(){
		string iSKU = null;
		for(int i=0;i<shopItem.Length;i++){
			if(shopItem[i].ItemName==selectedItemName){
				
				iSKU = shopItem[i].itemSKU;
				purchase(iSKU);
				selectedItemName = shopItem[i].ItemName;
			}
		}
		
	}
	
	/// <summary>
	/// "Out" with DisableAfterForward deactivates the dialog once the animation ends. Coin-only
	/// items are bought here, as in OpenBuy.
	/// </summary>
	public void HideBuy(Animator anim,GameObject Obj){
		for(int i=0;i<shopItem.Length;i++){
			if(shopItem[i].ItemName==selectedItemName){
				if(shopItem[i].isCash){
					Obj.SetActive(true);
					ActiveAnimation.Play(anim, "Out", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterForward);
				}
				else{
					BuyWithCoins();
				}
			}
		}
	}
	
	/// <summary>
	/// Each branch checks the balance, deducts through setCoins (saving and refreshing the
	/// display), writes the item's pref, and then shows either the success dialog or the not-enough
	/// dialog.
	/// </summary>
	public void BuyWithCoins(){
		for(int i=0;i<shopItem.Length;i++){
			if(shopItem[i].ItemName==selectedItemName){
				if(shopItem[i].itemTypes == ShopItem.ItemTypes.Weapon){
					
					// Example: 500 coins and a price of 300 leave 200 coins saved, and the weapon
					// pref is set to 1.
					if(coins>=shopItem[i].weaponItemTypes.ItemPrices){
						coins-=shopItem[i].weaponItemTypes.ItemPrices;
						setCoins(coins);
						
						
						
						PlayerPrefs.SetInt(shopItem[i].ItemPref , 1);
						// Redrawing after the pref write turns Buy into Equip and hides the
						// prices.
						UpdateWeaponDetails(selectedItemName);
						
						// For items also sold for cash, the payment-choice dialog is turned off
						// after a coin purchase.
						if(shopItem[i].isCash){
							Animator anim = LevelM.GUIC.BuyWithDialog.GetComponent<Animator>();
							ActiveAnimation.Play(anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
							LevelM.GUIC.BuyWithDialog.SetActive(false);
						}
						
						Animator anim_ = LevelM.GUIC.BuySuccess.GetComponent<Animator>();
						LevelM.GUIC.BuySuccessDialogLbl.text = "You Successfully Buy " + shopItem[i].ItemName;
						LevelM.GUIC.BuySuccess.SetActive(true);
						ActiveAnimation.Play(anim_, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
						
					}
					else{
						Debug.Log("Coin Kurang");
						Animator anim = LevelM.GUIC.NotEnoughMoney.GetComponent<Animator>();
						ActiveAnimation.Play(anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
						LevelM.GUIC.BuyWithDialog.SetActive(false);
					}
					
				}
				else if(shopItem[i].itemTypes == ShopItem.ItemTypes.ConsumableItem)
				{
					// The pref holds a running count that grows by JumlahItem per purchase.
					// Example: a stored 20 plus JumlahItem 10 saves 30.
					int totalPeluru = PlayerPrefs.GetInt(shopItem[i].ItemPref) ;
					Debug.Log(shopItem[i].ItemPref);
					if(coins>=shopItem[i].consumableItemTypes.ItemPrices){
						coins-=shopItem[i].consumableItemTypes.ItemPrices;
						setCoins(coins);
						
						totalPeluru+=shopItem[i].consumableItemTypes.JumlahItem;
						
						PlayerPrefs.SetInt(shopItem[i].ItemPref , totalPeluru);
						
						Animator anim_ = LevelM.GUIC.BuySuccess.GetComponent<Animator>();
						LevelM.GUIC.BuySuccessDialogLbl.text = "You Successfully Buy " + shopItem[i].ItemName;
						LevelM.GUIC.BuySuccess.SetActive(true);
						ActiveAnimation.Play(anim_, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
					}
					else{
						Debug.Log("Coin Kurang");
						Animator anim = LevelM.GUIC.NotEnoughMoney.GetComponent<Animator>();
						ActiveAnimation.Play(anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
						LevelM.GUIC.BuyWithDialog.SetActive(false);
					}
					
					// Runs after both outcomes, so the count display refreshes even when nothing
					// was bought.
					LevelM.GUIC.UpdateBullet();
				}
				else if(shopItem[i].itemTypes == ShopItem.ItemTypes.UpgradeableItem)
				{
					// Upgrades store the number of levels bought, so that number is also the index
					// of the next price.
					int level = PlayerPrefs.GetInt(shopItem[i].ItemPref);
					
					
					// The length test comes first so && never indexes past the array. A tap at max
					// level therefore falls into the not-enough-coins branch. Example: prices
					// {100, 250}, level 1 and 300 coins leave 50 coins and level 2.
					if(level<shopItem[i].upgradableItemTypes.ItemPricesPerLevel.Length && coins>=shopItem[i].upgradableItemTypes.ItemPricesPerLevel[level]){
						coins-=shopItem[i].upgradableItemTypes.ItemPricesPerLevel[level];
						setCoins(coins);
						
						level++;
						
						PlayerPrefs.SetInt(shopItem[i].ItemPref , level);
						
						Animator anim_ = LevelM.GUIC.BuySuccess.GetComponent<Animator>();
						LevelM.GUIC.BuySuccessDialogLbl.text = "You Successfully Buy " + shopItem[i].ItemName;
						LevelM.GUIC.BuySuccess.SetActive(true);
						ActiveAnimation.Play(anim_, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
					}
					else{
						Debug.Log("Coin Kurang");
						Animator anim = LevelM.GUIC.NotEnoughMoney.GetComponent<Animator>();
						ActiveAnimation.Play(anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
						LevelM.GUIC.BuyWithDialog.SetActive(false);
					}	
					
					
				}
				
				// Sent for every matched item, whether or not the purchase succeeded.
				GoogleAnalytics.Client.SendEventHit("Buy Items With Coins", "Buy " + shopItem[i].ItemName, "Buying This" + shopItem[i].ItemName + " Item With Coins", 1);
				
			}
		}
		
	}
	
	/// <summary>
	/// Keeps the field, the saved "Coins" pref and the GUI display in step.
	/// </summary>
	public void setCoins(int Coins){
		coins = Coins;
		PlayerPrefs.SetInt("Coins" , coins);
		LevelM.GUIC.UpdateCoins();
		
	}
	
	public void EquipWeapon(){
		for(int i=0;i<shopItem.Length;i++){
			if(shopItem[i].ItemName==selectedItemName){
				
				// Bullet prefab name is the item name plus "Bullet", for example "M24e" becomes
				// "M24eBullet". Both names go to LevelM.ChangeWeapon.
				string bulletPrefab = selectedItemName + "Bullet";
			
				LevelM.ChangeWeapon(selectedItemName,bulletPrefab);
				
				Animator anim = LevelM.GUIC.Equiped.GetComponent<Animator>();
				ActiveAnimation.Play(anim, "In", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
				LevelM.GUIC.EquipedLbl.text = "You Equiped " + shopItem[i].ItemName;
			}
		}
	}
	
	/// <summary>
	/// Only the prefs change. The visible panel stays as it is until UpdateWeaponDetails runs
	/// again.
	/// </summary>
	public void UnlockAllWeapon(){
		for(int i=0;i<shopItem.Length;i++){
			if(shopItem[i].itemTypes==ShopItem.ItemTypes.Weapon)
			{
				PlayerPrefs.SetInt(shopItem[i].ItemPref , 1);
			}
		}
	}
	
	/// <summary>
	/// Replaces the balance rather than adding to it.
	/// </summary>
	public void AddCoins(){
		setCoins(99999999);
	}
	
	/// <summary>
	/// Static and guarded by ListnersAdded. Products and listeners are registered before loadStore,
	/// so the setup-finished event has a handler when it arrives.
	/// </summary>
	public static void init()
	{
        if (ListnersAdded) return;
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(AS50_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(Bundle_Items);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(Items_Bundles2);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(L11A3_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(M110_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(M200_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(MSR_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SV98_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SVD_Weapon);
		
	
		//events
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		
		//Billing Listners
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
        
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(); 
        ListnersAdded = true;
	}
	
	//Billing
	public static void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}
	
	/// <summary>
	/// The outcome is reported through the "on_product_consumed" listener, which is where items are
	/// granted.
	/// </summary>
	public static void consume(string SKU) {
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
		
	}
	
	//Getters
	public static bool isInited {
		get {
			return _isInited;
		}
	}
	
	
	/// <summary>
	/// Every known SKU is consumed right away and logged to analytics; unknown SKUs are ignored.
	/// Granting waits for the consume callback.
	/// </summary>
	static private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
			
		case AS50_Weapon:
			consume(AS50_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy AS50", "Buy AS50 with Cash", 1);
			break;
		case Bundle_Items:
			consume(Bundle_Items);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy Bundle_Items", "Buy Bundle_Items with Cash", 1);
			break;
		case Items_Bundles2:
			consume(Items_Bundles2);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy Items_Bundles2", "Buy Items_Bundles2 with Cash", 1);
			break;
													
		case L11A3_Weapon:
			consume(L11A3_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy L11A3_Weapon", "Buy L11A3_Weapon with Cash", 1);
			break;
		case M110_Weapon:
			consume(M110_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy M110_Weapon", "Buy M110_Weapon with Cash", 1);
			break;
		case M200_Weapon:
			consume(M200_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy M200_Weapon", "Buy M200_Weapon with Cash", 1);
			break;
		case MSR_Weapon:
			consume(MSR_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy MSR_Weapon", "Buy MSR_Weapon with Cash", 1);
			break;
		case SV98_Weapon:
			consume(SV98_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy SV98_Weapon", "Buy SV98_Weapon with Cash", 1);
			break;
		case SVD_Weapon:
			consume(SVD_Weapon);
			AndroidMessage.Create("WARNING", "Please tap the weapon to refresh");
			GoogleAnalytics.Client.SendEventHit("Buy With Cash", "Buy SVD_Weapon", "Buy SVD_Weapon with Cash", 1);
			break;
			}
	}
	
	/// <summary>
	/// Weapon SKUs set a "&lt;Name&gt;Stats" pref to 1 and redraw that item. That item's ItemPref
	/// must use the same key for UpdateWeaponDetails to show it as owned. Bundle SKUs only call
	/// DontDestroyOnLoad and write no pref here.
	/// </summary>
	static private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
			
		case AS50_Weapon:
			PlayerPrefs.SetInt("AS50Stats" , 1);
			instanceMethod.UpdateWeaponDetails("AS50");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case Bundle_Items:
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case Items_Bundles2:
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case L11A3_Weapon:
			PlayerPrefs.SetInt("L11A3Stats" , 1);
			instanceMethod.UpdateWeaponDetails("L11A3");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case M110_Weapon:
			PlayerPrefs.SetInt("M110Stats" , 1);
			instanceMethod.UpdateWeaponDetails("M110");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case M200_Weapon:
			PlayerPrefs.SetInt("M200Stats" , 1);
			instanceMethod.UpdateWeaponDetails("M200");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case MSR_Weapon:
			PlayerPrefs.SetInt("MSRStats" , 1);
			instanceMethod.UpdateWeaponDetails("MSR");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case SV98_Weapon:
			PlayerPrefs.SetInt("SV98Stats" , 1);
			instanceMethod.UpdateWeaponDetails("SV98");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		case SVD_Weapon:
			PlayerPrefs.SetInt("SVDStats" , 1);
			instanceMethod.UpdateWeaponDetails("SVD");
			DontDestroyOnLoad(instanceMethod.gameObject);
			break;
		
		}
	}
	
	//Billing Listners
	private static void OnProductPurchased(CEvent e) {
		// The event payload is cast to BillingResult. The failure message shows the store's
		// response code and text.
		BillingResult result =  e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Purchase Failed",  result.response.ToString() + " " + result.message);
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
	}
	
	/// <summary>
	/// The failure message is fixed and does not include the store's response. The log line below
	/// records it.
	/// </summary>
	private static void OnProductConsumed(CEvent e) {
		BillingResult result =  e.data as BillingResult;
		
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Cousume Failed",  "2 Please check your connection");
		}
		
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
		
	}
	
	/// <summary>
	/// Removes itself so it handles only one setup result. The retrieval listener is added before
	/// the request so the completion event cannot be missed.
	/// </summary>
	private static void OnBillingConnected(CEvent e) {
		BillingResult result =  e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		
		
		if(result.isSuccess) {
			//Store connection is Successful. Next we loading product and customer purchasing details
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
		
	}
	
	
	/// <summary>
	/// Removes itself so it runs once. On success it consumes any leftover purchases, marks the
	/// store ready, and then caches prices.
	/// </summary>
	private static void OnRetrieveProductsFinised(CEvent e) {
		BillingResult result =  e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);
		
		if(result.isSuccess) {
			UpdateStoreData();
			
			_isInited = true;
			
			ShowPriceBillingProduct();
		} else {
			AndroidMessage.Create("Connection Responce",  "4 Please check your connection");
		}
		
	}
	
	
	/// <summary>
	/// Any SKU the inventory still reports as purchased is consumed, which goes through
	/// OnProductConsumed and grants it. A purchase that was never consumed is therefore granted on
	/// the next store load.
	/// </summary>
	private static void UpdateStoreData () { 
		
		
		foreach (GoogleProductTemplate template in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) { 
			Debug.Log("Loaded product: " + template.title);
		}
		
		
		// ##########################################
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(AS50_Weapon))
			consume(AS50_Weapon);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(Bundle_Items))
			consume(Bundle_Items);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(Items_Bundles2))
			consume(Items_Bundles2);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(L11A3_Weapon))
			consume(L11A3_Weapon);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(M110_Weapon))
			consume(M110_Weapon);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(M200_Weapon))
			consume(M200_Weapon);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MSR_Weapon))
			consume(MSR_Weapon);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(SV98_Weapon))
			consume(SV98_Weapon);
		// ##########################################
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(SVD_Weapon))
			consume(SVD_Weapon);
		// ##########################################
		
		
		
	}
	
	/// <summary>
	/// Marks the given pref as owned, then redraws the named item so the panel reflects it at once.
	/// </summary>
	public void AddWeapon(string itemNames,string itemPref){
		PlayerPrefs.SetInt(itemPref , 1);
		UpdateWeaponDetails(itemNames);
	}
	
	/// <summary>
	/// Saves each product's price string under a "&lt;Name&gt;_Prefs" key so GetPriceBilling can
	/// restore prices later without asking the store.
	/// </summary>
	public static void ShowPriceBillingProduct(){
		
		string AS50_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(AS50_Weapon).price;
		string Bundle_Items_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(Bundle_Items).price;
		string Items_Bundles2_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(Items_Bundles2).price;
		string L11A3_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(L11A3_Weapon).price;
		string M110_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(M110_Weapon).price;
		string M200_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(M200_Weapon).price;
		string MSR_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MSR_Weapon).price;
		string SV98_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(SV98_Weapon).price;
		string SVD_Price = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(SVD_Weapon).price;
		
		//SHOP
		PlayerPrefs.SetString("AS50_Prefs" , AS50_Price);
		PlayerPrefs.SetString("Bundle_Items_Prefs" , Bundle_Items_Price);
		PlayerPrefs.SetString("Items_Bundles2_Prefs" , Items_Bundles2_Price);
		PlayerPrefs.SetString("L11A3_Prefs" , L11A3_Price);
		PlayerPrefs.SetString("M110_Prefs" , M110_Price);
		PlayerPrefs.SetString("M200_Prefs" , M200_Price);
		PlayerPrefs.SetString("MSR_Prefs" , MSR_Price);
		PlayerPrefs.SetString("SV98_Prefs" , SV98_Price);
		PlayerPrefs.SetString("SVD_Prefs" , SVD_Price);
		
		
		
		
	}
	
	/// <summary>
	/// Maps cached prices onto items by array position, so shopItem must keep these products at
	/// indices 3–9, 16 and 17. GetString gives an empty string for keys never saved.
	/// </summary>
	public void GetPriceBilling(){
		
		string AS50_Price = PlayerPrefs.GetString("AS50_Prefs");
		string Bundle_Items_Price = PlayerPrefs.GetString("Bundle_Items_Prefs");
		string Items_Bundles2_Price = PlayerPrefs.GetString("Items_Bundles2_Prefs");
		string L11A3_Price = PlayerPrefs.GetString("L11A3_Prefs");
		string M110_Price = PlayerPrefs.GetString("M110_Prefs");
		string M200_Price = PlayerPrefs.GetString("M200_Prefs");
		string MSR_Price = PlayerPrefs.GetString("MSR_Prefs");
		string SV98_Price = PlayerPrefs.GetString("SV98_Prefs");
		string SVD_Price = PlayerPrefs.GetString("SVD_Prefs");
		
		for(int i=0;i<shopItem.Length;i++){
			
			if(shopItem[i].isCash || shopItem[i].isCashOnly)
			{
				// A price is written only when the item at that index is flagged isCash or
				// isCashOnly. Example: shopItem[5] gets the M110 price only if it has one of those
				// flags.
				if(i==3)
				{
					shopItem[i].itemCashPrice = AS50_Price;
				}
				
				if(i==4)
				{
					shopItem[i].itemCashPrice = L11A3_Price;
				}
				
				if(i==5)
				{
					shopItem[i].itemCashPrice = M110_Price;
				}
				
				if(i==6)
				{
					shopItem[i].itemCashPrice = M200_Price;
				}
				
				if(i==7)
				{
					shopItem[i].itemCashPrice = MSR_Price;
				}
				
				if(i==8)
				{
					shopItem[i].itemCashPrice = SV98_Price;
				}
				
				if(i==9)
				{
					shopItem[i].itemCashPrice = SVD_Price;
				}
		
				if(i==16)
				{
					shopItem[i].itemCashPrice = Bundle_Items_Price;
				}
				
				if(i==17)
				{
					shopItem[i].itemCashPrice = Items_Bundles2_Price;
				}
				
				Debug.Log("ShopItemnya adalah +++++++++++++++ " + i + shopItem[i] + shopItem[i].ItemName);
					
			}
			
		}
	}
	

	
}
