using UnityEngine;

public class GetCurrentLevel: MonoBehaviour {

	void Awake (){
		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetTheLevelSaved(){
		// GetInt returns 0 when CurrentLevel was never saved, so 0 is logged then.
		Debug.Log (PlayerPrefs.GetInt("CurrentLevel"));
	}
}
