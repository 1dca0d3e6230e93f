/*
 * Opens and closes the game's modal dialogs, cut-in animations and pooled effects. Most dialogs
 * show a shared frame plus their own panel, and the matching Hide method turns both off. Several
 * Hide methods also call GameManager to grant currency, finish the ending or return to the normal
 * UI. Closing the earnings dialog shows a review prompt until the player picks review or no
 * review, and that choice is stored in PlayerPrefs. Each cut-in plays its animation in a coroutine
 * and then calls into the object manager to start an attack.
 */
using UnityEngine;
using System.Collections;

public class DialogManager : MonoBehaviour {

	[SerializeField]
	GameObject cutIn;
	
	[SerializeField]
	Animation cutInAnime;

	[SerializeField]
	UISprite cutInSprite;
	
	[SerializeField]
	UISprite cutInBack;

	[SerializeField]
	public GameObject EACutIn;

	[SerializeField]
	Animation EACutInAnime;

	[SerializeField]
	GameObject smokeEffect;
	
	[SerializeField]
	GameObject debtSmoke;
	
	/// <summary>
	/// Index of the next entry in moneyEffects to use; it cycles from 0 to 4.
	/// </summary>
	int moneyNum;
	[SerializeField]
	moneyEffect[] moneyEffects;

	/// <summary>
	/// When true, closing the earnings dialog skips the review prompt.
	/// </summary>
	[SerializeField]
	bool reviewFlag;
		
	//DialogObj
	[SerializeField]
	GameObject frame, dBuy,dNonBuy,dBuyComp,dPlus,dRepay,dChara,dMoku,dRace,dRDetail,dTop,dStart,dEnd,dLoading,dItemUse,dItemStop,dMoney,dReview;

	//Label
	[SerializeField]
	UILabel BuyLabel, nonBuyLabel, PlusLabel, RDetailLabel,moneyLabel;
	//RaceLabel
	[SerializeField]
	[Multiline]
	string[] RDetailText;



	void Start () {
		// A stored 1 means review or no review was already chosen; any other value, including the
		// default 0, leaves the prompt enabled.
		reviewFlag = (PlayerPrefs.GetInt ("PlayerPrefsReview", 0) == 1);
	}

	public void ShowMoneyEffect(Vector3 posi, int value){
		// Round-robin over five entries: calls one to five use entries 0 to 4 and the sixth reuses
		// entry 0. So moneyEffects needs at least five elements, and a reused entry is moved to
		// the new position.
		moneyEffects [moneyNum].showEffect (posi, value);
		moneyNum++;
		if(moneyNum >= 5){
			moneyNum = 0;
		}
	}

	public void ShowBigCenterSmoke(){
		ShowSmoke (Vector3.zero, 7f);
	}

	public void ShowSmoke(Vector3 vec, float scale){
		smokeEffect.transform.position = vec;
		smokeEffect.transform.setScaleXY (scale);
		smokeEffect.SetActive (true);
	}

	public void ShowDebtSmoke(){
		debtSmoke.SetActive (true);
	}
	
	public void ShowCutIn(){
		// The skill number is appended to fixed prefixes, so skill 3 selects "cutin03" and
		// "cutin_bg03".
		cutInSprite.spriteName = "cutin0"+SingletonMonoBehaviourFast<GameManager>.Instance.skillNum;
		cutInBack.spriteName = "cutin_bg0"+SingletonMonoBehaviourFast<GameManager>.Instance.skillNum;
		cutIn.SetActive (true);
		StartCoroutine ("OnCutInAnimation");
	}
	
