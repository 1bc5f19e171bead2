/*
 * Spawns one of four pickup prefabs at this object's own position and rotation whenever the
 * matching public Generate method is called. Start and Update are empty, so spawning happens only
 * through calls from other code.
 */
using UnityEngine;

public class BonusSpawner : MonoBehaviour {
	public GameObject HealthBonus;
	public GameObject WeaponBonus;
	public GameObject ShieldBonus;
	public GameObject missiles;



	void Start () {



	}

	public void GenerateMissileBonus()
	{
		Instantiate (missiles, transform.position, transform.rotation);
	}



    public void GenerateHealthBonus()
	{
		Instantiate (HealthBonus, transform.position, transform.rotation);
	}
	public  void GenerateWeaponBonus()
	{
		Instantiate (WeaponBonus, transform.position, transform.rotation);
	}
	public void GenerateShieldBonus()
	{
		Instantiate (ShieldBonus, transform.position, transform.rotation);
	}
	// Update is called once per frame
	void Update () {
	


	}
}
