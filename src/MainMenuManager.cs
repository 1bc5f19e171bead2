/*
 * Drives the main menu. Escape closes the help dialog if it is open, and otherwise switches
 * between the main and quit menus. Play fades a panel to black, shows the loading panel, fades
 * back to clear, then loads Level1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {


	public GameObject MainMenu;
	public GameObject quitMenu;

	public static  bool quitmenuisvisible;

	/// <summary>
	/// Starts true and is cleared after one interstitial, so later visits to the menu in the same
	/// run skip the ad.
	/// </summary>
	public static bool admobdisplayed = true;
	public Image controlsPanel;
	public GameObject helpMenu;
	public Image loadingPanel;
	public Image fadePanel;
	private bool fadeOutToBlack;
	private bool fadeIn;
	public float fadeSpeed = 0.1f;

	public Animator help_dial;
	public Animator menu_dial;


	void Awake ()
	{


	}
	void Start ()
	{
		AdsManager.ShowBanner ();
		if (admobdisplayed == true) {
			AdsManager.ShowAdmobInterstitial ();
			admobdisplayed = false;
				}
		}
	void Update ()
	{
		if ( Input.GetKeyDown(KeyCode.Escape)) 
		{
			if (help.helpison == true){
				help_dial.SetBool("Help_Dialog", false);
				menu_dial.SetBool("Help_Clicked", false);
				help.helpison = false;
			}
						else if (help.helpison == false){
							if (quitmenuisvisible == false) {
								MainMenu.SetActive (false);
								quitMenu.SetActive (true);			
								quitmenuisvisible = true;

							}
								else if (quitmenuisvisible == true) {
								MainMenu.SetActive (true);
								quitMenu.SetActive (false);			
								quitmenuisvisible = false;

								}

								}
		}

		if (fadeOutToBlack){

			// Each frame this closes a fraction of the remaining gap, so alpha only approaches 1;
			// the check below uses 0.99 instead.
			fadePanel.color = Color.Lerp(fadePanel.color, new Color(0f, 0f, 0f, 1f), fadeSpeed * Time.deltaTime);

		}

		if (fadeIn){

			fadePanel.color = Color.Lerp(fadePanel.color, new Color(0f, 0f, 0f, 0f), fadeSpeed * Time.deltaTime);

		}
		if (fadeOutToBlack)

		{
			if (fadePanel.color.a > 0.99f)

			{
				loadingPanel.gameObject.SetActive(true);
				// Swapping the flags hands control from the fade-out to the fade-in.
				fadeIn = true;
				fadeOutToBlack = false;


			}

		}


		if (fadeIn)
		{
			// Level1 loads once the panel is almost fully clear again.
			if (fadePanel.color.a < 0.01f)
			{
				Application.LoadLevel("Level1");
			}
		}



	}
		


	public void Play ()
	{
				fadePanel.gameObject.SetActive (true);

		fadeOutToBlack = true;

		

		controlsPanel.gameObject.SetActive (false);


	}

	public void Quit ()
	{
		Application.Quit ();
				
	}

	public void Controls ()
	{
		// Each call flips the controls panel between shown and hidden.
		if (controlsPanel.gameObject.activeSelf == false) {
						controlsPanel.gameObject.SetActive (true);
				}

		else if (controlsPanel.gameObject.activeSelf == true) {
						controlsPanel.gameObject.SetActive (false);
				}

	}

}
