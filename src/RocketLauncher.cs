/*
 * Turns a turret toward the Player-tagged object every frame and fires missile copies from Launch
 * no more than once per fireFrequency.
 */
using UnityEngine;

public class RocketLauncher : MonoBehaviour {

	public GameObject missile;
	public AudioClip fireSound;
	public float fireFrequency;
	private float fireTimer;
	private Vector3 playerposition;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		playerposition = GameObject.FindGameObjectWithTag ("Player").transform.position;
		transform.LookAt (playerposition);
		}

	public void Launch(){
		// The timer grows by the frame time only on calls to Launch, so the interval counts only
		// frames in which Launch runs.
		fireTimer += Time.deltaTime;
		if(missile != null && fireTimer >= fireFrequency){
			audio.PlayOneShot (fireSound);
			Instantiate(missile, transform.position, transform.rotation);
			fireTimer = 0f;
		}
	}
}
