using UnityEngine;

public class Vibration : MonoBehaviour {

	public float duration = 0.5f;
	public float amount = 0.3f;
	private float shakeTimer;
	private Vector3 restPosition;

	public void StartShaking ()
	{
		if (shakeTimer <= 0) {
			restPosition = transform.localPosition;
		}
		shakeTimer = duration;
	}

	// Update is called once per frame
	void Update () {
		if (shakeTimer > 0) {
			shakeTimer -= Time.deltaTime;
			// Small random offsets each frame, then back where it was.
			transform.localPosition = shakeTimer > 0 ? restPosition + new Vector3 (Random.Range (-amount, amount), Random.Range (-amount, amount), 0) : restPosition;
		}
	}
}
