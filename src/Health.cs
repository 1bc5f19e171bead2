using UnityEngine;

public class Health : MonoBehaviour {

	public float health = 100f;
	public static bool gameover;

	public void ChangeHealth (float amount)
	{
		health += amount;
		// At zero the player's game is over; anything else is destroyed.
		if (health <= 0) {
			if (gameObject.CompareTag ("Player")) {
				gameover = true;
			} else {
				Destroy (gameObject);
			}
		}
	}
}
