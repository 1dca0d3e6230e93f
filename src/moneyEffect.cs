using UnityEngine;
using System.Collections;

public class moneyEffect : MonoBehaviour {
	
	[SerializeField]
	private Animation myAnime;

	[SerializeField]
	private Transform myTrans;
	
	[SerializeField]
	UILabel myLabel;

	public void showEffect(Vector3 posi, int value){
		myTrans.position = posi;
		myLabel.text = string.Format ("+{0}", value);
		gameObject.SetActive (true);
		StartCoroutine ("OnAnimation");
	}
	
	/// <summary>
	/// If an earlier number is still showing, this value waits until that object hides and is then
	/// shown. The wait runs on GameManager, as hiding this object stops its own coroutines.
	/// </summary>
	public void showEffect(int value){
		if(gameObject.activeSelf){
			SingletonMonoBehaviourFast<GameManager>.Instance.StartCoroutine(OnWaitAnimation(value));
			return;
		}

		myLabel.text = string.Format ("+{0}", value);
		gameObject.SetActive (true);
		StartCoroutine ("OnAnimation");
	}
	
	IEnumerator OnWaitAnimation(int v)
	{
		yield return new WaitForEndOfFrame();
		while(gameObject.activeSelf){
			yield return new WaitForEndOfFrame();
		}
		
		showEffect (v);
	}
	
	IEnumerator OnAnimation()
	{
		// Waits one frame after activation before polling isPlaying.
		yield return new WaitForEndOfFrame();
		while(myAnime.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		
		gameObject.SetActive(false);
	}
}
