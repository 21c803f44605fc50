using UnityEngine;

public class TestArray: MonoBehaviour {


	string[] storeStringData = new string[]{"one","two","three"};
	string[] getStore = new string[3];

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ConvertToInt(){

		// The bound 3 matches both array lengths; resizing either array needs a matching change
		// here.
		for (int x = 0; x < 3; x++){

			getStore[x] = storeStringData[x];
			Debug.Log (getStore[x]);
		}//for closes

	}


}
