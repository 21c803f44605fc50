/*
 * UI-facing shop component. Awake calls ShopSystem.init, and each public Buy method passes one
 * fixed ShopSystem product identifier to ShopSystem.purchase, so each method can be hooked
 * straight to a button.
 */
using UnityEngine;

public class MyGameBilling:MonoBehaviour {
	
	/// <summary>
	/// Awake runs before Start, so ShopSystem is initialised before any Buy method can be reached.
	/// </summary>
	void Awake(){
		ShopSystem.init ();
	}

	void FixedUpdate(){

	}

	public void Buy_AS50_Weapon(){
		ShopSystem.purchase (ShopSystem.AS50_Weapon);
	}

	public void Buy_Bundle_Items(){
		ShopSystem.purchase (ShopSystem.Bundle_Items);
	}

	public void Buy_Items_Bundles2(){
		ShopSystem.purchase (ShopSystem.Items_Bundles2);
	}

	public void Buy_L11A3_Weapon(){
		ShopSystem.purchase (ShopSystem.L11A3_Weapon);
	}

	public void Buy_M110_Weapon(){
		ShopSystem.purchase (ShopSystem.M110_Weapon);
	}

	public void Buy_M200_Weapon(){
		ShopSystem.purchase (ShopSystem.M200_Weapon);
	}

	public void Buy_MSR_Weapon(){
		ShopSystem.purchase (ShopSystem.MSR_Weapon);
	}

	public void Buy_SV98_Weapon(){
		ShopSystem.purchase (ShopSystem.SV98_Weapon);
	}

	public void Buy_SVD_Weapon(){
		ShopSystem.purchase (ShopSystem.SVD_Weapon);
	}
}
