using UnityEngine;

/// <summary>
/// The zombie. While the player is inside its trigger (DiDalamRange), or while the mission has the
/// zombies chase from the start (InGameLevelManager.DikejarZombie), it walks toward the Player-tagged
/// object and, once within reach, hits that player for Damage once per attack interval.
/// </summary>
public class Enemy : MonoBehaviour {

	public float Damage = .1f;
	[HideInInspector]
	public bool DiDalamRange;
	public float Speed = 2;
	public float AttackRange = 1.5f;
	public float AttackInterval = 1;

	float attackTimer;

	void Update () {
		if (!DiDalamRange && !InGameLevelManager.DikejarZombie)
			return;
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null)
			return;
		if (Vector3.Distance(transform.position, player.transform.position) > AttackRange) {
			transform.position = Vector3.MoveTowards(transform.position, player.transform.position, Speed * Time.deltaTime);
			return;
		}
		attackTimer -= Time.deltaTime;
		if (attackTimer <= 0) {
			player.GetComponent<vp_FPPlayerDamageHandler>().Damage(Damage);
			attackTimer = AttackInterval;
		}
	}
}
