using UnityEngine;

public class LevelProgression : MonoBehaviour {

	public float speed = 10f;

	// Update is called once per frame
	void Update () {
		// Moves forward along its own facing at speed units a second.
		transform.Translate (new Vector3 (0, 0, speed * Time.deltaTime));
	}
}
