using UnityEngine;

public class TriggerNgejar : MonoBehaviour {


	public Enemy enemy;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only colliders tagged Player set the flag; the matching exit clears it again.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.transform.tag == "Player") {
			enemy.DiDalamRange = true;
			Debug.Log("masuk trigger");
		}
		
	}
	
	void OnTriggerExit(Collider other){
		if (other.gameObject.transform.tag  == "Player") {
			enemy.DiDalamRange = false;
			Debug.Log("keluarrrrrrrrr trigger");
		}
		
	}
}
