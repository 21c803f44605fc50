/*
 * Test component that moves mycube or logs positions on key presses. Space sets a fixed position,
 * Return logs this object's own position, and M parses three fixed strings into floats.
 */
using UnityEngine;

public class TransformObject: MonoBehaviour {

	public GameObject mycube;

	string[] sAllDataStore;
	string data1;
	string data2;
	string data3;

	float[] fAllData;
	float myVal1;
	float myVal2;
	float myVal3;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Space)){
			MoveObject();
		}

		if(Input.GetKeyDown(KeyCode.Return)){
			GetPosition();
		}

		if(Input.GetKeyDown(KeyCode.M)){
			MoveObject3();
		}
	}

	public void MoveObject(){
		mycube.transform.position = new Vector3 (0.2f, -2, 20);
	}//mo

	/// <summary>
	/// Logs the position of the object this script is on, not mycube.
	/// </summary>
	public void GetPosition(){
		//get the values individually
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		Debug.Log("+++++++++++++ >> x "+x);
		Debug.Log("+++++++++++++ >> y "+y);
		Debug.Log("+++++++++++++ >> z "+z);

	}//gp

	/// <summary>
	/// Expects "x#y#z"; for example, "1.5#-2#20" gives (1.5, -2, 20). Unparsable parts become 0,
	/// extra parts are ignored, and fewer than three parts throw.
	/// </summary>
	public void MoveObject2(string thedata){
		string[] sAllDataStore = thedata.Split('#');

		data1 = sAllDataStore[0];
		data2 = sAllDataStore[1];
		data3 = sAllDataStore[2];

		float.TryParse(data1,out myVal1);
		float.TryParse(data2,out myVal2);
		float.TryParse(data3,out myVal3);

		mycube.transform.position = new Vector3 (myVal1, myVal2, myVal3);
	}//2
	/// <summary>
	/// Only parses and logs 1, 2 and 3; nothing is moved.
	/// </summary>
	public void MoveObject3(){

		fAllData = new float[3]; //reset the variable

		string[] sAllData = new string[]{"1","2","3"};

		for (int x = 0; x < 3; x++){
			fAllData[x] = float.Parse(sAllData[x]);
			Debug.Log (fAllData[x]);
		}
	}//3


}
