/*
 * Rocks this object on a sine wave around its starting angles after five seconds, then from ten
 * seconds pulls it back toward its starting rotation.
 */
using UnityEngine;

public class menuDummy : MonoBehaviour {
	public Vector3 Angle;
	public float speed;
	Vector3 InitAngles;

	Quaternion initrotation;
	// Use this for initialization
	void Start () {
		initrotation = transform.rotation;
		InitAngles = transform.eulerAngles;
		Time.timeScale=1f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Time.time >5)
		{
		transform.localRotation=Quaternion.Euler(new Vector3 (InitAngles.x +Mathf.Sin(Time.time*speed)*Angle.x, InitAngles.y +Mathf.Sin(Time.time*speed)*Angle.y, InitAngles.z +Mathf.Sin(Time.time*speed)*Angle.z));
		}
		if(Time.time >10)
		{
		// This runs after the sine line, so it overrides that line once both apply.
		transform.localRotation=Quaternion.Lerp(transform.rotation, initrotation, speed);
		}

	}

	void pendulum()
	{
		
	}
}
