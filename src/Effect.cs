/*
 * Plays its animation whenever the object is enabled, then disables the object once the clip stops
 * playing.
 */
using UnityEngine;
using System.Collections;

public class Effect : MonoBehaviour {

	[SerializeField]
	Animation myAnime;

	bool animeFlag;

	void OnEnable(){
		if(animeFlag)return;
		animeFlag = true;
		StartCoroutine("OnAnimation");
	}
	
	IEnumerator OnAnimation()
	{
		myAnime.Play ();
		while(myAnime.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		
		animeFlag = false;
		gameObject.SetActive(false);
	}

}
