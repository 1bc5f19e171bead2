/*
 * After an 8-second delay, and then every RateOfSpawning seconds, this picks a random point-tagged
 * object's position and spawns a random GroundObjects prefab there. A tick is skipped when the
 * chosen spot matches the previous spawn.
 */
using UnityEngine;

public class groundobject : MonoBehaviour
{

	public GameObject[] GroundObjects;
	int objectToSpawn;
	Vector3[] position;

	GameObject existingTerrain;
	public float RateOfSpawning;
	Vector3 playerposition;
	GameObject[] points;

	Vector3 currentPos;
	Vector3 nextPos;
	public static Vector3 positionInUse;


	void Start ()
	{
		InvokeRepeating ("ObjectSpawner", 8, RateOfSpawning);
		position = new Vector3[12];
		objectToSpawn = 0;
	

	}

	void ObjectSpawner ()
	{
		


		points = GameObject.FindGameObjectsWithTag ("point");

		for (int i=0; i<points.Length; i++)
		{

			// Copies positions into the 12-slot array in the order the tag lookup returns them.
			position [i] = points [i].transform.position;
		}




		nextPos = position [ Random.Range (0, position.Length)];
		// Equal positions skip the tick instead of rerolling, so some ticks place nothing.
		if (nextPos != currentPos)
		{

			objectToSpawn = Random.Range (0, GroundObjects.Length);
					
			Instantiate (GroundObjects [objectToSpawn], nextPos, transform.rotation);
			currentPos = nextPos;
			//keeping check about the last position.

		}
	


	}




	
	

}
