using UnityEngine;

public class Utils {

	// Lengths are given for an 800 x 480 reference screen and scaled to the current one.
	public static float getX (float x) {
		return x * Screen.width / 800f;
	}

	public static float getY (float y) {
		return y * Screen.height / 480f;
	}
}