	IEnumerator OnCutInAnimation()
	{
		cutInAnime.Play ("cutin");
		SingletonMonoBehaviourFast<GameManager>.Instance.CutInSE();
		// This polls once per frame until the clip stops. The cut-in is hidden one frame later,
		// and OnSPAttack is called a further frame after that.
		while(cutInAnime.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		cutIn.SetActive (false);
		yield return new WaitForEndOfFrame();
		SingletonMonoBehaviourFast<GameManager>.Instance.objManager.OnSPAttack();
	}
	
	public void ShowEACutIn(){
		EACutIn.SetActive (true);
		// The coroutine does not hide this cut-in; EndEACutIn must be called to turn it off.
		StartCoroutine ("OnEACutInAnimation");
	}

	public void EndEACutIn(){
		EACutIn.SetActive (false);
	}

	IEnumerator OnEACutInAnimation(){
		EACutInAnime.Play ("EAcutin");
		while(EACutInAnime.isPlaying){
			yield return new WaitForEndOfFrame();
		}

		SingletonMonoBehaviourFast<GameManager>.Instance.objManager.StartEnemyAttack ();
	}

	//購入ダイアログを表示
	public void OnBuyDialog(int value){
		frame.SetActive (true);
		dBuy.SetActive (true);
		// "#,0" groups thousands with the current culture's separator, so 12345 shows as 12,345.
		BuyLabel.text = string.Format ("選択したアイテムを購入しますか？\n値段 {0}両", value.ToString ("#,0"));
	}

	//購入不可ダイアログを表示
	public void OnNonBuy(int price, int shortfall){
		frame.SetActive (true);
		dNonBuy.SetActive (true);
		// The shortfall is computed by the caller; both numbers get the same thousands grouping.
		nonBuyLabel.text = string.Format ("値段 {0}両\n小判が{1}両不足しています\n購入できません！", price.ToString ("#,0"), shortfall.ToString ("#,0"));
	}
	
	//購入完了ダイアログを表示
	public void OnBuyComp(){
		// Swaps the buy panel for the completion panel without touching the frame. The frame
		// therefore stays shown from OnBuyDialog until HideBuyCompDialog.
		dBuy.SetActive (false);
		dBuyComp.SetActive (true);
	}
	
	//稼いだ小判の取得
	public void OnPlusDialog(int value){
		frame.SetActive (true);
		dPlus.SetActive (true);
		PlusLabel.text = string.Format ("ハンゾーの稼いできた小判\n{0}両を得ました！", value.ToString ("#,0"));
	}

	//稼いだ小判の取得
	public void OnPlusDialog(int value, bool hanzo){
		frame.SetActive (true);
		dPlus.SetActive (true);
		if(hanzo){
			PlusLabel.text = string.Format ("ハンゾーの稼いできた小判\n{0}両を得ました！\n※金遁の術で取得小判が2倍\n※ハンゾーの装備を装備画面で\n選択できるようになりました！", value.ToString ("#,0"));
		}else{
			PlusLabel.text = string.Format ("ハンゾーの稼ぎ+装備を売って\n小判{0}両を得ました！\n※金遁の術で取得小判が2倍\n※ハンゾーの装備を装備画面で\n購入できるようになりました！", value.ToString ("#,0"));
		}
	}

	//借金返済について
	public void OnTRepayDialog(){
		frame.SetActive (true);
		dRepay.SetActive (true);
	}
	//キャラ設定説明
	public void OnTCharaSettingDialog(){
		frame.SetActive (true);
		dChara.SetActive (true);
	}
	//杢人説明
	public void OnTMokujinDialog(){
		frame.SetActive (true);
		dMoku.SetActive (true);
	}
	//種族詳細説明
	public void OnTRaceDialog(){
		frame.SetActive (true);
		dRace.SetActive (true);
		
	}
	//種族詳細説明
	public void OnRDetailDialog(int value){
		frame.SetActive (true);
		dRDetail.SetActive (true);
		// value indexes RDetailText directly, so it must lie between 0 and the array length minus
		// one.
		RDetailLabel.text = RDetailText [value];
	}

	public void OnTopDialog(){
		frame.SetActive (true);
		dTop.SetActive (true);
	}

	public void OnEndDialog(){
		frame.SetActive (true);
		dEnd.SetActive (true);
	}

	public void OnStartDialog(){
		frame.SetActive (true);
		dStart.SetActive (true);
	}

	public void OnLoaingDialog(){
		frame.SetActive (true);
		dLoading.SetActive (true);
	}

	public void OnItemUseDialog(){
		frame.SetActive (true);
		dItemUse.SetActive (true);
	}

	public void OnItemStopDialog(){
		frame.SetActive(true);
		dItemStop.SetActive (true);
	}

	public void OnMoneyDialog(){
		// The amount is myLevel times 2500, so level 4 gives 10000. HideMoneyDialog grants the
		// product computed again at close time, so the shown and granted amounts match only if the
		// level has not changed.
		moneyLabel.text = string.Format ("お小遣いとしてハンゾーから\n{0}両もらいました！\n（※レベル×2500両がもらえます！）", SingletonMonoBehaviourFast<GameManager>.Instance.myLevel*2500);
		frame.SetActive (true);
		dMoney.SetActive (true);
	}

	//消す
	//購入ダイアログを消す
	public void HideBuyDialog(){
		dBuy.SetActive (false);
		frame.SetActive (false);
	}
	
	//購入不可ダイアログを消す
	public void HideNonBuyDialog(){
		dNonBuy.SetActive (false);
		frame.SetActive (false);
	}
	
	//購入完了ダイアログを消す
	public void HideBuyCompDialog(){
		dBuyComp.SetActive (false);
		frame.SetActive (false);
	}
	
	//小判取得ダイアログを消す
	public void HidePlusDialog(){
		dPlus.SetActive (false);
		// If the prompt was already answered, closing also removes the frame and restores the
		// normal UI. Otherwise the frame stays up and the review panel replaces the earnings
		// panel.
		if (reviewFlag) {
			frame.SetActive (false);
			SingletonMonoBehaviourFast<GameManager>.Instance.uiManager.OnNomalUI();
		}else{
			dReview.SetActive(true);
		}
	}

	/// <summary>
	/// Each of the three review choices sends a Google Analytics event with category ReviewDialog
	/// and its own action before closing the prompt.
	/// </summary>
	public void SelectReview(){
		//送信
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("ReviewDialog");
		GoogleAnalytics.Client.SetEventAction ("ok review");
		GoogleAnalytics.Client.Send ();
		reviewFlag = true;
		PlayerPrefs.SetInt ("PlayerPrefsReview", 1);
		// The flag and PlayerPrefs key are set before this, so the prompt will not return. This
		// choice alone also calls addConsumeItem with 3 and opens a URL through GameManager.
		SingletonMonoBehaviourFast<GameManager>.Instance.addConsumeItem(3);
		SingletonMonoBehaviourFast<GameManager>.Instance.OpenURL ();
		
		HideReviewDialog ();
	}
	
	public void SelectNoReview(){
		//送信
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("ReviewDialog");
		GoogleAnalytics.Client.SetEventAction ("no review");
		GoogleAnalytics.Client.Send ();
		reviewFlag = true;
		PlayerPrefs.SetInt ("PlayerPrefsReview", 1);
		HideReviewDialog ();
	}
	
	/// <summary>
	/// "Not now" leaves reviewFlag and the stored key unchanged, so the prompt appears again the
	/// next time the earnings dialog closes.
	/// </summary>
	public void SelectNotNowReview(){
		//送信
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("ReviewDialog");
		GoogleAnalytics.Client.SetEventAction ("not now");
		GoogleAnalytics.Client.Send ();
		
		HideReviewDialog ();
	}
	
	public void HideReviewDialog(){
		frame.SetActive (false);
		dReview.SetActive (false);
		SingletonMonoBehaviourFast<GameManager>.Instance.uiManager.OnNomalUI();
	}

	//借金返済について
	public void HideTRepayDialog(){
		dRepay.SetActive (false);
		frame.SetActive (false);
	}
	
	//キャラ設定説明
	public void HideTCharaSettingDialog(){
		dChara.SetActive (false);
		frame.SetActive (false);
	}
	//種属詳細説明
	public void HideTRaceDialog(){
		dRace.SetActive (false);
		frame.SetActive (false);
	}
	//杢人説明
	public void HideTMokujinDialog(){
		dMoku.SetActive (false);
		frame.SetActive (false);
	}
	//種族詳細説明
	public void HideRDetailDialog(){
		dRDetail.SetActive (false);
		frame.SetActive (false);
	}

	public void HideTopDialog(){
		frame.SetActive (false);
		dTop.SetActive (false);
	}

	public void HideEndDialog(){
		frame.SetActive (false);
		dEnd.SetActive (false);
		// Closing the ending dialog hands control back to GameManager through EndingEnd.
		SingletonMonoBehaviourFast<GameManager>.Instance.EndingEnd();

	}

	public void HideStartDialog(){
		frame.SetActive (false);
		dStart.SetActive (false);
		// Each close of the start dialog grants 150000 through addEffectCurrencyFree.
		SingletonMonoBehaviourFast<GameManager>.Instance.addEffectCurrencyFree(150000);
	}

	public void HideLoaingDialog(){
		frame.SetActive (false);
		dLoading.SetActive (false);
	}

	public void HideItemUseDialog(){
		frame.SetActive (false);
		dItemUse.SetActive (false);
	}

	public void HideItemStopDialog(){
		frame.SetActive (false);
		dItemStop.SetActive (false);
	}

	public void HideMoneyDialog(){
		frame.SetActive (false);
		dMoney.SetActive (false);
		SingletonMonoBehaviourFast<GameManager>.Instance.addEffectCurrencyFree(SingletonMonoBehaviourFast<GameManager>.Instance.myLevel*2500);
	}
}
