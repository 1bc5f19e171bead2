/*
 * Runs the level's opening countdown and the Escape-key pause toggle. Start disables the player,
 * fan and helicopter components, the two buttons and the target, then starts a coroutine that
 * ticks once per second. When the count ends, the coroutine re-enables those components and shows
 * two prompt objects in turn before bringing back the target and buttons. Update freezes time and
 * mutes audio on pause, and restores both on resume.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Static, so it outlives a scene reload; Start resets it to false for each new level.
	/// </summary>
	public static bool paused = false;

	public GameObject pauseMenu;
	public GameObject HUD;
	public GameObject pause;
	public GameObject dashboard;
	public GameObject target;
	public int CountMax;
	private int CountDown;
	public UILabel countdownText;
	public GameObject playercontroller;
	public GameObject fan;
	public AudioClip tick;
	public AudioClip tun;
	public GameObject setTarget;
	public GameObject fireMissiles;
	public GameObject heli;
	public GameObject mButton;
	public GameObject fButton;


	
	void Start () {
		playercontroller.GetComponent<LevelProgression> ().enabled = false;
		fan.GetComponent<rotaterooter> ().enabled = false;
		heli.GetComponent<PlayerNavigation> ().enabled = false;
		mButton.GetComponent<On_Click> ().enabled = false;
		fButton.GetComponent<FireClick> ().enabled = false;
				target.SetActive (false);

		StartCoroutine (countingDown ());
		paused = false;
		AdsManager.HideBanner ();
				
	}
	/// <summary>
	/// Restarts the countdown; unlike Start, it leaves the helicopter navigation and the buttons as
	/// they are.
	/// </summary>
	public void countdown ()
	{
		playercontroller.GetComponent<LevelProgression> ().enabled = false;
		fan.GetComponent<rotaterooter> ().enabled = false;
				target.SetActive (false);

		StartCoroutine (countingDown ());
	}


	IEnumerator countingDown()
	{
		CountDown = CountMax;
		// With CountMax 3 this shows 3, 2, 1, then "Go!" at 0, one second apart, and exits when
		// CountDown reaches -1, about four seconds in all.
		while(CountDown > -1)
		{
			if(CountDown != 0)
			{
				countdownText.text = CountDown.ToString();
				audio.PlayOneShot(tick);
			}
			else
			{
				countdownText.text = "Go!";
				audio.PlayOneShot(tun);
			}
			yield return new WaitForSeconds(1.0f);
			CountDown--;
		}
		playercontroller.GetComponent<LevelProgression> ().enabled = true;
		fan.GetComponent<rotaterooter> ().enabled = true;
		countdownText.enabled = false;
		heli.GetComponent<PlayerNavigation> ().enabled = true;
		setTarget.SetActive (true);
		// Each prompt stays up for two seconds, so the target and buttons return six seconds after
		// the count ends.
		yield return new WaitForSeconds (2.0f);
		setTarget.SetActive (false);
		yield return new WaitForSeconds (2.0f);
		fireMissiles.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		fireMissiles.SetActive (false);
				target.SetActive (true);
		mButton.GetComponent<On_Click> ().enabled = true;
		fButton.GetComponent<FireClick> ().enabled = true;


	}

	void Update () 
	{
		// Pausing is blocked once Health.gameover is set.
		if (Input.GetKeyDown (KeyCode.Escape) && Health.gameover == false) {

						if (paused == false) {

								AudioListener.volume = 0;
								// A timeScale of 0 also stalls WaitForSeconds, so a running
								// countdown halts while paused.
								Time.timeScale = 0;
								pauseMenu.SetActive (true);
								target.SetActive(false);
								dashboard.SetActive (false);
								HUD.SetActive (false);
								pause.SetActive (false);
								paused = !paused;
						} else {
				// Resuming sets the volume from the SoundOn setting rather than always to full.
				if (SoundOn.isOn == true) {
					AudioListener.volume = 1;		
				}
				if (SoundOn.isOn == false) {
					AudioListener.volume = 0;		
				}
								Time.timeScale = 1;
								pauseMenu.SetActive (false);
								// The target reappears only if the buttons were already enabled,
								// so resuming during the countdown keeps it hidden.
								target.SetActive(mButton.GetComponent<On_Click> ().enabled);
								dashboard.SetActive (true);
								HUD.SetActive (true);
								pause.SetActive (true);
								paused = !paused;
						}

				} 
		}
}
