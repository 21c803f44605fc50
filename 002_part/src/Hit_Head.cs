using UnityEngine;

/// <summary>
/// On a zombie's head collider. A bullet hit arrives as the message Damage(float): it raises
/// HeadShoot and kills the zombie the head belongs to.
/// </summary>
public class Hit_Head : MonoBehaviour {

	public Enemy enemy;

	public delegate void OnHeadShoot();
	public static event OnHeadShoot HeadShoot;

	void Damage (float damage) {
		if (HeadShoot != null)
			HeadShoot();
		Destroy(enemy.gameObject);
	}
}
