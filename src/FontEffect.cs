/*
 * Each time the object is enabled, it picks a random sprite from fontSp, plays the animation and
 * disables itself when the clip finishes.
 */
using UnityEngine;
using System.Collections;

public class FontEffect : MonoBehaviour {
	[SerializeField]
	Animation myAnime;
	
	[SerializeField]
	SpriteRenderer fontSpr;
	[SerializeField]
	Sprite[] fontSp;

	[SerializeField]
	Color[] colors;

	int cCount;
	int sCount;
	
	
	void Awake()
	{
		sCount = fontSp.Length;
		cCount = colors.Length;
	}

	void OnEnable()
	{
		// Random.Range with int bounds excludes the maximum, so any index from 0 to sCount minus
		// one can be chosen.
		fontSpr.sprite = fontSp [Random.Range (0, sCount)];
		StartCoroutine("OnAnimation");
	}

	IEnumerator OnAnimation()
	{
		myAnime.Play ();
		while(myAnime.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		gameObject.SetActive(false);
	}
}
