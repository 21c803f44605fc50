using UnityEngine;

public class PindahSceneTest : MonoBehaviour {

	public Animator Anim1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadSceneTest(string SceneName){
		// Synchronous load by name; the scene must be listed in the build settings.
		Application.LoadLevel(SceneName);
	}

	public void Anim(){
		Anim1.Play("In");
	}
}
