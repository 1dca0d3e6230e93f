/*
 * Shows either the current debt or, once the game is cleared, the saved amount as digit sprites,
 * with commas switched by digit count. Digits are written right to left: the number string's last
 * character goes to the first renderer in debtNumSPR, and renderers beyond the number's length get
 * the blank sprite.
 */
using UnityEngine;

public class DebtManager : MonoBehaviour {
	
	[SerializeField]
	private SpriteRenderer[] debtNumSPR;
	
	[SerializeField]
	private Sprite[] numbers;

	[SerializeField]
	private Sprite clear;
	
	[SerializeField]
	private GameObject comma1, comma2;

	[SerializeField]
	SpriteRenderer textSPR;
	
	[SerializeField]
	Sprite textSP;
	
	void Start () {
		setDebtNum ();
		if (SingletonMonoBehaviourFast<GameManager>.Instance.clearFlag) {
			ClearMode();
		}
	}

	public void ClearMode(){
		textSPR.sprite = textSP;
	}

	public void setDebtNum(){
		string text = "";
		if (SingletonMonoBehaviourFast<GameManager>.Instance.clearFlag) {
			text = SingletonMonoBehaviourFast<GameManager>.Instance.nowSave.ToString ();
		} else {
			text = SingletonMonoBehaviourFast<GameManager>.Instance.getDebt ().ToString ();
		}

		int length = text.Length - 1;
		setComma (length);
		foreach (var numSPR in debtNumSPR) {
			if(length >= 0){
				// Example: for 1234, text is "1234" and length starts at 3, so the first renderer
				// gets numbers[4] and the next numbers[3]. Each character must be a digit, and
				// numbers needs an entry for every digit 0 to 9.
				numSPR.sprite = numbers[int.Parse(text[length].ToString())];
				length --;
			} else {
				numSPR.sprite = clear;
			}
		}
	}

	/// <summary>
	/// length is the digit count minus one. 4 to 6 digits show one comma, and 7 or more show both.
	/// </summary>
	void setComma(int length){
		if(length > 5){
			comma1.SetActive(true);
			comma2.SetActive(true);
		} else if (length > 2) {
			comma1.SetActive(false);
			comma2.SetActive(true);
		} else {
			comma1.SetActive(false);
			comma2.SetActive(false);
		}
	}
}
