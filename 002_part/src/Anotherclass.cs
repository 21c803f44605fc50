using UnityEngine;

/// <summary>
/// Start and Update are empty; the class only holds a MethodGet reference for the Inspector.
/// </summary>
public class Anotherclass: MonoBehaviour {
	string myString;
	public MethodGet myMethodGet;
	
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
}
