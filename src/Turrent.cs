/*
 * Turns this turret toward the Player every frame and asks the child TankLauncher to fire while
 * the player is 120 to 320 units away.
 */
using UnityEngine;

public class Turrent : MonoBehaviour {

	Vector3 playerPos;
	Vector3 originalrotation;
	Vector3 toPlayer;
	// Use this for initialization
	void Start () {
		originalrotation = transform.localEulerAngles;
	
	}
	
	// Update is called once per frame
	void Update () {
		playerPos= GameObject.FindGameObjectWithTag("Player").transform.position;
		transform.LookAt(playerPos);

		toPlayer = playerPos- transform.position;


		 if(toPlayer.magnitude < 320 && toPlayer.magnitude > 120)
			{


			// Calling this each frame in range is what advances TankFire's timer, so the fire rate
			// follows its fireFrequency.
			transform .FindChild("TankLauncher").GetComponent<TankFire>().Launch();	



			}
	
	
}
}
