using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The radar item. While Show is on, it keeps one blip per Enemy-tagged object within Range, at
/// that object's position relative to the player, refreshed every frame, and draws them.
/// </summary>
public class RadarSystem : MonoBehaviour {

	public bool Show;
	public float Range = 100;
	public Texture BlipTexture;
	[HideInInspector]
	public List<Vector3> Blips = new List<Vector3>();

	void Update () {
		Blips.Clear();
		GameObject player = GameObject.FindWithTag("Player");
		if (!Show || player == null)
			return;
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Enemy")) {
			Vector3 offset = zombie.transform.position - player.transform.position;
			if (offset.magnitude <= Range)
				Blips.Add(offset);
		}
	}

	void OnGUI () {
		// The radar's centre is the player; the screen's top-right corner holds it.
		foreach (Vector3 blip in Blips)
			GUI.DrawTexture(new Rect(Screen.width - 100 + blip.x / Range * 90, 100 - blip.z / Range * 90, 6, 6), BlipTexture);
	}
}
