/*
 * Ties a UI panel to Google Play sign-in and saved games. Start subscribes to connection events
 * and saved-games actions, and OnDestroy removes the same handlers. FixedUpdate polls the
 * connection state to relabel the connect button and toggle the dependent buttons. Saving runs a
 * coroutine that screenshots the frame and creates a snapshot, with a one-shot result handler.
 * Loading lists the available saves and offers the first one in a dialog, and save conflicts are
 * settled by picking the newer timestamp.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using UnionAssets.FLE;



public class MyGooglePlayServiceManager : MonoBehaviour{

	private Texture defaulttexture;
	public UILabel connectButton;
	public UILabel playerLabel;
	
	/// <summary>
	/// These buttons are re-enabled or disabled by FixedUpdate on every step, so a change made
	/// elsewhere does not last.
	/// </summary>
	public DefaultPreviewButton[] ConnectionDependedntButtons;
	
	
	void Start () {
		
		playerLabel.text = "Player Disconnected";
		SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
		SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);
		SA_Singleton<GooglePlayConnection>.instance.addEventListener ("connection_result_received", OnConnectionResult);

		GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
		
		// The connected event may have fired before this listener existed, so the current state is
		// checked directly.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected ();
		} 

		
		
	}
	
	
	
	/// <summary>
	/// Connection listeners are removed only when the singleton instance exists. The static
	/// saved-games actions are always unsubscribed, since otherwise they would keep calling into
	/// this destroyed component.
	/// </summary>
	void OnDestroy() {

		if(SA_Singleton<GooglePlayConnection>.HasInstance) {
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener ("connection_result_received", OnConnectionResult);
		}

		GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
	
		
	}
	
	
	/// <summary>
	/// Connected disconnects; any other state, including connecting, calls connect.
	/// </summary>
	public void ConncetButtonPress() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayConnection>.instance.disconnect();
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	
	/// <summary>
	/// Runs every physics step. Connected shows Disconnect, disconnected or unconfigured shows
	/// Connect, and any other state shows Connecting..
	/// </summary>
	void FixedUpdate() {
		
		string bttext = "Connect";
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			bttext = "Disconnect";


			foreach (DefaultPreviewButton bt in ConnectionDependedntButtons) {
				bt.EnabledButton();
			}

		} else {
			
			foreach (DefaultPreviewButton bt in ConnectionDependedntButtons) {
				bt.DisabledButton();
			}
			
			if(GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED || GooglePlayConnection.state == GPConnectionState.STATE_UNCONFIGURED) {
				bttext = "Connect";
			} else {
				bttext = "Connecting..";
			}
		}

		
		connectButton.text = bttext;
	}
	
	public void CreateNewSnapshot() {

		StartCoroutine(MakeScreenshotAndSaveGameData());
	}

	public void ShowSavedGamesUI() {
		// Caps the native saved-games list at five entries.
		int maxNumberOfSavedGamesToShow = 5;
		SA_Singleton<GooglePlaySavedGamesManager>.instance.ShowSavedGamesUI("See My Saves", maxNumberOfSavedGamesToShow);
		
	}

	public void LoadSavedGames() {

		// Subscribed on each call and removed by the handler itself, so each load gets exactly one
		// callback.
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
		SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadAvailableSavedGames();
		SA_StatusBar.text = "Loading saved games.. ";
		
	}

	private void ActionAvailableGameSavesLoaded(GooglePlayResult res) {

		
		
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;

		if(res.isSuccess) {

			foreach(GP_SnapshotMeta meta in SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves) {
				Debug.Log("Meta.Title: " + meta.Title);
				Debug.Log("Meta.Description: " + meta.Description);
				Debug.Log("Meta.CoverImageUrl): " + meta.CoverImageUrl);
				Debug.Log("Meta.LastModifiedTimestamp: " + meta.LastModifiedTimestamp);
			}

			
			// Only the first save in the list is offered; with zero saves no dialog appears.
			if(SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves.Count > 0) {
				GP_SnapshotMeta meta = SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves[0];
				AndroidDialog dialog = AndroidDialog.Create("Load Snapshot?", "Would you like to load " + meta.Title);
				dialog.OnComplete += OnSpanshotLoadDialogComplete;
			}
		
		} else {
			SA_StatusBar.text = "Saved Games Load Failed: " + res.message;
		}
	}

	private void OnSpanshotLoadDialogComplete(AndroidDialogResult res) {
		if(res == AndroidDialogResult.YES) {
			GP_SnapshotMeta meta = SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves[0];
			SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadSpanshotByName(meta.Title);
		}
	}


	/// <summary>
	/// Answered with the same screenshot-and-save coroutine that CreateNewSnapshot uses.
	/// </summary>
	private void ActionNewGameSaveRequest() {
		SA_StatusBar.text = "New  Game Save Requested, Creating new save..";
		Debug.Log("New  Game Save Requested, Creating new save..");
		StartCoroutine(MakeScreenshotAndSaveGameData());
	}

	/// <summary>
	/// Only logs the loaded snapshot; nothing is applied to game state.
	/// </summary>
	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result) {

		Debug.Log("ActionGameSaveLoaded: " + result.message);
			
		if(result.isSuccess) {

			Debug.Log("Snapshot.Title: " + result.Snapshot.meta.Title);
			Debug.Log("Snapshot.Description: " + result.Snapshot.meta.Description);
			Debug.Log("Snapshot.CoverImageUrl): " + result.Snapshot.meta.CoverImageUrl);
			Debug.Log("Snapshot.LastModifiedTimestamp: " + result.Snapshot.meta.LastModifiedTimestamp);
			Debug.Log("Snapshot.stringData: " + result.Snapshot.stringData);
			Debug.Log("Snapshot.bytes.Length: " + result.Snapshot.bytes.Length);
		}
	}

	/// <summary>
	/// Unsubscribes first, so each save attempt reports only once.
	/// </summary>
	private void ActionGameSaveResult(GP_SpanshotLoadResult result) {

		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		Debug.Log("ActionGameSaveResult: " + result.message);
		if(result.isSuccess) {
			SA_StatusBar.text = "Games Saved: " + result.Snapshot.meta.Title;
		} else {
			SA_StatusBar.text = "Games Save Failed";
		}
		

		
	}

	private void ActionConflict(GP_SnapshotConflict result) {

		

		Debug.Log("Conflict Detected: ");

		GP_Snapshot mySnapshot = result.Snapshot;
		GP_Snapshot conflictSnapshot = result.ConflictingSnapshot;



		GP_Snapshot choise = mySnapshot;
		// Keeps the newer snapshot. For example, local 100 against conflicting 200 picks the
		// conflicting one; equal timestamps keep the local one.
		if(mySnapshot.meta.LastModifiedTimestamp < conflictSnapshot.meta.LastModifiedTimestamp) {
			choise = conflictSnapshot;
		}

		result.Resolve(choise);
	}



	private void OnPlayerDisconnected() {
		SA_StatusBar.text = "Player Disconnected";
		playerLabel.text = "Player Disconnected";
	}
	
	private void OnPlayerConnected() {
		SA_StatusBar.text = "Player Connected";
		playerLabel.text = SA_Singleton<GooglePlayManager>.instance.player.name;
		



	}

	private void OnConnectionResult(CEvent e) {
		GooglePlayConnectionResult result = e.data as GooglePlayConnectionResult;
		SA_StatusBar.text = "ConnectionResul:  " + result.code.ToString();
		Debug.Log(result.code.ToString());
		
		
	}

	private IEnumerator MakeScreenshotAndSaveGameData() {
		
		// ReadPixels needs the frame to be fully rendered, which is why this waits until the end
		// of the frame.
		yield return new WaitForEndOfFrame();
		

		int width = Screen.width;
		int height = Screen.height;
		// Full-screen RGB24 texture without mipmaps.
		Texture2D Screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
		Screenshot.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		Screenshot.Apply ();

		
		// Played time and save name are fixed, so every save uses the same name.
		long TotalPlayedTime = 20000;
		string currentSaveName = "TestingSameName";
		
		//data example
		string description = "Modified data at: " + System.DateTime.Now.ToString ("MM/dd/yyyy H:mm:ss");
		
		
		// Subscribed before CreateNewSnapshot so the handler is in place when the result arrives;
		// ActionGameSaveResult removes itself.
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		
		SA_Singleton<GooglePlaySavedGamesManager>.instance.CreateNewSnapshot (currentSaveName, description, Screenshot, "some save data, for example you can use JSON or byte array", TotalPlayedTime);
		
		Destroy(Screenshot);


	}

	public void ClickButton(){
		Debug.Log ("Buka+++++++++++++++++++");
	}


}
