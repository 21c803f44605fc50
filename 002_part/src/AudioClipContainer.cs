/*
 * Holds two zoom sound clips, assigned in the Inspector, for other components to play.
 */
using UnityEngine;

public class AudioClipContainer : MonoBehaviour {

	public AudioClip ZoomInClip;
	public AudioClip ZoomOutClip;
	
	void Start () {
	
	}
	void Update () {
	
	}
}
