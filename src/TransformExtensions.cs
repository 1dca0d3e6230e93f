/*
 * Set a transform's local scale to one value on all three axes, or on x and y only.
 */
using UnityEngine;

public static class TransformExtensions {

	public static void setScaleXYZ (this Transform trans, float scale) {
		trans.localScale = new Vector3 (scale, scale, scale);
	}

	// z is kept.
	public static void setScaleXY (this Transform trans, float scale) {
		trans.localScale = new Vector3 (scale, scale, trans.localScale.z);
	}
}
