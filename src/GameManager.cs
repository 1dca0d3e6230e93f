using UnityEngine;

public class GameManager : SingletonMonoBehaviourFast<GameManager> {

	// The debt is repaid.
	public bool clearFlag;

	// The koban held.
	public int nowSave;

	public int myLevel;

	// Which cut-in the special attack shows: 1 gives cutin01.
	public int skillNum;

	public int consumeItem;

	public ObjManager objManager;

	public UIManager uiManager;

	[SerializeField]
	int debt;

	[SerializeField]
	int comboBonus;

	[SerializeField]
	string reviewURL;

	[SerializeField]
	AudioSource audioSource;

	[SerializeField]
	AudioClip cutInClip, smokeClip;

	[SerializeField]
	moneyEffect currencyEffect;

	[SerializeField]
	DebtManager debtManager;

	public int getDebt(){
		return debt;
	}

	public void addEffectCurrencyFree(int value){
		nowSave += value;
		currencyEffect.showEffect (value);
		debtManager.setDebtNum ();
	}

	// Each hit of the combo pays comboBonus.
	public void addComboBonusCurrencyFree(int comboCount){
		addEffectCurrencyFree (comboCount * comboBonus);
	}

	public void addConsumeItem(int n){
		consumeItem += n;
	}

	public void OpenURL(){
		Application.OpenURL (reviewURL);
	}

	// The ending is over: the debt display shows nowSave from now on.
	public void EndingEnd(){
		clearFlag = true;
		debtManager.ClearMode ();
		debtManager.setDebtNum ();
		uiManager.OnNomalUI ();
	}

	public void CutInSE(){
		audioSource.PlayOneShot (cutInClip);
	}

	public void SmokeSE(){
		audioSource.PlayOneShot (smokeClip);
	}
}
