using UnityEngine;

public class MyAdsManager:MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Init and StartInterstitialAd both go through the same shared UM_AdManager instance.
	/// </summary>
	public void InitAdmob(){
		SA_Singleton<UM_AdManager>.instance.Init();
	}

	public void ShowAdmob(){
		SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
	}
}
