using UnityEngine;

public class SetDataTest: MonoBehaviour {

	public UILabel myLabel = null;

	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}//void Start
	
	// Update is called once per frame
	void Update () {
		

	}//void Update ()

	public void OnClickButton(){
		// Stores 2000 under ResurrectAmount and reads it back, so the label always shows 2000.
		PlayerPrefs.SetInt ("ResurrectAmount", 2000);
		int getData = PlayerPrefs.GetInt ("ResurrectAmount");
		myLabel.text = getData.ToString ();
	}//void OnClickButton


}
