/*
 * Spawns copies of the missile prefab through Launch and keeps a remaining count, which is written
 * to a UILabel in Start, in every Update and on each change.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour {

	public GameObject missile;
	private bool canfire;
	private float timer;
	public int missilesRemaining;
	private float life = 4f;
	public UILabel missilesUI;
	public AudioClip fireSound;
	public GameObject target;

	// Use this for initialization
	void Start () {
		if(missilesUI != null){
			missilesUI.text = ""+missilesRemaining;
		}
	}

	// Update is called once per frame
	void Update () {
		if(missilesUI != null){
			missilesUI.text = ""+missilesRemaining;
		}
	}
	public void Launch(){
		audio.PlayOneShot(fireSound);
		if(missile != null){
			Instantiate(missile, transform.position, transform.rotation);
			// Each launch subtracts two from the count.
			ChangeMissilesRemaining(-2);
		}
	}


	public void ChangeMissilesRemaining(int num){
		missilesRemaining += num;
		// The count is clamped at zero; for example, 1 plus -2 gives 0.
		if(missilesRemaining < 0){
			missilesRemaining = 0;
		}
		if(missilesUI != null){
			missilesUI.text = ""+missilesRemaining;
		}
	}
}
