using UnityEngine;

public class MethodGet: MonoBehaviour {

	/// <summary>
	/// Hides the inherited Object.name, so name in this class reads "sam".
	/// </summary>
	string name = "sam";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
