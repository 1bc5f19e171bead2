/*
 * Each Sound call flips a static flag and sets the listener volume to 1 or 0 to match it.
 */
using UnityEngine;

public class SoundOn : MonoBehaviour {

	public static bool isOn = true;

	public void Sound ()
	{
		isOn = !isOn;
		AudioListener.volume = isOn ? 1 : 0;
	}
}
