/*
 * Fires the linked missile launcher on an OnClick message, but only while this script is enabled.
 */
using UnityEngine;

public class FireClick : MonoBehaviour {

	public MissileLauncher launcher;

	void OnClick () {
		if (enabled) {
			launcher.Launch ();
		}
	}
}
