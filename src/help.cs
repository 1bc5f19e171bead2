using UnityEngine;

public class help : MonoBehaviour {

	public static bool helpison;
	public Animator help_dial;
	public Animator menu_dial;

	// The reverse of MainMenuManager's close on Escape.
	public void Help ()
	{
		help_dial.SetBool ("Help_Dialog", true);
		menu_dial.SetBool ("Help_Clicked", true);
		helpison = true;
	}
}
