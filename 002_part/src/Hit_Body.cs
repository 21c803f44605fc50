using UnityEngine;

/// <summary>
/// On a zombie's body collider. A bullet hit arrives as the message Damage(float): it raises
/// BodyHit and kills the zombie the body belongs to.
/// </summary>
public class Hit_Body : MonoBehaviour {

	public Enemy enemy;

	public delegate void OnBodyHit();
	public static event OnBodyHit BodyHit;

	void Damage (float damage) {
		if (BodyHit != null)
			BodyHit();
		Destroy(enemy.gameObject);
	}
}
