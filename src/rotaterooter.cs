using UnityEngine;

public class rotaterooter : MonoBehaviour {

	public float rotSpeed = 120f;
	
	void Start() {
		audio.Play();

	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the local Y axis at rotSpeed degrees per second.
		transform.Rotate(0f, rotSpeed * Time.deltaTime, 0f, Space.Self);
	}
}
