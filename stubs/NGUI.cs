// Stand-in for NGUI's widgets, not the real thing: each holds what it would draw, and nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public float alpha = 1f;
}

public class UILabel : MonoBehaviour {
	public string text;
}
