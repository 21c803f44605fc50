using UnityEngine;

public class LeaderboardBehaviour: MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowLeaderboard(){

		// Opens the native leaderboards screen through the shared UM_GameServiceManager instance.
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
	}
}
