using UnityEngine;

public class Start_Anim : MonoBehaviour {
	public Animator anim;
	public string state;
	// Use this for initialization
	void Start () {
		// Plays the inspector-set state once; the name must match a state in the controller.
		anim.Play (state);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
