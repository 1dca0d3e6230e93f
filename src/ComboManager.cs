/*
 * Counts consecutive combo calls, shows the count as two digit sprites with a scale shake, and
 * pays a bonus when the chain ends. The first call starts a coroutine that fades the frame over a
 * countdown. Each later call made while that coroutine runs adds 0.65 to the countdown instead.
 * When the countdown reaches zero, the count goes to GameManager and is cleared.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ComboManager : MonoBehaviour {

	[SerializeField]
	bool comboFlag;

	[SerializeField]
	Transform myTrans;

	[SerializeField]
	int comboCount;
	
	[SerializeField]
	float comboWait;
	
	[SerializeField]
	float comboWaitFix;

	[SerializeField]
	UISprite comboFrame;

	[SerializeField]
	UISprite combo1;
	
	[SerializeField]
	UISprite combo10;

	[SerializeField] Vector3 strength;
	[SerializeField] float duration;
	[SerializeField] float randomness;
	[SerializeField] int vibrato;

	void Start () {
	
	}
	
	public void combo(){
		comboCount++;

		// Ones and tens digits: a count of 23, or of 123, gives game_conbo_3 and game_conbo_2.
		combo1.spriteName =  "game_conbo_"+comboCount%10;
		combo10.spriteName = "game_conbo_"+comboCount/10%10;

		// When the shake ends, OnMoveComplete sets the scale back to 1.
		myTrans.DOShakeScale (duration, strength, vibrato, randomness).SetEase (Ease.Linear).OnComplete(OnMoveComplete);
		if(comboFlag){
			comboWait += 0.65f;
		} else {
			StartCoroutine("comboContinue");
		}
	}
	
	//コンボ発生
	IEnumerator comboContinue () {
		comboFlag = true;
		comboWait = comboWaitFix;
		yield return new WaitForEndOfFrame();
		comboFrame.alpha = 1f;
		// Alpha follows the remaining wait; with comboWaitFix at 1 the loop runs about ten
		// 0.1-second steps before the reset.
		while (comboWait > 0) {
			comboWait -= 0.1f;
			comboFrame.alpha = comboWait;
			yield return new WaitForSeconds(0.1f);
		}
		comboReset();
	}

	void OnMoveComplete(){
		myTrans.setScaleXYZ (1f);
	}
	
	//コンボを切る
	void comboReset (){
		// A single hit gives no bonus; only chains of two or more are reported.
		if(comboCount > 1){
			SingletonMonoBehaviourFast<GameManager>.Instance.addComboBonusCurrencyFree(comboCount);
		}
		comboCount = 0;
		comboFrame.alpha = 0.004f;
		comboFlag = false;
	}
}
