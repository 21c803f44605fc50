/*
 * Start screen that connects to the game service, starts analytics tracking and, once the player
 * taps, loads MainMenu asynchronously. Awake disables the button and runs FadeIn, which enables it
 * after four seconds. ScreenIsTapped then disables it again, so only one load starts.
 */
using UnityEngine;
using System.Collections;

public class StartScreen : BaseIOSFeaturePreview {
	public UIButton ScreenButton;
	public UILabel screenStatus;
	// Use this for initialization
	void Awake () {
		ScreenButton.enabled = false;
		StartCoroutine ("FadeIn");
	}
	void Start () {
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
		UM_GameServiceManager.OnPlayerConnected +=OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected +=OnPlayerDisconnected;
		// Covers a connection made before the handlers were attached by showing the same connected
		// message directly.
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			OnPlayerConnected();
		}
		GoogleAnalytics.StartTracking ();
	}
	void OnDestroy () {
		UM_GameServiceManager.OnPlayerConnected -=OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -=OnPlayerDisconnected;
	}
	// Update is called once per frame
	void Update () {
	}

	public void ScreenIsTapped(){
		ScreenButton.enabled = false;
		StartCoroutine ("loadLevel");
	}
	private IEnumerator loadLevel(){
		AsyncOperation asyncc=Application.LoadLevelAsync("MainMenu");
		yield return asyncc;
	}
	private IEnumerator FadeIn(){
		yield return new WaitForSeconds(4);
		ScreenButton.enabled = true;
		screenStatus.text = "Tap The Screen To Start";
	}
	private void OnPlayerDisconnected() {
		AndroidMessage.Create("Login", "Player Disconnected");
	}
	
	private void OnPlayerConnected() {
		AndroidMessage.Create("Login", "Player Connected");
	}
}
