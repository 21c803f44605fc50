using UnityEngine;

public class MyGameBilling:MonoBehaviour {
	
	void Awake(){
		MyGameBillingManager.init ();
	}

	void FixedUpdate(){

	}

	public void Buy_AS50_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.AS50_Weapon);
	}

	public void Buy_Bundle_Items(){
		MyGameBillingManager.purchase (MyGameBillingManager.Bundle_Items);
	}

	public void Buy_Items_Bundles2(){
		MyGameBillingManager.purchase (MyGameBillingManager.Items_Bundles2);
	}

	public void Buy_L11A3_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.L11A3_Weapon);
	}

	public void Buy_M110_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.M110_Weapon);
	}

	public void Buy_M200_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.M200_Weapon);
	}

	public void Buy_MSR_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.MSR_Weapon);
	}

	public void Buy_SV98_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.SV98_Weapon);
	}

	public void Buy_SVD_Weapon(){
		MyGameBillingManager.purchase (MyGameBillingManager.SVD_Weapon);
	}
}
