/*
 * Each frame finds the object tagged Player and destroys this tank when it is within 80 units. A
 * collision with an object tagged Enemy also destroys it.
 */
using UnityEngine;

public class TankScript : MonoBehaviour {

	Vector3 playerposition;
	Vector3 direction;
	public float speed;
	Vector3 directionofTank;
	Vector3 toPlayer;
	public GameObject explosion;
	Transform turrentContainer;
	public static bool isDestroyed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		playerposition = GameObject.FindGameObjectWithTag("Player").transform.position; 
		toPlayer = playerposition - transform.position;
		// Magnitude is straight-line distance with height included, so a player 60 units away ends
		// the tank.
		if(toPlayer.magnitude<80)
		{
			Destroy(gameObject);
		}
	}

	void FixedUpdate () {
	

	}

	void OnCollisionEnter(Collision col){
		if(col.collider.gameObject.CompareTag("Enemy"))
		{
			Destroy(gameObject);
		}
		
	}
}
