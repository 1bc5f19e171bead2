// Stand-in for NGUI's UILabel: a MonoBehaviour with text; prints the text when it changes.
using UnityEngine;

public class UILabel : MonoBehaviour {

	string shown;

	public string text {
		get { return shown; }
		set {
			if (shown != value) {
				shown = value;
				Engine.Log (gameObject.name + ": " + value);
			}
		}
	}
}
