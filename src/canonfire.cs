/*
 * Pushes a shell toward the Player once at creation. The shell explodes when its lifetime runs out
 * or when it hits a collider whose parent carries Health.
 */
using UnityEngine;

public class canonfire : MonoBehaviour
{

	Vector3 direction;
	public GameObject explosion;
	public float damage;
	private float lifeTimer;
		public float life;

	public float force = 2000;

	void Start ()
	{
	
		Vector3 playerposition = GameObject.FindGameObjectWithTag("Player").transform.position;
		direction = playerposition - transform.position;
		// Dividing by magnitude gives a unit vector, so the impulse size comes only from force. A
		// 300-unit offset still yields 2000.
		direction = direction/(direction.magnitude);

		
		rigidbody.AddForce( direction * force, ForceMode.Impulse );
	}

	void Update ()
	{
	    //Once Shell exist for a lifetime and does not hit anything then explode
					lifeTimer += Time.deltaTime;
				// Life is in seconds, because lifeTimer sums frame time.
				if( lifeTimer   >  life )

						Explode ( transform.position );
			}

	void FixedUpdate ()
	{
	



	}

	void OnCollisionEnter ( Collision collision )

	{


		Hit ( collision );



	}


	void Hit (Collision col)
	{
		
		if ( col.collider.transform.parent &&   col.collider.transform.parent.gameObject.GetComponent<Health>() != null ) {

						col.collider.transform.parent.gameObject.GetComponent<Health> ().ChangeHealth (-damage);

						if (col.collider.gameObject.CompareTag ("Player")) {
								
								Handheld.Vibrate ();
								
								GameObject.FindGameObjectWithTag ("Player").GetComponent<Vibration> ().StartShaking ();
							}

						// Hits without a Health parent neither deal damage nor explode the shell,
						// so it flies on until life expires.
						Explode (col.contacts [0].point);
				}



	}

	
	
	void Explode (Vector3 position)
	{
		
		if ( explosion != null ) {

			// Identity rotation spawns the effect unrotated, whatever the impact angle.
			Instantiate (explosion, position, Quaternion.identity);
		}
		
		
		Destroy ( gameObject );
		
	}
	
}
