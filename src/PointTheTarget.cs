/*
 * Holds one static flag, enableTouch, which is shared by every instance and survives scene loads.
 */
using UnityEngine;

public class PointTheTarget : MonoBehaviour {

	public static bool enableTouch;
}
