using UnityEngine;

public class playrecoil : MonoBehaviour {
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Mirrors EnemyLauncher.anim_playing into the Gun_Missile animator flag every frame.
		if(EnemyLauncher.anim_playing)
		{animator.SetBool("Gun_Missile", true);}
		else
		{
			animator.SetBool("Gun_Missile", false);
		}
	
	}


}
