/*
 * Fires the missile prefab and a muzzle effect from this transform once enough time has built up
 * across calls to Launch.
 */
using UnityEngine;

public class TankFire : MonoBehaviour
{

	float fireTimer;
	public GameObject missile;
	public float fireFrequency; //define fire gap
	public AudioClip fireSound;

	public GameObject muzzleEffect;
	

	void Start()
	{
	

	}



	void Update ()
	{
	
	}

		public void Launch()
		{
			// The timer grows only when Launch is called. With fireFrequency 2, a caller must keep
			// calling for about two seconds of frames before a shot.
			fireTimer += Time.deltaTime;
			

			if (missile != null && fireTimer >= fireFrequency) 
			{

				Instantiate (missile, transform.position, transform.rotation);
				Instantiate (muzzleEffect, transform.position, transform.rotation);
				fireTimer = 0;
			}
	}
}
