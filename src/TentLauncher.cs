/*
 * Faces the player once at start, then launches rockets from the child RocketLauncher while the
 * player is at mid range. It destroys itself when the player comes close or an Enemy hits it.
 */
using UnityEngine;

public class TentLauncher : MonoBehaviour {

	Vector3 playerposition;
	Vector3 FiringDistance;
	Vector3 toPlayer;
	bool playeroutofview;
	public GameObject explosion;

	// Use this for initialization
	void Start () {
	
	playeroutofview=false;
		if(GameObject.FindWithTag("Player").activeInHierarchy) {

			playerposition = GameObject.FindGameObjectWithTag("Player").transform.position;
		}
		// Zeroing y makes LookAt aim at the player's point at height 0 instead of the player's
		// real height.
		playerposition.y=0;
		transform.LookAt(playerposition);



	}
	
	// Update is called once per frame
	void Update () {
	
{

				playerposition = GameObject.FindGameObjectWithTag("Player").transform.position;
			// know distance of player
				toPlayer = playerposition - transform.position;

			// Fires only inside the open band from 100 to 320. At 150 units it launches, and at 90
			// it holds fire. Under 80, the check below destroys the tent.
			if(toPlayer.magnitude < 320 && toPlayer.magnitude > 100)
						{
			transform .FindChild("RocketLauncher").GetComponent<RocketLauncher>().Launch();	
						}


		if(toPlayer.magnitude < 80)
		{
				Destroy(gameObject);
		}
}
		}

	void OnCollisionEnter(Collision col){
		if(col.collider.gameObject.CompareTag("Enemy"))
		{
			Destroy(gameObject);
		}
	}
}
