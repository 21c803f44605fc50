/*
 * Counts a level timer down, shows it as mm:ss, and at zero shows the lose panel and stops time.
 * Start raises a counter saved in PlayerPrefs by one, and ShowAdmob shows an interstitial only
 * when that count is even.
 */
using UnityEngine;

public class Waktu : MonoBehaviour {
	int endCounter;
	public UILabel MainTimeLabel;
	[HideInInspector]
	public InGameLevelManager Game;
	[HideInInspector]
	public float time;

	int addscount;
	// Use this for initialization
	void Start () {
		addscount = 0;
		endCounter = PlayerPrefs.GetInt("endCounterPrefs");
		Debug.LogWarning("endCounter start "+endCounter);
		Game = this.GetComponent<InGameLevelManager>();
		endCounter += 1;
		PlayerPrefs.SetInt("endCounterPrefs",endCounter);
		Debug.LogWarning("endCounter ++++++++ "+endCounter);
	}
	// Update is called once per frame
	void Update () {
	
		time -= Time.deltaTime;
		// The time is rounded before dividing: 125.4 becomes 125, which gives 2 minutes and 5
		// seconds.
		int mins = Mathf.RoundToInt(time) / 60;
		int secs = Mathf.RoundToInt(time) % 60;
		if (time <= 0) {
			Debug.Log("masuk");
			Game.controlpanel.SetActive(false);
			Game.PanelLose.SetActive(true);
			sniper.isGameEnds = true;
			Time.timeScale = 0;
			time = 0;
			mins = 0;
			secs = 0;

			// Update still runs with timeScale at zero, so this branch repeats every frame;
			// addscount limits the ad call to once.
			if (addscount == 0){
				ShowAdmob ();
						addscount++;
			}
		}
		MainTimeLabel.text = string.Format("{0:00}:{1:00}",mins, secs);
	}

	public void ShowAdmob(){
		if (endCounter % 2 == 0) {
			SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
				}
	}
}
