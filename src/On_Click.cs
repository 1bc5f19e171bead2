using UnityEngine;

public class On_Click : MonoBehaviour {

	public GameObject target;

	// NGUI sends the click to disabled scripts too, so the button checks enabled itself.
	void OnClick () {
		if (enabled) {
			target.SetActive (!target.activeSelf);
		}
	}
}
