/*
 * Drives Android in-app billing for nine consumable products through the
 * AndroidInAppPurchaseManager singleton, with all state held in static fields. init registers the
 * product IDs, hooks the purchase, consume and setup events, and loads the store. When setup
 * succeeds, product details are fetched, leftover purchases are consumed and isInited turns true.
 * A purchase goes from purchase to OnProductPurchased, which consumes the recognised SKU, and then
 * to OnProductConsumed, which grants the reward through AddWeapon. Failures show a native dialog,
 * and results are logged.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;


public class MyGameBillingManager : MonoBehaviour {

	/// <summary>
	/// Store product IDs. Each one appears in init, both switches, UpdateStoreData and
	/// ShowPriceBillingProduct, so adding a product means editing all five places.
	/// </summary>
	public const string AS50_Weapon     = "as50";
	public const string Bundle_Items    = "bundle_1";
	public const string Items_Bundles2  = "bundle_2";
	public const string L11A3_Weapon    = "l11a3";
	public const string M110_Weapon     = "m110";
	public const string M200_Weapon     = "m200";
	public const string MSR_Weapon      = "msr";
	public const string SV98_Weapon     = "sv98";
	public const string SVD_Weapon      = "svd";

	/// <summary>
	/// Set true only after product details load successfully, and never reset.
	/// </summary>
	static bool _isInited = false;

	/// <summary>
	/// Makes init run its body once; later calls return at once, so products and listeners are not
	/// registered twice.
	/// </summary>
	private static bool ListnersAdded = false;

	public static GameObject tes;

	private static Dictionary<string, int> ul;
	private static Dictionary<string, int> um;

	/// <summary>
	/// Products are added before loadStore is called, and ListnersAdded is set only at the very end
	/// of the method.
	/// </summary>
	public static void init() {
		if (ListnersAdded) {
			return;
		}
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(AS50_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(Bundle_Items);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(Items_Bundles2);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(L11A3_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(M110_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(M200_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(MSR_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SV98_Weapon);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SVD_Weapon);
		
		
		// The purchase and consume listeners stay attached; no handler here removes them.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_product_purchased", OnProductPurchased);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_product_consumed", OnProductConsumed);
		
		
		// One-shot listener: OnBillingConnected removes it on its first call.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
		
		ListnersAdded = true;
	}

	/// <summary>
	/// Before this is true, the inventory's product details and prices have not been loaded by this
	/// class.
	/// </summary>
	public static bool isInited {
		get {
			return _isInited;
		}
	}
	
	/// <summary>
	/// A successful purchase is consumed here instead of being granted; the reward comes only once
	/// the consume succeeds. An SKU outside the nine matches no case and is left unconsumed.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		
		switch (purchase.SKU) {

		    case MyGameBillingManager.AS50_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.AS50_Weapon);
			break;

		    case MyGameBillingManager.Bundle_Items:
			MyGameBillingManager.consume (MyGameBillingManager.Bundle_Items);
			break;

		    case MyGameBillingManager.Items_Bundles2:
			MyGameBillingManager.consume (MyGameBillingManager.Items_Bundles2);
			break;

		    case MyGameBillingManager.L11A3_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.L11A3_Weapon);
			break;

		    case MyGameBillingManager.M110_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.M110_Weapon);
			break;

		    case MyGameBillingManager.M200_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.M200_Weapon);
			break;

		    case MyGameBillingManager.MSR_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.MSR_Weapon);
			break;

		    case MyGameBillingManager.SV98_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.SV98_Weapon);
			break;

		    case MyGameBillingManager.SVD_Weapon:
			MyGameBillingManager.consume (MyGameBillingManager.SVD_Weapon);
			break;
		}
	}

	/// <summary>
	/// consume and purchase only start the request; their results arrive later through the
	/// on_product_consumed and on_product_purchased listeners added in init.
	/// </summary>
	public static void consume(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	public static void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}

	/// <summary>
	/// Runs only after a consume succeeds. Every known SKU currently maps to AddWeapon(1), and an
	/// unknown SKU does nothing.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
		case MyGameBillingManager.AS50_Weapon:
			AddWeapon (1);
			break;
		case MyGameBillingManager.Bundle_Items:
			AddWeapon(1);
			break;

		case MyGameBillingManager.Items_Bundles2:
			AddWeapon(1);
			break;

		case MyGameBillingManager.L11A3_Weapon:
			AddWeapon(1);
			break;

		case MyGameBillingManager.M110_Weapon:
			AddWeapon(1);
			break;

		case MyGameBillingManager.M200_Weapon:
			AddWeapon(1);
			break;

		case MyGameBillingManager.MSR_Weapon:
			AddWeapon(1);
			break;

		case MyGameBillingManager.SV98_Weapon:
			AddWeapon(1);
			break;

		case MyGameBillingManager.SVD_Weapon:
			AddWeapon(1);
			break;

		}
		
	}

	/// <summary>
	/// On success the purchase is passed on to be consumed; on failure a dialog shows the response
	/// code and message. Both paths write the response to the log.
	/// </summary>
	private static void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
		
		
		
	}
	
	
	
	/// <summary>
	/// On failure the dialog shows fixed text instead of the billing message; the real response
	/// still goes to the log below.
	/// </summary>
	private static void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Cousume Failed", "2 Please check your connection");

		}
		
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
		
		
	}
	
	/// <summary>
	/// Removes itself before checking the result, so a later setup event is not handled again. On
	/// success the retrieve listener is added before retrieveProducDetails is called, so it is in
	/// place when that finishes.
	/// </summary>
	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
		} 
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
		
		
	}
	
	/// <summary>
	/// One-shot, like OnBillingConnected. On success the inventory is reconciled first, then
	/// isInited is set, then prices are read. On failure isInited stays false, and init will not
	/// retry because ListnersAdded is already true.
	/// </summary>
	private static void OnRetrieveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);
		if(result.isSuccess) {
			UpdateStoreData();
			_isInited = true;
			
			ShowPriceBillingProduct();
			
			
		} else {
			AndroidMessage.Create("Connection Responce", "4 Please check your connection");
		}
		
	}
	
	/// <summary>
	/// Logs each loaded product title, then consumes any of the nine that the inventory still marks
	/// as purchased. Each of those consumes ends in OnProductConsumed and grants the reward just
	/// like a fresh purchase.
	/// </summary>
	private static void UpdateStoreData() {
		
		
		
		foreach(GoogleProductTemplate p in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) {
			Debug.Log("Loaded product: " + p.title);
		}
		
		
		//Check if product is already purchased and if it is - consume it
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.AS50_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.AS50_Weapon);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.Bundle_Items)) {
			MyGameBillingManager.consume(MyGameBillingManager.Bundle_Items);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.Items_Bundles2)) {
			MyGameBillingManager.consume(MyGameBillingManager.Items_Bundles2);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.L11A3_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.L11A3_Weapon);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.M110_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.M110_Weapon);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.M200_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.M200_Weapon);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.MSR_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.MSR_Weapon);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.SV98_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.SV98_Weapon);
		}

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(MyGameBillingManager.SVD_Weapon)) {
			MyGameBillingManager.consume(MyGameBillingManager.SVD_Weapon);
		}
		
		
	}

	/// <summary>
	/// Shows the stored WeaponPurchased count in a TOTAL dialog; the count is 0 when the key is
	/// unset.
	/// </summary>
	public static void AddWeapon(int amount) {
		int currentAmount = PlayerPrefs.GetInt("WeaponPurchased");
		string display = currentAmount.ToString();
		AndroidMessage.Create("TOTAL",display);
	}

	/// <summary>
	/// Reads each product's price string from the loaded inventory. It is called only from the
	/// retrieval success path, so the details exist by then.
	/// </summary>
	public static void ShowPriceBillingProduct(){
		
		string as50_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.AS50_Weapon).price;
		string bundle1_item = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.Bundle_Items).price;
		string bundle2_item = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.Items_Bundles2).price;
		string l11a3_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.L11A3_Weapon).price;
		string m110_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.M110_Weapon).price;
		string m200_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.M200_Weapon).price;
		string msr_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.MSR_Weapon).price;
		string sv98_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.SV98_Weapon).price;
		string svd_weapon = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(MyGameBillingManager.SVD_Weapon).price;
		
	}


}
