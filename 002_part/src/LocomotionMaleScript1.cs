using UnityEngine;

public class LocomotionMaleScript1 : MonoBehaviour {
	
	Animator anim;
	public float speed = 1.0f;
	
	// Use this for initialization
	void Start () {
		anim = transform.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Sent every frame so runtime changes to speed reach the Animator.
		anim.SetFloat ("Speed",speed);
	}
}
