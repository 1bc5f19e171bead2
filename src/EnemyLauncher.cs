using UnityEngine;

public class EnemyLauncher : MonoBehaviour {

	public GameObject missile;
	public float fireFrequency = 1.5f;
	public AudioClip fireSound;
	private float fireTimer;
	public AnimationClip recoil;
	private  Animator animator;
	public static bool anim_playing;
	public GameObject muzzleeffect;

	void Start () {
		animator = GetComponent<Animator>();

	}
	
	void Update () {

	if (fireTimer >= fireFrequency)
			{

			}

	}

	public void Launch ()

	{
		// The timer only advances when Launch is called, so calling it once per frame fires one
		// missile every fireFrequency seconds.
		fireTimer += Time.deltaTime;
		
		// Check if we have a projectile and the timer is greater or equal to fireFrequency
		if (missile!= null && fireTimer >= fireFrequency) {
			// Instanciate the projectile at the position and rotation of this transform
			Instantiate (missile, transform.position, transform.rotation);
			Instantiate (muzzleeffect, transform.position, transform.rotation);
			animator.SetTrigger("firetrigger");
			// Reset to zero rather than subtracting fireFrequency, so any time past the threshold
			// is dropped.
			fireTimer = 0;
		}
	}

}
